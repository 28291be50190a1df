/*
 * Defines small value objects that turn one or a few fields into bytes and back. Each one writes
 * its fields in a fixed order into a caller's buffer, using PrimitiveCodec, EnumCodec or the
 * nested object's own read and write methods. Serialize and Deserialize take a start offset and
 * return the offset just past what they handled, so calls can be chained to lay several values end
 * to end. ToBytes asks the type's length method for an exact size, allocates that array and
 * serializes at 0, while the static FromBytes builds a default instance and deserializes into it.
 * SatelliteParameters is the one type here not declared as IGroupCodec and is reached through
 * SatelliteConfig. Wrappers holding a nested object create it in their parameterless constructor
 * so Deserialize has an instance to read into.
 */
using System;

using Oblania;

/// <summary>
/// Carries an opcode and a signed 32-bit CRC value, laid out opcode first and then the CRC as four
/// bytes; the total length therefore varies with however many bytes EnumCodec uses for the opcode.
/// </summary>
public class OpcodeCrcCheck : IGroupCodec {
	private EnumCodec.TUpdateLinearsWithStoredImageOpcode opcode;

	/// <summary>
	/// Stored as int, so a CRC value above int.MaxValue appears here as a negative number, and
	/// ToString prints it in decimal with a minus sign.
	/// </summary>
	private int expectedCrc;



	public EnumCodec.TUpdateLinearsWithStoredImageOpcode Opcode {
		get { return opcode; }
		set { opcode = value; }
	}

	public int ExpectedCrc {
		get { return expectedCrc; }
		set { expectedCrc = value; }
	}




	/// <summary>
	/// Leaves both fields at their defaults, which is the state FromBytes relies on before
	/// Deserialize overwrites them.
	/// </summary>
	public OpcodeCrcCheck() {
	}





	public OpcodeCrcCheck(EnumCodec.TUpdateLinearsWithStoredImageOpcode opcode
	                   , int expectedCrc
	                   ) {
		this.opcode = opcode;
		this.expectedCrc = expectedCrc;
	}



	/// <summary>
	/// Sizes the array from SerialLength before writing, so SerialLength and Serialize must cover
	/// the same fields at the same widths, or the write runs past the end or leaves trailing zero
	/// bytes.
	/// </summary>
	public byte[] ToBytes() {
		byte[] _buf = new byte[SerialLength()];
		Serialize(_buf, 0);
		return _buf;
	}


	/// <summary>
	/// Writes the opcode and then the CRC, returning the offset just past the CRC; the buffer needs
	/// SerialLength() bytes free from offset. If the opcode took one byte, starting at offset 10
	/// would return 15.
	/// </summary>
	public int Serialize(byte[] buffer, int offset) {
		offset = EnumCodec.WriteUpdateLinearsOpcode(buffer, offset, Opcode);
		offset = PrimitiveCodec.WriteInt32(buffer, offset, ExpectedCrc);
		return offset;
	}


	/// <summary>
	/// Reads from the start of the array; the one-argument overloads throughout this file all
	/// delegate this way.
	/// </summary>
	public static OpcodeCrcCheck FromBytes(byte[] data)
	{
		return FromBytes(data, 0);
	}


	/// <summary>
	/// Discards the end offset Deserialize returns, so a caller parsing more data after this value
	/// must compute it with SerialLength or call Deserialize itself.
	/// </summary>
	public static OpcodeCrcCheck FromBytes(byte[] data, int offset)
	{
		OpcodeCrcCheck _v = new OpcodeCrcCheck();
		_v.Deserialize(data, offset);
		return _v;
	}


	/// <summary>
	/// Reads in the same order Serialize writes and stores straight into the backing fields through
	/// out, bypassing the property setters.
	/// </summary>
	public int Deserialize(byte[] buffer, int offset)
	{
		offset = EnumCodec.ReadUpdateLinearsOpcode(buffer, offset, out opcode);
		offset = PrimitiveCodec.ReadInt32(buffer, offset, out expectedCrc);
		return offset;
	}


	/// <summary>
	/// Depends on the current Opcode value, so on a fresh instance it measures the default opcode,
	/// not whatever a buffer will later hold.
	/// </summary>
	public int SerialLength()
	{
		int _r = 0;
		_r += EnumCodec.GetUpdateLinearsOpcodeSize(Opcode);
		_r += 4; // 32 bit
		return _r;
	}


