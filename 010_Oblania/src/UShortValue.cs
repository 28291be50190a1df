/// <summary>
/// Holds a 16-bit unsigned Value as a two-byte packet field, written and read through
/// BigEndianCodec at a caller-given offset with the following offset returned. ToBytes and
/// FromBytes wrap these calls for a whole array.
/// </summary>
public class UShortValue : IPacketSerializer {
	private ushort _value;

#region properties
	public ushort Value {
		get {
			return _value;
		}
		set {
			_value = value;
		}
	}
#endregion properties

	public UShortValue() {
	}

	public UShortValue(ushort value) {
		_value = value;
	}

	// serialize helper method
	public byte[] ToBytes() {
		// PacketLength is two here, so ToBytes always yields a two-byte array.
		byte[] data = new byte[PacketLength()];
		WritePacket(data,0);
		return data;
	}

	public int WritePacket(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Value);
		return _cgen_offset;
	}

	// deserialize static helper method
	public static UShortValue FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}

	public static UShortValue FromBytesAt(byte[] data, int offset) {
		UShortValue cgen_rec = new UShortValue();
		cgen_rec.ReadPacket(data, offset);
		return cgen_rec;
	}

	public int ReadPacket(byte[] _cgen_src, int _cgen_offset) {
		// Needs two bytes available from the offset; the result is offset plus two.
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _value);
		return _cgen_offset;
	}

	public int PacketLength() {
		int _cgen_length = 0;
		// _value
		_cgen_length += 2;
		return _cgen_length;
	}

	// overridden System.Object methods

	// toString method
	public override System.String ToString() {
		System.String _cgen_s = StringLookup.GetString(23614);
		_cgen_s += StringLookup.GetString(23481);
		_cgen_s = _cgen_s + StringLookup.GetString(23326);
		// Uses the same StringLookup format id as LedColorEntry's 16-bit index.
		_cgen_s += this.Value.ToString(StringLookup.GetString(23325));
		_cgen_s += StringLookup.GetString(24020);
		return _cgen_s;
	}
}
