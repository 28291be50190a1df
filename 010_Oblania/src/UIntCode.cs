/// <summary>
/// Carries a 32-bit unsigned Code as a four-byte packet field, written and read through
/// BigEndianCodec at a given offset, which returns the offset four bytes further on. ToBytes and
/// FromBytes wrap those calls for a whole array starting at zero.
/// </summary>
public class UIntCode : IPacketSerializer {
	private uint _code;

#region properties
	public uint Code {
		get {
			return _code;
		}
		set {
			_code = value;
		}
	}
#endregion properties

	public UIntCode() {
	}

	public UIntCode(uint code) {
		_code = code;
	}

	// serialize helper method
	public byte[] ToBytes() {
		byte[] data = new byte[PacketLength()];
		WritePacket(data,0);
		return data;
	}

	public int WritePacket(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Code);
		return _cgen_offset;
	}

	// deserialize static helper method
	public static UIntCode FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}

	public static UIntCode FromBytesAt(byte[] data, int offset) {
		UIntCode cgen_rec = new UIntCode();
		cgen_rec.ReadPacket(data, offset);
		return cgen_rec;
	}

	public int ReadPacket(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _code);
		return _cgen_offset;
	}

	/// <summary>
	/// Fixed at four bytes, the size of a uint; it must change together with the codec calls if the
	/// field type changes.
	/// </summary>
	public int PacketLength() {
		int _cgen_length = 0;
		// _code
		_cgen_length += 4;
		return _cgen_length;
	}

	// overridden System.Object methods

	// toString method
	public override System.String ToString() {
		System.String _cgen_s = StringLookup.GetString(23614);
		_cgen_s += StringLookup.GetString(21524);
		_cgen_s = _cgen_s + StringLookup.GetString(23326);
		_cgen_s += this.Code.ToString(StringLookup.GetString(23549));
		_cgen_s += StringLookup.GetString(24020);
		return _cgen_s;
	}
}
