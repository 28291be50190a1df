/// <summary>
/// Wraps one Limit as a message whose encoding is exactly the Limit's own, with no bytes added.
/// serialize, deserialize and serialLength each forward to the matching Limit method and pass the
/// offset through unchanged.
/// </summary>
public class LimitWrapperMessage : SerializableBase {
	// Fields
	private Limit _limitWrapper;

	// Accessors
	public Limit LimitWrapper { get { return _limitWrapper; } set { _limitWrapper = value; } }

	// Constructors
	public LimitWrapperMessage() {
		// Initialize structs
		_limitWrapper = new Limit();
	}
	/// <summary>
	/// Later calls use this object directly, so passing null makes serialize, deserialize,
	/// serialLength and ToString throw.
	/// </summary>
	public LimitWrapperMessage(Limit limitWrapper) {
		_limitWrapper = limitWrapper;
	}

	public byte[] ToBytes() {
		byte[] _cgen_result = new byte[serialLength()];
		serialize(_cgen_result, 0);
		return _cgen_result;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = LimitWrapper.Serialize(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}

	public static LimitWrapperMessage FromBytes(byte[] bytes) {
		return FromBytes(bytes, 0);
	}
	public static LimitWrapperMessage FromBytes(byte[] bytes, int offset) {
		LimitWrapperMessage _cgen_result = new LimitWrapperMessage();
		_cgen_result.deserialize(bytes, offset);
		return _cgen_result;
	}
	/// <summary>
	/// Deserialize is called on the Limit that already exists, so FromBytes depends on the default
	/// constructor having created one.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = LimitWrapper.Deserialize(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}
	public int serialLength() {
		int _cgen_result = 0;
		_cgen_result += LimitWrapper.SerialLength();

		return _cgen_result;
	}

	public override string ToString() {
		string _cgen_result = "{";
		_cgen_result += "limit_wrapper: ";
		_cgen_result += LimitWrapper.ToString();
		_cgen_result += "}\n";
		return _cgen_result;
	}
}
