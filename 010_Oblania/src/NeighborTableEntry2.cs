/*
 * Encodes one neighbour table entry as a table-size byte, a 16-bit short address and an
 * OblaniaEUI64 value that serializes itself. ToBytes sizes the buffer with serialLength and calls
 * serialize; FromBytesAt builds an instance whose parameterless constructor creates mac, so
 * deserialize can fill it in place.
 */
using Oblania.Generated;

public class NeighborTableEntry2 : SerializableBase {
	private byte tableSize;
	private ushort shortAddress;
	private OblaniaEUI64 mac;

	public byte TableSize { get { return tableSize; } set { tableSize = value; } }
	public ushort ShortAddress { get { return shortAddress; } set { shortAddress = value; } }
	public OblaniaEUI64 Mac { get { return mac; } set { mac = value; } }

	public NeighborTableEntry2() {
		mac = new OblaniaEUI64();
	}

	public NeighborTableEntry2(byte tableSize, ushort shortAddress, OblaniaEUI64 mac) {
		this.tableSize = tableSize;
		this.shortAddress = shortAddress;
		this.mac = mac;
	}

	public byte[] ToBytes() {
		byte[] dest = new byte[serialLength()];
		this.serialize(dest, 0);
		return dest;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.TableSize);
		// The address takes the next 2 bytes, matching the 2 that serialLength counts for it.
		_cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.ShortAddress);
		_cgen_offset = this.Mac.serialize(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}

	public static NeighborTableEntry2 FromBytes(byte[] bytes) {
		return FromBytesAt(bytes, 0);
	}

	public static NeighborTableEntry2 FromBytesAt(byte[] bytes, int offset) {
		NeighborTableEntry2 val = new NeighborTableEntry2();
		val.deserialize(bytes, offset);
		return val;
	}

	/// <summary>
	/// mac is filled by its own deserialize, so it must already exist; the three-argument
	/// constructor stores whatever mac it is given.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset,out this.tableSize);
		_cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset,out this.shortAddress);
		_cgen_offset = this.mac.deserialize(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	/// <summary>
	/// 3 fixed bytes plus whatever Mac reports; if Mac.serialLength returns 8, the total is 11.
	/// </summary>
	public int serialLength() {
		int len = 0;
		len++;
		len += 2;
		len += this.Mac.serialLength();
		return len;
	}

  public override string ToString() {
    string result = "{";
    result += "tableSize: ";
    result = result + "0x" + this.TableSize.ToString("x2");
    result += ", ";
    result += "shortAddress: ";
    result = result + "0x" + this.ShortAddress.ToString("x4");
    result += ", ";
    result += "mac: ";
    result += this.Mac.ToString();
    result += "}\n";
    return result;
  }

}
