/*
 * Carries one TI2cEELogAction value whose byte form comes entirely from EnumCodec's I2cEeLogAction
 * helpers. The size is asked for the current value, ToBytes allocates exactly that before
 * serialize writes from offset 0, and FromBytes lets deserialize overwrite a default instance.
 */
using System;


/// <summary>
/// Until a value is set or decoded, LogAction holds the enum's zero value, and serialize writes
/// that value as it is.
/// </summary>
public class LogActionMessage : SerializableBase {
	// Fields
	private EnumCodec.TI2cEELogAction _logAction;

	// Accessors
	public EnumCodec.TI2cEELogAction LogAction { get { return _logAction; } set { _logAction = value; } }

	// Constructors
	public LogActionMessage() {}
	public LogActionMessage(EnumCodec.TI2cEELogAction logAction) {
		_logAction = logAction;
	}

	public byte[] ToBytes() {
		byte[] _cgen_result = new byte[serialLength()];
		serialize(_cgen_result, 0);
		return _cgen_result;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteI2cEeLogAction(_cgen_dest, _cgen_offset, LogAction);

		return _cgen_offset;
	}

	public static LogActionMessage FromBytes(byte[] bytes) {
		return FromBytes(bytes, 0);
	}
	public static LogActionMessage FromBytes(byte[] bytes, int offset) {
		LogActionMessage _cgen_result = new LogActionMessage();
		_cgen_result.deserialize(bytes, offset);
		return _cgen_result;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadI2cEeLogAction(_cgen_src, _cgen_offset, out _logAction);

		return _cgen_offset;
	}
	public int serialLength() {
		int _cgen_result = 0;
		_cgen_result += EnumCodec.SizeOfI2cEeLogAction(LogAction);
		return _cgen_result;
	}

	public override string ToString() {
		string _cgen_result = "{";
		_cgen_result += "log_action: ";
		// Shows the member name, or its number if the value is undefined.
		_cgen_result += ((Object) LogAction).ToString();
		_cgen_result += "}\n";
		return _cgen_result;
	}
}
