/// <summary>
/// Holds an analog command for a channel and converts it to and from bytes laid out as a channel
/// byte, the encoded opcode, then a payload whose type and size the opcode picks. Every payload
/// kind has its own field, and serialize, deserialize, serialLength and ToString each switch on
/// Opcode to use just the field that matches, so the other fields go unused. ToBytes asks
/// serialLength for the buffer size before serialize fills it, and FromBytesAt builds an empty
/// frame whose nested regulator and MAC objects deserialize then fills in place. The four switches
/// list the same opcodes and must change together.
/// </summary>
public class AnalogCommandFrame: SerializableBase {
    /// <summary>
    /// First field in the byte layout, written and read before the opcode; this class stores and
    /// prints it but never interprets it.
    /// </summary>
    private byte channel;
    /// <summary>
    /// Decides the payload layout, and its own encoded size comes from
    /// EnumCodec.SizeOfHalAnalogCommand, so reassigning it changes both which field is written and
    /// how long the frame is.
    /// </summary>
    private EnumCodec.THalAnalogCommand opcode;
    /// <summary>
    /// The eight byte fields starting here are one-byte payloads, each serialized only when Opcode
    /// names its command; the others keep whatever was last assigned, which is zero on a fresh
    /// instance.
    /// </summary>
    private byte setDacOffsetValue;
    private byte getDacOffsetValue;
    private byte setDacGainValue;
    private byte getDacGainValue;
    private byte setAdcOffsetValue;
    private byte getAdcOffsetValue;
    private byte setAdcGainValue;
    private byte getAdcGainValue;
    /// <summary>
    /// The uint fields in this group are four-byte payloads; as with the byte fields, only the one
    /// whose opcode matches Opcode reaches the byte form.
    /// </summary>
    private uint enablePower;
    private uint enableCurrentSource;
    private uint setCurrentSourceRangeValue;
    private uint enableSink;
    /// <summary>
    /// Payload for kHalAnalogCommand_setRegulator, written by its own serialize, so its size comes
    /// from Regulator.serialLength rather than a fixed count; kHalAnalogCommand_getRegulator uses
    /// the plain uint regulatorValue024V instead.
    /// </summary>
    private OutputEnableValue regulator;
    private uint isPowerEnabled;
    private uint isCurrentSourceEnabled;
    private uint currentSourceRange;
    private uint isSinkEnabled;
    private uint regulatorValue024V;
    private uint setRelay;
    private uint getRelay;
    /// <summary>
    /// Payload for kHalAnalogCommand_getMAC, handled like regulator through its own serialize,
    /// deserialize and serialLength.
    /// </summary>
    private Oblania.Generated.OblaniaEUI64 mac;
    private uint setPcalPassToken;
    private uint getPcalPassToken;
    /// <summary>
    /// The properties are plain accessors with no checks; the switches read through them, so any
    /// value set here is written as is once its opcode is selected.
    /// </summary>
    public byte Channel {
        get { return channel; }
        set { channel = value; }
    }
    public EnumCodec.THalAnalogCommand Opcode {
        get { return opcode; }
        set { opcode = value; }
    }
    public byte SetDacOffsetValue {
        get { return setDacOffsetValue; }
        set { setDacOffsetValue = value; }
    }
    public byte GetDacOffsetValue {
        get { return getDacOffsetValue; }
        set { getDacOffsetValue = value; }
    }
    public byte SetDacGainValue {
        get { return setDacGainValue; }
        set { setDacGainValue = value; }
    }
    public byte GetDacGainValue {
        get { return getDacGainValue; }
        set { getDacGainValue = value; }
    }
    public byte SetAdcOffsetValue {
        get { return setAdcOffsetValue; }
        set { setAdcOffsetValue = value; }
    }
    public byte GetAdcOffsetValue {
        get { return getAdcOffsetValue; }
        set { getAdcOffsetValue = value; }
    }
    public byte SetAdcGainValue {
        get { return setAdcGainValue; }
        set { setAdcGainValue = value; }
    }
    public byte GetAdcGainValue {
        get { return getAdcGainValue; }
        set { getAdcGainValue = value; }
    }
    public uint EnablePower {
        get { return enablePower; }
        set { enablePower = value; }
    }
    public uint EnableCurrentSource {
        get { return enableCurrentSource; }
        set { enableCurrentSource = value; }
    }
    public uint SetCurrentSourceRangeValue {
        get { return setCurrentSourceRangeValue; }
        set { setCurrentSourceRangeValue = value; }
    }
    public uint EnableSink {
        get { return enableSink; }
        set { enableSink = value; }
    }
    public OutputEnableValue Regulator {
        get { return regulator; }
        set { regulator = value; }
    }
    public uint IsPowerEnabled {
        get { return isPowerEnabled; }
        set { isPowerEnabled = value; }
    }
    public uint IsCurrentSourceEnabled {
        get { return isCurrentSourceEnabled; }
        set { isCurrentSourceEnabled = value; }
    }
    public uint CurrentSourceRange {
        get { return currentSourceRange; }
        set { currentSourceRange = value; }
    }
    public uint IsSinkEnabled {
        get { return isSinkEnabled; }
        set { isSinkEnabled = value; }
    }
    public uint RegulatorValue024V {
        get { return regulatorValue024V; }
        set { regulatorValue024V = value; }
    }
    public uint SetRelay {
        get { return setRelay; }
        set { setRelay = value; }
    }
    public uint GetRelay {
        get { return getRelay; }
        set { getRelay = value; }
    }
    public Oblania.Generated.OblaniaEUI64 Mac {
        get { return mac; }
        set { mac = value; }
    }
    public uint SetPcalPassToken {
        get { return setPcalPassToken; }
        set { setPcalPassToken = value; }
    }
    public uint GetPcalPassToken {
        get { return getPcalPassToken; }
        set { getPcalPassToken = value; }
    }

