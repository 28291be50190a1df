/*
 * Holds one analog command aimed at a channel and turns it into bytes and back. The layout is a
 * channel byte, then the encoded command, then a body whose type and size depend on the command.
 * Only the field that matches Command goes into that body; every other field stays in memory
 * untouched. serialLength, serialize, deserialize and ToString each switch on Command over the
 * same cases. ToBytes sizes the buffer from serialLength before serialize fills it, and
 * deserialize must read the command before it can know which body follows. A command value that
 * matches no case yields a message with a header and no body.
 */
using System.Diagnostics.Contracts;

/// <summary>
/// Setting a body field does not change Command, so a caller must set Command to the variant whose
/// field it filled. Otherwise that field is neither counted, written nor printed.
/// </summary>
public class AnalogCommandMessage : IRecordSerializer {
    /// <summary>
    /// Written first, as one byte, ahead of the command in every layout, and printed first by
    /// ToString.
    /// </summary>
    private byte channel;
    /// <summary>
    /// Selects the body layout: all four switching methods branch on it. On input it is read before
    /// the body, since the body's width is unknown until then.
    /// </summary>
    private EnumCodec.THalAnalogCommand command;
    /// <summary>
    /// The eight byte-sized bodies. Each is one byte on the wire, and only the one matching Command
    /// is written, read or counted.
    /// </summary>
    private byte dacOffsetSet;
    private byte dacOffsetGet;
    private byte dacGainSet;
    private byte dacGainGet;
    private byte adcOffsetSet;
    private byte adcOffsetGet;
    private byte adcGainSet;
    private byte adcGainGet;
    /// <summary>
    /// Four-byte bodies for the enable, range, query, relay and token commands. serialLength counts
    /// 4 for each, and serialize and deserialize use the UInt32 codec calls for them.
    /// </summary>
    private uint powerEnable;
    private uint currentSourceEnable;
    private uint currentSourceRangeSet;
    private uint sinkEnable;
    /// <summary>
    /// Nested record sent only with setRegulator. Its own serialLength sets the body size.
    /// deserialize calls Regulator.deserialize on whatever this field holds instead of assigning a
    /// new record.
    /// </summary>
    private TaggedCounter regulator;
    private uint powerEnabledGet;
    private uint currentSourceEnabledGet;
    private uint currentSourceRangeGet;
    private uint sinkEnabledGet;
    /// <summary>
    /// The getRegulator body is a plain four-byte value, unlike the nested record that setRegulator
    /// carries.
    /// </summary>
    private uint regulatorGet;
    private uint relaySet;
    private uint relayGet;
    /// <summary>
    /// Nested record used only by getMAC. Like regulator, it reports its own length and is filled
    /// through its own deserialize on input.
    /// </summary>
    private Oblania.Generated.OblaniaEUI64 macAddress;
    private uint pcalPassTokenSet;
    private uint pcalPassTokenGet;
    /// <summary>
    /// Plain accessors with no checks, so any byte 0 to 255 is stored as given.
    /// </summary>
    public byte Channel { get { return channel; } set { channel = value; } }
    /// <summary>
    /// Changing Command on an existing message switches which stored field the next serialize
    /// writes, without clearing the field used before.
    /// </summary>
    public EnumCodec.THalAnalogCommand Command { get { return command; } set { command = value; } }
        // kHalAnalogCommand_setDACOffset
	public byte DacOffsetSet { get { return dacOffsetSet; } set { dacOffsetSet = value; } }
	
    // kHalAnalogCommand_getDACOffset
	public byte DacOffsetGet { get { return dacOffsetGet; } set { dacOffsetGet = value; } }
	
    // kHalAnalogCommand_setDACGain
	public byte DacGainSet { get { return dacGainSet; } set { dacGainSet = value; } }
	
    // kHalAnalogCommand_getDACGain
	public byte DacGainGet { get { return dacGainGet; } set { dacGainGet = value; } }
	
    // kHalAnalogCommand_setADCOffset
	public byte AdcOffsetSet { get { return adcOffsetSet; } set { adcOffsetSet = value; } }
	
