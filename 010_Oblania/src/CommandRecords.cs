/*
 * Defines binary records that each write themselves into a byte array and read themselves back
 * out, and all of them follow one pattern. serialLength sizes the record, ToBytes allocates
 * exactly that many bytes and calls serialize from offset 0, and deserialize reads the fields back
 * in the same order. Each of these steps returns the offset just past what it handled, so nested
 * records chain one after another. CommandSequence, FaderLampCommand and ResponseBatch write a
 * count byte followed by at most a fixed number of elements, and ErrorIndicatorCommand writes an
 * opcode followed by the one payload that opcode selects. Decoding fills nested objects and arrays
 * that the default constructors preallocate, and ToString renders hex-formatted text for
 * inspection.
 */
using Oblania.Types;
/// <summary>
/// Wire layout is one count byte followed by FaderCommand records, and only the first min(Count, 4)
/// elements of Commands are encoded or decoded.
/// </summary>
public class CommandSequence : SerializableBase {

    /// <summary>
    /// The loops in serialize, deserialize and serialLength use the literal 4 rather than this
    /// constant, so changing MaxCommands alone does not change the encoded cap.
    /// </summary>
    public const uint MaxCommands = 4;

    byte count;
    FaderCommand[] commands;

    public byte Count { get { return count; } set { count = value; } }
    public FaderCommand[] Commands { get { return commands; } set { commands = value; } }
    /// <summary>
    /// Four FaderCommand objects are created up front because deserialize decodes into the existing
    /// array elements rather than creating new ones, which is why FromBytesAt starts from this
    /// constructor.
    /// </summary>
    public CommandSequence() {
        commands = new FaderCommand[4];
        for (int _cgen_i = 0; _cgen_i < Commands.Length; _cgen_i++) { Commands[_cgen_i] = new FaderCommand(); }
    }
    /// <summary>
    /// The array is kept as passed, so it must hold at least min(countValue, 4) non-null elements
    /// for serialize and serialLength to index.
    /// </summary>
    public CommandSequence(byte countValue, FaderCommand[] commandList) {
        count = countValue;
        commands = commandList;
    }
    /// <summary>
    /// The buffer size comes from serialLength, so serialLength must count exactly the bytes
    /// serialize writes; the offset that serialize returns is not used here.
    /// </summary>
    public byte[] ToBytes() {
        byte[] _cgen_bytes = new byte[serialLength()];
        serialize(_cgen_bytes, 0);
        return _cgen_bytes;
    }
    /// <summary>
    /// The count byte is written unchanged, even when it is above four, and then up to four
    /// commands follow it. Example: Count = 2 gives the count byte followed by the encodings of
    /// Commands[0] and Commands[1], and the returned offset sits just past the second.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Count);
        for (int _cgen_i = 0; _cgen_i < Count && _cgen_i < 4; _cgen_i++) {
            _cgen_offset = Commands[_cgen_i].serialize(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }
    public static CommandSequence FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    /// <summary>
    /// The offset that deserialize returns is dropped, so a caller that needs to know how many
    /// bytes were consumed calls deserialize on an instance instead.
    /// </summary>
    public static CommandSequence FromBytesAt(byte[] data, int offset) {
        CommandSequence _cgen_temp = new CommandSequence();
        _cgen_temp.deserialize(data, offset);
        return _cgen_temp;
    }
    /// <summary>
    /// The count must be read into the field before the loop, because the loop bound depends on it.
    /// With a count of 6 only four commands are decoded, and the returned offset stops after the
    /// fourth.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out count);
        for (int _cgen_i = 0; _cgen_i < Count && _cgen_i < 4; _cgen_i++) {
            _cgen_offset = Commands[_cgen_i].deserialize(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }
    /// <summary>
    /// The length is one count byte plus the lengths of the first min(Count, 4) commands. Example:
    /// Count = 3 with each command taking N bytes gives 1 + 3N.
    /// </summary>
    public int serialLength() {
        int _cgen_length = 0;
        _cgen_length++;
        for (int _cgen_i = 0; _cgen_i < Count && _cgen_i < 4; _cgen_i++) {
            _cgen_length += Commands[_cgen_i].serialLength();
        }
        return _cgen_length;
    }
    /// <summary>
    /// The listing is bounded by Commands.Length rather than by 4, and because each nested ToString
    /// ends in a newline, the output spans several lines.
    /// </summary>
    public override string ToString() {
        string _cgen_out = "{";
        _cgen_out += "count: ";
        _cgen_out += "0x" + Count.ToString("x2");
        _cgen_out += ", ";
        _cgen_out += "cmds: ";
        {
            string _cgen_prefix = "[";
            int _cgen_i; for (_cgen_i = 0; _cgen_i < Count && _cgen_i < Commands.Length; _cgen_i++) {
                _cgen_out += _cgen_prefix;
                _cgen_out += Commands[_cgen_i].ToString();
                _cgen_prefix = ", ";
            }
            _cgen_out += "]";
        }
        _cgen_out += "}\n";
        return _cgen_out;
    }
}
/// <summary>
/// Fields are encoded in this order: handle, useHash byte, lamp options enum, offsetMs (4 bytes),
/// compression (2 bytes), fadeOverrideMs (4 bytes), useFadeOverride byte, numFaderCommands byte,
/// then at most three FaderCommand records.
/// </summary>
public class FaderLampCommand : SerializableBase {

    /// <summary>
    /// As in CommandSequence, the loops cap on the literal 3 rather than on this constant.
    /// </summary>
    public const uint MaxFaderCommands = 3;

    IdentifiedHandle handle;
    byte useHash;
    EnumCodec.SetLampStateOptions lampOptionsInverse;
    uint offsetMs;
    ushort compression;
    uint fadeOverrideMs;
    byte useFadeOverride;
    byte numFaderCommands;
    FaderCommand[] faderCommands;

    public IdentifiedHandle Handle { get { return handle; } set { handle = value; } }
    public byte UseHash { get { return useHash; } set { useHash = value; } }
    public EnumCodec.SetLampStateOptions LampOptionsInverse { get { return lampOptionsInverse; } set { lampOptionsInverse = value; } }
    public uint OffsetMs { get { return offsetMs; } set { offsetMs = value; } }
    public ushort Compression { get { return compression; } set { compression = value; } }
    public uint FadeOverrideMs { get { return fadeOverrideMs; } set { fadeOverrideMs = value; } }
    public byte UseFadeOverride { get { return useFadeOverride; } set { useFadeOverride = value; } }
    public byte NumFaderCommands { get { return numFaderCommands; } set { numFaderCommands = value; } }
    public FaderCommand[] FaderCommands { get { return faderCommands; } set { faderCommands = value; } }
    /// <summary>
    /// The handle and three FaderCommand objects are preallocated because deserialize reads into
    /// them in place.
    /// </summary>
    public FaderLampCommand() {
        handle = new IdentifiedHandle();
        faderCommands = new FaderCommand[3];
        for (int _cgen_i = 0; _cgen_i < FaderCommands.Length; _cgen_i++) { FaderCommands[_cgen_i] = new FaderCommand(); }
    }
    /// <summary>
    /// Every argument is stored as given, so faderCommandList must hold at least
    /// min(numFaderCommandsValue, 3) elements for serialize to index.
    /// </summary>
    public FaderLampCommand(IdentifiedHandle handleValue, byte useHashValue, EnumCodec.SetLampStateOptions lampOptionsInverseValue, uint offsetMsValue, ushort compressionValue, uint fadeOverrideMsValue, byte useFadeOverrideValue, byte numFaderCommandsValue, FaderCommand[] faderCommandList) {
        handle = handleValue;
        useHash = useHashValue;
        lampOptionsInverse = lampOptionsInverseValue;
        offsetMs = offsetMsValue;
        compression = compressionValue;
        fadeOverrideMs = fadeOverrideMsValue;
        useFadeOverride = useFadeOverrideValue;
        numFaderCommands = numFaderCommandsValue;
        faderCommands = faderCommandList;
    }
    public byte[] ToBytes() {
        byte[] _cgen_bytes = new byte[serialLength()];
        serialize(_cgen_bytes, 0);
        return _cgen_bytes;
    }
    /// <summary>
    /// This field order must stay identical to the order in deserialize and the sum in
    /// serialLength, or the bytes written would not decode back to the same values.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = Handle.WriteTo(_cgen_dest, _cgen_offset);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, UseHash);
        _cgen_offset = EnumCodec.WriteSetLampStateOptions(_cgen_dest, _cgen_offset, LampOptionsInverse);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, OffsetMs);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, Compression);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, FadeOverrideMs);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, UseFadeOverride);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, NumFaderCommands);
        // Only min(NumFaderCommands, 3) commands are written, while the count byte above keeps its
        // full value.
        for (int _cgen_i = 0; _cgen_i < NumFaderCommands && _cgen_i < 3; _cgen_i++) {
            _cgen_offset = FaderCommands[_cgen_i].serialize(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }
    public static FaderLampCommand FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static FaderLampCommand FromBytesAt(byte[] data, int offset) {
        FaderLampCommand _cgen_temp = new FaderLampCommand();
        _cgen_temp.deserialize(data, offset);
        return _cgen_temp;
    }
    /// <summary>
    /// Handle.ReadFrom fills the existing handle object. numFaderCommands is read before the loop
    /// because it bounds how many preallocated commands are filled.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = Handle.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out useHash);
        _cgen_offset = EnumCodec.ReadSetLampStateOptions(_cgen_src, _cgen_offset, out lampOptionsInverse);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out offsetMs);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out compression);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out fadeOverrideMs);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out useFadeOverride);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out numFaderCommands);
        for (int _cgen_i = 0; _cgen_i < NumFaderCommands && _cgen_i < 3; _cgen_i++) {
            _cgen_offset = FaderCommands[_cgen_i].deserialize(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }
    /// <summary>
    /// The fixed primitive part is 1 + 4 + 2 + 4 + 1 + 1 = 13 bytes, added to the handle size, the
    /// enum size and the command lengths. Example: NumFaderCommands = 2 gives handle + enum + 13 +
    /// the lengths of two commands.
    /// </summary>
    public int serialLength() {
        int _cgen_length = 0;
        _cgen_length += Handle.GetSize();
        _cgen_length += 1;
        // The enum's size is taken from EnumCodec for the current value rather than assumed to be
        // a fixed width.
        _cgen_length += EnumCodec.SizeOfSetLampStateOptions(LampOptionsInverse);
        _cgen_length += 4;
        _cgen_length += 2;
        _cgen_length += 4;
        _cgen_length += 1;
        _cgen_length += 1;
        for (int _cgen_i = 0; _cgen_i < NumFaderCommands && _cgen_i < 3; _cgen_i++) {
            _cgen_length += FaderCommands[_cgen_i].serialLength();
        }
        return _cgen_length;
    }
    /// <summary>
    /// Numbers print as zero-padded hex, so an OffsetMs of 1000 prints as 0x000003e8. The lamp
    /// options enum prints through its default string conversion.
    /// </summary>
    public override string ToString() {
        string _cgen_out = "{";
        _cgen_out += "handle: ";
        _cgen_out += Handle.ToString();
        _cgen_out += ", ";
        _cgen_out += "useHash: ";
        _cgen_out += "0x" + UseHash.ToString("x2");
        _cgen_out += ", ";
        _cgen_out += "lampOptionsInverse: ";
        _cgen_out += "" + LampOptionsInverse;
        _cgen_out += ", ";
        _cgen_out += "offset_ms: ";
        _cgen_out += "0x" + OffsetMs.ToString("x8");
        _cgen_out += ", ";
        _cgen_out += "compression: ";
        _cgen_out += "0x" + Compression.ToString("x4");
        _cgen_out += ", ";
        _cgen_out += "fadeOverrideMs: ";
        _cgen_out += "0x" + FadeOverrideMs.ToString("x8");
        _cgen_out += ", ";
        _cgen_out += "useFadeOverride: ";
        _cgen_out += "0x" + UseFadeOverride.ToString("x2");
        _cgen_out += ", ";
        _cgen_out += "numFaderCommands: ";
        _cgen_out += "0x" + NumFaderCommands.ToString("x2");
        _cgen_out += ", ";
        _cgen_out += "cmds: ";
        {
            string _cgen_prefix = "[";
            int _cgen_i; for (_cgen_i = 0; _cgen_i < NumFaderCommands && _cgen_i < FaderCommands.Length; _cgen_i++) {
                _cgen_out += _cgen_prefix;
                _cgen_out += FaderCommands[_cgen_i].ToString();
                _cgen_prefix = ", ";
            }
            _cgen_out += "]";
        }
        _cgen_out += "}\n";
        return _cgen_out;
    }
}
/// <summary>
/// Adds no header of its own, so its bytes are exactly what LampStateTransition's WriteTo produces,
/// and its length is that object's GetSize.
/// </summary>
public class CommandWrapper : SerializableBase {

