/// <summary>
/// Wraps a single byte as a one-byte record. Its serialize, deserialize and serialLength methods
/// follow the same offset-returning pattern as the other payload records.
/// </summary>
public class ByteValue4 : IRecordSerializer {
	private byte byteValue;
	/// <summary>
	/// The master dimming level (2 = 1%, 200 = 100%). 
	/// </summary>
	public byte Value {
		get { return byteValue; }
		set { byteValue = value; }
	}
	public ByteValue4() { }
	public ByteValue4(byte value) {
		this.byteValue = value;
	}
	public byte[] ToBytes() {
		byte[] _cgen_buf = new byte[serialLength()];
		serialize(_cgen_buf, 0);
		return _cgen_buf;
	}
	/// <summary>
	/// Writes the byte at the offset and returns offset + 1.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		/* Value = {byteValue} is 1 octets */
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Value);
		return _cgen_offset;
	}
	public static ByteValue4 FromBytes(byte[] source) {
		return FromBytesAt(source, 0);
	}
	public static ByteValue4 FromBytesAt(byte[] source, int offset) {
		ByteValue4 _cgen_ret = new ByteValue4();
		_cgen_ret.deserialize(source, offset);
		return _cgen_ret;
	}
	/// <summary>
	/// Accepts any byte from 0 to 255; the read does not restrict it to the range given in the
	/// Value notes.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		/* Value = {byteValue} is 1 octets */
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out byteValue);
		return _cgen_offset;
	}
	/// <summary>
	/// Always 1.
	/// </summary>
	public int serialLength() {
		int _cgen_total = 0;
		/* Value = {byteValue} is 1 octets */
		_cgen_total++;
		return _cgen_total;
	}
	/// <summary>
	/// Wraps the value in the same opening, label and closing lookup fragments that the other
	/// records use.
	/// </summary>
	public override string ToString()
	{
		string acgn_result = StringLookup.GetString(23614);
		acgn_result += StringLookup.GetString(20431);
		acgn_result += StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23495)); 
		acgn_result += StringLookup.GetString(24020);
		return acgn_result;
	}
}
