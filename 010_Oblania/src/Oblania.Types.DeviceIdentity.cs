/*
 * Defines serializable messages that each turn their fields into a byte array and rebuild
 * themselves from one, all through the same IMatrixSerializer shape. ToBytes asks MatrixLength for
 * the exact size, allocates that many bytes and calls WriteMatrix from offset 0. FromBytes builds
 * a default instance and calls ReadMatrix, so any nested objects must already exist before
 * reading. Every WriteMatrix and ReadMatrix takes a position, passes it through each field codec
 * in a fixed order and returns the offset just past the last byte. Writer, reader and length must
 * therefore visit the same fields in the same order.
 */
using System;
using Oblania.Generated;

/// <summary>
/// Wraps a single Record3 and delegates all encoding, decoding and sizing to it.
/// </summary>
public class PayloadMessage : IMatrixSerializer {
    private Record3 payload;
    public Record3 Payload { get { return payload; } set { payload = value; } }
    public PayloadMessage() {
        // ReadMatrix calls ReadFrom on this object rather than creating a new one, so the default
        // constructor must supply it.
        payload = new Record3();
    }
    public PayloadMessage(Record3 payloadValue)
    {
        payload = payloadValue;
    }
    
    /// <summary>
    /// Sizes the array from MatrixLength before writing, so the buffer is exactly as long as the
    /// bytes WriteMatrix emits, provided both agree.
    /// </summary>
    public byte[] ToBytes() {
        byte[] result = new byte[MatrixLength()];
        WriteMatrix(result, 0);
        return result;
    }
    /// <summary>
    /// Appends the payload at position and returns the next free offset, so callers can chain
    /// further writes after this message.
    /// </summary>
    public int WriteMatrix(byte[] buffer, int position) {
        position = Payload.WriteTo(buffer, position);
        return position;
    }
    public static PayloadMessage FromBytes(byte[] data) {
        return FromBytes(data, 0);
    }
    /// <summary>
    /// Decodes starting at the given offset; the end offset that ReadMatrix returns is discarded,
    /// so callers needing it should call ReadMatrix directly.
    /// </summary>
    public static PayloadMessage FromBytes(byte[] data, int start) {
        PayloadMessage message = new PayloadMessage();
        message.ReadMatrix(data, start);
        return message;
    }
    /// <summary>
    /// Fills the existing Payload instance from the buffer and returns the offset after the
    /// consumed bytes.
    /// </summary>
    public int ReadMatrix(byte[] buffer, int position) {
        position = Payload.ReadFrom(buffer, position);
        return position;
    }
    /// <summary>
    /// The length equals the payload's own reported size, because the message adds no framing bytes
    /// of its own.
    /// </summary>
    public int MatrixLength() {
        int result = 0;
        result += Payload.GetSize();
        return result;
    }
    /// <summary>
    /// Builds a readable form by wrapping the payload text in fixed strings taken from
    /// StringLookup.
    /// </summary>
    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(92774);
        result += Payload.ToString();
        result += StringLookup.GetString(24020);
        return result;
    }
}

/// <summary>
/// Carries one PAMode value, encoded and sized by EnumCodec helpers instead of a fixed byte count.
/// </summary>
public class PaModeMessage : IMatrixSerializer {
    private EnumCodec.PAMode paMode;
    public EnumCodec.PAMode PaMode { get { return paMode; } set { paMode = value; } }
    public PaModeMessage() {
    }
    public PaModeMessage(EnumCodec.PAMode paModeValue)
    {
        paMode = paModeValue;
    }
    
    public byte[] ToBytes() {
        byte[] result = new byte[MatrixLength()];
        WriteMatrix(result, 0);
        return result;
    }
    public int WriteMatrix(byte[] buffer, int position) {
        position = EnumCodec.WritePAMode(buffer, position, PaMode);
        return position;
    }
    public static PaModeMessage FromBytes(byte[] data) {
        return FromBytes(data, 0);
    }
    public static PaModeMessage FromBytes(byte[] data, int start) {
        PaModeMessage message = new PaModeMessage();
        message.ReadMatrix(data, start);
        return message;
    }
    public int ReadMatrix(byte[] buffer, int position) {
        // Reads straight into the backing field through out, because a property cannot be passed
        // as an out argument.
        position = EnumCodec.ReadPAMode(buffer, position, out paMode);
        return position;
    }
    public int MatrixLength() {
        int result = 0;
        // The size is asked of EnumCodec for the current value, so the length follows whatever
        // width that codec uses for this mode.
        result += EnumCodec.GetPAModeSize(PaMode);
        return result;
    }
    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(20176);
        result += ((object) PaMode).ToString();
        result += StringLookup.GetString(24020);
        return result;
    }
}