	/// <summary>
	/// Builds text such as {opcode: X, expectedCRC: 42} followed by a newline; the opcode goes
	/// through object's virtual ToString, so the value's own override supplies its text.
	/// </summary>
	public override string ToString()
	{
		string _s = "{";
		_s += "opcode: ";
			_s += ((object)Opcode).ToString();
		_s += ", ";
		_s += "expectedCRC: ";
			_s += ExpectedCrc.ToString();
		_s += "}\n";
		return _s;
	}
}

/// <summary>
/// Wraps a single hardware-type value whose byte width comes from EnumCodec.
/// </summary>
public class HardwareTypeInfo : IGroupCodec {
	private EnumCodec.HardwareType hardware;



	public EnumCodec.HardwareType Hardware {
		get { return hardware; }
		set { hardware = value; }
	}




	public HardwareTypeInfo() {
	}





	public HardwareTypeInfo(EnumCodec.HardwareType hardware) {
		this.hardware = hardware;
	}



	public byte[] ToBytes() {
		byte[] _buf = new byte[SerialLength()];
		Serialize(_buf, 0);
		return _buf;
	}


	/// <summary>
	/// Delegates entirely to EnumCodec and returns its end offset unchanged.
	/// </summary>
	public int Serialize(byte[] buffer, int offset) {
		offset = EnumCodec.WriteHardwareType(buffer, offset, Hardware);
		return offset;
	}


	public static HardwareTypeInfo FromBytes(byte[] data)
	{
		return FromBytes(data, 0);
	}


	public static HardwareTypeInfo FromBytes(byte[] data, int offset)
	{
		HardwareTypeInfo _v = new HardwareTypeInfo();
		_v.Deserialize(data, offset);
		return _v;
	}


	public int Deserialize(byte[] buffer, int offset)
	{
		offset = EnumCodec.ReadHardwareType(buffer, offset, out hardware);
		return offset;
	}


	/// <summary>
	/// Like the other enum-based sizes, this is evaluated on the current value rather than a fixed
	/// width.
	/// </summary>
	public int SerialLength()
	{
		int _r = 0;
		_r += EnumCodec.GetHardwareTypeSize(Hardware);
		return _r;
	}


	public override string ToString()
	{
		string _s = "{";
		_s += "hardwareType: ";
			_s += ((object)Hardware).ToString();
		_s += "}\n";
		return _s;
	}
}

/// <summary>
/// Pairs a hardware type with a FirmwareVersion2, written type first and version immediately after.
/// </summary>
public class HardwareVersionInfo : IGroupCodec {
	private EnumCodec.HardwareType hardware;

	private FirmwareVersion2 version;



	public EnumCodec.HardwareType Hardware {
		get { return hardware; }
		set { hardware = value; }
	}

	public FirmwareVersion2 Version {
		get { return version; }
		set { version = value; }
	}




	/// <summary>
	/// Creates the version object up front because Deserialize calls Version.Read on it rather than
	/// assigning a new one.
	/// </summary>
	public HardwareVersionInfo() {
		version = new FirmwareVersion2();
	}





	/// <summary>
	/// Serialize, Deserialize, SerialLength and ToString all call into the stored version, so
	/// whatever is passed here must be usable before any of them run.
	/// </summary>
	public HardwareVersionInfo(EnumCodec.HardwareType hardware
	                   , FirmwareVersion2 version
	                   ) {
		this.hardware = hardware;
		this.version = version;
	}



	public byte[] ToBytes() {
		byte[] _buf = new byte[SerialLength()];
		Serialize(_buf, 0);
		return _buf;
	}


	public int Serialize(byte[] buffer, int offset) {
		offset = EnumCodec.WriteHardwareType(buffer, offset, Hardware);
		offset = Version.Write(buffer, offset);
		return offset;
	}


	public static HardwareVersionInfo FromBytes(byte[] data)
	{
		return FromBytes(data, 0);
	}


	public static HardwareVersionInfo FromBytes(byte[] data, int offset)
	{
		HardwareVersionInfo _v = new HardwareVersionInfo();
		_v.Deserialize(data, offset);
		return _v;
	}


	/// <summary>
	/// The type is read first, then Version.Read continues from the offset that returned, so the
	/// version occupies the bytes right after the type.
	/// </summary>
	public int Deserialize(byte[] buffer, int offset)
	{
		offset = EnumCodec.ReadHardwareType(buffer, offset, out hardware);
		offset = Version.Read(buffer, offset);
		return offset;
	}


	/// <summary>
	/// Total is the enum's width plus whatever the version reports as its own size.
	/// </summary>
	public int SerialLength()
	{
		int _r = 0;
		_r += EnumCodec.GetHardwareTypeSize(Hardware);
		_r += Version.GetSize();
		return _r;
	}


