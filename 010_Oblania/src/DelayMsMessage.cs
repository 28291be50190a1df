/// <summary>
/// Carries one unsigned 32-bit delay, encoded with PrimitiveCodec's UInt32 helpers at a fixed 4
/// bytes. ToBytes allocates serialLength bytes and serialize fills them from offset 0. FromBytes
/// creates a default instance, whose delay is 0, and deserialize reads the value into it.
/// </summary>
public class DelayMsMessage : SerializableBase {
	// Fields
	private uint _delayMs;

	// Accessors
	public uint DelayMs { get { return _delayMs; } set { _delayMs = value; } }

	// Constructors
	public DelayMsMessage() {}
	public DelayMsMessage(uint delayMs) {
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

	public static DelayMsMessage FromBytes(byte[] bytes) {
		return FromBytes(bytes, 0);
	}
	public static DelayMsMessage FromBytes(byte[] bytes, int offset) {
		DelayMsMessage _cgen_result = new DelayMsMessage();
		_cgen_result.deserialize(bytes, offset);
		return _cgen_result;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out _delayMs);

		return _cgen_offset;
	}
	public int serialLength() {
		int _cgen_result = 0;
		// This must stay equal to the bytes WriteUInt32 writes, because ToBytes sizes its array
		// from this value.
		_cgen_result += 4;
		return _cgen_result;
	}

	public override string ToString() {
		string _cgen_result = "{";
		_cgen_result += "delayMs: ";
		// The value is shown as eight lowercase hex digits, so 1000 prints "{delayMs: 0x000003e8}"
		// followed by a newline.
		_cgen_result = _cgen_result + "0x" + DelayMs.ToString("x8");
		_cgen_result += "}\n";
		return _cgen_result;
	}
}
