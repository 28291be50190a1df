/// <summary>
/// Interval is a 4-byte big-endian value, followed by a reset value whose size EnumCodec reports.
/// </summary>
public class ResetTimerPayload : IRecordSerializer {
	private uint interval;
	/// <summary>
	/// Interval between resets (hold time) in milliseconds 
	/// </summary>
	public uint Interval {
		get { return interval; }
		set { interval = value; }
	}
	private EnumCodec.TAIOResetValue resetValue;
	/// <summary>
	/// Value we're resetting the timer to when a reset occurs 
	/// </summary>
	public EnumCodec.TAIOResetValue ResetValue {
		get { return resetValue; }
		set { resetValue = value; }
	}
	public ResetTimerPayload() { }
	public ResetTimerPayload(uint interval, EnumCodec.TAIOResetValue resetValue) {
		this.interval = interval;
		this.resetValue = resetValue;
	}
	public byte[] ToBytes() {
		byte[] _cgen_buf = new byte[serialLength()];
		serialize(_cgen_buf, 0);
		return _cgen_buf;
	}
	/// <summary>
	/// Writes Interval big-endian, so 1000 becomes 00 00 03 E8, and then the encoded reset value.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		/* Interval = {interval} is 4 octets */
		_cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Interval);
		/* ResetValue = {resetValue} is 1 octets */
		_cgen_offset = EnumCodec.WriteAioResetValue(_cgen_dest, _cgen_offset, ResetValue);
		return _cgen_offset;
	}
	public static ResetTimerPayload FromBytes(byte[] source) {
		return FromBytesAt(source, 0);
	}
	public static ResetTimerPayload FromBytesAt(byte[] source, int offset) {
		ResetTimerPayload _cgen_ret = new ResetTimerPayload();
		_cgen_ret.deserialize(source, offset);
		return _cgen_ret;
	}
	/// <summary>
	/// The order must mirror serialize: the 4-byte interval first, then the reset value read
	/// through EnumCodec.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		/* Interval = {interval} is 4 octets */
		_cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out interval);
		/* ResetValue = {resetValue} is 1 octets */
		_cgen_offset = EnumCodec.ReadAioResetValue(_cgen_src, _cgen_offset, out resetValue);
		return _cgen_offset;
	}
	/// <summary>
	/// The enum size comes from EnumCodec rather than a fixed 1, so this total follows whatever
	/// width the codec uses.
	/// </summary>
	public int serialLength() {
		int _cgen_total = 0;
		/* Interval = {interval} is 4 octets */
		_cgen_total += 4;
		/* ResetValue = {resetValue} is 1 octets */
		_cgen_total += EnumCodec.GetAioResetValueSize(ResetValue);
		return _cgen_total;
	}
	public override string ToString()
	{
		string acgn_result = StringLookup.GetString(23614);
		acgn_result += StringLookup.GetString(20394);
		acgn_result += StringLookup.GetString(23326) + Interval.ToString(StringLookup.GetString(23549)); 
		acgn_result += StringLookup.GetString(23589);
		acgn_result += StringLookup.GetString(20382);
		acgn_result += ResetValue.ToString(); 
		acgn_result += StringLookup.GetString(24020);
		return acgn_result;
	}
}