    LampStateTransition command;

    public LampStateTransition Command { get { return command; } set { command = value; } }
    /// <summary>
    /// The transition object is preallocated because deserialize reads into it in place.
    /// </summary>
    public CommandWrapper() {
        command = new LampStateTransition();
    }
    public CommandWrapper(LampStateTransition commandValue) {
        command = commandValue;
    }
    public byte[] ToBytes() {
        byte[] _cgen_bytes = new byte[serialLength()];
        serialize(_cgen_bytes, 0);
        return _cgen_bytes;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = Command.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    public static CommandWrapper FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static CommandWrapper FromBytesAt(byte[] data, int offset) {
        CommandWrapper _cgen_temp = new CommandWrapper();
        _cgen_temp.deserialize(data, offset);
        return _cgen_temp;
    }
    /// <summary>
    /// Command.ReadFrom fills the existing object and returns the offset past it, which is passed
    /// straight through.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = Command.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    public int serialLength() {
        int _cgen_length = 0;
        _cgen_length += Command.GetSize();
        return _cgen_length;
    }
    public override string ToString() {
        string _cgen_out = "{";
        _cgen_out += "cmd: ";
        _cgen_out += Command.ToString();
        _cgen_out += "}\n";
        return _cgen_out;
    }
}
/// <summary>
/// Always encodes as a single byte, and any byte value is written and read back unchanged, with no
/// mapping to true or false.
/// </summary>
public class EnableCommand : SerializableBase {