    /// <summary>
    /// Both nested objects are created because deserialize fills Regulator and Mac in place rather
    /// than replacing them; FromBytesAt relies on this constructor, so a frame built here can be
    /// decoded whatever opcode arrives.
    /// </summary>
    public AnalogCommandFrame() {
        regulator = new OutputEnableValue();
        mac = new Oblania.Generated.OblaniaEUI64();
    }

    /// <summary>
    /// The value is stored in the single-byte field that matches the opcode. For any other opcode
    /// it is stored in SetDacOffsetValue.
    /// </summary>
    public AnalogCommandFrame(byte newChannel, EnumCodec.THalAnalogCommand newOpcode, byte newValue) {
        // Channel and opcode are stored before the switch routes the value; for example,
        // kHalAnalogCommand_setADCGain with newValue 0x10 puts 0x10 in setAdcGainValue, which
        // serialize then writes right after the opcode.
        channel = newChannel;
        opcode = newOpcode;
        switch (newOpcode) {
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getDACOffset: getDacOffsetValue = newValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setDACGain: setDacGainValue = newValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getDACGain: getDacGainValue = newValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setADCOffset: setAdcOffsetValue = newValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getADCOffset: getAdcOffsetValue = newValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setADCGain: setAdcGainValue = newValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getADCGain: getAdcGainValue = newValue; break;
        // kHalAnalogCommand_setDACOffset has no case of its own and reaches this default, which is
        // the field serialize reads for it; with an opcode from the four-byte or nested group,
        // newValue is kept here but serialize writes that opcode's own field.
        default: setDacOffsetValue = newValue; break;
        }
    }

    /// <summary>
    /// The value is stored in the four-byte field that matches the opcode. For any other opcode
    /// it is stored in EnablePower.
    /// </summary>
    public AnalogCommandFrame(byte newChannel, EnumCodec.THalAnalogCommand newOpcode, uint newValue) {
        channel = newChannel;
        opcode = newOpcode;
        switch (newOpcode) {
        // Each case stores newValue in the field that the same opcode's case in serialize writes
        // with WriteUInt32.
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enableCurrentSource: enableCurrentSource = newValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setCurrentSourceRange: setCurrentSourceRangeValue = newValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enableSink: enableSink = newValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isPowerEnabled: isPowerEnabled = newValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isCurrentSourceEnabled: isCurrentSourceEnabled = newValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getCurrentSourceRange: currentSourceRange = newValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isSinkEnabled: isSinkEnabled = newValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getRegulator: regulatorValue024V = newValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setRelay: setRelay = newValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getRelay: getRelay = newValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setPCALPassToken: setPcalPassToken = newValue; break;
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getPCALPassToken: getPcalPassToken = newValue; break;
        // kHalAnalogCommand_enablePower has no case of its own and takes this default, the field
        // serialize writes for it; a one-byte, setRegulator or getMAC opcode also lands here, and
        // serialize does not read enablePower for those.
        default: enablePower = newValue; break;
        }
    }