	/// <summary>
	/// The version's ToString is inserted as is, so any trailing text it produces lands inside
	/// these braces.
	/// </summary>
	public override string ToString()
	{
		string _s = "{";
		_s += "hardwareType: ";
			_s += ((object)Hardware).ToString();
		_s += ", ";
		_s += "version: ";
			_s += Version.ToString();
		_s += "}\n";
		return _s;
	}
}

/// <summary>
/// Holds one EUI-64 value and forwards all byte handling to its serialize, deserialize and
/// serialLength methods, so the layout is entirely that type's.
/// </summary>
public class MacAddress3 : IGroupCodec {
	private Oblania.Generated.OblaniaEUI64 mac;



	public Oblania.Generated.OblaniaEUI64 Mac {
		get { return mac; }
		set { mac = value; }
	}




	/// <summary>
	/// Pre-creates the address object for Deserialize to read into.
	/// </summary>
	public MacAddress3() {
		mac = new Oblania.Generated.OblaniaEUI64();
	}





	/// <summary>
	/// As with the other wrappers, every codec method and ToString call into the stored value.
	/// </summary>
	public MacAddress3(Oblania.Generated.OblaniaEUI64 mac) {
		this.mac = mac;
	}



	public byte[] ToBytes() {
		byte[] _buf = new byte[SerialLength()];
		Serialize(_buf, 0);
		return _buf;
	}


	/// <summary>
	/// Adds no tag or length prefix, so the encoded form is only the address's own bytes.
	/// </summary>
	public int Serialize(byte[] buffer, int offset) {
		offset = Mac.serialize(buffer, offset);
		return offset;
	}


	public static MacAddress3 FromBytes(byte[] data)
	{
		return FromBytes(data, 0);
	}


	public static MacAddress3 FromBytes(byte[] data, int offset)
	{
		MacAddress3 _v = new MacAddress3();
		_v.Deserialize(data, offset);
		return _v;
	}


	public int Deserialize(byte[] buffer, int offset)
	{
		offset = Mac.deserialize(buffer, offset);
		return offset;
	}


	public int SerialLength()
	{
		int _r = 0;
		_r += Mac.serialLength();
		return _r;
	}


	public override string ToString()
	{
		string _s = "{";
		_s += "mac: ";
			_s += Mac.ToString();
		_s += "}\n";
		return _s;
	}
}

/// <summary>
/// Fixed sequence of eleven values: a 32-bit pan, the satellite type, then nine more 32-bit values.
/// It is not an IGroupCodec, and its length method is GetSerializedLength, which SatelliteConfig
/// calls.
/// </summary>
public class SatelliteParameters {
	private uint pan;

	private EnumCodec.TSatelliteType satelliteType;

	private uint logical;

	/// <summary>
	/// The Has* fields are full uint values written as four bytes each; nothing here limits them to
	/// 0 or 1, so any value round-trips.
	/// </summary>
	private uint hasKeypad;

	private uint hasDmx;

	private uint hasGreenPhy;

	private uint hasZigBee;

	private uint hasWifi;

	private uint hasEthernet;

	private uint hasDali;

	private uint hasAnalogIo;



	public uint Pan {
		get { return pan; }
		set { pan = value; }
	}

	public EnumCodec.TSatelliteType SatelliteType {
		get { return satelliteType; }
		set { satelliteType = value; }
	}

	public uint Logical {
		get { return logical; }
		set { logical = value; }
	}

	public uint HasKeypad {
		get { return hasKeypad; }
		set { hasKeypad = value; }
	}

	public uint HasDmx {
		get { return hasDmx; }
		set { hasDmx = value; }
	}

	public uint HasGreenPhy {
		get { return hasGreenPhy; }
		set { hasGreenPhy = value; }
	}

	public uint HasZigBee {
		get { return hasZigBee; }
		set { hasZigBee = value; }
	}

	public uint HasWifi {
		get { return hasWifi; }
		set { hasWifi = value; }
	}

	public uint HasEthernet {
		get { return hasEthernet; }
		set { hasEthernet = value; }
	}

	public uint HasDali {
		get { return hasDali; }
		set { hasDali = value; }
	}

	public uint HasAnalogIo {
		get { return hasAnalogIo; }
		set { hasAnalogIo = value; }
	}




	public SatelliteParameters() {
	}





