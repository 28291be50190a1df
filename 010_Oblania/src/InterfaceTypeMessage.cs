/*
 * Carries one interface-type enum value, and EnumCodec supplies its encoding, decoding and size,
 * so the byte layout is whatever EnumCodec defines. The size is asked for the current value, and
 * ToBytes relies on it matching exactly what WriteInterfaceType writes from offset 0.
 */
using System;


public class InterfaceTypeMessage : SerializableBase {
	// Fields
	private EnumCodec.InterfaceType _interfaceType;

	// Accessors
	public EnumCodec.InterfaceType InterfaceType { get { return _interfaceType; } set { _interfaceType = value; } }

	// Constructors
	public InterfaceTypeMessage() {}
	public InterfaceTypeMessage(EnumCodec.InterfaceType interfaceType) {
		_interfaceType = interfaceType;
	}

	public byte[] ToBytes() {
		byte[] _cgen_result = new byte[serialLength()];
		serialize(_cgen_result, 0);
		return _cgen_result;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteInterfaceType(_cgen_dest, _cgen_offset, InterfaceType);

		return _cgen_offset;
	}

	public static InterfaceTypeMessage FromBytes(byte[] bytes) {
		return FromBytes(bytes, 0);
	}
	public static InterfaceTypeMessage FromBytes(byte[] bytes, int offset) {
		InterfaceTypeMessage _cgen_result = new InterfaceTypeMessage();
		_cgen_result.deserialize(bytes, offset);
		return _cgen_result;
	}
	/// <summary>
	/// Overwrites the field through the out parameter and returns the offset that EnumCodec reports
	/// past the value.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadInterfaceType(_cgen_src, _cgen_offset, out _interfaceType);

		return _cgen_offset;
	}
	public int serialLength() {
		int _cgen_result = 0;
		_cgen_result += EnumCodec.InterfaceTypeLength(InterfaceType);
		return _cgen_result;
	}

	public override string ToString() {
		string _cgen_result = "{";
		_cgen_result += "iface: ";
		// Prints the member name, or the number when the value is undefined.
		_cgen_result += ((Object) InterfaceType).ToString();
		_cgen_result += "}\n";
		return _cgen_result;
	}
}
