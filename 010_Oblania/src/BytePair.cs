/// <summary>
/// Holds two bytes, First then Second, and lays them out back to back as a two-byte record. Unlike
/// its siblings it exposes serialize, deserialize and serialLength instead of WritePacket,
/// ReadPacket and PacketLength. Each read or write step takes the current offset and hands on the
/// offset past its byte, so the fields always travel in the same order.
/// </summary>
public class BytePair : IRecordSerializer {
	private byte _first;
	private byte _second;

#region properties
	public byte First {
		get {
			return _first;
		}
		set {
			_first = value;
		}
	}

	public byte Second {
		get {
			return _second;
		}
		set {
			_second = value;
		}
	}
#endregion properties

	public BytePair() {
	}

	public BytePair(byte first, byte second) {
		_first = first;
		_second = second;
	}

	// serialize helper method
	public byte[] ToBytes() {
		byte[] data = new byte[serialLength()];
		serialize(data,0);
		return data;
	}

	/// <summary>
	/// Writes First at offset and Second at offset+1; starting from offset 10, the returned offset
	/// is 12.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, First);
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Second);
		return _cgen_offset;
	}

	// deserialize static helper method
	public static BytePair FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}

	/// <summary>
	/// The end offset from deserialize is dropped; call deserialize directly to keep parsing after
	/// the pair.
	/// </summary>
	public static BytePair FromBytesAt(byte[] data, int offset) {
		BytePair cgen_rec = new BytePair();
		cgen_rec.deserialize(data, offset);
		return cgen_rec;
	}

	/// <summary>
	/// Must read in the same order serialize writes, or First and Second would swap.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _first);
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _second);
		return _cgen_offset;
	}

	public int serialLength() {
		int _cgen_length = 0;
		// _first
		_cgen_length += 1;
		// _second
		_cgen_length += 1;
		return _cgen_length;
	}

	// overridden System.Object methods

	// toString method
	public override System.String ToString() {
		System.String _cgen_s = StringLookup.GetString(23614);
		_cgen_s += StringLookup.GetString(21516);
		_cgen_s = _cgen_s + StringLookup.GetString(23326);
		_cgen_s += this.First.ToString(StringLookup.GetString(23495));
		_cgen_s += StringLookup.GetString(23589);
		_cgen_s += StringLookup.GetString(21758);
		_cgen_s = _cgen_s + StringLookup.GetString(23326);
		_cgen_s += this.Second.ToString(StringLookup.GetString(23495));
		_cgen_s += StringLookup.GetString(24020);
		return _cgen_s;
	}
}