    byte enable;

    public byte Enable { get { return enable; } set { enable = value; } }
    /// <summary>
    /// Leaves enable at 0.
    /// </summary>
    public EnableCommand() {
    }
    public EnableCommand(byte enableValue) {
        enable = enableValue;
    }
    public byte[] ToBytes() {
        byte[] _cgen_bytes = new byte[serialLength()];
        serialize(_cgen_bytes, 0);
        return _cgen_bytes;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Enable);
        return _cgen_offset;
    }
    public static EnableCommand FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static EnableCommand FromBytesAt(byte[] data, int offset) {
        EnableCommand _cgen_temp = new EnableCommand();
        _cgen_temp.deserialize(data, offset);
        return _cgen_temp;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out enable);
        return _cgen_offset;
    }
    public int serialLength() {
        int _cgen_length = 0;
        _cgen_length += 1;
        return _cgen_length;
    }
    public override string ToString() {
        string _cgen_out = "{";
        _cgen_out += "enable: ";
        _cgen_out += "0x" + Enable.ToString("x2");
        _cgen_out += "}\n";
        return _cgen_out;
    }
}
/// <summary>
/// Always exactly ten raw bytes with no length prefix, written and read in array order.
/// </summary>
public class SerialNumber : SerializableBase {

    /// <summary>
    /// The loops use the literal 10 rather than this constant.
    /// </summary>
    public const uint SerialNumberLength = 10;