/// <summary>
/// Holds a fixed set of numeric limits plus a mode, written back to back with no padding or field
/// tags.
/// </summary>
public class PaConfig : IMatrixSerializer {
    private ushort lowLimit;
    private ushort highLimit;
    private EnumCodec.PAMode mode;
    private short offset;
    private sbyte step;
    private ushort timeout;
    public ushort LowLimit { get { return lowLimit; } set { lowLimit = value; } }
    public ushort HighLimit { get { return highLimit; } set { highLimit = value; } }
    public EnumCodec.PAMode Mode { get { return mode; } set { mode = value; } }
    public short Offset { get { return offset; } set { offset = value; } }
    public sbyte Step { get { return step; } set { step = value; } }
    public ushort Timeout { get { return timeout; } set { timeout = value; } }
    public PaConfig() {
    }
    public PaConfig(ushort lowLimitValue, ushort highLimitValue, EnumCodec.PAMode modeValue, short offsetValue, sbyte stepValue, ushort timeoutValue)
    {
        lowLimit = lowLimitValue;
        highLimit = highLimitValue;
        mode = modeValue;
        offset = offsetValue;
        step = stepValue;
        timeout = timeoutValue;
    }
    
    public byte[] ToBytes() {
        byte[] result = new byte[MatrixLength()];
        WriteMatrix(result, 0);
        return result;
    }
    /// <summary>
    /// Field order here is the wire layout: lowLimit, highLimit, mode, offset, step, timeout.
    /// ReadMatrix and MatrixLength repeat the same order.
    /// </summary>
    public int WriteMatrix(byte[] buffer, int position) {
        position = BigEndianCodec.WriteUInt16(buffer, position, LowLimit);
        position = BigEndianCodec.WriteUInt16(buffer, position, HighLimit);
        position = EnumCodec.WritePAMode(buffer, position, Mode);
        position = BigEndianCodec.WriteInt16(buffer, position, Offset);
        position = BigEndianCodec.WriteSByte(buffer, position, Step);
        position = BigEndianCodec.WriteUInt16(buffer, position, Timeout);
        return position;
    }
    public static PaConfig FromBytes(byte[] data) {
        return FromBytes(data, 0);
    }
    public static PaConfig FromBytes(byte[] data, int start) {
        PaConfig message = new PaConfig();
        message.ReadMatrix(data, start);
        return message;
    }
    /// <summary>
    /// Each value goes into its backing field through out, and each call returns the position for
    /// the next one. Reordering any line would shift every later field.
    /// </summary>
    public int ReadMatrix(byte[] buffer, int position) {
        position = BigEndianCodec.ReadUInt16(buffer, position, out lowLimit);
        position = BigEndianCodec.ReadUInt16(buffer, position, out highLimit);
        position = EnumCodec.ReadPAMode(buffer, position, out mode);
        position = BigEndianCodec.ReadInt16(buffer, position, out offset);
        position = BigEndianCodec.ReadSByte(buffer, position, out step);
        position = BigEndianCodec.ReadUInt16(buffer, position, out timeout);
        return position;
    }
    /// <summary>
    /// Fixed widths are 2+2+2+1+2, so the total is 9 plus the mode's encoded size; with a one-byte
    /// mode that gives 10.
    /// </summary>
    public int MatrixLength() {
        int result = 0;
        result += 2;
        result += 2;
        result += EnumCodec.GetPAModeSize(Mode);
        result += 2;
        result += 1;
        result += 2;
        return result;
    }
    /// <summary>
    /// Concatenates each field's label and value in wire order. The unsigned fields are formatted
    /// with a format string from StringLookup, while Offset and Step use their default ToString.
    /// </summary>
    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(92758);
        result = result + StringLookup.GetString(23326) + LowLimit.ToString(StringLookup.GetString(23325));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(92767);
        result = result + StringLookup.GetString(23326) + HighLimit.ToString(StringLookup.GetString(23325));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(92740);
        result += ((object) Mode).ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(92749);
        result += Offset.ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(92732);
        result += Step.ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(92716);
        result = result + StringLookup.GetString(23326) + Timeout.ToString(StringLookup.GetString(23325));
        result += StringLookup.GetString(24020);
        return result;
    }
}