    // kHalAnalogCommand_getADCOffset
	public byte AdcOffsetGet { get { return adcOffsetGet; } set { adcOffsetGet = value; } }
	
    // kHalAnalogCommand_setADCGain
	public byte AdcGainSet { get { return adcGainSet; } set { adcGainSet = value; } }
	
    // kHalAnalogCommand_getADCGain
	public byte AdcGainGet { get { return adcGainGet; } set { adcGainGet = value; } }
	
    // kHalAnalogCommand_enablePower
	public uint PowerEnable { get { return powerEnable; } set { powerEnable = value; } }
	
    // kHalAnalogCommand_enableCurrentSource
	public uint CurrentSourceEnable { get { return currentSourceEnable; } set { currentSourceEnable = value; } }
	
    // kHalAnalogCommand_setCurrentSourceRange
	public uint CurrentSourceRangeSet { get { return currentSourceRangeSet; } set { currentSourceRangeSet = value; } }
	
    // kHalAnalogCommand_enableSink
	public uint SinkEnable { get { return sinkEnable; } set { sinkEnable = value; } }
	
    // kHalAnalogCommand_setRegulator
	public TaggedCounter Regulator { get { return regulator; } set { regulator = value; } }
	
    // kHalAnalogCommand_isPowerEnabled
	public uint PowerEnabledGet { get { return powerEnabledGet; } set { powerEnabledGet = value; } }
	
    // kHalAnalogCommand_isCurrentSourceEnabled
	public uint CurrentSourceEnabledGet { get { return currentSourceEnabledGet; } set { currentSourceEnabledGet = value; } }
	
    // kHalAnalogCommand_getCurrentSourceRange
	public uint CurrentSourceRangeGet { get { return currentSourceRangeGet; } set { currentSourceRangeGet = value; } }
	
    // kHalAnalogCommand_isSinkEnabled
	public uint SinkEnabledGet { get { return sinkEnabledGet; } set { sinkEnabledGet = value; } }
	
    // kHalAnalogCommand_getRegulator
	public uint RegulatorGet { get { return regulatorGet; } set { regulatorGet = value; } }
	
    // kHalAnalogCommand_setRelay
	public uint RelaySet { get { return relaySet; } set { relaySet = value; } }
	
    // kHalAnalogCommand_getRelay
	public uint RelayGet { get { return relayGet; } set { relayGet = value; } }
	
    // kHalAnalogCommand_getMAC
	public Oblania.Generated.OblaniaEUI64 MacAddress { get { return macAddress; } set { macAddress = value; } }
	
    // kHalAnalogCommand_setPCALPassToken
	public uint PcalPassTokenSet { get { return pcalPassTokenSet; } set { pcalPassTokenSet = value; } }
	
    // kHalAnalogCommand_getPCALPassToken
	public uint PcalPassTokenGet { get { return pcalPassTokenGet; } set { pcalPassTokenGet = value; } }
	
    
    //
    // Default constructor
    //
    public AnalogCommandMessage() {
        // Only this constructor assigns both nested records, so a message built here can take any
        // command. FromBytesAt relies on this before it calls deserialize.
        regulator = new TaggedCounter();
        macAddress = new Oblania.Generated.OblaniaEUI64();
    }
    
    //
    // Constructor with all fields for command kHalAnalogCommand_setDACOffset
    //
    public AnalogCommandMessage(
            byte channelValue,
            EnumCodec.THalAnalogCommand commandValue,
            byte dacOffsetSetValue
            ) {
        // A constant int argument that fits in a byte, such as 16, binds to this byte overload
        // rather than the uint one, because byte converts implicitly to uint and not the reverse.
        // Commands with four-byte bodies therefore need a uint-typed value such as 16u.
        channel = channelValue;
        command = commandValue;
        // The value goes to the one-byte field that commandValue selects; any other command keeps
        // it in dacOffsetSet.
        switch (commandValue) {
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getDACOffset: dacOffsetGet = dacOffsetSetValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setDACGain: dacGainSet = dacOffsetSetValue; break;
        // Example: (3, getDACGain, 0x10) stores 0x10 in dacGainGet. serialize then writes channel
        // 3, the command, and that single byte.
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getDACGain: dacGainGet = dacOffsetSetValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setADCOffset: adcOffsetSet = dacOffsetSetValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getADCOffset: adcOffsetGet = dacOffsetSetValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setADCGain: adcGainSet = dacOffsetSetValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getADCGain: adcGainGet = dacOffsetSetValue; break;
        default: dacOffsetSet = dacOffsetSetValue; break;
        }
    }
    