	/// <summary>
	/// Parameters are positional and all but one are uint, so swapping two of them still compiles;
	/// their order matches the wire order used by Serialize.
	/// </summary>
	public SatelliteParameters(uint pan
	                   , EnumCodec.TSatelliteType satelliteType
	                   , uint logical
	                   , uint hasKeypad
	                   , uint hasDmx
	                   , uint hasGreenPhy
	                   , uint hasZigBee
	                   , uint hasWifi
	                   , uint hasEthernet
	                   , uint hasDali
	                   , uint hasAnalogIo
	                   ) {
		this.pan = pan;
		this.satelliteType = satelliteType;
		this.logical = logical;
		this.hasKeypad = hasKeypad;
		this.hasDmx = hasDmx;
		this.hasGreenPhy = hasGreenPhy;
		this.hasZigBee = hasZigBee;
		this.hasWifi = hasWifi;
		this.hasEthernet = hasEthernet;
		this.hasDali = hasDali;
		this.hasAnalogIo = hasAnalogIo;
	}



	public byte[] ToBytes() {
		byte[] _buf = new byte[GetSerializedLength()];
		Serialize(_buf, 0);
		return _buf;
	}


	/// <summary>
	/// Order is the wire layout: Deserialize and GetSerializedLength must list the same fields in
	/// the same order, or every value after the first mismatch shifts.
	/// </summary>
	public int Serialize(byte[] buffer, int offset) {
		offset = PrimitiveCodec.WriteUInt32(buffer, offset, Pan);
		offset = EnumCodec.WriteSatelliteType(buffer, offset, SatelliteType);
		offset = PrimitiveCodec.WriteUInt32(buffer, offset, Logical);
		offset = PrimitiveCodec.WriteUInt32(buffer, offset, HasKeypad);
		offset = PrimitiveCodec.WriteUInt32(buffer, offset, HasDmx);
		offset = PrimitiveCodec.WriteUInt32(buffer, offset, HasGreenPhy);
		offset = PrimitiveCodec.WriteUInt32(buffer, offset, HasZigBee);
		offset = PrimitiveCodec.WriteUInt32(buffer, offset, HasWifi);
		offset = PrimitiveCodec.WriteUInt32(buffer, offset, HasEthernet);
		offset = PrimitiveCodec.WriteUInt32(buffer, offset, HasDali);
		offset = PrimitiveCodec.WriteUInt32(buffer, offset, HasAnalogIo);
		return offset;
	}


	public static SatelliteParameters FromBytes(byte[] data)
	{
		return FromBytes(data, 0);
	}


	public static SatelliteParameters FromBytes(byte[] data, int offset)
	{
		SatelliteParameters _v = new SatelliteParameters();
		_v.Deserialize(data, offset);
		return _v;
	}


	public int Deserialize(byte[] buffer, int offset)
	{
		offset = PrimitiveCodec.ReadUInt32(buffer, offset, out pan);
		offset = EnumCodec.ReadSatelliteType(buffer, offset, out satelliteType);
		offset = PrimitiveCodec.ReadUInt32(buffer, offset, out logical);
		offset = PrimitiveCodec.ReadUInt32(buffer, offset, out hasKeypad);
		offset = PrimitiveCodec.ReadUInt32(buffer, offset, out hasDmx);
		offset = PrimitiveCodec.ReadUInt32(buffer, offset, out hasGreenPhy);
		offset = PrimitiveCodec.ReadUInt32(buffer, offset, out hasZigBee);
		offset = PrimitiveCodec.ReadUInt32(buffer, offset, out hasWifi);
		offset = PrimitiveCodec.ReadUInt32(buffer, offset, out hasEthernet);
		offset = PrimitiveCodec.ReadUInt32(buffer, offset, out hasDali);
		offset = PrimitiveCodec.ReadUInt32(buffer, offset, out hasAnalogIo);
		return offset;
	}


	/// <summary>
	/// Ten 4-byte fields give 40 bytes, plus the satellite type's width; with a one-byte type the
	/// total would be 41. Each literal 4 pairs with one WriteUInt32 in Serialize.
	/// </summary>
	public int GetSerializedLength()
	{
		int _r = 0;
		_r += 4;
		_r += EnumCodec.GetSatelliteTypeSize(SatelliteType);
		_r += 4;
		_r += 4;
		_r += 4;
		_r += 4;
		_r += 4;
		_r += 4;
		_r += 4;
		_r += 4;
		_r += 4;
		return _r;
	}