/// <summary>
/// Packs a header block, a level, lamp options and one shared byte holding a 4-bit intensity and
/// four single-bit flags.
/// </summary>
public class LampStateMessage2 : IMatrixSerializer {
    private CodecBlock header;
    private ushort level;
    private EnumCodec.SetLampStateOptions options;
    private uint intensity;
    private uint flagA;
    private uint flagB;
    private uint flagC;
    private uint flagD;
    public CodecBlock Header { get { return header; } set { header = value; } }
    public ushort Level { get { return level; } set { level = value; } }
    public EnumCodec.SetLampStateOptions Options { get { return options; } set { options = value; } }
    public uint Intensity { get { return intensity; } set { intensity = value; } }
    public uint FlagA { get { return flagA; } set { flagA = value; } }
    public uint FlagB { get { return flagB; } set { flagB = value; } }
    public uint FlagC { get { return flagC; } set { flagC = value; } }
    public uint FlagD { get { return flagD; } set { flagD = value; } }
    public LampStateMessage2() {
        header = new CodecBlock();
    }
    public LampStateMessage2(CodecBlock headerValue, ushort levelValue, EnumCodec.SetLampStateOptions optionsValue, uint intensityValue, uint flagAValue, uint flagBValue, uint flagCValue, uint flagDValue)
    {
        header = headerValue;
        level = levelValue;
        options = optionsValue;
        intensity = intensityValue;
        flagA = flagAValue;
        flagB = flagBValue;
        flagC = flagCValue;
        flagD = flagDValue;
    }
    