    byte[] bytes;

    public byte[] Bytes { get { return bytes; } set { bytes = value; } }
    /// <summary>
    /// Starts with a zero-filled ten-byte array, which deserialize then overwrites in place.
    /// </summary>
    public SerialNumber() {
        bytes = new byte[10];
    }
    /// <summary>
    /// The array is stored as given. serialize and ToString read indexes 0 to 9, so it needs at
    /// least ten elements, and any beyond the tenth are ignored.
    /// </summary>
    public SerialNumber(byte[] bytesValue) {
        bytes = bytesValue;
    }
    public byte[] ToBytes() {
        byte[] _cgen_bytes = new byte[serialLength()];
        serialize(_cgen_bytes, 0);
        return _cgen_bytes;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        for (int _cgen_i = 0; _cgen_i < 10; _cgen_i++) {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Bytes[_cgen_i]);
        }
        return _cgen_offset;
    }
    public static SerialNumber FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static SerialNumber FromBytesAt(byte[] data, int offset) {
        SerialNumber _cgen_temp = new SerialNumber();
        _cgen_temp.deserialize(data, offset);
        return _cgen_temp;
    }
    /// <summary>
    /// Each byte is read directly into the existing array, so the instance must already hold at
    /// least ten slots, as the default constructor provides.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        for (int _cgen_i = 0; _cgen_i < 10; _cgen_i++) {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out bytes[_cgen_i]);
        }
        return _cgen_offset;
    }
    public int serialLength() {
        int _cgen_length = 0;
        _cgen_length += 10;
        return _cgen_length;
    }
    /// <summary>
    /// All ten bytes print as two-digit hex values inside brackets, whatever their contents.
    /// </summary>
    public override string ToString() {
        string _cgen_out = "{";
        _cgen_out += "serial_number: ";
        {
            string _cgen_prefix = "[";
            for (int _cgen_i = 0; _cgen_i < 10; _cgen_i++) {
                _cgen_out += _cgen_prefix;
                _cgen_out += "0x" + Bytes[_cgen_i].ToString("x2");
                _cgen_prefix = ", ";
            }
            _cgen_out += "]";
        }
        _cgen_out += "}\n";
        return _cgen_out;
    }
}
/// <summary>
/// Fields are encoded in this order: a 2-byte transaction id, the source address, the opcode enum,
/// then the status record.
/// </summary>
public class ResponseHeader : SerializableBase {