    //
    // Constructor with all fields for command kHalAnalogCommand_enablePower
    //
    public AnalogCommandMessage(
            byte channelValue,
            EnumCodec.THalAnalogCommand commandValue,
            uint powerEnableValue
            ) {
        // No nested record is assigned here, so regulator and macAddress keep their default
        // values.
        channel = channelValue;
        command = commandValue;
        // The overload chosen depends on the C# type of the third argument, not on the command.
        // The value goes to the four-byte field that commandValue selects; any other command keeps
        // it in powerEnable.
        switch (commandValue) {
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enableCurrentSource: currentSourceEnable = powerEnableValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setCurrentSourceRange: currentSourceRangeSet = powerEnableValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enableSink: sinkEnable = powerEnableValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isPowerEnabled: powerEnabledGet = powerEnableValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isCurrentSourceEnabled: currentSourceEnabledGet = powerEnableValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getCurrentSourceRange: currentSourceRangeGet = powerEnableValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isSinkEnabled: sinkEnabledGet = powerEnableValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getRegulator: regulatorGet = powerEnableValue; break;
        // Example: (0, setRelay, 1u) stores 1 in relaySet. serialize then writes the channel, the
        // command and four bytes holding 1.
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setRelay: relaySet = powerEnableValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getRelay: relayGet = powerEnableValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setPCALPassToken: pcalPassTokenSet = powerEnableValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getPCALPassToken: pcalPassTokenGet = powerEnableValue; break;
        default: powerEnable = powerEnableValue; break;
        }
    }
    
    //
    // Constructor with all fields for command kHalAnalogCommand_setRegulator
    //
    public AnalogCommandMessage(
            byte channelValue,
            EnumCodec.THalAnalogCommand commandValue,
            TaggedCounter regulatorValue
            ) {
        // This overload leaves macAddress at its default value, and the getMAC overload below
        // leaves regulator at its default value.
        channel = channelValue;
        command = commandValue;
        // Unlike the byte and uint overloads, this one stores the value without looking at
        // commandValue. The record is therefore written only when commandValue is setRegulator.
        regulator = regulatorValue;
    }
    
    //
    // Constructor with all fields for command kHalAnalogCommand_getMAC
    //
    public AnalogCommandMessage(
            byte channelValue,
            EnumCodec.THalAnalogCommand commandValue,
            Oblania.Generated.OblaniaEUI64 macAddressValue
            ) {
        channel = channelValue;
        command = commandValue;
        // Stored regardless of commandValue, and written only when commandValue is getMAC.
        macAddress = macAddressValue;
    }
    
