/// <summary>
/// Holds a two-byte fixture payload, a channel byte followed by a state byte, and converts it to
/// and from that layout at a given offset. serialize, deserialize and serialLength handle the two
/// bytes in the same order. serialize and deserialize return the next offset, so AioChannel can
/// continue with its interface block right after them.
/// </summary>
public class BinaryDigitPayload : IRecordSerializer {
	private byte channel;
	/// <summary>
	/// (value on/off) 
	/// </summary>
	public byte Channel {
		get { return channel; }
		set { channel = value; }
	}
	private byte state;
	public byte State {
		get { return state; }
		set { state = value; }
	}
	public BinaryDigitPayload() { }
	public BinaryDigitPayload(byte channel, byte state) {
		this.channel = channel;
		this.state = state;
	}
	public byte[] ToBytes() {
		byte[] _cgen_buf = new byte[serialLength()];
		serialize(_cgen_buf, 0);
		return _cgen_buf;
	}
	/// <summary>
	/// Writes Channel and then State, and returns offset + 2. dest needs two free bytes from the
	/// offset.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		/* Channel = {channel} is 1 octets */
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Channel);
		/* State = {state} is 1 octets */
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, State);
		return _cgen_offset;
	}
	public static BinaryDigitPayload FromBytes(byte[] source) {
		return FromBytesAt(source, 0);
	}
	public static BinaryDigitPayload FromBytesAt(byte[] source, int offset) {
		BinaryDigitPayload _cgen_ret = new BinaryDigitPayload();
		_cgen_ret.deserialize(source, offset);
		return _cgen_ret;
	}
	/// <summary>
	/// Reads the bytes in the order serialize writes them, so a round trip puts Channel and State
	/// back in their own fields.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		/* Channel = {channel} is 1 octets */
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out channel);
		/* State = {state} is 1 octets */
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out state);
		return _cgen_offset;
	}
	/// <summary>
	/// Always 2, whatever the values are.
	/// </summary>
	public int serialLength() {
		int _cgen_total = 0;
		/* Channel = {channel} is 1 octets */
		_cgen_total++;
		/* State = {state} is 1 octets */
		_cgen_total++;
		return _cgen_total;
	}
	/// <summary>
	/// Formats both bytes with the same lookup format string, separated by the shared separator
	/// fragment.
	/// </summary>
	public override string ToString()
	{
		string acgn_result = StringLookup.GetString(23614);
		acgn_result += StringLookup.GetString(20401);
		acgn_result += StringLookup.GetString(23326) + Channel.ToString(StringLookup.GetString(23495)); 
		acgn_result += StringLookup.GetString(23589);
		acgn_result += StringLookup.GetString(20391);
		acgn_result += StringLookup.GetString(23326) + State.ToString(StringLookup.GetString(23495)); 
		acgn_result += StringLookup.GetString(24020);
		return acgn_result;
	}
}
