/*
 * Carries a single verified-interpan status value, which only EnumCodec's VerifiedInterpanStatus
 * helpers read and write. serialLength asks EnumCodec for the size of the current value, ToBytes
 * allocates exactly that, and serialize fills it from offset 0. FromBytes starts from a default
 * instance, whose status is the enum's zero value, and deserialize replaces it.
 */
using System;


public class InterpanStatusMessage : SerializableBase {
	// Fields
	private EnumCodec.TVerifiedInterpanStatus _interpanStatus;

	// Accessors
	public EnumCodec.TVerifiedInterpanStatus InterpanStatus { get { return _interpanStatus; } set { _interpanStatus = value; } }

	// Constructors
	public InterpanStatusMessage() {}
	public InterpanStatusMessage(EnumCodec.TVerifiedInterpanStatus interpanStatus) {
		_interpanStatus = interpanStatus;
	}

	public byte[] ToBytes() {
		byte[] _cgen_result = new byte[serialLength()];
		serialize(_cgen_result, 0);
		return _cgen_result;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteVerifiedInterpanStatus(_cgen_dest, _cgen_offset, InterpanStatus);

		return _cgen_offset;
	}

	public static InterpanStatusMessage FromBytes(byte[] bytes) {
		return FromBytes(bytes, 0);
	}
	public static InterpanStatusMessage FromBytes(byte[] bytes, int offset) {
		InterpanStatusMessage _cgen_result = new InterpanStatusMessage();
		_cgen_result.deserialize(bytes, offset);
		return _cgen_result;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadVerifiedInterpanStatus(_cgen_src, _cgen_offset, out _interpanStatus);

		return _cgen_offset;
	}
	public int serialLength() {
		int _cgen_result = 0;
		_cgen_result += EnumCodec.SizeOfVerifiedInterpanStatus(InterpanStatus);
		return _cgen_result;
	}

	public override string ToString() {
		string _cgen_result = "{";
		_cgen_result += "status: ";
		// The output has the form "{status: " plus the member name and a closing brace and
		// newline; the number appears instead of a name when the value is undefined.
		_cgen_result += ((Object) InterpanStatus).ToString();
		_cgen_result += "}\n";
		return _cgen_result;
	}
}
