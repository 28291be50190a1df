/// <summary>
/// Carries one byte Code as a one-byte packet field. WritePacket and ReadPacket move it through
/// BigEndianCodec at a caller-given offset and return the offset just past it, so enclosing records
/// such as TripleRecord can chain fields. PacketLength reports the fixed size, and ToBytes and
/// FromBytes wrap these calls for a whole array starting at index zero.
/// </summary>
public class ByteCode : IPacketSerializer {
	private byte _code;

#region properties
	public byte Code {
		get {
			return _code;
		}
		set {
			_code = value;
		}
	}
#endregion properties

	public ByteCode() {
	}

	public ByteCode(byte code) {
		_code = code;
	}

	// serialize helper method
	public byte[] ToBytes() {
		// The array is sized by PacketLength, so that count must match what WritePacket writes;
		// the end offset WritePacket returns is not needed here.
		byte[] data = new byte[PacketLength()];
		WritePacket(data,0);
		return data;
	}

	public int WritePacket(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Code);
		return _cgen_offset;
	}

	// deserialize static helper method
	public static ByteCode FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}

	public static ByteCode FromBytesAt(byte[] data, int offset) {
		ByteCode cgen_rec = new ByteCode();
		cgen_rec.ReadPacket(data, offset);
		return cgen_rec;
	}

	public int ReadPacket(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _code);
		return _cgen_offset;
	}

	public int PacketLength() {
		int _cgen_length = 0;
		// _code
		_cgen_length += 1;
		return _cgen_length;
	}

	// overridden System.Object methods

	// toString method
	public override System.String ToString() {
		System.String _cgen_s = StringLookup.GetString(23614);
		_cgen_s += StringLookup.GetString(21589);
		_cgen_s = _cgen_s + StringLookup.GetString(23326);
		_cgen_s += this.Code.ToString(StringLookup.GetString(23495));
		_cgen_s += StringLookup.GetString(24020);
		return _cgen_s;
	}
}
