/*
 * Carries one enable-or-disable value for a config file, and EnumCodec alone handles its encoding,
 * decoding and size. ToBytes asks serialLength for the size, which EnumCodec reports for the
 * current value, then serialize writes into that buffer from offset 0. FromBytes builds a default
 * instance and lets deserialize overwrite the field through its out parameter.
 */
using System;


/// <summary>
/// A default-constructed instance holds the enum's zero value until the setter or deserialize
/// assigns one, and serialize writes that value as it is.
/// </summary>
public class ConfigFileToggleMessage : SerializableBase {
	// Fields
	private EnumCodec.TEnableOrDisableConfigFile _enableOrDisable;

	// Accessors
	public EnumCodec.TEnableOrDisableConfigFile EnableOrDisable { get { return _enableOrDisable; } set { _enableOrDisable = value; } }

	// Constructors
	public ConfigFileToggleMessage() {}
	public ConfigFileToggleMessage(EnumCodec.TEnableOrDisableConfigFile enableOrDisable) {
		_enableOrDisable = enableOrDisable;
	}

	public byte[] ToBytes() {
		byte[] _cgen_result = new byte[serialLength()];
		serialize(_cgen_result, 0);
		return _cgen_result;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteEnableOrDisableConfigFile(_cgen_dest, _cgen_offset, EnableOrDisable);

		return _cgen_offset;
	}

	public static ConfigFileToggleMessage FromBytes(byte[] bytes) {
		return FromBytes(bytes, 0);
	}
	public static ConfigFileToggleMessage FromBytes(byte[] bytes, int offset) {
		ConfigFileToggleMessage _cgen_result = new ConfigFileToggleMessage();
		_cgen_result.deserialize(bytes, offset);
		return _cgen_result;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadEnableOrDisableConfigFile(_cgen_src, _cgen_offset, out _enableOrDisable);

		return _cgen_offset;
	}
	public int serialLength() {
		int _cgen_result = 0;
		_cgen_result += EnumCodec.SizeOfEnableOrDisableConfigFile(EnableOrDisable);
		return _cgen_result;
	}

	public override string ToString() {
		string _cgen_result = "{";
		_cgen_result += "enableOrDisable: ";
		// Boxing and calling ToString gives the enum member's name, or its number when the value
		// matches no defined member.
		_cgen_result += ((Object) EnableOrDisable).ToString();
		_cgen_result += "}\n";
		return _cgen_result;
	}
}