    /// <summary>
    /// The opcode is not checked against the payload kind; serialize writes Regulator only for
    /// kHalAnalogCommand_setRegulator, and mac is not assigned here, while Mac is dereferenced only
    /// by the getMAC cases.
    /// </summary>
    public AnalogCommandFrame(byte newChannel, EnumCodec.THalAnalogCommand newOpcode, OutputEnableValue newRegulator) {
        channel = newChannel;
        opcode = newOpcode;
        regulator = newRegulator;
    }

    /// <summary>
    /// Counterpart for kHalAnalogCommand_getMAC; regulator is not assigned here, and Regulator is
    /// dereferenced only by the setRegulator cases.
    /// </summary>
    public AnalogCommandFrame(byte newChannel, EnumCodec.THalAnalogCommand newOpcode, Oblania.Generated.OblaniaEUI64 newMac) {
        channel = newChannel;
        opcode = newOpcode;
        mac = newMac;
    }

    /// <summary>
    /// Opcode and the selected payload must be set before this call because they decide the buffer
    /// size; serialize's returned offset is not needed since the array is exactly that long. If
    /// SizeOfHalAnalogCommand gives n bytes, an enablePower frame is 1 + n + 4 bytes and a
    /// getDACGain frame 1 + n + 1.
    /// </summary>
    public byte[] ToBytes() {
        byte[] result = new byte[serialLength()];
        serialize(result, 0);

        return result;
    }

    /// <summary>
    /// Writes into a caller-supplied buffer from _cgen_offset and returns the offset just past the
    /// last byte written, so several objects can be chained into one array. Each codec call returns
    /// the advanced offset, which is threaded through every step; the buffer needs serialLength
    /// bytes free from the start offset.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {

