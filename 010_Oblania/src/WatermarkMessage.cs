/// <summary>
/// Carries one unsigned 32-bit watermark, encoded with PrimitiveCodec's UInt32 helpers at a fixed 4
/// bytes. ToBytes allocates serialLength bytes and serialize writes from offset 0. FromBytes
/// creates a default instance, with a watermark of 0, and deserialize replaces that value.
/// </summary>
public class WatermarkMessage : SerializableBase {
	// Fields
	private uint _watermark;

	// Accessors
	public uint Watermark { get { return _watermark; } set { _watermark = value; } }

	// Constructors
	public WatermarkMessage() {}
	public WatermarkMessage(uint watermark) {
		_watermark = watermark;
	}

	public byte[] ToBytes() {
		byte[] _cgen_result = new byte[serialLength()];
		serialize(_cgen_result, 0);
		return _cgen_result;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, Watermark);

		return _cgen_offset;
	}

	public static WatermarkMessage FromBytes(byte[] bytes) {
		return FromBytes(bytes, 0);
	}
	public static WatermarkMessage FromBytes(byte[] bytes, int offset) {
		WatermarkMessage _cgen_result = new WatermarkMessage();
		_cgen_result.deserialize(bytes, offset);
		return _cgen_result;
	}
	/// <summary>
	/// Returns the offset just past the value. FromBytes discards it, so callers decoding several
	/// values from one buffer call deserialize directly.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out _watermark);

		return _cgen_offset;
	}
	public int serialLength() {
		int _cgen_result = 0;
		_cgen_result += 4;
		return _cgen_result;
	}

	public override string ToString() {
		string _cgen_result = "{";
		_cgen_result += "watermark: ";
		// Eight padded hex digits are shown, so 65536 prints "0x00010000".
		_cgen_result = _cgen_result + "0x" + Watermark.ToString("x8");
		_cgen_result += "}\n";
		return _cgen_result;
	}
}