	/// <summary>
	/// Prints every uint as 0x and eight lowercase hex digits, so a pan of 255 gives 0x000000ff;
	/// labels such as hasDMX and hasDALI are spelled differently from the property names.
	/// </summary>
	public override string ToString()
	{
		string _s = "{";
		_s += "pan: ";
			_s += "0x" + Pan.ToString("x8");
		_s += ", ";
		_s += "satelliteType: ";
			_s += ((object)SatelliteType).ToString();
		_s += ", ";
		_s += "logical: ";
			_s += "0x" + Logical.ToString("x8");
		_s += ", ";
		_s += "hasKeypad: ";
			_s += "0x" + HasKeypad.ToString("x8");
		_s += ", ";
		_s += "hasDMX: ";
			_s += "0x" + HasDmx.ToString("x8");
		_s += ", ";
		_s += "hasGreenPhy: ";
			_s += "0x" + HasGreenPhy.ToString("x8");
		_s += ", ";
		_s += "hasZigBee: ";
			_s += "0x" + HasZigBee.ToString("x8");
		_s += ", ";
		_s += "hasWifi: ";
			_s += "0x" + HasWifi.ToString("x8");
		_s += ", ";
		_s += "hasEthernet: ";
			_s += "0x" + HasEthernet.ToString("x8");
		_s += ", ";
		_s += "hasDALI: ";
			_s += "0x" + HasDali.ToString("x8");
		_s += ", ";
		_s += "hasAnalogIO: ";
			_s += "0x" + HasAnalogIo.ToString("x8");
		_s += "}\n";
		return _s;
	}
}

/// <summary>
/// Adds no bytes of its own, so its encoded form is exactly the parameters' bytes; it supplies the
/// IGroupCodec surface the parameters class lacks.
/// </summary>
public class SatelliteConfig : IGroupCodec {
	private SatelliteParameters parameters;



	public SatelliteParameters Parameters {
		get { return parameters; }
		set { parameters = value; }
	}




	/// <summary>
	/// Creates the parameters object so Deserialize can fill it in place.
	/// </summary>
	public SatelliteConfig() {
		parameters = new SatelliteParameters();
	}





	public SatelliteConfig(SatelliteParameters parameters) {
		this.parameters = parameters;
	}



	public byte[] ToBytes() {
		byte[] _buf = new byte[SerialLength()];
		Serialize(_buf, 0);
		return _buf;
	}


	public int Serialize(byte[] buffer, int offset) {
		offset = Parameters.Serialize(buffer, offset);
		return offset;
	}


	public static SatelliteConfig FromBytes(byte[] data)
	{
		return FromBytes(data, 0);
	}


	public static SatelliteConfig FromBytes(byte[] data, int offset)
	{
		SatelliteConfig _v = new SatelliteConfig();
		_v.Deserialize(data, offset);
		return _v;
	}


	public int Deserialize(byte[] buffer, int offset)
	{
		offset = Parameters.Deserialize(buffer, offset);
		return offset;
	}


	/// <summary>
	/// Calls GetSerializedLength because SatelliteParameters has no SerialLength method.
	/// </summary>
	public int SerialLength()
	{
		int _r = 0;
		_r += Parameters.GetSerializedLength();
		return _r;
	}


	/// <summary>
	/// The inner ToString already ends with "}\n", so this result ends with "}\n}\n".
	/// </summary>
	public override string ToString()
	{
		string _s = "{";
		_s += "satParams: ";
			_s += Parameters.ToString();
		_s += "}\n";
		return _s;
	}
}

/// <summary>
/// Wraps NetworkParameters with no extra bytes; that type's SerializeTo, DeserializeFrom and
/// GetSerializedLength define the whole layout.
/// </summary>
public class NetworkParamsMessage2 : IGroupCodec {
	private NetworkParameters networkParameters;



	public NetworkParameters NetworkParameters {
		get { return networkParameters; }
		set { networkParameters = value; }
	}




	/// <summary>
	/// Pre-creates the parameters for Deserialize to read into.
	/// </summary>
	public NetworkParamsMessage2() {
		networkParameters = new NetworkParameters();
	}





	public NetworkParamsMessage2(NetworkParameters networkParameters) {
		this.networkParameters = networkParameters;
	}



	public byte[] ToBytes() {
		byte[] _buf = new byte[SerialLength()];
		Serialize(_buf, 0);
		return _buf;
	}


	public int Serialize(byte[] buffer, int offset) {
		offset = NetworkParameters.SerializeTo(buffer, offset);
		return offset;
	}


	public static NetworkParamsMessage2 FromBytes(byte[] data)
	{
		return FromBytes(data, 0);
	}


	public static NetworkParamsMessage2 FromBytes(byte[] data, int offset)
	{
		NetworkParamsMessage2 _v = new NetworkParamsMessage2();
		_v.Deserialize(data, offset);
		return _v;
	}


