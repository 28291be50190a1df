/// <summary>
/// Uses the same layout as DelayMsMessage: one unsigned 32-bit delay written and read with
/// PrimitiveCodec's UInt32 helpers at a fixed 4 bytes. ToBytes allocates serialLength bytes before
/// serialize writes from offset 0, and FromBytes lets deserialize fill a default instance.
/// </summary>
public class DelayMsReply : SerializableBase {
	// Fields
	private uint _delayMs;

	// Accessors
	public uint DelayMs { get { return _delayMs; } set { _delayMs = value; } }

	// Constructors
	public DelayMsReply() {}
	public DelayMsReply(uint delayMs) {
		_delayMs = delayMs;
	}

	public byte[] ToBytes() {
		byte[] _cgen_result = new byte[serialLength()];
		serialize(_cgen_result, 0);
		return _cgen_result;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, DelayMs);

		return _cgen_offset;
	}

	public static DelayMsReply FromBytes(byte[] bytes) {
		return FromBytes(bytes, 0);
	}
	public static DelayMsReply FromBytes(byte[] bytes, int offset) {
		DelayMsReply _cgen_result = new DelayMsReply();
		_cgen_result.deserialize(bytes, offset);
		return _cgen_result;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		// Returns the offset that ReadUInt32 reports past the value, which a caller uses as the
		// start of the next field.
		_cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out _delayMs);

		return _cgen_offset;
	}
	public int serialLength() {
		int _cgen_result = 0;
		_cgen_result += 4;
		return _cgen_result;
	}

	public override string ToString() {
		string _cgen_result = "{";
		_cgen_result += "delayMs: ";
		// Zero prints padded as "0x00000000", so every dump has the same width.
		_cgen_result = _cgen_result + "0x" + DelayMs.ToString("x8");
		_cgen_result += "}\n";
		return _cgen_result;
	}
}