    public byte[] ToBytes() {
        byte[] result = new byte[MatrixLength()];
        WriteMatrix(result, 0);
        return result;
    }
    /// <summary>
    /// After the header, level and options, the last byte packs Intensity in bits 7-4 and FlagA to
    /// FlagD in bits 3, 2, 1 and 0. For example Intensity 0xA with FlagA 1, FlagB 0, FlagC 1, FlagD
    /// 0 gives 0xA0 | 0x08 | 0x02 = 0xAA.
    /// </summary>
    public int WriteMatrix(byte[] buffer, int position) {
        position = Header.WriteVector(buffer, position);
        position = BigEndianCodec.WriteUInt16(buffer, position, Level);
        position = EnumCodec.WriteLampStateOptions(buffer, position, Options);
        // Zeroes the shared byte first, because the following lines only OR bits in, and stale
        // buffer contents would otherwise leak into the result.
        Array.Clear(buffer, position, 1);
        uint intensityBits = Intensity;
        // Only the low four bits of Intensity survive, so a value of 18 is written as 2; the same
        // applies to each flag, which keeps just bit 0.
        buffer[position] |= (byte)((intensityBits & 15) << 4);
        uint flagABit = FlagA;
        buffer[position] |= (byte)((flagABit & 1) << 3);
        uint flagBBit = FlagB;
        buffer[position] |= (byte)((flagBBit & 1) << 2);
        uint flagCBit = FlagC;
        buffer[position] |= (byte)((flagCBit & 1) << 1);
        uint flagDBit = FlagD;
        buffer[position] |= (byte)(flagDBit & 1);
        // Advances past the single packed byte only after all five fields have been merged into
        // it.
        position++;
        return position;
    }
    public static LampStateMessage2 FromBytes(byte[] data) {
        return FromBytes(data, 0);
    }
    public static LampStateMessage2 FromBytes(byte[] data, int start) {
        LampStateMessage2 message = new LampStateMessage2();
        message.ReadMatrix(data, start);
        return message;
    }
    /// <summary>
    /// Reverses WriteMatrix: the header, level and options are decoded first, then the five bit
    /// fields are taken from the same byte at position.
    /// </summary>
    public int ReadMatrix(byte[] buffer, int position) {
        position = Header.ReadVector(buffer, position);
        position = BigEndianCodec.ReadUInt16(buffer, position, out level);
        position = EnumCodec.ReadLampStateOptions(buffer, position, out options);
        uint intensityBits = 0;
        // Shifting the zero start value adds nothing, so the result is simply bits 7-4 of the
        // byte, a value from 0 to 15.
        intensityBits = (uint)((intensityBits << 4) | ((uint)((buffer[position] >> 4) & 15)));
        Intensity = intensityBits;
        uint flagABit = 0;
        // Each flag is isolated by shifting its bit down to position 0 and masking with 1, giving
        // 0 or 1.
        flagABit = (uint)((flagABit << 1) | ((uint)((buffer[position] >> 3) & 1)));
        FlagA = flagABit;
        uint flagBBit = 0;
        flagBBit = (uint)((flagBBit << 1) | ((uint)((buffer[position] >> 2) & 1)));
        FlagB = flagBBit;
        uint flagCBit = 0;
        flagCBit = (uint)((flagCBit << 1) | ((uint)((buffer[position] >> 1) & 1)));
        FlagC = flagCBit;
        uint flagDBit = 0;
        flagDBit = (uint)((flagDBit << 1) | ((uint)(buffer[position] & 1)));
        FlagD = flagDBit;
        // Only one byte is consumed for all five bit fields, matching the single increment in
        // WriteMatrix.
        position++;
        return position;
    }
    /// <summary>
    /// The header and options have variable sizes reported by their own codecs. The level adds 2
    /// bytes and the packed bit fields add exactly 1.
    /// </summary>
    public int MatrixLength() {
        int result = 0;
        result += Header.VectorLength();
        result += 2;
        result += EnumCodec.GetLampStateOptionsLength(Options);
        result += 1;
        return result;
    }
    /// <summary>
    /// Prints Intensity and the flags with a different format string from Level, so the bit fields
    /// and the level are shown in different numeric styles.
    /// </summary>
    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(95259);
        result += Header.ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(92696);
        result = result + StringLookup.GetString(23326) + Level.ToString(StringLookup.GetString(23325));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(92685);
        result += ((object) Options).ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(20340);
        result = result + StringLookup.GetString(23326) + Intensity.ToString(StringLookup.GetString(23549));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(92920);
        result = result + StringLookup.GetString(23326) + FlagA.ToString(StringLookup.GetString(23549));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(92885);
        result = result + StringLookup.GetString(23326) + FlagB.ToString(StringLookup.GetString(23549));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(92864);
        result = result + StringLookup.GetString(23326) + FlagC.ToString(StringLookup.GetString(23549));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(92838);
        result = result + StringLookup.GetString(23326) + FlagD.ToString(StringLookup.GetString(23549));
        result += StringLookup.GetString(24020);
        return result;
    }
}

/// <summary>
/// Wraps one OblaniaEUI64 address, delegating encoding, decoding and length to that type's
/// serialize, deserialize and serialLength.
/// </summary>
public class EuiAddressMessage : IMatrixSerializer {
    private OblaniaEUI64 address;
    public OblaniaEUI64 Address { get { return address; } set { address = value; } }
    public EuiAddressMessage() {
        address = new OblaniaEUI64();
    }
    public EuiAddressMessage(OblaniaEUI64 addressValue)
    {
        address = addressValue;
    }
    
    public byte[] ToBytes() {
        byte[] result = new byte[MatrixLength()];
        WriteMatrix(result, 0);
        return result;
    }
    /// <summary>
    /// Writes only the address bytes, with no type or length prefix, so the reader must know what
    /// message to expect.
    /// </summary>
    public int WriteMatrix(byte[] buffer, int position) {
        position = Address.serialize(buffer, position);
        return position;
    }
    public static EuiAddressMessage FromBytes(byte[] data) {
        return FromBytes(data, 0);
    }
    public static EuiAddressMessage FromBytes(byte[] data, int start) {
        EuiAddressMessage message = new EuiAddressMessage();
        message.ReadMatrix(data, start);
        return message;
    }
    /// <summary>
    /// Decodes into the Address object created by the default constructor and returns the offset
    /// after it.
    /// </summary>
    public int ReadMatrix(byte[] buffer, int position) {
        position = Address.deserialize(buffer, position);
        return position;
    }
    public int MatrixLength() {
        int result = 0;
        result += Address.serialLength();
        return result;
    }
    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(18250);
        result += Address.ToString();
        result += StringLookup.GetString(24020);
        return result;
    }
}

