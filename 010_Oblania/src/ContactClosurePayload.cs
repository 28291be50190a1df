/// <summary>
/// Holds a five-byte interface block: a mode byte followed by two 16-bit times. It writes and reads
/// the block through BigEndianCodec at a given offset. AioChannel creates one for either
/// contact-closure interface code. WriteBlock and ReadBlock each return the offset after the five
/// bytes, so the caller can chain further fields after them.
/// </summary>
public class ContactClosurePayload : IBlockSerializer {
	private byte mode;
	public byte Mode {
		get { return mode; }
		set { mode = value; }
	}
	private ushort onTime;
	public ushort OnTime {
		get { return onTime; }
		set { onTime = value; }
	}
	private ushort offTime;
	public ushort OffTime {
		get { return offTime; }
		set { offTime = value; }
	}
	public ContactClosurePayload() { }
	public ContactClosurePayload(byte mode, ushort onTime, ushort offTime) {
		this.mode = mode;
		this.onTime = onTime;
		this.offTime = offTime;
	}
	public byte[] ToBytes() {
		byte[] _cgen_buf = new byte[BlockLength()];
		WriteBlock(_cgen_buf, 0);
		return _cgen_buf;
	}
	/// <summary>
	/// Writes the mode at offset, OnTime at offset+1 and offset+2, and OffTime at offset+3 and
	/// offset+4, then returns offset + 5. dest must have five bytes free.
	/// </summary>
	public int WriteBlock(byte[] dest, int offset) {
		/* Mode = {mode} is 1 octets */
		offset = BigEndianCodec.WriteByte(dest, offset, Mode);
		/* OnTime = {onTime} is 2 octets */
		offset = BigEndianCodec.WriteUInt16(dest, offset, OnTime);
		/* OffTime = {offTime} is 2 octets */
		offset = BigEndianCodec.WriteUInt16(dest, offset, OffTime);
		return offset;
	}
	public static ContactClosurePayload FromBytes(byte[] source) {
		return FromBytesAt(source, 0);
	}
	public static ContactClosurePayload FromBytesAt(byte[] source, int offset) {
		ContactClosurePayload _cgen_ret = new ContactClosurePayload();
		_cgen_ret.ReadBlock(source, offset);
		return _cgen_ret;
	}
	/// <summary>
	/// Reads in the same order as WriteBlock. The returned offset is five past the start, which
	/// AioChannel.deserialize passes back as its own end.
	/// </summary>
	public int ReadBlock(byte[] source, int offset) {
		/* Mode = {mode} is 1 octets */
		offset = BigEndianCodec.ReadByte(source, offset, out mode);
		/* OnTime = {onTime} is 2 octets */
		offset = BigEndianCodec.ReadUInt16(source, offset, out onTime);
		/* OffTime = {offTime} is 2 octets */
		offset = BigEndianCodec.ReadUInt16(source, offset, out offTime);
		return offset;
	}
	/// <summary>
	/// Always 5 (1 + 2 + 2), whatever the field values are.
	/// </summary>
	public int BlockLength() {
		int _cgen_total = 0;
		/* Mode = {mode} is 1 octets */
		_cgen_total++;
		/* OnTime = {onTime} is 2 octets */
		_cgen_total += 2;
		/* OffTime = {offTime} is 2 octets */
		_cgen_total += 2;
		return _cgen_total;
	}
	/// <summary>
	/// The two times use a different lookup format string from the mode byte.
	/// </summary>
	public override string ToString()
	{
		string acgn_result = StringLookup.GetString(23614);
		acgn_result += StringLookup.GetString(18551);
		acgn_result += StringLookup.GetString(23326) + Mode.ToString(StringLookup.GetString(23495)); 
		acgn_result += StringLookup.GetString(23589);
		acgn_result += StringLookup.GetString(18532);
		acgn_result += StringLookup.GetString(23326) + OnTime.ToString(StringLookup.GetString(23325)); 
		acgn_result += StringLookup.GetString(23589);
		acgn_result += StringLookup.GetString(18513);
		acgn_result += StringLookup.GetString(23326) + OffTime.ToString(StringLookup.GetString(23325)); 
		acgn_result += StringLookup.GetString(24020);
		return acgn_result;
	}
}
