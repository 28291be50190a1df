/// <summary>
/// Serves as the fixture payload for fixture codes that carry no data. It writes and reads zero
/// bytes and returns the offset unchanged, so AioChannel moves straight on to the interface block.
/// </summary>
public class NoPayload : IRecordSerializer {
	private int intensity;
	public int Intensity {
		get { return intensity; }
		set { intensity = value; }
	}
	public NoPayload() { }
	public byte[] ToBytes() {
		byte[] _cgen_buf = new byte[serialLength()];
		serialize(_cgen_buf, 0);
		return _cgen_buf;
	}
	/// <summary>
	/// Writes nothing and returns the offset as given.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		return _cgen_offset;
	}
	public static NoPayload FromBytes(byte[] source) {
		return FromBytesAt(source, 0);
	}
	public static NoPayload FromBytesAt(byte[] source, int offset) {
		NoPayload _cgen_ret = new NoPayload();
		_cgen_ret.deserialize(source, offset);
		return _cgen_ret;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		return _cgen_offset;
	}
	/// <summary>
	/// Always 0, which keeps AioChannel.serialLength exact for the fixture codes that use this
	/// class.
	/// </summary>
	public int serialLength() {
		int _cgen_total = 0;
		return _cgen_total;
	}
	public override string ToString()
	{
		string acgn_result = StringLookup.GetString(23614);
		acgn_result += StringLookup.GetString(24020);
		return acgn_result;
	}
}