	public int Deserialize(byte[] buffer, int offset)
	{
		offset = NetworkParameters.DeserializeFrom(buffer, offset);
		return offset;
	}


	public int SerialLength()
	{
		int _r = 0;
		_r += NetworkParameters.GetSerializedLength();
		return _r;
	}


	public override string ToString()
	{
		string _s = "{";
		_s += "networkParams: ";
			_s += NetworkParameters.ToString();
		_s += "}\n";
		return _s;
	}
}

/// <summary>
/// A single byte, so SerialLength always returns 1.
/// </summary>
public class ChannelNumber : IGroupCodec {
	private byte channel;



	public byte Channel {
		get { return channel; }
		set { channel = value; }
	}




	public ChannelNumber() {
	}





	public ChannelNumber(byte channel) {
		this.channel = channel;
	}



	public byte[] ToBytes() {
		byte[] _buf = new byte[SerialLength()];
		Serialize(_buf, 0);
		return _buf;
	}


	public int Serialize(byte[] buffer, int offset) {
		offset = PrimitiveCodec.WriteByte(buffer, offset, Channel);
		return offset;
	}


	public static ChannelNumber FromBytes(byte[] data)
	{
		return FromBytes(data, 0);
	}


	public static ChannelNumber FromBytes(byte[] data, int offset)
	{
		ChannelNumber _v = new ChannelNumber();
		_v.Deserialize(data, offset);
		return _v;
	}


	public int Deserialize(byte[] buffer, int offset)
	{
		offset = PrimitiveCodec.ReadByte(buffer, offset, out channel);
		return offset;
	}


	public int SerialLength()
	{
		int _r = 0;
		_r++;
		return _r;
	}


	/// <summary>
	/// Two hex digits, so channel 10 prints as 0x0a.
	/// </summary>
	public override string ToString()
	{
		string _s = "{";
		_s += "channel: ";
			_s += "0x" + Channel.ToString("x2");
		_s += "}\n";
		return _s;
	}
}

/// <summary>
/// Three independent bytes written in the order PA, PB, PC with no separator, three bytes in total.
/// </summary>
public class ColorCoefficients : IGroupCodec {
	private byte pa;

	private byte pb;

	private byte pc;



	public byte PA {
		get { return pa; }
		set { pa = value; }
	}

	public byte PB {
		get { return pb; }
		set { pb = value; }
	}

	public byte PC {
		get { return pc; }
		set { pc = value; }
	}




	public ColorCoefficients() {
	}





	public ColorCoefficients(byte pa
	                   , byte pb
	                   , byte pc
	                   ) {
		this.pa = pa;
		this.pb = pb;
		this.pc = pc;
	}



	public byte[] ToBytes() {
		byte[] _buf = new byte[SerialLength()];
		Serialize(_buf, 0);
		return _buf;
	}


	public int Serialize(byte[] buffer, int offset) {
		offset = PrimitiveCodec.WriteByte(buffer, offset, PA);
		offset = PrimitiveCodec.WriteByte(buffer, offset, PB);
		offset = PrimitiveCodec.WriteByte(buffer, offset, PC);
		return offset;
	}


	public static ColorCoefficients FromBytes(byte[] data)
	{
		return FromBytes(data, 0);
	}


	public static ColorCoefficients FromBytes(byte[] data, int offset)
	{
		ColorCoefficients _v = new ColorCoefficients();
		_v.Deserialize(data, offset);
		return _v;
	}


	public int Deserialize(byte[] buffer, int offset)
	{
		offset = PrimitiveCodec.ReadByte(buffer, offset, out pa);
		offset = PrimitiveCodec.ReadByte(buffer, offset, out pb);
		offset = PrimitiveCodec.ReadByte(buffer, offset, out pc);
		return offset;
	}


	/// <summary>
	/// One increment per byte written in Serialize; adding a field means adding one here too.
	/// </summary>
	public int SerialLength()
	{
		int _r = 0;
		_r++;
		_r++;
		_r++;
		return _r;
	}


	public override string ToString()
	{
		string _s = "{";
		_s += "PA: ";
			_s += "0x" + PA.ToString("x2");
		_s += ", ";
		_s += "PB: ";
			_s += "0x" + PB.ToString("x2");
		_s += ", ";
		_s += "PC: ";
			_s += "0x" + PC.ToString("x2");
		_s += "}\n";
		return _s;
	}
}

/// <summary>
/// Wraps RatioSet, forwarding to its WriteTo, ReadFrom and GetSerializedSize.
/// </summary>
public class DataSectionMessage : IGroupCodec {
	private RatioSet dataSection;