    //
    // Serialize to byte array
    //
    public byte[] ToBytes() {
        // serialLength is read before allocation and uses the current Command, so the array fits
        // exactly what serialize writes for that command.
        var _cgen_bytearray = new byte[serialLength()];
        // The returned end offset is dropped because it equals the array length when serialize and
        // serialLength agree case for case.
        serialize(_cgen_bytearray, 0);
        return _cgen_bytearray;
    }
    //
    // Serialize to existing buffer - dest.length must be >= offset+serialLength()
    //
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // Returns the offset just past the last byte written, so calls can be chained to pack
        // several records into one buffer. Example: starting at 10 with setDACOffset, it returns
        // 10 + 1 + the command size + 1.
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Channel);
        // The command goes before the body so that deserialize can choose the body layout from it.
        _cgen_offset = EnumCodec.WriteHalAnalogCommand(_cgen_dest, _cgen_offset, Command);
        // A Command that matches no case adds nothing after the header, which agrees with
        // serialLength adding 0 for it.
        switch (Command) {
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setDACOffset:
                // Byte bodies take one byte each, matching the 1 that serialLength adds for these
                // eight cases.
                _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, DacOffsetSet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getDACOffset:
                _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, DacOffsetGet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setDACGain:
                _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, DacGainSet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getDACGain:
                _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, DacGainGet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setADCOffset:
                _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, AdcOffsetSet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getADCOffset:
                _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, AdcOffsetGet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setADCGain:
                _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, AdcGainSet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getADCGain:
                _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, AdcGainGet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enablePower:
                // Every uint body uses this same call. A new uint case needs a matching 4 in
                // serialLength and a ReadUInt32 in deserialize, or later offsets shift.
                _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, PowerEnable);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enableCurrentSource:
                _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, CurrentSourceEnable);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setCurrentSourceRange:
                _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, CurrentSourceRangeSet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enableSink:
                _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, SinkEnable);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setRegulator:
                // The nested record writes itself and returns its own end offset, so this body is
                // as long as its serialLength reports.
                _cgen_offset = Regulator.serialize(_cgen_dest, _cgen_offset);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isPowerEnabled:
                _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, PowerEnabledGet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isCurrentSourceEnabled:
                _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, CurrentSourceEnabledGet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getCurrentSourceRange:
                _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, CurrentSourceRangeGet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isSinkEnabled:
                _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, SinkEnabledGet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getRegulator:
                _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, RegulatorGet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setRelay:
                _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, RelaySet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getRelay:
                _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, RelayGet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getMAC:
                // Same pattern as setRegulator: the record writes itself and hands back the next
                // offset.
                _cgen_offset = MacAddress.serialize(_cgen_dest, _cgen_offset);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setPCALPassToken:
                _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, PcalPassTokenSet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getPCALPassToken:
                _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, PcalPassTokenGet);
                break;
        }
        // Callers that pack more data after this message continue from this value.
        return _cgen_offset;
    }
    
    //
    // Constructor: deserialize
    //
    public static AnalogCommandMessage FromBytes(byte[] bytes) {
        // Reads from the start of the array. The number of bytes consumed is not returned, but
        // serialLength on the result gives it.
        return FromBytesAt(bytes, 0);
    }
    public static AnalogCommandMessage FromBytesAt(byte[] bytes, int offset) {
        // The default constructor is needed here because it creates the nested records that
        // deserialize fills for setRegulator and getMAC.
        var _cgen_object = new AnalogCommandMessage();
        // The end offset is dropped; the returned object carries the parsed data.
        _cgen_object.deserialize(bytes, offset);
        return _cgen_object;
    }
    
    //
    // Deserialize fields from existing buffer - src.length must be >= offset+serialLength()
    //
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // Reads straight into the fields through out parameters, bypassing the property setters.
        // Channel and command are always read, and then Command picks the body.
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out channel);
        _cgen_offset = EnumCodec.ReadHalAnalogCommand(_cgen_src, _cgen_offset, out command);
        // Fields for other commands keep whatever they held before. If one message is reused to
        // read several buffers, only the field for the current Command is fresh.
        switch (Command) {
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setDACOffset:
                _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out dacOffsetSet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getDACOffset:
                _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out dacOffsetGet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setDACGain:
                _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out dacGainSet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getDACGain:
                _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out dacGainGet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setADCOffset:
                _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out adcOffsetSet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getADCOffset:
                _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out adcOffsetGet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setADCGain:
                _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out adcGainSet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getADCGain:
                _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out adcGainGet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enablePower:
                // Must use the same width that serialize writes for enablePower, or every later
                // offset in the buffer shifts.
                _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out powerEnable);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enableCurrentSource:
                _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out currentSourceEnable);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setCurrentSourceRange:
                _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out currentSourceRangeSet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enableSink:
                _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out sinkEnable);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setRegulator:
                // Reads into the record already held by Regulator rather than creating one; its
                // deserialize returns the next offset.
                _cgen_offset = Regulator.deserialize(_cgen_src, _cgen_offset);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isPowerEnabled:
                _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out powerEnabledGet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isCurrentSourceEnabled:
                _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out currentSourceEnabledGet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getCurrentSourceRange:
                _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out currentSourceRangeGet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isSinkEnabled:
                _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out sinkEnabledGet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getRegulator:
                _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out regulatorGet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setRelay:
                _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out relaySet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getRelay:
                _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out relayGet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getMAC:
                // Filled in place through the held record, as for setRegulator.
                _cgen_offset = MacAddress.deserialize(_cgen_src, _cgen_offset);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setPCALPassToken:
                _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out pcalPassTokenSet);
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getPCALPassToken:
                _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out pcalPassTokenGet);
                break;
        }
        // The returned offset is where the next record in the buffer begins.
        return _cgen_offset;
    }
    
    public int serialLength() {
        var _retval = 0;
        // One byte for the channel.
        _retval += 1;
        // The command's encoded size comes from EnumCodec for the current value and is counted
        // before the body.
        _retval += EnumCodec.GetHalAnalogCommandSize(Command);
        // Example: getRelay gives 1 + the command size + 4, setADCGain gives 1 + the command size
        // + 1, and an unmatched command gives just 1 + the command size.
        switch (Command) {
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setDACOffset:
                _retval += 1;
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getDACOffset:
                _retval += 1;
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setDACGain:
                _retval += 1;
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getDACGain:
                _retval += 1;
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setADCOffset:
                _retval += 1;
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getADCOffset:
                _retval += 1;
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setADCGain:
                _retval += 1;
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getADCGain:
                _retval += 1;
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enablePower:
                _retval += 4;
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enableCurrentSource:
                _retval += 4;
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setCurrentSourceRange:
                _retval += 4;
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enableSink:
                _retval += 4;
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setRegulator:
                // Delegates to the nested record, so the setRegulator length is whatever that
                // record reports.
                _retval += Regulator.serialLength();
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isPowerEnabled:
                _retval += 4;
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isCurrentSourceEnabled:
                _retval += 4;
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getCurrentSourceRange:
                _retval += 4;
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isSinkEnabled:
                _retval += 4;
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getRegulator:
                _retval += 4;
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setRelay:
                _retval += 4;
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getRelay:
                _retval += 4;
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getMAC:
                // Delegates to the nested record, as setRegulator does.
                _retval += MacAddress.serialLength();
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setPCALPassToken:
                _retval += 4;
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getPCALPassToken:
                _retval += 4;
                break;
        }
        // ToBytes and the buffer-size rules of serialize and deserialize depend on this total
        // matching serialize case for case.
        return _retval;
    }
    public override string ToString() {
        // Builds the text from fragments fetched by numeric key from StringLookup. The keys are
        // fixed here, and their text lives with StringLookup.
        string _retval = StringLookup.GetString(23614);
        _retval += StringLookup.GetString(22349);
        // Channel is formatted with a format string that is also looked up. Byte fields reuse key
        // 23495, while uint fields use key 23549.
        _retval = _retval + StringLookup.GetString(23326) + Channel.ToString(StringLookup.GetString(23495));
        _retval += StringLookup.GetString(23589);
        _retval += StringLookup.GetString(23612);
        // Casting to object calls the enum's own ToString, which gives the member name, or a
        // number for a value outside the enum.
        _retval += ((object)Command).ToString();
        _retval += StringLookup.GetString(23589);
        _retval += StringLookup.GetString(20540);
        // Same cases as serialize, so only the body for Command is printed. Each case prints its
        // own label key, then key 23326 and the formatted value.
        switch (Command) {
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setDACOffset:
                _retval += StringLookup.GetString(19308);
                _retval = _retval + StringLookup.GetString(23326) + DacOffsetSet.ToString(StringLookup.GetString(23495));
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getDACOffset:
                _retval += StringLookup.GetString(19289);
                _retval = _retval + StringLookup.GetString(23326) + DacOffsetGet.ToString(StringLookup.GetString(23495));
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setDACGain:
                _retval += StringLookup.GetString(19250);
                _retval = _retval + StringLookup.GetString(23326) + DacGainSet.ToString(StringLookup.GetString(23495));
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getDACGain:
                _retval += StringLookup.GetString(19233);
                _retval = _retval + StringLookup.GetString(23326) + DacGainGet.ToString(StringLookup.GetString(23495));
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setADCOffset:
                _retval += StringLookup.GetString(19228);
                _retval = _retval + StringLookup.GetString(23326) + AdcOffsetSet.ToString(StringLookup.GetString(23495));
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getADCOffset:
                _retval += StringLookup.GetString(19209);
                _retval = _retval + StringLookup.GetString(23326) + AdcOffsetGet.ToString(StringLookup.GetString(23495));
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setADCGain:
                _retval += StringLookup.GetString(19426);
                _retval = _retval + StringLookup.GetString(23326) + AdcGainSet.ToString(StringLookup.GetString(23495));
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getADCGain:
                _retval += StringLookup.GetString(19409);
                _retval = _retval + StringLookup.GetString(23326) + AdcGainGet.ToString(StringLookup.GetString(23495));
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enablePower:
                _retval += StringLookup.GetString(19404);
                _retval = _retval + StringLookup.GetString(23326) + PowerEnable.ToString(StringLookup.GetString(23549));
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enableCurrentSource:
                _retval += StringLookup.GetString(19390);
                _retval = _retval + StringLookup.GetString(23326) + CurrentSourceEnable.ToString(StringLookup.GetString(23549));
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setCurrentSourceRange:
                _retval += StringLookup.GetString(19368);
                _retval = _retval + StringLookup.GetString(23326) + CurrentSourceRangeSet.ToString(StringLookup.GetString(23549));
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enableSink:
                _retval += StringLookup.GetString(19338);
                _retval = _retval + StringLookup.GetString(23326) + SinkEnable.ToString(StringLookup.GetString(23549));
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setRegulator:
                _retval += StringLookup.GetString(17535);
                // Nested records supply their own text, with neither the 23326 fragment nor a
                // format key.
                _retval += Regulator.ToString();
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isPowerEnabled:
                _retval += StringLookup.GetString(17513);
                _retval = _retval + StringLookup.GetString(23326) + PowerEnabledGet.ToString(StringLookup.GetString(23549));
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isCurrentSourceEnabled:
                _retval += StringLookup.GetString(17478);
                _retval = _retval + StringLookup.GetString(23326) + CurrentSourceEnabledGet.ToString(StringLookup.GetString(23549));
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getCurrentSourceRange:
                _retval += StringLookup.GetString(17471);
                _retval = _retval + StringLookup.GetString(23326) + CurrentSourceRangeGet.ToString(StringLookup.GetString(23549));
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isSinkEnabled:
                _retval += StringLookup.GetString(17431);
                _retval = _retval + StringLookup.GetString(23326) + SinkEnabledGet.ToString(StringLookup.GetString(23549));
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getRegulator:
                _retval += StringLookup.GetString(17415);
                _retval = _retval + StringLookup.GetString(23326) + RegulatorGet.ToString(StringLookup.GetString(23549));
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setRelay:
                _retval += StringLookup.GetString(17660);
                _retval = _retval + StringLookup.GetString(23326) + RelaySet.ToString(StringLookup.GetString(23549));
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getRelay:
                _retval += StringLookup.GetString(17635);
                _retval = _retval + StringLookup.GetString(23326) + RelayGet.ToString(StringLookup.GetString(23549));
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getMAC:
                _retval += StringLookup.GetString(17622);
                // The address record prints itself, as Regulator does above.
                _retval += MacAddress.ToString();
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setPCALPassToken:
                _retval += StringLookup.GetString(17631);
                _retval = _retval + StringLookup.GetString(23326) + PcalPassTokenSet.ToString(StringLookup.GetString(23549));
                break;
            case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getPCALPassToken:
                _retval += StringLookup.GetString(17610);
                _retval = _retval + StringLookup.GetString(23326) + PcalPassTokenGet.ToString(StringLookup.GetString(23549));
                break;
        }
        // A closing fragment ends the text. AnalogCommandPacket adds its own fragments around this
        // whole string.
        _retval += StringLookup.GetString(24020);
        return _retval;
    }
}
