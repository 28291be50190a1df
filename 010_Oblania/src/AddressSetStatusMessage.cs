/*
 * Carries one LoggingAddressSetStatus value and hands its encoding, size and parsing to EnumCodec,
 * so the message's bytes are exactly that enum's encoding. ToBytes sizes a buffer with
 * serialLength before serialize fills it from offset 0. FromBytes and FromBytesAt build an empty
 * instance and let deserialize overwrite the status.
 */
using System;

public class AddressSetStatusMessage : IRecordSerializer {
	private EnumCodec.LoggingAddressSetStatus _cgen_status;

	public EnumCodec.LoggingAddressSetStatus Status {
		get {
			return _cgen_status;
		}
		set {
			_cgen_status = value;
		}
	}

	public AddressSetStatusMessage() {
	}

	public AddressSetStatusMessage(EnumCodec.LoggingAddressSetStatus status) {
		_cgen_status = status;
	}

	public byte[] ToBytes() {
		// serialize's returned end offset is ignored here, so the buffer is right only while
		// serialLength matches what EnumCodec writes for the current Status.
		byte[] retval = new byte[serialLength()];

		serialize(retval, 0);
		return retval;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteLoggingAddressSetStatus(_cgen_dest, _cgen_offset, Status);
		return _cgen_offset;
	}

	public static AddressSetStatusMessage FromBytes(byte[] dat) {
		return FromBytesAt(dat, 0);
	}

	public static AddressSetStatusMessage FromBytesAt(byte[] dat, int tip) {
		AddressSetStatusMessage _cgen_val = new AddressSetStatusMessage();
		_cgen_val.deserialize(dat, tip);

		return _cgen_val;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadLoggingAddressSetStatus(_cgen_src, _cgen_offset, out _cgen_status);
		return _cgen_offset;
	}

	public int serialLength() {
		int retval = 0;

		retval += EnumCodec.GetLoggingAddressSetStatusLength(Status);
		return retval;
	}

	public override string ToString() {
		string str = StringLookup.GetString(23614);
		str += StringLookup.GetString(19569);
		str += ((System.Object)Status).ToString();
		str += StringLookup.GetString(24020);

		return str;
	}

}
