/*
 * Encodes an SPIDebugCommand that may carry a payload. The command is always written first, and an
 * ErrorCounters record follows only when the command is kSPIDebugCommand_queryErrorsResponse.
 * serialize, deserialize, serialLength and ToString all test that same condition, which keeps them
 * consistent. For any other command the message is just the command bytes.
 */
using System;


public class SpiDebugMessage : SerializableBase {
	// Fields
	private EnumCodec.SPIDebugCommand _command;
	/// <summary>
	/// This object exists even when unused so that deserialize has a target to fill. Other commands
	/// leave it untouched, so it keeps whatever counts it held before.
	/// </summary>
	private ErrorCounters _errors;

	// Accessors
	public EnumCodec.SPIDebugCommand Command { get { return _command; } set { _command = value; } }
	public ErrorCounters Errors { get { return _errors; } set { _errors = value; } }

	// Constructors
	public SpiDebugMessage() {
		// Initialize unions
		_errors = new ErrorCounters();
	}
	/// <summary>
	/// errors may be null only when command is not queryErrorsResponse, because otherwise
	/// serialize, serialLength and ToString call into it.
	/// </summary>
	public SpiDebugMessage(EnumCodec.SPIDebugCommand command, ErrorCounters errors) {
		_command = command;
		_errors = errors;
	}

	public byte[] ToBytes() {
		byte[] _cgen_result = new byte[serialLength()];
		serialize(_cgen_result, 0);
		return _cgen_result;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteSPIDebugCommand(_cgen_dest, _cgen_offset, Command);
		EnumCodec.SPIDebugCommand _cgen_type = Command;
		if (_cgen_type == EnumCodec.SPIDebugCommand.kSPIDebugCommand_queryErrorsResponse) {
			_cgen_offset = Errors.serialize(_cgen_dest, _cgen_offset);
		}

		return _cgen_offset;
	}

	public static SpiDebugMessage FromBytes(byte[] bytes) {
		return FromBytes(bytes, 0);
	}
	public static SpiDebugMessage FromBytes(byte[] bytes, int offset) {
		SpiDebugMessage _cgen_result = new SpiDebugMessage();
		_cgen_result.deserialize(bytes, offset);
		return _cgen_result;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadSPIDebugCommand(_cgen_src, _cgen_offset, out _command);
		// The branch tests the command just read, so the counters are parsed only when the
		// incoming bytes name a queryErrorsResponse.
		EnumCodec.SPIDebugCommand _cgen_type = Command;
		if (_cgen_type == EnumCodec.SPIDebugCommand.kSPIDebugCommand_queryErrorsResponse) {
			_cgen_offset = Errors.deserialize(_cgen_src, _cgen_offset);
		}

		return _cgen_offset;
	}
	public int serialLength() {
		int _cgen_result = 0;
		_cgen_result += EnumCodec.SizeOfSPIDebugCommand(Command);
		EnumCodec.SPIDebugCommand _cgen_type = Command;
		if (_cgen_type == EnumCodec.SPIDebugCommand.kSPIDebugCommand_queryErrorsResponse) {
			_cgen_result += Errors.serialLength();
		}
		return _cgen_result;
	}

	public override string ToString() {
		string _cgen_result = "{";
		_cgen_result += "opcode: ";
		_cgen_result += ((Object) Command).ToString();
		_cgen_result += ", ";
		EnumCodec.SPIDebugCommand _cgen_type = Command;
		if (_cgen_type == EnumCodec.SPIDebugCommand.kSPIDebugCommand_queryErrorsResponse) {
			_cgen_result += "queryErrorsResponse: ";
			_cgen_result += Errors.ToString();
		}
		_cgen_result += "}\n";
		return _cgen_result;
	}
}