	public RatioSet DataSection {
		get { return dataSection; }
		set { dataSection = value; }
	}




	/// <summary>
	/// Created so Deserialize has an object to read into.
	/// </summary>
	public DataSectionMessage() {
		dataSection = new RatioSet();
	}





	public DataSectionMessage(RatioSet dataSection) {
		this.dataSection = dataSection;
	}



	public byte[] ToBytes() {
		byte[] _buf = new byte[SerialLength()];
		Serialize(_buf, 0);
		return _buf;
	}


	public int Serialize(byte[] buffer, int offset) {
		offset = DataSection.WriteTo(buffer, offset);
		return offset;
	}


	public static DataSectionMessage FromBytes(byte[] data)
	{
		return FromBytes(data, 0);
	}


	public static DataSectionMessage FromBytes(byte[] data, int offset)
	{
		DataSectionMessage _v = new DataSectionMessage();
		_v.Deserialize(data, offset);
		return _v;
	}


	public int Deserialize(byte[] buffer, int offset)
	{
		offset = DataSection.ReadFrom(buffer, offset);
		return offset;
	}


	public int SerialLength()
	{
		int _r = 0;
		_r += DataSection.GetSerializedSize();
		return _r;
	}


	public override string ToString()
	{
		string _s = "{";
		_s += "data: ";
			_s += DataSection.ToString();
		_s += "}\n";
		return _s;
	}
}

/// <summary>
/// Wraps CalibrationSamples; that type's Write, Read and GetSize determine the bytes and the
/// length.
/// </summary>
public class RawDataMessage : IGroupCodec {
	private CalibrationSamples rawData;



	public CalibrationSamples RawData {
		get { return rawData; }
		set { rawData = value; }
	}




	/// <summary>
	/// Created so Deserialize has an object to read into.
	/// </summary>
	public RawDataMessage() {
		rawData = new CalibrationSamples();
	}





	public RawDataMessage(CalibrationSamples rawData) {
		this.rawData = rawData;
	}



	public byte[] ToBytes() {
		byte[] _buf = new byte[SerialLength()];
		Serialize(_buf, 0);
		return _buf;
	}


	public int Serialize(byte[] buffer, int offset) {
		offset = RawData.Write(buffer, offset);
		return offset;
	}


	public static RawDataMessage FromBytes(byte[] data)
	{
		return FromBytes(data, 0);
	}


	public static RawDataMessage FromBytes(byte[] data, int offset)
	{
		RawDataMessage _v = new RawDataMessage();
		_v.Deserialize(data, offset);
		return _v;
	}


	public int Deserialize(byte[] buffer, int offset)
	{
		offset = RawData.Read(buffer, offset);
		return offset;
	}


	public int SerialLength()
	{
		int _r = 0;
		_r += RawData.GetSize();
		return _r;
	}


	public override string ToString()
	{
		string _s = "{";
		_s += "data: ";
			_s += RawData.ToString();
		_s += "}\n";
		return _s;
	}
}

/// <summary>
/// Wraps Coordinate16, forwarding to its Write, Read and GetSize; its ToString label is xy.
/// </summary>
public class Point2DMessage : IGroupCodec {
	private Coordinate16 point;



	public Coordinate16 Point {
		get { return point; }
		set { point = value; }
	}




	/// <summary>
	/// Created so Deserialize has an object to read into.
	/// </summary>
	public Point2DMessage() {
		point = new Coordinate16();
	}





	public Point2DMessage(Coordinate16 point) {
		this.point = point;
	}



	public byte[] ToBytes() {
		byte[] _buf = new byte[SerialLength()];
		Serialize(_buf, 0);
		return _buf;
	}


	public int Serialize(byte[] buffer, int offset) {
		offset = Point.Write(buffer, offset);
		return offset;
	}


	public static Point2DMessage FromBytes(byte[] data)
	{
		return FromBytes(data, 0);
	}


	public static Point2DMessage FromBytes(byte[] data, int offset)
	{
		Point2DMessage _v = new Point2DMessage();
		_v.Deserialize(data, offset);
		return _v;
	}


	public int Deserialize(byte[] buffer, int offset)
	{
		offset = Point.Read(buffer, offset);
		return offset;
	}


	public int SerialLength()
	{
		int _r = 0;
		_r += Point.GetSize();
		return _r;
	}


	public override string ToString()
	{
		string _s = "{";
		_s += "xy: ";
			_s += Point.ToString();
		_s += "}\n";
		return _s;
	}
}