/// <summary>
/// Pairs a device type with an OblaniaEUI64 address; its layout is the same leading part that
/// DeviceRecord2 begins with.
/// </summary>
public class DeviceIdentity2 : IMatrixSerializer {
    private EnumCodec.DeviceType type;
    private OblaniaEUI64 address;
    public EnumCodec.DeviceType Type { get { return type; } set { type = value; } }
    public OblaniaEUI64 Address { get { return address; } set { address = value; } }
    public DeviceIdentity2() {
        address = new OblaniaEUI64();
    }
    public DeviceIdentity2(EnumCodec.DeviceType typeValue, OblaniaEUI64 addressValue)
    {
        type = typeValue;
        address = addressValue;
    }
    
    public byte[] ToBytes() {
        byte[] result = new byte[MatrixLength()];
        WriteMatrix(result, 0);
        return result;
    }
    /// <summary>
    /// The type is written before the address, and ReadMatrix relies on that same order.
    /// </summary>
    public int WriteMatrix(byte[] buffer, int position) {
        position = EnumCodec.WriteDeviceType(buffer, position, Type);
        position = Address.serialize(buffer, position);
        return position;
    }
    public static DeviceIdentity2 FromBytes(byte[] data) {
        return FromBytes(data, 0);
    }
    public static DeviceIdentity2 FromBytes(byte[] data, int start) {
        DeviceIdentity2 message = new DeviceIdentity2();
        message.ReadMatrix(data, start);
        return message;
    }
    /// <summary>
    /// Reads the type into its field through out, then fills the existing Address object, which the
    /// parameterless constructor allocated.
    /// </summary>
    public int ReadMatrix(byte[] buffer, int position) {
        position = EnumCodec.ReadDeviceType(buffer, position, out type);
        position = Address.deserialize(buffer, position);
        return position;
    }
    /// <summary>
    /// Both parts have variable sizes reported by their codecs, so the total is their sum with no
    /// fixed bytes.
    /// </summary>
    public int MatrixLength() {
        int result = 0;
        result += EnumCodec.GetDeviceTypeSize(Type);
        result += Address.serialLength();
        return result;
    }
    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(20825);
        result += ((object) Type).ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(94014);
        result += Address.ToString();
        result += StringLookup.GetString(24020);
        return result;
    }
}

/// <summary>
/// Describes a stored device: common fields followed by one device-specific block chosen by Type,
/// so only one of the five data objects is encoded at a time.
/// </summary>
public class DeviceRecord2 : IMatrixSerializer {
    /// <summary>
    /// Matches the count of 10 that the key loops, the constructor allocation and MatrixLength use
    /// directly.
    /// </summary>
    public const uint KeyLength = 10;

