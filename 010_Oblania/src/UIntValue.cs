/// <summary>
/// Holds a 32-bit unsigned Value as a four-byte field with the same layout as UIntCode. It is
/// TripleRecord's last field, so it supplies four of that record's six bytes. Each call takes an
/// offset and returns the one after its bytes.
/// </summary>
public class UIntValue : IPacketSerializer {
	private uint _value;

#region properties
	public uint Value {
		get {
			return _value;
		}
		set {
			_value = value;
		}
	}
#endregion properties

	public UIntValue() {
	}

	public UIntValue(uint value) {
		_value = value;
	}

	// serialize helper method
	public byte[] ToBytes() {
		byte[] data = new byte[PacketLength()];
		WritePacket(data,0);
		return data;
	}

	public int WritePacket(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Value);
		return _cgen_offset;
	}

	// deserialize static helper method
	public static UIntValue FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}

	/// <summary>
	/// The returned record is read from offset; the end offset, offset plus four, is dropped.
	/// </summary>
	public static UIntValue FromBytesAt(byte[] data, int offset) {
		UIntValue cgen_rec = new UIntValue();
		cgen_rec.ReadPacket(data, offset);
		return cgen_rec;
	}

	public int ReadPacket(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _value);
		return _cgen_offset;
	}

	public int PacketLength() {
		int _cgen_length = 0;
		// _value
		_cgen_length += 4;
		return _cgen_length;
	}

	// overridden System.Object methods

	// toString method
	public override System.String ToString() {
		System.String _cgen_s = StringLookup.GetString(23614);
		_cgen_s += StringLookup.GetString(23304);
		_cgen_s = _cgen_s + StringLookup.GetString(23326);
		// The text and the number format come from StringLookup by id.
		_cgen_s += this.Value.ToString(StringLookup.GetString(23549));
		_cgen_s += StringLookup.GetString(24020);
		return _cgen_s;
	}
}
