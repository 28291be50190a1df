/// <summary>
/// Holds a fixture payload made of one 32-bit value, written and read through BigEndianCodec at a
/// given offset. serialize and deserialize return the offset after the four bytes. AioChannel then
/// continues with the interface block.
/// </summary>
public class ScaledValuePayload : IRecordSerializer {
	private uint scale;
	/// <summary>
	/// value on 0..4294967295) 
	/// </summary>
	public uint Scale {
		get { return scale; }
		set { scale = value; }
	}
	public ScaledValuePayload() { }
	public ScaledValuePayload(uint scale) {
		this.scale = scale;
	}
	public byte[] ToBytes() {
		byte[] _cgen_buf = new byte[serialLength()];
		serialize(_cgen_buf, 0);
		return _cgen_buf;
	}
	/// <summary>
	/// Writes Scale as four bytes and returns offset + 4.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		/* Scale = {scale} is 4 octets */
		_cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Scale);
		return _cgen_offset;
	}
	public static ScaledValuePayload FromBytes(byte[] source) {
		return FromBytesAt(source, 0);
	}
	public static ScaledValuePayload FromBytesAt(byte[] source, int offset) {
		ScaledValuePayload _cgen_ret = new ScaledValuePayload();
		_cgen_ret.deserialize(source, offset);
		return _cgen_ret;
	}
	/// <summary>
	/// Any 32-bit pattern reads back as a uint from 0 to 4294967295.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		/* Scale = {scale} is 4 octets */
		_cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out scale);
		return _cgen_offset;
	}
	/// <summary>
	/// Always 4.
	/// </summary>
	public int serialLength() {
		int _cgen_total = 0;
		/* Scale = {scale} is 4 octets */
		_cgen_total += 4;
		return _cgen_total;
	}
	public override string ToString()
	{
		string acgn_result = StringLookup.GetString(23614);
		acgn_result += StringLookup.GetString(20354);
		acgn_result += StringLookup.GetString(23326) + Scale.ToString(StringLookup.GetString(23549)); 
		acgn_result += StringLookup.GetString(24020);
		return acgn_result;
	}
}
