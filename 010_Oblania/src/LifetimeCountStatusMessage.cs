/*
 * Wraps one AcdcLifetimecountStatus whose encoding, length and parsing come wholly from EnumCodec,
 * so the message's bytes are that value's encoding and nothing else. ToBytes asks serialLength for
 * the buffer size before serialize writes at offset 0. FromBytesAt creates an instance holding the
 * field's default value, which deserialize then overwrites.
 */
using System;

public class LifetimeCountStatusMessage : IRecordSerializer {
	private EnumCodec.AcdcLifetimecountStatus _cgen_lifetimeState;

	public EnumCodec.AcdcLifetimecountStatus LifetimeState {
		get {
			return _cgen_lifetimeState;
		}
		set {
			_cgen_lifetimeState = value;
		}
	}

	public LifetimeCountStatusMessage() {
	}

	public LifetimeCountStatusMessage(EnumCodec.AcdcLifetimecountStatus lifetimeState) {
		_cgen_lifetimeState = lifetimeState;
	}

	public byte[] ToBytes() {
		byte[] retval = new byte[serialLength()];

		serialize(retval, 0);
		return retval;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteAcdcLifetimecountStatus(_cgen_dest, _cgen_offset, LifetimeState);
		return _cgen_offset;
	}

	public static LifetimeCountStatusMessage FromBytes(byte[] dat) {
		return FromBytesAt(dat, 0);
	}

	public static LifetimeCountStatusMessage FromBytesAt(byte[] dat, int tip) {
		LifetimeCountStatusMessage _cgen_val = new LifetimeCountStatusMessage();
		// deserialize's returned offset is not passed back, so FromBytesAt gives no way to learn
		// how many bytes the status took.
		_cgen_val.deserialize(dat, tip);

		return _cgen_val;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadAcdcLifetimecountStatus(_cgen_src, _cgen_offset, out _cgen_lifetimeState);
		return _cgen_offset;
	}

	public int serialLength() {
		int retval = 0;

		retval += EnumCodec.GetAcdcLifetimecountStatusLength(LifetimeState);
		return retval;
	}

	public override string ToString() {
		string str = StringLookup.GetString(23614);
		str += StringLookup.GetString(19569);
		str += ((System.Object)LifetimeState).ToString();
		str += StringLookup.GetString(24020);

		return str;
	}

}