    ushort transactionId;
    ExtendedAddress sourceAddr;
    EnumCodec.OpcodeType opcode;
    Oblania.Generated.OblaniaStatus status;

    public ushort TransactionId { get { return transactionId; } set { transactionId = value; } }
    public ExtendedAddress SourceAddr { get { return sourceAddr; } set { sourceAddr = value; } }
    public EnumCodec.OpcodeType Opcode { get { return opcode; } set { opcode = value; } }
    public Oblania.Generated.OblaniaStatus Status { get { return status; } set { status = value; } }
    /// <summary>
    /// The address and status objects are allocated because deserialize fills them in place;
    /// transactionId and opcode keep their default values.
    /// </summary>
    public ResponseHeader() {
        sourceAddr = new ExtendedAddress();
        status = new Oblania.Generated.OblaniaStatus();
    }
    public ResponseHeader(ushort transactionIdValue, ExtendedAddress sourceAddrValue, EnumCodec.OpcodeType opcodeValue, Oblania.Generated.OblaniaStatus statusValue) {
        transactionId = transactionIdValue;
        sourceAddr = sourceAddrValue;
        opcode = opcodeValue;
        status = statusValue;
    }
    public byte[] ToBytes() {
        byte[] _cgen_bytes = new byte[serialLength()];
        serialize(_cgen_bytes, 0);
        return _cgen_bytes;
    }
    /// <summary>
    /// ExtendedAddress and the status record each advance the offset through their own serializers,
    /// so this order must match deserialize.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, TransactionId);
        _cgen_offset = SourceAddr.Serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = EnumCodec.WriteOpcode(_cgen_dest, _cgen_offset, Opcode);
        _cgen_offset = Status.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    public static ResponseHeader FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static ResponseHeader FromBytesAt(byte[] data, int offset) {
        ResponseHeader _cgen_temp = new ResponseHeader();
        _cgen_temp.deserialize(data, offset);
        return _cgen_temp;
    }
    /// <summary>
    /// The reads mirror serialize field for field, and the offset each read returns feeds the next.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out transactionId);
        _cgen_offset = SourceAddr.Deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = EnumCodec.ReadOpcode(_cgen_src, _cgen_offset, out opcode);
        _cgen_offset = Status.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    /// <summary>
    /// The length is 2 for the transaction id plus the address length, the opcode size for its
    /// current value and the status length.
    /// </summary>
    public int serialLength() {
        int _cgen_length = 0;
        _cgen_length += 2;
        _cgen_length += SourceAddr.SerialLength();
        _cgen_length += EnumCodec.GetOpcodeSize(Opcode);
        _cgen_length += Status.serialLength();
        return _cgen_length;
    }
    public override string ToString() {
        string _cgen_out = "{";
        _cgen_out += "transaction_id: ";
        _cgen_out += "0x" + TransactionId.ToString("x4");
        _cgen_out += ", ";
        _cgen_out += "source_addr: ";
        _cgen_out += SourceAddr.ToString();
        _cgen_out += ", ";
        _cgen_out += "opcode: ";
        _cgen_out += "" + Opcode;
        _cgen_out += ", ";
        _cgen_out += "status: ";
        _cgen_out += Status.ToString();
        _cgen_out += "}\n";
        return _cgen_out;
    }
}
/// <summary>
/// Wire layout is one entry-count byte followed by up to six ResponseHeader records.
/// </summary>
public class ResponseBatch : SerializableBase {

    /// <summary>
    /// The loops cap on the literal 6 rather than this constant.
    /// </summary>
    public const uint MaxEntries = 6;

    byte entryCount;
    ResponseHeader[] entries;