/// <summary>
/// One unsigned 16-bit value, two bytes in total.
/// </summary>
public class StepMessage : IGroupCodec {
	private ushort step;



	public ushort Step {
		get { return step; }
		set { step = value; }
	}




	public StepMessage() {
	}





	public StepMessage(ushort step) {
		this.step = step;
	}



	public byte[] ToBytes() {
		byte[] _buf = new byte[SerialLength()];
		Serialize(_buf, 0);
		return _buf;
	}


	public int Serialize(byte[] buffer, int offset) {
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, Step);
		return offset;
	}


	public static StepMessage FromBytes(byte[] data)
	{
		return FromBytes(data, 0);
	}


	public static StepMessage FromBytes(byte[] data, int offset)
	{
		StepMessage _v = new StepMessage();
		_v.Deserialize(data, offset);
		return _v;
	}


	public int Deserialize(byte[] buffer, int offset)
	{
		offset = PrimitiveCodec.ReadUInt16(buffer, offset, out step);
		return offset;
	}


	public int SerialLength()
	{
		int _r = 0;
		_r += 2; // 16 bit
		return _r;
	}


	/// <summary>
	/// Four hex digits, so a step of 300 prints as 0x012c.
	/// </summary>
	public override string ToString()
	{
		string _s = "{";
		_s += "step: ";
			_s += "0x" + Step.ToString("x4");
		_s += "}\n";
		return _s;
	}
}

/// <summary>
/// Wraps BrightnessCurve through its WriteTo, ReadFrom and GetSize; its ToString label is
/// dim_curve.
/// </summary>
public class DimCurveMessage : IGroupCodec {
	private BrightnessCurve dimCurve;



	public BrightnessCurve DimCurve {
		get { return dimCurve; }
		set { dimCurve = value; }
	}




	/// <summary>
	/// Created so Deserialize has an object to read into.
	/// </summary>
	public DimCurveMessage() {
		dimCurve = new BrightnessCurve();
	}





	public DimCurveMessage(BrightnessCurve dimCurve) {
		this.dimCurve = dimCurve;
	}



	public byte[] ToBytes() {
		byte[] _buf = new byte[SerialLength()];
		Serialize(_buf, 0);
		return _buf;
	}


	public int Serialize(byte[] buffer, int offset) {
		offset = DimCurve.WriteTo(buffer, offset);
		return offset;
	}


	public static DimCurveMessage FromBytes(byte[] data)
	{
		return FromBytes(data, 0);
	}


	public static DimCurveMessage FromBytes(byte[] data, int offset)
	{
		DimCurveMessage _v = new DimCurveMessage();
		_v.Deserialize(data, offset);
		return _v;
	}


	public int Deserialize(byte[] buffer, int offset)
	{
		offset = DimCurve.ReadFrom(buffer, offset);
		return offset;
	}


	public int SerialLength()
	{
		int _r = 0;
		_r += DimCurve.GetSize();
		return _r;
	}


	public override string ToString()
	{
		string _s = "{";
		_s += "dim_curve: ";
			_s += DimCurve.ToString();
		_s += "}\n";
		return _s;
	}
}

/// <summary>
/// Same two-byte layout as StepMessage, differing only in the field and the rev label.
/// </summary>
public class RevisionMessage : IGroupCodec {
	private ushort revision;



	public ushort Revision {
		get { return revision; }
		set { revision = value; }
	}




	public RevisionMessage() {
	}





	public RevisionMessage(ushort revision) {
		this.revision = revision;
	}



	public byte[] ToBytes() {
		byte[] _buf = new byte[SerialLength()];
		Serialize(_buf, 0);
		return _buf;
	}


	public int Serialize(byte[] buffer, int offset) {
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, Revision);
		return offset;
	}


	public static RevisionMessage FromBytes(byte[] data)
	{
		return FromBytes(data, 0);
	}


	public static RevisionMessage FromBytes(byte[] data, int offset)
	{
		RevisionMessage _v = new RevisionMessage();
		_v.Deserialize(data, offset);
		return _v;
	}


	public int Deserialize(byte[] buffer, int offset)
	{
		offset = PrimitiveCodec.ReadUInt16(buffer, offset, out revision);
		return offset;
	}


	public int SerialLength()
	{
		int _r = 0;
		_r += 2; // 16 bit
		return _r;
	}


	/// <summary>
	/// A revision of 4 prints as 0x0004.
	/// </summary>
	public override string ToString()
	{
		string _s = "{";
		_s += "rev: ";
			_s += "0x" + Revision.ToString("x4");
		_s += "}\n";
		return _s;
	}
}
