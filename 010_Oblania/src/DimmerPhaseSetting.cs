/// <summary>
/// Wraps a single dimmer phase mode value and encodes it through EnumCodec: serialize writes it,
/// deserialize reads it back in place, and both return the next offset. ToBytes sizes its buffer
/// from serialLength, and FromBytesAt starts from an empty instance before deserializing.
/// </summary>
public class DimmerPhaseSetting : SerializableBase {
	private EnumCodec.TDimmerPhaseMode mode;

	public EnumCodec.TDimmerPhaseMode Mode { get { return mode; } set { mode = value; } }

	public DimmerPhaseSetting() {
	}

	public DimmerPhaseSetting(EnumCodec.TDimmerPhaseMode mode) {
		this.mode = mode;
	}

	public byte[] ToBytes() {
		byte[] dest = new byte[serialLength()];
		this.serialize(dest, 0);
		return dest;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteDimmerPhaseMode(_cgen_dest, _cgen_offset, this.Mode);
		return _cgen_offset;
	}

	public static DimmerPhaseSetting FromBytes(byte[] bytes) {
		return FromBytesAt(bytes, 0);
	}

	public static DimmerPhaseSetting FromBytesAt(byte[] bytes, int offset) {
		DimmerPhaseSetting val = new DimmerPhaseSetting();
		val.deserialize(bytes, offset);
		return val;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadDimmerPhaseMode(_cgen_src, _cgen_offset,out this.mode);
		return _cgen_offset;
	}

	/// <summary>
	/// Asks EnumCodec for the encoded size of the current mode instead of assuming one byte, which
	/// keeps the buffer from ToBytes in step with WriteDimmerPhaseMode.
	/// </summary>
	public int serialLength() {
		int len = 0;
		len += EnumCodec.GetDimmerPhaseModeSize(this.Mode);
		return len;
	}

  public override string ToString() {
    string result = "{";
    result += "mode: ";
    result += this.Mode.ToString();
    result += "}\n";
    return result;
  }

}