    private EnumCodec.DeviceType type;
    private OblaniaEUI64 address;
    /// <summary>
    /// WriteMatrix and ReadMatrix index elements 0 to 9, so the array must hold at least 10 bytes
    /// or they throw IndexOutOfRangeException.
    /// </summary>
    private byte[] key;
    private PacketHeader2 status;
    private ushort counter;
    private AddressWrapper bulbData;
    private SatellitePacket keypadData;
    private SatellitePacket satelliteData;
    private DurationRecord controllerData;
    private SignedMessage modularBulbData;
    public EnumCodec.DeviceType Type { get { return type; } set { type = value; } }
    public OblaniaEUI64 Address { get { return address; } set { address = value; } }
    public byte[] Key { get { return key; } set { key = value; } }
    public PacketHeader2 Status { get { return status; } set { status = value; } }
    public ushort Counter { get { return counter; } set { counter = value; } }
    public AddressWrapper BulbData { get { return bulbData; } set { bulbData = value; } }
    public SatellitePacket KeypadData { get { return keypadData; } set { keypadData = value; } }
    public SatellitePacket SatelliteData { get { return satelliteData; } set { satelliteData = value; } }
    public DurationRecord ControllerData { get { return controllerData; } set { controllerData = value; } }
    public SignedMessage ModularBulbData { get { return modularBulbData; } set { modularBulbData = value; } }
    /// <summary>
    /// Allocates the address, a 10-byte key, the status and every variant object, because
    /// ReadMatrix decodes into these existing instances and FromBytes depends on this constructor.
    /// </summary>
    public DeviceRecord2() {
        address = new OblaniaEUI64();
        key = new byte[10];
        status = new PacketHeader2();
        bulbData = new AddressWrapper();
        keypadData = new SatellitePacket();
        satelliteData = new SatellitePacket();
        controllerData = new DurationRecord();
        modularBulbData = new SignedMessage();
    }
    /// <summary>
    /// Each of these overloads sets the common fields plus only the variant object it receives; the
    /// other variant fields are not assigned here.
    /// </summary>
    public DeviceRecord2(EnumCodec.DeviceType typeValue, OblaniaEUI64 addressValue, byte[] keyValue, PacketHeader2 statusValue, ushort counterValue, AddressWrapper bulbDataValue)
    {
        type = typeValue;
        address = addressValue;
        key = keyValue;
        status = statusValue;
        counter = counterValue;
        bulbData = bulbDataValue;
    }
    public DeviceRecord2(EnumCodec.DeviceType typeValue, OblaniaEUI64 addressValue, byte[] keyValue, PacketHeader2 statusValue, ushort counterValue, SatellitePacket keypadDataValue)
    {
        type = typeValue;
        address = addressValue;
        key = keyValue;
        status = statusValue;
        counter = counterValue;
        keypadData = keypadDataValue;
    }
    public DeviceRecord2(EnumCodec.DeviceType typeValue, OblaniaEUI64 addressValue, byte[] keyValue, PacketHeader2 statusValue, ushort counterValue, DurationRecord controllerDataValue)
    {
        type = typeValue;
        address = addressValue;
        key = keyValue;
        status = statusValue;
        counter = counterValue;
        controllerData = controllerDataValue;
    }
    public DeviceRecord2(EnumCodec.DeviceType typeValue, OblaniaEUI64 addressValue, byte[] keyValue, PacketHeader2 statusValue, ushort counterValue, SignedMessage modularBulbDataValue)
    {
        type = typeValue;
        address = addressValue;
        key = keyValue;
        status = statusValue;
        counter = counterValue;
        modularBulbData = modularBulbDataValue;
    }
    
