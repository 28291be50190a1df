/*
 * Carries only a VbSetpointTokenStatus, which EnumCodec encodes, decodes and sizes. It uses the
 * same status helpers as ReadStatusMessage but has no data bytes after the status, so its whole
 * encoding is the status. ToBytes sizes the buffer from the current value, and FromBytes lets
 * deserialize overwrite a default instance.
 */
using System;


/// <summary>
/// A new instance holds the enum's zero value until WriteStatus is set or deserialize runs.
/// </summary>
public class WriteStatusMessage : SerializableBase {
	// Fields
	private EnumCodec.VbSetpointTokenStatus _writeStatus;

	// Accessors
	public EnumCodec.VbSetpointTokenStatus WriteStatus { get { return _writeStatus; } set { _writeStatus = value; } }

	// Constructors
	public WriteStatusMessage() {}
	public WriteStatusMessage(EnumCodec.VbSetpointTokenStatus writeStatus) {
		_writeStatus = writeStatus;
	}

	public byte[] ToBytes() {
		byte[] _cgen_result = new byte[serialLength()];
		serialize(_cgen_result, 0);
		return _cgen_result;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteVbSetpointTokenStatus(_cgen_dest, _cgen_offset, WriteStatus);

		return _cgen_offset;
	}

	public static WriteStatusMessage FromBytes(byte[] bytes) {
		return FromBytes(bytes, 0);
	}
	public static WriteStatusMessage FromBytes(byte[] bytes, int offset) {
		WriteStatusMessage _cgen_result = new WriteStatusMessage();
		_cgen_result.deserialize(bytes, offset);
		return _cgen_result;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadVbSetpointTokenStatus(_cgen_src, _cgen_offset, out _writeStatus);

		return _cgen_offset;
	}
	public int serialLength() {
		int _cgen_result = 0;
		_cgen_result += EnumCodec.SizeOfVbSetpointTokenStatus(WriteStatus);
		return _cgen_result;
	}

	public override string ToString() {
		string _cgen_result = "{";
		_cgen_result += "write_status: ";
		// Prints the member name, or the number when the value is undefined.
		_cgen_result += ((Object) WriteStatus).ToString();
		_cgen_result += "}\n";
		return _cgen_result;
	}
}
