/// <summary>
/// Carries one byte Value as a one-byte packet field. Reading and writing go through BigEndianCodec
/// at a caller-given offset and return the offset after it, which lets enclosing records such as
/// TripleRecord chain fields by passing each result to the next call.
/// </summary>
public class ByteValue : IPacketSerializer {
	private byte _value;

#region properties
	public byte Value {
		get {
			return _value;
		}
		set {
			_value = value;
		}
	}
#endregion properties

	public ByteValue() {
	}

	public ByteValue(byte value) {
		_value = value;
	}

	// serialize helper method
	public byte[] ToBytes() {
		byte[] data = new byte[PacketLength()];
		WritePacket(data,0);
		return data;
	}

	public int WritePacket(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Value);
		return _cgen_offset;
	}

	// deserialize static helper method
	public static ByteValue FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}

	/// <summary>
	/// A fresh instance is filled by ReadPacket and returned; the offset past the byte is
	/// discarded.
	/// </summary>
	public static ByteValue FromBytesAt(byte[] data, int offset) {
		ByteValue cgen_rec = new ByteValue();
		cgen_rec.ReadPacket(data, offset);
		return cgen_rec;
	}

	public int ReadPacket(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _value);
		return _cgen_offset;
	}

	public int PacketLength() {
		int _cgen_length = 0;
		// _value
		_cgen_length += 1;
		return _cgen_length;
	}

	// overridden System.Object methods

	// toString method
	public override System.String ToString() {
		// The text pieces and the number format for Value all come from StringLookup by id.
		System.String _cgen_s = StringLookup.GetString(23614);
		_cgen_s += StringLookup.GetString(21627);
		_cgen_s = _cgen_s + StringLookup.GetString(23326);
		_cgen_s += this.Value.ToString(StringLookup.GetString(23495));
		_cgen_s += StringLookup.GetString(24020);
		return _cgen_s;
	}
}
