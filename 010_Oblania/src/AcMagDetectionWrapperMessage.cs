/// <summary>
/// Wraps a single ThresholdLimits value as a message whose encoding is exactly that value's own,
/// with no header or length added. Every operation forwards to the wrapped object. serialLength
/// sizes the buffer from it, serialize fills the buffer through it, and deserialize reads into the
/// ThresholdLimits that the default constructor created. That is why FromBytes can parse into a
/// freshly built instance without any further setup.
/// </summary>
public class AcMagDetectionWrapperMessage : SerializableBase {
	// Fields
	private ThresholdLimits _acMagDetectionWrapper;

	// Accessors
	public ThresholdLimits AcMagDetectionWrapper { get { return _acMagDetectionWrapper; } set { _acMagDetectionWrapper = value; } }

	// Constructors
	public AcMagDetectionWrapperMessage() {
		// Initialize structs
		_acMagDetectionWrapper = new ThresholdLimits();
	}
	/// <summary>
	/// Every later method calls into the wrapped value, so passing null here makes serialize,
	/// deserialize, serialLength and ToString throw.
	/// </summary>
	public AcMagDetectionWrapperMessage(ThresholdLimits acMagDetectionWrapper) {
		_acMagDetectionWrapper = acMagDetectionWrapper;
	}

	public byte[] ToBytes() {
		byte[] _cgen_result = new byte[serialLength()];
		serialize(_cgen_result, 0);
		return _cgen_result;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = AcMagDetectionWrapper.Serialize(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}

	public static AcMagDetectionWrapperMessage FromBytes(byte[] bytes) {
		return FromBytes(bytes, 0);
	}
	/// <summary>
	/// FromBytes drops the end offset that deserialize returns. To parse several values from one
	/// buffer, call deserialize directly and start the next value at the offset it returns.
	/// </summary>
	public static AcMagDetectionWrapperMessage FromBytes(byte[] bytes, int offset) {
		AcMagDetectionWrapperMessage _cgen_result = new AcMagDetectionWrapperMessage();
		_cgen_result.deserialize(bytes, offset);
		return _cgen_result;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = AcMagDetectionWrapper.Deserialize(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}
	public int serialLength() {
		int _cgen_result = 0;
		_cgen_result += AcMagDetectionWrapper.SerialLength();

		return _cgen_result;
	}

	public override string ToString() {
		string _cgen_result = "{";
		_cgen_result += "ac_mag_detection_wrapper: ";
		_cgen_result += AcMagDetectionWrapper.ToString();
		_cgen_result += "}\n";
		return _cgen_result;
	}
}
