/*
 * Wraps one index byte as a one-byte record: serialize and deserialize write or read it at the
 * given offset and return the next one, ToBytes sizes its buffer with serialLength, and
 * FromBytesAt deserializes into a new empty instance.
 */
using System;
using System.Linq;

public class TableIndex : SerializableBase {
	private byte index;

	public byte Index { get { return index; } set { index = value; } }

	public TableIndex() {
	}

	public TableIndex(byte index) {
		this.index = index;
	}

	public byte[] ToBytes() {
		byte[] dest = new byte[serialLength()];
		this.serialize(dest, 0);
		return dest;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Index);
		return _cgen_offset;
	}

	public static TableIndex FromBytes(byte[] bytes) {
		return FromBytesAt(bytes, 0);
	}

	public static TableIndex FromBytesAt(byte[] bytes, int offset) {
		TableIndex val = new TableIndex();
		val.deserialize(bytes, offset);
		return val;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset,out this.index);
		return _cgen_offset;
	}

	public int serialLength() {
		int len = 0;
		len++;
		return len;
	}

  public override string ToString() {
    string result = "{";
    result += "index: ";
    // Printed as two lowercase hex digits, e.g. index 16 shows as 0x10.
    result = result + "0x" + this.Index.ToString("x2");
    result += "}\n";
    return result;
  }

}