    public byte EntryCount { get { return entryCount; } set { entryCount = value; } }
    public ResponseHeader[] Entries { get { return entries; } set { entries = value; } }
    /// <summary>
    /// Six headers are preallocated because deserialize decodes into existing elements.
    /// </summary>
    public ResponseBatch() {
        entries = new ResponseHeader[6];
        for (int _cgen_i = 0; _cgen_i < Entries.Length; _cgen_i++) { Entries[_cgen_i] = new ResponseHeader(); }
    }
    /// <summary>
    /// The list is stored as given, so it must hold at least min(entryCountValue, 6) elements.
    /// </summary>
    public ResponseBatch(byte entryCountValue, ResponseHeader[] entryList) {
        entryCount = entryCountValue;
        entries = entryList;
    }
    public byte[] ToBytes() {
        byte[] _cgen_bytes = new byte[serialLength()];
        serialize(_cgen_bytes, 0);
        return _cgen_bytes;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, EntryCount);
        for (int _cgen_i = 0; _cgen_i < EntryCount && _cgen_i < 6; _cgen_i++) {
            _cgen_offset = Entries[_cgen_i].serialize(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }
    public static ResponseBatch FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static ResponseBatch FromBytesAt(byte[] data, int offset) {
        ResponseBatch _cgen_temp = new ResponseBatch();
        _cgen_temp.deserialize(data, offset);
        return _cgen_temp;
    }
    /// <summary>
    /// The entry count is read first and bounds the loop. With a count above six, only six headers
    /// are decoded, and the offset stops after the sixth.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out entryCount);
        for (int _cgen_i = 0; _cgen_i < EntryCount && _cgen_i < 6; _cgen_i++) {
            _cgen_offset = Entries[_cgen_i].deserialize(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }
    /// <summary>
    /// Example: EntryCount = 2 gives 1 plus the lengths of Entries[0] and Entries[1], each of which
    /// depends on its own address, opcode and status sizes.
    /// </summary>
    public int serialLength() {
        int _cgen_length = 0;
        _cgen_length += 1;
        for (int _cgen_i = 0; _cgen_i < EntryCount && _cgen_i < 6; _cgen_i++) {
            _cgen_length += Entries[_cgen_i].serialLength();
        }
        return _cgen_length;
    }
    /// <summary>
    /// The count is labelled "length" and the entries "data" here, and the listing is bounded by
    /// Entries.Length rather than by 6.
    /// </summary>
    public override string ToString() {
        string _cgen_out = "{";
        _cgen_out += "length: ";
        _cgen_out += "0x" + EntryCount.ToString("x2");
        _cgen_out += ", ";
        _cgen_out += "data: ";
        {
            string _cgen_prefix = "[";
            int _cgen_i; for (_cgen_i = 0; _cgen_i < EntryCount && _cgen_i < Entries.Length; _cgen_i++) {
                _cgen_out += _cgen_prefix;
                _cgen_out += Entries[_cgen_i].ToString();
                _cgen_prefix = ", ";
            }
            _cgen_out += "]";
        }
        _cgen_out += "}\n";
        return _cgen_out;
    }
}
/// <summary>
/// The whole encoding is the single error color enum, written and sized by EnumCodec for the
/// current value.
/// </summary>
public class ErrorColorPayload : SerializableBase {

    EnumCodec.TErrorColor color;

    public EnumCodec.TErrorColor Color { get { return color; } set { color = value; } }
    /// <summary>
    /// The color stays at the enum's default value until it is set or decoded.
    /// </summary>
    public ErrorColorPayload() {
    }
    public ErrorColorPayload(EnumCodec.TErrorColor colorValue) {
        color = colorValue;
    }
    public byte[] ToBytes() {
        byte[] _cgen_bytes = new byte[serialLength()];
        serialize(_cgen_bytes, 0);
        return _cgen_bytes;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = EnumCodec.WriteErrorColor(_cgen_dest, _cgen_offset, Color);
        return _cgen_offset;
    }
    public static ErrorColorPayload FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static ErrorColorPayload FromBytesAt(byte[] data, int offset) {
        ErrorColorPayload _cgen_temp = new ErrorColorPayload();
        _cgen_temp.deserialize(data, offset);
        return _cgen_temp;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = EnumCodec.ReadErrorColor(_cgen_src, _cgen_offset, out color);
        return _cgen_offset;
    }
    public int serialLength() {
        int _cgen_length = 0;
        _cgen_length += EnumCodec.SizeOfErrorColor(Color);
        return _cgen_length;
    }
    public override string ToString() {
        string _cgen_out = "{";
        _cgen_out += "color: ";
        _cgen_out += "" + Color;
        _cgen_out += "}\n";
        return _cgen_out;
    }
}
/// <summary>
/// Always 8 bytes, the period first and then the duration, each as a 4-byte unsigned value.
/// </summary>
public class BlinkTiming : SerializableBase {

    uint blinkPeriodMs;
    uint blinkDurationMs;

    public uint BlinkPeriodMs { get { return blinkPeriodMs; } set { blinkPeriodMs = value; } }
    public uint BlinkDurationMs { get { return blinkDurationMs; } set { blinkDurationMs = value; } }
    public BlinkTiming() {
    }
    public BlinkTiming(uint blinkPeriodMsValue, uint blinkDurationMsValue) {
        blinkPeriodMs = blinkPeriodMsValue;
        blinkDurationMs = blinkDurationMsValue;
    }
    public byte[] ToBytes() {
        byte[] _cgen_bytes = new byte[serialLength()];
        serialize(_cgen_bytes, 0);
        return _cgen_bytes;
    }
    /// <summary>
    /// Writing the period before the duration must match the read order in deserialize.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, BlinkPeriodMs);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, BlinkDurationMs);
        return _cgen_offset;
    }
    public static BlinkTiming FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static BlinkTiming FromBytesAt(byte[] data, int offset) {
        BlinkTiming _cgen_temp = new BlinkTiming();
        _cgen_temp.deserialize(data, offset);
        return _cgen_temp;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out blinkPeriodMs);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out blinkDurationMs);
        return _cgen_offset;
    }
    /// <summary>
    /// The length does not depend on field values and is always 4 + 4 = 8.
    /// </summary>
    public int serialLength() {
        int _cgen_length = 0;
        _cgen_length += 4;
        _cgen_length += 4;
        return _cgen_length;
    }
    public override string ToString() {
        string _cgen_out = "{";
        _cgen_out += "blinkPeriodMS: ";
        _cgen_out += "0x" + BlinkPeriodMs.ToString("x8");
        _cgen_out += ", ";
        _cgen_out += "blinkDurationMS: ";
        _cgen_out += "0x" + BlinkDurationMs.ToString("x8");
        _cgen_out += "}\n";
        return _cgen_out;
    }
}
/// <summary>
/// Encodes an opcode followed by exactly one payload chosen by that opcode; the other payload
/// fields are neither written nor read.
/// </summary>
public class ErrorIndicatorCommand : SerializableBase, IRecordSerializer {

