/// <summary>
/// Holds the interface block for the momentary-output code: a 16-bit hold time followed by two
/// EnumCodec codes. WriteBlock, ReadBlock and BlockLength walk these fields in the same order. The
/// reads and writes return offsets so that AioChannel can place this block last in its record.
/// </summary>
public class MomentaryOutputPayload : IBlockSerializer {
	/// <summary>
	/// A ushort, so the hold time ranges from 0 to 65535.
	/// </summary>
	private ushort duration;
	/// <summary>
	/// hold time (msec) 
	/// </summary>
	public ushort Duration {
		get { return duration; }
		set { duration = value; }
	}
	private EnumCodec.TMomentaryOutputType outputType;
	/// <summary>
	/// how to secure the output 
	/// </summary>
	public EnumCodec.TMomentaryOutputType OutputType {
		get { return outputType; }
		set { outputType = value; }
	}
	private EnumCodec.TMomentaryOutputPolarity polarity;
	/// <summary>
	/// polarity of the output 
	/// </summary>
	public EnumCodec.TMomentaryOutputPolarity Polarity {
		get { return polarity; }
		set { polarity = value; }
	}
	public MomentaryOutputPayload() { }
	public MomentaryOutputPayload(ushort duration, EnumCodec.TMomentaryOutputType outputType, EnumCodec.TMomentaryOutputPolarity polarity) {
		this.duration = duration;
		this.outputType = outputType;
		this.polarity = polarity;
	}
	public byte[] ToBytes() {
		byte[] _cgen_buf = new byte[BlockLength()];
		WriteBlock(_cgen_buf, 0);
		return _cgen_buf;
	}
	/// <summary>
	/// Writes Duration as two bytes, then the type code and the polarity code through EnumCodec,
	/// and returns the offset after the last of them.
	/// </summary>
	public int WriteBlock(byte[] dest, int offset) {
		/* Duration = {duration} is 2 octets */
		offset = BigEndianCodec.WriteUInt16(dest, offset, Duration);
		/* OutputType = {outputType} is 1 octets */
		offset = EnumCodec.WriteMomentaryOutputType(dest, offset, OutputType);
		/* Polarity = {polarity} is 1 octets */
		offset = EnumCodec.WriteMomentaryOutputPolarity(dest, offset, Polarity);
		return offset;
	}
	public static MomentaryOutputPayload FromBytes(byte[] source) {
		return FromBytesAt(source, 0);
	}
	public static MomentaryOutputPayload FromBytesAt(byte[] source, int offset) {
		MomentaryOutputPayload _cgen_ret = new MomentaryOutputPayload();
		_cgen_ret.ReadBlock(source, offset);
		return _cgen_ret;
	}
	/// <summary>
	/// Reads the fields in the order WriteBlock writes them. The sizes of the enum codes come from
	/// EnumCodec, so the returned offset depends on how EnumCodec encodes them.
	/// </summary>
	public int ReadBlock(byte[] source, int offset) {
		/* Duration = {duration} is 2 octets */
		offset = BigEndianCodec.ReadUInt16(source, offset, out duration);
		/* OutputType = {outputType} is 1 octets */
		offset = EnumCodec.ReadMomentaryOutputType(source, offset, out outputType);
		/* Polarity = {polarity} is 1 octets */
		offset = EnumCodec.ReadMomentaryOutputPolarity(source, offset, out polarity);
		return offset;
	}
	/// <summary>
	/// Adds two bytes to the EnumCodec sizes of the current OutputType and Polarity, so the result
	/// matches what WriteBlock writes for these values. With one-octet codes the block is 4 bytes
	/// long.
	/// </summary>
	public int BlockLength() {
		int _cgen_total = 0;
		/* Duration = {duration} is 2 octets */
		_cgen_total += 2;
		/* OutputType = {outputType} is 1 octets */
		_cgen_total += EnumCodec.GetMomentaryOutputTypeSize(OutputType);
		/* Polarity = {polarity} is 1 octets */
		_cgen_total += EnumCodec.GetMomentaryOutputPolaritySize(Polarity);
		return _cgen_total;
	}
	/// <summary>
	/// Duration uses a numeric format fragment, while the two enums print their own names.
	/// </summary>
	public override string ToString()
	{
		string acgn_result = StringLookup.GetString(23614);
		acgn_result += StringLookup.GetString(18509);
		acgn_result += StringLookup.GetString(23326) + Duration.ToString(StringLookup.GetString(23325)); 
		acgn_result += StringLookup.GetString(23589);
		acgn_result += StringLookup.GetString(22132);
		acgn_result += OutputType.ToString(); 
		acgn_result += StringLookup.GetString(23589);
		acgn_result += StringLookup.GetString(18494);
		acgn_result += Polarity.ToString(); 
		acgn_result += StringLookup.GetString(24020);
		return acgn_result;
	}
}