    public byte[] ToBytes() {
        byte[] result = new byte[MatrixLength()];
        WriteMatrix(result, 0);
        return result;
    }
    /// <summary>
    /// Layout: type, address, 10 key bytes, status, 2-byte counter, then the block matching Type. A
    /// Type outside the five listed cases writes no trailing block.
    /// </summary>
    public int WriteMatrix(byte[] buffer, int position) {
        position = EnumCodec.WriteDeviceType(buffer, position, Type);
        position = Address.serialize(buffer, position);
        // Each key byte is written one at a time from the array, so Key must hold at least 10
        // elements.
        for (int i = 0; i < 10; i++) {
            position = BigEndianCodec.WriteByte(buffer, position, Key[i]);
        }
        position = Status.WriteTo(buffer, position);
        position = BigEndianCodec.WriteUInt16(buffer, position, Counter);
        // Only the object matching Type is written; the other variant objects are ignored even
        // when they hold data.
        switch (Type) {
        case EnumCodec.DeviceType.kDeviceType_Bulb:
            position = BulbData.WriteTo(buffer, position);
            break;
        case EnumCodec.DeviceType.kDeviceType_Keypad:
            position = KeypadData.WriteTo(buffer, position);
            break;
        case EnumCodec.DeviceType.kDeviceType_Satellite:
            position = SatelliteData.WriteTo(buffer, position);
            break;
        case EnumCodec.DeviceType.kDeviceType_DistributedController:
            position = ControllerData.WriteTo(buffer, position);
            break;
        case EnumCodec.DeviceType.kDeviceType_ModularBulb:
            position = ModularBulbData.WriteTo(buffer, position);
            break;
        }
        return position;
    }
    public static DeviceRecord2 FromBytes(byte[] data) {
        return FromBytes(data, 0);
    }
    public static DeviceRecord2 FromBytes(byte[] data, int start) {
        DeviceRecord2 message = new DeviceRecord2();
        message.ReadMatrix(data, start);
        return message;
    }
    public int ReadMatrix(byte[] buffer, int position) {
        // Type must be decoded first, because the switch below uses the freshly read value to
        // choose which variant block follows.
        position = EnumCodec.ReadDeviceType(buffer, position, out type);
        position = Address.deserialize(buffer, position);
        // Writes each decoded byte into the existing key array through out, so the array made by
        // the default constructor is reused rather than replaced.
        for (int i = 0; i < 10; i++) {
            position = BigEndianCodec.ReadByte(buffer, position, out key[i]);
        }
        position = Status.ReadFrom(buffer, position);
        position = BigEndianCodec.ReadUInt16(buffer, position, out counter);
        // Chooses the same variant as WriteMatrix. With an unknown Type no bytes are consumed past
        // the counter, and the returned position stops there.
        switch (Type) {
        case EnumCodec.DeviceType.kDeviceType_Bulb:
            position = BulbData.ReadFrom(buffer, position);
            break;
        case EnumCodec.DeviceType.kDeviceType_Keypad:
            position = KeypadData.ReadFrom(buffer, position);
            break;
        case EnumCodec.DeviceType.kDeviceType_Satellite:
            position = SatelliteData.ReadFrom(buffer, position);
            break;
        case EnumCodec.DeviceType.kDeviceType_DistributedController:
            position = ControllerData.ReadFrom(buffer, position);
            break;
        case EnumCodec.DeviceType.kDeviceType_ModularBulb:
            position = ModularBulbData.ReadFrom(buffer, position);
            break;
        }
        return position;
    }
    /// <summary>
    /// Uses the same Type switch as WriteMatrix, so ToBytes allocates exactly the bytes written. A
    /// mismatch between the two would leave trailing zeros or overrun the array.
    /// </summary>
    public int MatrixLength() {
        int result = 0;
        result += EnumCodec.GetDeviceTypeSize(Type);
        result += Address.serialLength();
        // The key is always counted as 10 bytes, whatever Key.Length is, because WriteMatrix
        // writes exactly 10.
        result += 10;
        result += Status.GetSerializedSize();
        result += 2;
        switch (Type) {
        case EnumCodec.DeviceType.kDeviceType_Bulb:
            result += BulbData.GetSize();
            break;
        case EnumCodec.DeviceType.kDeviceType_Keypad:
            result += KeypadData.GetSize();
            break;
        case EnumCodec.DeviceType.kDeviceType_Satellite:
            result += SatelliteData.GetSize();
            break;
        case EnumCodec.DeviceType.kDeviceType_DistributedController:
            result += ControllerData.GetSize();
            break;
        case EnumCodec.DeviceType.kDeviceType_ModularBulb:
            result += ModularBulbData.GetSize();
            break;
        }
        return result;
    }
    /// <summary>
    /// Prints the common fields, then labels and prints only the variant block selected by Type,
    /// mirroring the encoding.
    /// </summary>
    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(20825);
        result += ((object) Type).ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(94014);
        result += Address.ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(83132);
        // The first key byte is preceded by this opening separator; from the second byte on, the
        // separator set at the end of each pass goes between bytes.
        string separator = StringLookup.GetString(23497);
        for (int i = 0; i < 10; i++) {
            result += separator;
            result = result + StringLookup.GetString(23326) + Key[i].ToString(StringLookup.GetString(23495));
            // Reassigning after the first pass changes the separator once, leaving every later key
            // byte with the same delimiter.
            separator = StringLookup.GetString(23589);
        }
        // Closes the key list and then appends the separator that leads into the status field.
        result += StringLookup.GetString(23479);
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(17323);
        result += Status.ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(31126);
        result = result + StringLookup.GetString(23326) + Counter.ToString(StringLookup.GetString(23325));
        result += StringLookup.GetString(23589);
        // Only the label and text of the block that matches Type are added; an unrecognized Type
        // prints nothing before the closing string.
        switch (Type) {
        case EnumCodec.DeviceType.kDeviceType_Bulb:
            result += StringLookup.GetString(92816);
            result += BulbData.ToString();
            break;
        case EnumCodec.DeviceType.kDeviceType_Keypad:
            result += StringLookup.GetString(92804);
            result += KeypadData.ToString();
            break;
        case EnumCodec.DeviceType.kDeviceType_Satellite:
            result += StringLookup.GetString(93046);
            result += SatelliteData.ToString();
            break;
        case EnumCodec.DeviceType.kDeviceType_DistributedController:
            result += StringLookup.GetString(93031);
            result += ControllerData.ToString();
            break;
        case EnumCodec.DeviceType.kDeviceType_ModularBulb:
            result += StringLookup.GetString(93017);
            result += ModularBulbData.ToString();
            break;
        }
        result += StringLookup.GetString(24020);
        return result;
    }
}