    /// <summary>
    /// Only the field matching this opcode takes part in encoding: EnableValue for setEnableToken,
    /// ProvisionedValue for setProvisionedToken, ColorPayload for changeToErrorColor, or
    /// BlinkPayload for blinkIndicatorLight.
    /// </summary>
    EnumCodec.TErrorIndicatorOpcode opcode;
    byte enableValue;
    byte provisionedValue;
    ErrorColorPayload colorPayload;
    BlinkTiming blinkPayload;

    public EnumCodec.TErrorIndicatorOpcode Opcode { get { return opcode; } set { opcode = value; } }
    public byte EnableValue { get { return enableValue; } set { enableValue = value; } }
    public byte ProvisionedValue { get { return provisionedValue; } set { provisionedValue = value; } }
    public ErrorColorPayload ColorPayload { get { return colorPayload; } set { colorPayload = value; } }
    public BlinkTiming BlinkPayload { get { return blinkPayload; } set { blinkPayload = value; } }
    /// <summary>
    /// Both nested payload objects are created because deserialize decodes color and blink payloads
    /// into existing objects.
    /// </summary>
    public ErrorIndicatorCommand() {
        colorPayload = new ErrorColorPayload();
        blinkPayload = new BlinkTiming();
    }
    /// <summary>
    /// The byte goes into EnableValue, which serialize writes only when the opcode is
    /// setEnableToken.
    /// </summary>
    public ErrorIndicatorCommand(EnumCodec.TErrorIndicatorOpcode opcodeValue, byte value) {
        opcode = opcodeValue;
        enableValue = value;
    }
    /// <summary>
    /// Only colorPayload is set, which is enough for serialize because it reaches ColorPayload only
    /// for changeToErrorColor.
    /// </summary>
    public ErrorIndicatorCommand(EnumCodec.TErrorIndicatorOpcode opcodeValue, ErrorColorPayload colorValue) {
        opcode = opcodeValue;
        colorPayload = colorValue;
    }
    /// <summary>
    /// Only blinkPayload is set, which serialize reaches only for blinkIndicatorLight.
    /// </summary>
    public ErrorIndicatorCommand(EnumCodec.TErrorIndicatorOpcode opcodeValue, BlinkTiming blinkValue) {
        opcode = opcodeValue;
        blinkPayload = blinkValue;
    }
    public byte[] ToBytes() {
        byte[] _cgen_bytes = new byte[serialLength()];
        serialize(_cgen_bytes, 0);
        return _cgen_bytes;
    }
    /// <summary>
    /// The opcode is written first so a reader knows which payload follows. An opcode outside the
    /// four cases writes only the opcode.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = EnumCodec.WriteErrorIndicatorOpcode(_cgen_dest, _cgen_offset, Opcode);
        switch (Opcode) {
            case EnumCodec.TErrorIndicatorOpcode.kErrorIndicatorOpcode_setEnableToken:
                _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, EnableValue);
                break;
            case EnumCodec.TErrorIndicatorOpcode.kErrorIndicatorOpcode_setProvisionedToken:
                _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, ProvisionedValue);
                break;
            case EnumCodec.TErrorIndicatorOpcode.kErrorIndicatorOpcode_changeToErrorColor:
                _cgen_offset = ColorPayload.serialize(_cgen_dest, _cgen_offset);
                break;
            case EnumCodec.TErrorIndicatorOpcode.kErrorIndicatorOpcode_blinkIndicatorLight:
                _cgen_offset = BlinkPayload.serialize(_cgen_dest, _cgen_offset);
                break;
        }
        return _cgen_offset;
    }
    public static ErrorIndicatorCommand FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static ErrorIndicatorCommand FromBytesAt(byte[] data, int offset) {
        ErrorIndicatorCommand _cgen_temp = new ErrorIndicatorCommand();
        _cgen_temp.deserialize(data, offset);
        return _cgen_temp;
    }
    /// <summary>
    /// The opcode read first picks which field is filled, and the fields for other opcodes keep
    /// whatever values they already had.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = EnumCodec.ReadErrorIndicatorOpcode(_cgen_src, _cgen_offset, out opcode);
        switch (Opcode) {
            case EnumCodec.TErrorIndicatorOpcode.kErrorIndicatorOpcode_setEnableToken:
                _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out enableValue);
                break;
            case EnumCodec.TErrorIndicatorOpcode.kErrorIndicatorOpcode_setProvisionedToken:
                _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out provisionedValue);
                break;
            case EnumCodec.TErrorIndicatorOpcode.kErrorIndicatorOpcode_changeToErrorColor:
                _cgen_offset = ColorPayload.deserialize(_cgen_src, _cgen_offset);
                break;
            case EnumCodec.TErrorIndicatorOpcode.kErrorIndicatorOpcode_blinkIndicatorLight:
                _cgen_offset = BlinkPayload.deserialize(_cgen_src, _cgen_offset);
                break;
        }
        return _cgen_offset;
    }
    /// <summary>
    /// Example: blinkIndicatorLight gives the opcode size + 8, setEnableToken and
    /// setProvisionedToken give the opcode size + 1, and an unmatched opcode gives the opcode size
    /// alone.
    /// </summary>
    public int serialLength() {
        int _cgen_length = 0;
        _cgen_length += EnumCodec.SizeOfErrorIndicatorOpcode(Opcode);
        switch (Opcode) {
            case EnumCodec.TErrorIndicatorOpcode.kErrorIndicatorOpcode_setEnableToken:
                _cgen_length += 1;
                break;
            case EnumCodec.TErrorIndicatorOpcode.kErrorIndicatorOpcode_setProvisionedToken:
                _cgen_length += 1;
                break;
            case EnumCodec.TErrorIndicatorOpcode.kErrorIndicatorOpcode_changeToErrorColor:
                _cgen_length += ColorPayload.serialLength();
                break;
            case EnumCodec.TErrorIndicatorOpcode.kErrorIndicatorOpcode_blinkIndicatorLight:
                _cgen_length += BlinkPayload.serialLength();
                break;
        }
        return _cgen_length;
    }
    /// <summary>
    /// The payload label and value depend on the opcode, and an unmatched opcode leaves the text
    /// after "payload: " empty.
    /// </summary>
    public override string ToString() {
        string _cgen_out = "{";
        _cgen_out += "opcode: ";
        _cgen_out += "" + Opcode;
        _cgen_out += ", ";
        _cgen_out += "payload: ";
        switch (Opcode) {
            case EnumCodec.TErrorIndicatorOpcode.kErrorIndicatorOpcode_setEnableToken:
                _cgen_out += "enable: ";
                _cgen_out += "0x" + EnableValue.ToString("x2");
                break;
            case EnumCodec.TErrorIndicatorOpcode.kErrorIndicatorOpcode_setProvisionedToken:
                _cgen_out += "provisioned: ";
                _cgen_out += "0x" + ProvisionedValue.ToString("x2");
                break;
            case EnumCodec.TErrorIndicatorOpcode.kErrorIndicatorOpcode_changeToErrorColor:
                _cgen_out += "errorColor: ";
                _cgen_out += ColorPayload.ToString();
                break;
            case EnumCodec.TErrorIndicatorOpcode.kErrorIndicatorOpcode_blinkIndicatorLight:
                _cgen_out += "blinkIndicatorLight_payload: ";
                _cgen_out += BlinkPayload.ToString();
                break;
        }
        _cgen_out += "}\n";
        return _cgen_out;
    }
}
