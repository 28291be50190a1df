/*
 * Encodes one unsigned 32-bit counter as four big-endian bytes and reads it back the same way.
 * ToBytes allocates serialLength bytes, which is four for every value, and serialize fills them
 * from offset zero. FromBytesAt reads four bytes at the given offset into a new instance.
 */
using System.Text;

#pragma warning disable 169

public class CounterRecord5 : IRecordSerializer {
	private uint value;

	public uint Value { get { return value; } set { this.value = value; } }
	
	public CounterRecord5() {
	}

	public CounterRecord5(uint value) {
		this.value = value;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest, 0);
		return _cgen_dest;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		// Returns the offset just past the four written bytes, so a caller can continue writing
		// after it.
		_cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Value);
		return _cgen_offset;
	}

	public static CounterRecord5 FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}

	public static CounterRecord5 FromBytesAt(byte[] data, int offset) {
		var result = new CounterRecord5();
		result.deserialize(data, offset);
		return result;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out value);
		return _cgen_offset;
	}

	public int serialLength() {
		var _cgen_tot_len = 0;
		// A fixed width that matches WriteUInt32; no length prefix or tag is stored.
		_cgen_tot_len += 4;
		return _cgen_tot_len;
	}

	public override string ToString() {
		var sb = StringLookup.GetString(23614);
		sb += StringLookup.GetString(32378);
		sb += StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23549));
		sb += StringLookup.GetString(24020);
		return sb;
	}
}