        // Channel goes before the opcode, the same order deserialize reads them in.
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Channel);

        _cgen_offset = EnumCodec.WriteHalAnalogCommand(_cgen_dest, _cgen_offset, Opcode);

        // An opcode with no case here adds no payload bytes, so the frame is channel plus opcode
        // only; serialLength and deserialize treat such opcodes the same way.
        switch (Opcode) {
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setDACOffset: {
            // Each of the eight one-byte cases writes a single byte, matching the 1 that
            // serialLength adds for it.
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, SetDacOffsetValue);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getDACOffset: {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, GetDacOffsetValue);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setDACGain: {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, SetDacGainValue);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getDACGain: {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, GetDacGainValue);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setADCOffset: {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, SetAdcOffsetValue);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getADCOffset: {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, GetAdcOffsetValue);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setADCGain: {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, SetAdcGainValue);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getADCGain: {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, GetAdcGainValue);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enablePower: {
            // From here, each uint case writes four bytes, matching the 4 that serialLength adds
            // for that opcode.
            _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, EnablePower);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enableCurrentSource: {
            _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, EnableCurrentSource);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setCurrentSourceRange: {
            _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, SetCurrentSourceRangeValue);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enableSink: {
            _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, EnableSink);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setRegulator: {
            // The nested object writes itself at the current offset and returns its own end
            // offset, so the bytes it takes are whatever Regulator.serialLength reports.
            _cgen_offset = Regulator.serialize(_cgen_dest, _cgen_offset);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isPowerEnabled: {
            _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, IsPowerEnabled);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isCurrentSourceEnabled: {
            _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, IsCurrentSourceEnabled);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getCurrentSourceRange: {
            _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, CurrentSourceRange);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isSinkEnabled: {
            _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, IsSinkEnabled);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getRegulator: {
            // Unlike setRegulator just above, this opcode carries a plain four-byte value rather
            // than the nested regulator object.
            _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, RegulatorValue024V);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setRelay: {
            _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, SetRelay);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getRelay: {
            _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, GetRelay);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getMAC: {
            _cgen_offset = Mac.serialize(_cgen_dest, _cgen_offset);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setPCALPassToken: {
            _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, SetPcalPassToken);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getPCALPassToken: {
            _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, GetPcalPassToken);
            break;
        }
        }

        return _cgen_offset;
    }

    public static AnalogCommandFrame FromBytes(byte[] data) {
        // Decodes from index 0; the number of bytes consumed is not returned.
        return FromBytesAt(data, 0);
    }

    /// <summary>
    /// Uses the default constructor so Regulator and Mac exist before decoding; the end offset from
    /// deserialize is dropped, so a caller parsing several records from one array should call
    /// deserialize directly to learn where the next one starts.
    /// </summary>
    public static AnalogCommandFrame FromBytesAt(byte[] data, int offset) {
        AnalogCommandFrame result = new AnalogCommandFrame();
        result.deserialize(data, offset);

        return result;
    }

    /// <summary>
    /// Reads channel and opcode straight into the backing fields through out parameters, then uses
    /// the opcode just read to pick the one payload field to fill. Fields for other opcodes are not
    /// touched, so a reused instance keeps their earlier values. Returns the offset after the
    /// payload, for example start + 1 + n + 4 for an enablePower frame when the opcode encoding
    /// takes n bytes.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {

        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out channel);

        _cgen_offset = EnumCodec.ReadHalAnalogCommand(_cgen_src, _cgen_offset, out opcode);

        // Must come after the opcode read, since the opcode decides both the payload type and how
        // many bytes to consume.
        switch (Opcode) {
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setDACOffset: {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out setDacOffsetValue);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getDACOffset: {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out getDacOffsetValue);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setDACGain: {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out setDacGainValue);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getDACGain: {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out getDacGainValue);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setADCOffset: {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out setAdcOffsetValue);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getADCOffset: {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out getAdcOffsetValue);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setADCGain: {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out setAdcGainValue);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getADCGain: {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out getAdcGainValue);
            break;
        }
        // From here the uint cases read four-byte values into the same fields serialize writes
        // from.
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enablePower: {
            _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out enablePower);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enableCurrentSource: {
            _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out enableCurrentSource);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setCurrentSourceRange: {
            _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out setCurrentSourceRangeValue);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enableSink: {
            _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out enableSink);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setRegulator: {
            // Decodes into the existing Regulator object, so regulator must already hold one; the
            // default constructor ensures that for FromBytesAt.
            _cgen_offset = Regulator.deserialize(_cgen_src, _cgen_offset);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isPowerEnabled: {
            _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out isPowerEnabled);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isCurrentSourceEnabled: {
            _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out isCurrentSourceEnabled);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getCurrentSourceRange: {
            _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out currentSourceRange);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isSinkEnabled: {
            _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out isSinkEnabled);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getRegulator: {
            _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out regulatorValue024V);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setRelay: {
            _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out setRelay);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getRelay: {
            _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out getRelay);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getMAC: {
            // Same in-place decoding as Regulator, so mac must already hold an object.
            _cgen_offset = Mac.deserialize(_cgen_src, _cgen_offset);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setPCALPassToken: {
            _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out setPcalPassToken);
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getPCALPassToken: {
            _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out getPcalPassToken);
            break;
        }
        }

        return _cgen_offset;
    }

    /// <summary>
    /// Counts bytes in the same order serialize writes them, and the total depends on Opcode and,
    /// for setRegulator and getMAC, on the nested object's own length. An opcode added to serialize
    /// needs a matching case here, or ToBytes allocates a buffer of the wrong size.
    /// </summary>
    public int serialLength() {
        int length = 0;

        // One byte for Channel.
        length += 1;
        // The opcode's encoded size is asked of EnumCodec with the opcode value itself rather than
        // taken as fixed.
        length += EnumCodec.SizeOfHalAnalogCommand(Opcode);
        switch (Opcode) {
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setDACOffset: {
            length += 1;
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getDACOffset: {
            length += 1;
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setDACGain: {
            length += 1;
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getDACGain: {
            length += 1;
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setADCOffset: {
            length += 1;
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getADCOffset: {
            length += 1;
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setADCGain: {
            length += 1;
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getADCGain: {
            length += 1;
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enablePower: {
            length += 4;
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enableCurrentSource: {
            length += 4;
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setCurrentSourceRange: {
            length += 4;
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enableSink: {
            length += 4;
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setRegulator: {
            length += Regulator.serialLength();
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isPowerEnabled: {
            length += 4;
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isCurrentSourceEnabled: {
            length += 4;
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getCurrentSourceRange: {
            length += 4;
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isSinkEnabled: {
            length += 4;
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getRegulator: {
            length += 4;
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setRelay: {
            length += 4;
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getRelay: {
            length += 4;
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getMAC: {
            length += Mac.serialLength();
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setPCALPassToken: {
            length += 4;
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getPCALPassToken: {
            length += 4;
            break;
        }
        }
        return length;
    }

    /// <summary>
    /// Builds one line of the form {channel: 0x05, opcode: &lt;name&gt;, payload: &lt;label&gt;:
    /// &lt;value&gt;}\n, showing only the field the opcode selects. Byte fields print as two hex
    /// digits and uint fields as eight, so channel 5 gives 0x05 and EnablePower 1 gives 0x00000001.
    /// </summary>
    public override string ToString() {
        string result = "{";

        result += "channel: ";
        result += "0x" + Channel.ToString("x2");
        result += ", ";

        result += "opcode: ";
        result += Opcode.ToString();
        result += ", ";

        // For an opcode with no payload case, nothing follows this label before the closing brace.
        result += "payload: ";

        switch (Opcode) {
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setDACOffset: {
            // Labels follow the command names rather than the property names, for example
            // getRegulator_value024V for RegulatorValue024V.
            result += "setDACOffset_value: ";
            result += "0x" + SetDacOffsetValue.ToString("x2");
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getDACOffset: {
            result += "getDACOffset_value: ";
            result += "0x" + GetDacOffsetValue.ToString("x2");
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setDACGain: {
            result += "setDACGain_value: ";
            result += "0x" + SetDacGainValue.ToString("x2");
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getDACGain: {
            result += "getDACGain_value: ";
            result += "0x" + GetDacGainValue.ToString("x2");
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setADCOffset: {
            result += "setADCOffset_value: ";
            result += "0x" + SetAdcOffsetValue.ToString("x2");
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getADCOffset: {
            result += "getADCOffset_value: ";
            result += "0x" + GetAdcOffsetValue.ToString("x2");
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setADCGain: {
            result += "setADCGain_value: ";
            result += "0x" + SetAdcGainValue.ToString("x2");
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getADCGain: {
            result += "getADCGain_value: ";
            result += "0x" + GetAdcGainValue.ToString("x2");
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enablePower: {
            result += "enablePower: ";
            result += "0x" + EnablePower.ToString("x8");
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enableCurrentSource: {
            result += "enableCurrentSource: ";
            result += "0x" + EnableCurrentSource.ToString("x8");
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setCurrentSourceRange: {
            result += "setCurrentSourceRange_value: ";
            result += "0x" + SetCurrentSourceRangeValue.ToString("x8");
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_enableSink: {
            result += "enableSink: ";
            result += "0x" + EnableSink.ToString("x8");
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setRegulator: {
            result += "setRegulatorPayload: ";
            // Regulator and Mac print through their own ToString, so their part of the text has
            // whatever format those types produce.
            result += Regulator.ToString();
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isPowerEnabled: {
            result += "isPowerEnabled: ";
            result += "0x" + IsPowerEnabled.ToString("x8");
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isCurrentSourceEnabled: {
            result += "isCurrentSourceEnabled: ";
            result += "0x" + IsCurrentSourceEnabled.ToString("x8");
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getCurrentSourceRange: {
            result += "getCurrentSourceRange: ";
            result += "0x" + CurrentSourceRange.ToString("x8");
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_isSinkEnabled: {
            result += "isSinkEnabled: ";
            result += "0x" + IsSinkEnabled.ToString("x8");
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getRegulator: {
            result += "getRegulator_value024V: ";
            result += "0x" + RegulatorValue024V.ToString("x8");
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setRelay: {
            result += "setRelay: ";
            result += "0x" + SetRelay.ToString("x8");
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getRelay: {
            result += "getRelay: ";
            result += "0x" + GetRelay.ToString("x8");
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getMAC: {
            result += "getMAC: ";
            result += Mac.ToString();
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_setPCALPassToken: {
            result += "setPCALPassToken: ";
            result += "0x" + SetPcalPassToken.ToString("x8");
            break;
        }
        case EnumCodec.THalAnalogCommand.kHalAnalogCommand_getPCALPassToken: {
            result += "getPCALPassToken: ";
            result += "0x" + GetPcalPassToken.ToString("x8");
            break;
        }
        }

        // The trailing newline means wrappers that embed this text put their own closing brace on
        // the next line.
        result += "}\n";
        return result;
    }
}
