/*
 * Defines the binary layouts of a set of metering messages. Each class moves its fields to and
 * from a byte array by threading one running offset through PrimitiveCodec, EnumCodec or a nested
 * type's own codec. ToBytes first sizes a buffer with serialLength and then fills it with
 * serialize, so in every class those two methods must cover the same fields in the same order.
 * deserialize reads the fields back in that order into an existing instance, which FromBytesAt
 * creates first. Two classes carry a count byte followed by a capped ushort array, and the cap
 * limits the entries written, read, sized and printed alike. ToString renders each message as a
 * brace-wrapped line ending in a newline, with most numbers shown as zero-padded lowercase hex.
 */
using System;
using Oblania.Generated;


/// <summary>
/// Message whose wire layout is empty: serialize, deserialize and serialLength read or write no
/// bytes, so a buffer position passes through it unchanged.
/// </summary>
public class EmptyPayload3 : SerializableBase {
    // --------------------------------------------------------------
    // Instance Variables
    // --------------------------------------------------------------

    private int payloadValue;

    /// Empty constructor
    public EmptyPayload3() { }

    // --------------------------------------------------------------
    // Accessor methods
    // --------------------------------------------------------------

    public int Value {
        get { return payloadValue; }
        set { payloadValue = value; }
    }

    // --------------------------------------------------------------
    // Serialization Methods
    // --------------------------------------------------------------

    public byte[] ToBytes() {
        // serialLength() is 0 here, so the array has no elements and serialize has nothing to
        // fill.
        byte[] data = new byte[serialLength()]; // Create serial data
        serialize(data, 0);                 // Serialize into byte array
        return data;                              // Return serial data
    }

    /// <summary>
    /// Writes nothing and returns the offset it was given, so embedding this payload in a larger
    /// buffer adds no bytes.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {

        return _cgen_offset;
    }

    /// <summary>
    /// Starts reading at index 0. With no fields, even an empty array gives a default instance.
    /// </summary>
    public static EmptyPayload3 FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    /// <summary>
    /// The end offset from deserialize is not returned; here it would equal offset anyway.
    /// </summary>
    public static EmptyPayload3 FromBytesAt(byte[] data, int offset) {
        EmptyPayload3 instance = new EmptyPayload3();   // Create instance to deserialize into
        instance.deserialize(data, offset);                // Deserialize instance
        return instance;                              // Return deserialized instance
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {


        // Nothing is consumed, so the next item in a shared buffer starts at the same offset.
        return _cgen_offset;
    }

    public int serialLength() {
        int size = 0;

        return size;
    }

    /// <summary>
    /// Prints only the braces plus a newline, so it keeps the same framing as the messages that
    /// have fields.
    /// </summary>
    public override string ToString() {
        string _cgen_outs = "{";

        _cgen_outs += "}\n";

        return _cgen_outs;
    }
}

/// <summary>
/// Carries one signed 32-bit phase error, always four bytes on the wire, handled by
/// PrimitiveCodec's Int32 routines.
/// </summary>
public class PhaseErrorMessage : SerializableBase {
    // --------------------------------------------------------------
    // Instance Variables
    // --------------------------------------------------------------

    private int phaseError; /// serialized as int

    /// Empty constructor
    public PhaseErrorMessage() { }
    /* Value Constructor */
    public PhaseErrorMessage(int phaseError) {
        this.phaseError = phaseError;
    }

    // --------------------------------------------------------------
    // Accessor methods
    // --------------------------------------------------------------

    public int PhaseError {
        get { return phaseError; }
        set { phaseError = value; }
    }

    // --------------------------------------------------------------
    // Serialization Methods
    // --------------------------------------------------------------

    public byte[] ToBytes() {
        // serialLength() is a fixed 4 here, so serialize fills the whole array from index 0.
        byte[] data = new byte[serialLength()]; // Create serial data
        serialize(data, 0);                 // Serialize into byte array
        return data;                              // Return serial data
    }

    /// <summary>
    /// _cgen_dest needs four free bytes starting at _cgen_offset. The returned value is the
    /// position after the field, so a caller building a larger buffer can keep writing from there.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteInt32(_cgen_dest, _cgen_offset, PhaseError);

        return _cgen_offset;
    }

    public static PhaseErrorMessage FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    /// <summary>
    /// Builds a default instance and fills it from data at offset. The end offset that deserialize
    /// returns is dropped, so callers that need to know where the next item starts should call
    /// deserialize themselves.
    /// </summary>
    public static PhaseErrorMessage FromBytesAt(byte[] data, int offset) {
        PhaseErrorMessage instance = new PhaseErrorMessage();   // Create instance to deserialize into
        instance.deserialize(data, offset);                // Deserialize instance
        return instance;                              // Return deserialized instance
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // Writes straight into the phaseError field through the out argument, not through the
        // PhaseError setter.
        _cgen_offset = PrimitiveCodec.ReadInt32(_cgen_src, _cgen_offset, out phaseError);

        return _cgen_offset;
    }

    public int serialLength() {
        int size = 0;
        // This must stay in step with the WriteInt32 call in serialize, or ToBytes would allocate
        // the wrong size.
        size += 4;  // phaseError
        return size;
    }

    /// <summary>
    /// Unlike most numbers in this file, PhaseError is printed in decimal. For example, -5 gives
    /// "{phaseError: -5}" followed by a newline.
    /// </summary>
    public override string ToString() {
        string _cgen_outs = "{";

        _cgen_outs += "phaseError: ";
        _cgen_outs += PhaseError.ToString();
        _cgen_outs += "}\n";

        return _cgen_outs;
    }
}

/// <summary>
/// Frame header with a source address, a transaction id, a group, a hop count, a 32-bit field and a
/// count byte, followed by up to 100 ushort logicals. Fields go out in that order with no padding:
/// the source's own bytes, then 2, 2, 1, 4 and 1 bytes, then 2 bytes for each logical entry
/// written.
/// </summary>
public class MessageFrame : SerializableBase {
    // --------------------------------------------------------------
    // Instance Variables
    // --------------------------------------------------------------

    private InterfaceAddress source; /// serialized as class InterfaceAddress
    private ushort txnId; /// serialized as ushort
    private ushort group; /// serialized as ushort
    private byte hops; /// serialized as byte
    private uint unused; /// serialized as uint
    /// <summary>
    /// Count of meaningful entries in logicals. It is stored and sent exactly as set, even above
    /// 100, while every loop stops at 100 entries.
    /// </summary>
    private byte length; /// serialized as byte
    /// <summary>
    /// The empty constructor gives this a fixed capacity of 100. Only the first min(length, 100)
    /// entries are serialized, read or printed.
    /// </summary>
    private ushort[] logicals; /// serialized as ushort[100]

    
    public InterfaceAddress Source {
        get { return source; }
        set { source = value; }
    }
    public ushort TxnId {
        get { return txnId; }
        set { txnId = value; }
    }
    public ushort Group {
        get { return group; }
        set { group = value; }
    }
    public byte Hops {
        get { return hops; }
        set { hops = value; }
    }
    public uint Unused {
        get { return unused; }
        set { unused = value; }
    }
    public byte Length {
        get { return length; }
        set { length = value; }
    }
    public ushort[] Logicals {
        get { return logicals; }
        set { logicals = value; }
    }

    /// <summary>
    /// Cap used by serialLength and ToString. The serialize and deserialize loops repeat it as the
    /// literal 100, so all four must change together.
    /// </summary>
    public const uint MaxLogicals = 100; /// value of length 

    /// Empty constructor
    public MessageFrame() {
        // Created up front because deserialize calls Source.ReadFrom on the existing object rather
        // than assigning a new one.
        source = new InterfaceAddress();
        // Full-capacity array so deserialize can store up to 100 entries by index without
        // allocating.
        logicals = new ushort[100]; /// initializing value to max length
    }

    /* Value Constructor */
    public MessageFrame(InterfaceAddress source, ushort txnId, ushort group, byte hops, uint unused, byte length, ushort[] logicals) {
        // The array reference is stored as given, not copied. It must hold at least min(length,
        // 100) entries, because serialize and ToString index it up to that count.
        this.source = source;
        this.txnId = txnId;
        this.group = group;
        this.hops = hops;
        this.unused = unused;
        this.length = length;
        this.logicals = logicals;
    }

    // --------------------------------------------------------------
    // Serialization Methods
    // --------------------------------------------------------------

    public byte[] ToBytes() {
        // serialLength applies the same cap as serialize, so the array is exactly as long as the
        // bytes written.
        byte[] data = new byte[serialLength()]; // Create serial data
        serialize(data, 0);                 // Serialize into byte array
        return data;                              // Return serial data
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // Source writes its own bytes first, and the offset it returns is where txnId begins.
        _cgen_offset = Source.SerializeInto(_cgen_dest, _cgen_offset);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, TxnId);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, Group);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Hops);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, Unused);
        // The raw Length byte is written even when it exceeds 100. A reader then sees the stored
        // count, but only the capped number of entries follows it.
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Length);
        // Example: Length 3 writes Logicals[0] to Logicals[2], 6 bytes. Length 150 stops after 100
        // entries, 200 bytes.
        for (int i = 0; (i < Length && i < 100); i++) { // Do not allow i to exceed the max length for the array length
            _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, Logicals[i]);
        }

        return _cgen_offset;
    }

    /// <summary>
    /// Parses a frame that starts at index 0 of data.
    /// </summary>
    public static MessageFrame FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static MessageFrame FromBytesAt(byte[] data, int offset) {
        MessageFrame instance = new MessageFrame();   // Create instance to deserialize into
        instance.deserialize(data, offset);                // Deserialize instance
        return instance;                              // Return deserialized instance
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // Fills the existing Source in place, so Source must not be null. Instances from the empty
        // constructor, which FromBytesAt uses, satisfy this.
        _cgen_offset = Source.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out txnId);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out group);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out hops);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out unused);
        // length must be read before the loop because it decides how many ushort entries follow.
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out length);
        // Stores into the existing logicals array by index. Entries at or beyond the count read
        // here keep whatever values they held before.
        for (int i = 0; (i < Length && i < 100); i++) { // Do not allow i to exceed the max length for the array length
            _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out logicals[i]);
        }

        return _cgen_offset;
    }

    public int serialLength() {
        int size = 0;
        // Source reports its own size, so the frame's total depends on that type's layout.
        size += Source.GetSize();  // source
        size += 2;  // txnId
        size += 2;  // group
        size += 1;  // hops
        size += 4;  // unused
        size += 1;  // length
        // Example: Length 3 adds 6, for a total of Source.GetSize() + 16. Length 200 is capped to
        // 100 entries, 200 bytes. Math.Min resolves to its uint overload here, hence the cast back
        // to int.
        size += (int)Math.Min(Length, MaxLogicals) * 2; // logicals
        return size;
    }

    public override string ToString() {
        string _cgen_outs = "{";
        _cgen_outs += "source: ";
        _cgen_outs += source.ToString();
        _cgen_outs += ", ";

        _cgen_outs += "txnId: ";
        // "x4" pads to four hex digits, so 10 prints as 0x000a. The widths 2, 4 and 8 used below
        // match the byte, ushort and uint fields.
        _cgen_outs += "0x" + txnId.ToString("x4");
        _cgen_outs += ", ";

        _cgen_outs += "group: ";
        _cgen_outs += "0x" + group.ToString("x4");
        _cgen_outs += ", ";

        _cgen_outs += "hops: ";
        _cgen_outs += "0x" + hops.ToString("x2");
        _cgen_outs += ", ";

        _cgen_outs += "unused: ";
        _cgen_outs += "0x" + unused.ToString("x8");
        _cgen_outs += ", ";

        _cgen_outs += "length: ";
        _cgen_outs += "0x" + length.ToString("x2");
        _cgen_outs += ", ";

        _cgen_outs += "logicals: ";
        // The separator starts as "[" and becomes ", " after the first entry, so the same loop
        // emits the opening bracket and the commas. Three entries 1, 2, 3 print as [0x0001,
        // 0x0002, 0x0003].
        string _cgen_list_sep0 = "[";
        for (int i = 0; i < length && i < MaxLogicals; i++) {
            _cgen_outs += _cgen_list_sep0;
            _cgen_outs += "0x" + logicals[i].ToString("x4");
            _cgen_list_sep0 = ", ";
        }
        _cgen_outs += "]";

        _cgen_outs += "}\n";

        return _cgen_outs;
    }
}

/// <summary>
/// Carries a single unsigned step byte, one byte on the wire.
/// </summary>
public class StepRecord : SerializableBase {
    // --------------------------------------------------------------
    // Instance Variables
    // --------------------------------------------------------------

    private byte step; /// serialized as byte

    public byte Step {
        get { return step; }
        set { step = value; }
    }

    /// Empty constructor
    public StepRecord() { }
    /* Value Constructor */
    public StepRecord(byte step) {
        this.step = step;
    }

    // --------------------------------------------------------------
    // Serialization Methods
    // --------------------------------------------------------------

    public byte[] ToBytes() {
        // A one-byte array, filled from index 0.
        byte[] data = new byte[serialLength()]; // Create serial data
        serialize(data, 0);                 // Serialize into byte array
        return data;                              // Return serial data
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // _cgen_dest needs one free byte at _cgen_offset. The return value is the position just
        // after it.
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Step);

        return _cgen_offset;
    }

    public static StepRecord FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    /// <summary>
    /// Creates a default instance, fills it from data at offset, and drops the end offset.
    /// </summary>
    public static StepRecord FromBytesAt(byte[] data, int offset) {
        StepRecord instance = new StepRecord();   // Create instance to deserialize into
        instance.deserialize(data, offset);                // Deserialize instance
        return instance;                              // Return deserialized instance
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // Reads directly into the step field through the out argument.
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out step);

        return _cgen_offset;
    }

    public int serialLength() {
        int size = 0;
        // Fixed at one byte to match the single WriteByte in serialize.
        size += 1;  // step
        return size;
    }

    public override string ToString() {
        string _cgen_outs = "{";

        _cgen_outs += "step: ";
        // Two hex digits, so 7 prints as 0x07.
        _cgen_outs += "0x" + Step.ToString("x2");
        _cgen_outs += "}\n";

        return _cgen_outs;
    }
}

/// <summary>
/// Carries one unsigned 32-bit threshold, four bytes on the wire.
/// </summary>
public class ThresholdSetting : SerializableBase {
    // --------------------------------------------------------------
    // Instance Variables
    // --------------------------------------------------------------

    private uint threshold; /// serialized as uint

    public uint Threshold {
        get { return threshold; }
        set { threshold = value; }
    }

    /// Empty constructor
    public ThresholdSetting() { }
    /* Value Constructor */
    public ThresholdSetting(uint threshold) {
        this.threshold = threshold;
    }

    // --------------------------------------------------------------
    // Serialization Methods
    // --------------------------------------------------------------

    public byte[] ToBytes() {
        // serialLength() is always 4 here, so this is a four-byte array.
        byte[] data = new byte[serialLength()]; // Create serial data
        serialize(data, 0);                 // Serialize into byte array
        return data;                              // Return serial data
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // _cgen_dest needs four free bytes at _cgen_offset.
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, Threshold);

        return _cgen_offset;
    }

    public static ThresholdSetting FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static ThresholdSetting FromBytesAt(byte[] data, int offset) {
        // The returned instance holds whatever four bytes sit at offset in data.
        ThresholdSetting instance = new ThresholdSetting();   // Create instance to deserialize into
        instance.deserialize(data, offset);                // Deserialize instance
        return instance;                              // Return deserialized instance
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out threshold);

        return _cgen_offset;
    }

    public int serialLength() {
        int size = 0;
        // Must match the WriteUInt32 in serialize.
        size += 4;  // threshold
        return size;
    }

    public override string ToString() {
        string _cgen_outs = "{";

        // The printed label is "thresh", not the property name. 256 prints as 0x00000100.
        _cgen_outs += "thresh: ";
        _cgen_outs += "0x" + Threshold.ToString("x8");
        _cgen_outs += "}\n";

        return _cgen_outs;
    }
}

/// <summary>
/// Carries one unsigned 32-bit watt-hour value, four bytes on the wire, using the same codec flow
/// as the other single-field messages.
/// </summary>
public class WatthourReading : SerializableBase {
    // --------------------------------------------------------------
    // Instance Variables
    // --------------------------------------------------------------

    private uint watthour; /// serialized as uint

    public uint Watthour {
        get { return watthour; }
        set { watthour = value; }
    }

    /// Empty constructor
    public WatthourReading() { }
    /* Value Constructor */
    public WatthourReading(uint watthour) {
        this.watthour = watthour;
    }

    // --------------------------------------------------------------
    // Serialization Methods
    // --------------------------------------------------------------

    public byte[] ToBytes() {
        // The array is four bytes, matching the single UInt32 written by serialize.
        byte[] data = new byte[serialLength()]; // Create serial data
        serialize(data, 0);                 // Serialize into byte array
        return data;                              // Return serial data
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // _cgen_dest needs four free bytes at _cgen_offset.
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, Watthour);

        return _cgen_offset;
    }

    public static WatthourReading FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static WatthourReading FromBytesAt(byte[] data, int offset) {
        WatthourReading instance = new WatthourReading();   // Create instance to deserialize into
        instance.deserialize(data, offset);                // Deserialize instance
        return instance;                              // Return deserialized instance
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // Reads straight into the watthour field.
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out watthour);

        return _cgen_offset;
    }

    public int serialLength() {
        int size = 0;
        size += 4;  // watthour
        return size;
    }

    public override string ToString() {
        string _cgen_outs = "{";

        _cgen_outs += "watthour: ";
        // Eight hex digits, so 1000 prints as 0x000003e8.
        _cgen_outs += "0x" + Watthour.ToString("x8");
        _cgen_outs += "}\n";

        return _cgen_outs;
    }
}

/// <summary>
/// Carries only an AcdcWatthourStatus. EnumCodec alone decides its encoding and byte size.
/// </summary>
public class WatthourWriteMessage : SerializableBase {
    // --------------------------------------------------------------
    // Instance Variables
    // --------------------------------------------------------------

    private EnumCodec.AcdcWatthourStatus writeStatus; /// serialized as enum class AcdcWatthourStatus

    public EnumCodec.AcdcWatthourStatus WriteStatus {
        get { return writeStatus; }
        set { writeStatus = value; }
    }

    /// Empty constructor
    public WatthourWriteMessage() { }
    /* Value Constructor */
    public WatthourWriteMessage(EnumCodec.AcdcWatthourStatus writeStatus) {
        this.writeStatus = writeStatus;
    }

    // --------------------------------------------------------------
    // Serialization Methods
    // --------------------------------------------------------------

    public byte[] ToBytes() {
        // The buffer size comes from EnumCodec for the current status, so this class assumes no
        // fixed width.
        byte[] data = new byte[serialLength()]; // Create serial data
        serialize(data, 0);                 // Serialize into byte array
        return data;                              // Return serial data
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // EnumCodec writes the status and returns the position after it.
        _cgen_offset = EnumCodec.WriteAcdcWatthourStatus(_cgen_dest, _cgen_offset, WriteStatus);

        return _cgen_offset;
    }

    public static WatthourWriteMessage FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static WatthourWriteMessage FromBytesAt(byte[] data, int offset) {
        WatthourWriteMessage instance = new WatthourWriteMessage();   // Create instance to deserialize into
        instance.deserialize(data, offset);                // Deserialize instance
        return instance;                              // Return deserialized instance
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // EnumCodec decodes the status from the bytes at _cgen_offset into the writeStatus field.
        _cgen_offset = EnumCodec.ReadAcdcWatthourStatus(_cgen_src, _cgen_offset, out writeStatus);

        return _cgen_offset;
    }

    public int serialLength() {
        int size = 0;
        // The size is asked of EnumCodec for the current value, so it is computed from the status
        // rather than written here as a fixed count.
        size += EnumCodec.SizeOfAcdcWatthourStatus(WriteStatus);  // writeStatus
        return size;
    }

    public override string ToString() {
        string _cgen_outs = "{";

        _cgen_outs += "write_status: ";
        // Prints the enum's ToString text rather than a hex number.
        _cgen_outs += WriteStatus.ToString();
        _cgen_outs += "}\n";

        return _cgen_outs;
    }
}

/// <summary>
/// A status followed by a 32-bit watt-hour value. Because the status comes first, the position
/// where watthour starts depends on how many bytes EnumCodec uses for that status.
/// </summary>
public class WatthourReadResponse : SerializableBase {
    // --------------------------------------------------------------
    // Instance Variables
    // --------------------------------------------------------------

    private EnumCodec.AcdcWatthourStatus readStatus; /// serialized as enum class AcdcWatthourStatus
    private uint watthour; /// serialized as uint

    public EnumCodec.AcdcWatthourStatus ReadStatus {
        get { return readStatus; }
        set { readStatus = value; }
    }
    public uint Watthour {
        get { return watthour; }
        set { watthour = value; }
    }

    /// Empty constructor
    public WatthourReadResponse() { }
    /* Value Constructor */
    public WatthourReadResponse(EnumCodec.AcdcWatthourStatus readStatus, uint watthour) {
        this.readStatus = readStatus;
        this.watthour = watthour;
    }

    // --------------------------------------------------------------
    // Serialization Methods
    // --------------------------------------------------------------

    public byte[] ToBytes() {
        // The size is the status width from EnumCodec plus 4, so the array fits both fields
        // exactly.
        byte[] data = new byte[serialLength()]; // Create serial data
        serialize(data, 0);                 // Serialize into byte array
        return data;                              // Return serial data
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // The order here, status then watthour, must match deserialize and serialLength.
        _cgen_offset = EnumCodec.WriteAcdcWatthourStatus(_cgen_dest, _cgen_offset, ReadStatus);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, Watthour);

        return _cgen_offset;
    }

    public static WatthourReadResponse FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static WatthourReadResponse FromBytesAt(byte[] data, int offset) {
        WatthourReadResponse instance = new WatthourReadResponse();   // Create instance to deserialize into
        instance.deserialize(data, offset);                // Deserialize instance
        return instance;                              // Return deserialized instance
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // The status is decoded first because its width sets where the watthour bytes begin.
        _cgen_offset = EnumCodec.ReadAcdcWatthourStatus(_cgen_src, _cgen_offset, out readStatus);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out watthour);

        return _cgen_offset;
    }

    public int serialLength() {
        int size = 0;
        size += EnumCodec.SizeOfAcdcWatthourStatus(ReadStatus);  // readStatus
        // The UInt32 watthour always adds 4 after the status.
        size += 4;  // watthour
        return size;
    }

    public override string ToString() {
        string _cgen_outs = "{";
        _cgen_outs += "read_status: ";
        _cgen_outs += ReadStatus.ToString();
        _cgen_outs += ", ";

        _cgen_outs += "watthour: ";
        // Watthour is printed as eight hex digits after the status name.
        _cgen_outs += "0x" + Watthour.ToString("x8");
        _cgen_outs += "}\n";

        return _cgen_outs;
    }
}

/// <summary>
/// Carries one unsigned 32-bit lifetime count, four bytes on the wire.
/// </summary>
public class LifetimeCountReading : SerializableBase {
    // --------------------------------------------------------------
    // Instance Variables
    // --------------------------------------------------------------

    private uint lifetimeCount; /// serialized as uint

    public uint LifetimeCount {
        get { return lifetimeCount; }
        set { lifetimeCount = value; }
    }

    /// Empty constructor
    public LifetimeCountReading() { }
    /* Value Constructor */
    public LifetimeCountReading(uint lifetimeCount) {
        this.lifetimeCount = lifetimeCount;
    }

    // --------------------------------------------------------------
    // Serialization Methods
    // --------------------------------------------------------------

    public byte[] ToBytes() {
        // Four-byte array, filled from index 0.
        byte[] data = new byte[serialLength()]; // Create serial data
        serialize(data, 0);                 // Serialize into byte array
        return data;                              // Return serial data
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // _cgen_dest needs four free bytes at _cgen_offset.
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, LifetimeCount);

        return _cgen_offset;
    }

    public static LifetimeCountReading FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static LifetimeCountReading FromBytesAt(byte[] data, int offset) {
        LifetimeCountReading instance = new LifetimeCountReading();   // Create instance to deserialize into
        instance.deserialize(data, offset);                // Deserialize instance
        return instance;                              // Return deserialized instance
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // Reads directly into the lifetimeCount field.
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out lifetimeCount);

        return _cgen_offset;
    }

    public int serialLength() {
        int size = 0;
        size += 4;  // lifetimeCount
        return size;
    }

    public override string ToString() {
        string _cgen_outs = "{";

        _cgen_outs += "lifetimecount: ";
        // The label is "lifetimecount". A count of 65536 prints as 0x00010000.
        _cgen_outs += "0x" + LifetimeCount.ToString("x8");
        _cgen_outs += "}\n";

        return _cgen_outs;
    }
}

/// <summary>
/// Carries only an AcdcLifetimecountStatus, with its encoding and size left entirely to EnumCodec.
/// </summary>
public class LifetimeCountWriteMessage : SerializableBase {
    // --------------------------------------------------------------
    // Instance Variables
    // --------------------------------------------------------------

    private EnumCodec.AcdcLifetimecountStatus writeStatus; /// serialized as enum class AcdcLifetimecountStatus

    public EnumCodec.AcdcLifetimecountStatus WriteStatus {
        get { return writeStatus; }
        set { writeStatus = value; }
    }

    /// Empty constructor
    public LifetimeCountWriteMessage() { }
    /* Value Constructor */
    public LifetimeCountWriteMessage(EnumCodec.AcdcLifetimecountStatus writeStatus) {
        this.writeStatus = writeStatus;
    }

    // --------------------------------------------------------------
    // Serialization Methods
    // --------------------------------------------------------------

    public byte[] ToBytes() {
        // The buffer length follows EnumCodec's size for the current status.
        byte[] data = new byte[serialLength()]; // Create serial data
        serialize(data, 0);                 // Serialize into byte array
        return data;                              // Return serial data
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // EnumCodec writes the status and returns the position after it.
        _cgen_offset = EnumCodec.WriteAcdcLifetimecountStatus(_cgen_dest, _cgen_offset, WriteStatus);

        return _cgen_offset;
    }

    public static LifetimeCountWriteMessage FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static LifetimeCountWriteMessage FromBytesAt(byte[] data, int offset) {
        LifetimeCountWriteMessage instance = new LifetimeCountWriteMessage();   // Create instance to deserialize into
        instance.deserialize(data, offset);                // Deserialize instance
        return instance;                              // Return deserialized instance
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // Decodes into the writeStatus field.
        _cgen_offset = EnumCodec.ReadAcdcLifetimecountStatus(_cgen_src, _cgen_offset, out writeStatus);

        return _cgen_offset;
    }

    public int serialLength() {
        int size = 0;
        // Asks EnumCodec for the width of this particular value rather than assuming a fixed size.
        size += EnumCodec.SizeOfAcdcLifetimecountStatus(WriteStatus);  // writeStatus
        return size;
    }

    public override string ToString() {
        string _cgen_outs = "{";

        _cgen_outs += "write_status: ";
        _cgen_outs += WriteStatus.ToString();
        _cgen_outs += "}\n";

        return _cgen_outs;
    }
}

/// <summary>
/// A lifetime-count status followed by a 32-bit count. The count's position depends on the status
/// width reported by EnumCodec.
/// </summary>
public class LifetimeCountReadResponse : SerializableBase {
    // --------------------------------------------------------------
    // Instance Variables
    // --------------------------------------------------------------

    private EnumCodec.AcdcLifetimecountStatus readStatus; /// serialized as enum class AcdcLifetimecountStatus
    private uint lifetimeCount; /// serialized as uint

    public EnumCodec.AcdcLifetimecountStatus ReadStatus {
        get { return readStatus; }
        set { readStatus = value; }
    }
    public uint LifetimeCount {
        get { return lifetimeCount; }
        set { lifetimeCount = value; }
    }

    /// Empty constructor
    public LifetimeCountReadResponse() { }
    /* Value Constructor */
    public LifetimeCountReadResponse(EnumCodec.AcdcLifetimecountStatus readStatus, uint lifetimeCount) {
        this.readStatus = readStatus;
        this.lifetimeCount = lifetimeCount;
    }

    // --------------------------------------------------------------
    // Serialization Methods
    // --------------------------------------------------------------

    public byte[] ToBytes() {
        // The size is the status width plus 4, so the array fits both fields.
        byte[] data = new byte[serialLength()]; // Create serial data
        serialize(data, 0);                 // Serialize into byte array
        return data;                              // Return serial data
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // The status goes first, then the count. deserialize and serialLength follow the same
        // order.
        _cgen_offset = EnumCodec.WriteAcdcLifetimecountStatus(_cgen_dest, _cgen_offset, ReadStatus);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, LifetimeCount);

        return _cgen_offset;
    }

    public static LifetimeCountReadResponse FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static LifetimeCountReadResponse FromBytesAt(byte[] data, int offset) {
        LifetimeCountReadResponse instance = new LifetimeCountReadResponse();   // Create instance to deserialize into
        instance.deserialize(data, offset);                // Deserialize instance
        return instance;                              // Return deserialized instance
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // The status is read first because its width decides where the count starts.
        _cgen_offset = EnumCodec.ReadAcdcLifetimecountStatus(_cgen_src, _cgen_offset, out readStatus);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out lifetimeCount);

        return _cgen_offset;
    }

    public int serialLength() {
        int size = 0;
        size += EnumCodec.SizeOfAcdcLifetimecountStatus(ReadStatus);  // readStatus
        // The UInt32 count always adds 4 after the status.
        size += 4;  // lifetimeCount
        return size;
    }

    public override string ToString() {
        string _cgen_outs = "{";
        _cgen_outs += "read_status: ";
        _cgen_outs += ReadStatus.ToString();
        _cgen_outs += ", ";

        _cgen_outs += "lifetimecount: ";
        _cgen_outs += "0x" + LifetimeCount.ToString("x8");
        _cgen_outs += "}\n";

        return _cgen_outs;
    }
}

/// <summary>
/// A one-byte offset and a one-byte count, followed by up to 16 ushort RAM addresses. Layout: 1 + 1
/// + 2 bytes per entry written.
/// </summary>
public class RamAddressBlock : SerializableBase {
    // --------------------------------------------------------------
    // Instance Variables
    // --------------------------------------------------------------

    private byte offset; /// serialized as byte
    /// <summary>
    /// Count of meaningful entries in ramAddresses. It is sent as stored, while the loops stop at
    /// 16.
    /// </summary>
    private byte length; /// serialized as byte
    /// <summary>
    /// The empty constructor sizes this to 16. Only the first min(length, 16) entries are
    /// serialized, read or printed.
    /// </summary>
    private ushort[] ramAddresses; /// serialized as ushort[16]

    
    public byte Offset {
        get { return offset; }
        set { offset = value; }
    }
    public byte Length {
        get { return length; }
        set { length = value; }
    }
    public ushort[] RamAddresses {
        get { return ramAddresses; }
        set { ramAddresses = value; }
    }

    /// <summary>
    /// Cap used by serialLength and ToString. The serialize and deserialize loops use the literal
    /// 16, so they must change together.
    /// </summary>
    public const uint MaxRamAddresses = 16; /// value of length 

    /// Empty constructor
    public RamAddressBlock() {
        // Full capacity so deserialize can store any of the up to 16 entries by index.
        ramAddresses = new ushort[16]; /// initializing value to max length
    }

    /* Value Constructor */
    public RamAddressBlock(byte offset, byte length, ushort[] ramAddresses) {
        // The array reference is kept as given and must hold at least min(length, 16) entries for
        // serialize and ToString.
        this.offset = offset;
        this.length = length;
        this.ramAddresses = ramAddresses;
    }

    // --------------------------------------------------------------
    // Serialization Methods
    // --------------------------------------------------------------

    public byte[] ToBytes() {
        // serialLength applies the same cap of 16 as serialize, so the array matches the bytes
        // written.
        byte[] data = new byte[serialLength()]; // Create serial data
        serialize(data, 0);                 // Serialize into byte array
        return data;                              // Return serial data
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Offset);
        // The raw Length is written even above 16, while only up to 16 entries follow it.
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Length);
        // Example: Length 5 writes 10 bytes of addresses. Length 20 writes only 16 entries, 32
        // bytes.
        for (int i = 0; (i < Length && i < 16); i++) { // Do not allow i to exceed the max length for the array length
            _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, RamAddresses[i]);
        }

        return _cgen_offset;
    }

    public static RamAddressBlock FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    /// <summary>
    /// Creates a default instance whose 16-entry array can take any capped count, then fills it
    /// from data at startOffset.
    /// </summary>
    public static RamAddressBlock FromBytesAt(byte[] data, int startOffset) {
        RamAddressBlock instance = new RamAddressBlock();   // Create instance to deserialize into
        instance.deserialize(data, startOffset);                // Deserialize instance
        return instance;                              // Return deserialized instance
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // Reads into the offset field, the block's first byte, which is separate from the buffer
        // position _cgen_offset.
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out offset);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out length);
        for (int i = 0; (i < Length && i < 16); i++) { // Do not allow i to exceed the max length for the array length
            // Stores into the existing array. Entries at or beyond the count read here keep their
            // earlier values.
            _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out ramAddresses[i]);
        }

        return _cgen_offset;
    }

    public int serialLength() {
        int size = 0;
        size += 1;  // offset
        size += 1;  // length
        // Example: Length 5 gives 2 + 10 = 12 bytes. Length 20 is capped, giving 2 + 32 = 34
        // bytes.
        size += (int)Math.Min(Length, MaxRamAddresses) * 2; // ramAddresses
        return size;
    }

    public override string ToString() {
        string _cgen_outs = "{";
        _cgen_outs += "offset: ";
        _cgen_outs += "0x" + Offset.ToString("x2");
        _cgen_outs += ", ";

        _cgen_outs += "length: ";
        _cgen_outs += "0x" + Length.ToString("x2");
        _cgen_outs += ", ";

        _cgen_outs += "ram_address: ";
        // Same separator pattern as the frame's logicals: "[" first, then ", " between entries,
        // and "]" added after the loop.
        string _cgen_list_sep0 = "[";
        for (int i = 0; i < Length && i < MaxRamAddresses; i++) {
            _cgen_outs += _cgen_list_sep0;
            _cgen_outs += "0x" + RamAddresses[i].ToString("x4");
            _cgen_list_sep0 = ", ";
        }
        _cgen_outs += "]";

        _cgen_outs += "}\n";

        return _cgen_outs;
    }
}

/// <summary>
/// Carries only a LoggingAddressSetStatus, whose encoding and size come from EnumCodec.
/// </summary>
public class LoggingAddressWriteMessage : SerializableBase {
    // --------------------------------------------------------------
    // Instance Variables
    // --------------------------------------------------------------

    private EnumCodec.LoggingAddressSetStatus writeStatus; /// serialized as enum class LoggingAddressSetStatus

    public EnumCodec.LoggingAddressSetStatus WriteStatus {
        get { return writeStatus; }
        set { writeStatus = value; }
    }

    /// Empty constructor
    public LoggingAddressWriteMessage() { }
    /* Value Constructor */
    public LoggingAddressWriteMessage(EnumCodec.LoggingAddressSetStatus writeStatus) {
        this.writeStatus = writeStatus;
    }

    // --------------------------------------------------------------
    // Serialization Methods
    // --------------------------------------------------------------

    public byte[] ToBytes() {
        // The size depends on EnumCodec's width for the current status.
        byte[] data = new byte[serialLength()]; // Create serial data
        serialize(data, 0);                 // Serialize into byte array
        return data;                              // Return serial data
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // EnumCodec writes the status and returns the position after it.
        _cgen_offset = EnumCodec.WriteLoggingAddressSetStatus(_cgen_dest, _cgen_offset, WriteStatus);

        return _cgen_offset;
    }

    public static LoggingAddressWriteMessage FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static LoggingAddressWriteMessage FromBytesAt(byte[] data, int offset) {
        LoggingAddressWriteMessage instance = new LoggingAddressWriteMessage();   // Create instance to deserialize into
        instance.deserialize(data, offset);                // Deserialize instance
        return instance;                              // Return deserialized instance
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // Decodes into the writeStatus field.
        _cgen_offset = EnumCodec.ReadLoggingAddressSetStatus(_cgen_src, _cgen_offset, out writeStatus);

        return _cgen_offset;
    }

    public int serialLength() {
        int size = 0;
        // Computed from the current value by EnumCodec rather than a fixed count.
        size += EnumCodec.SizeOfLoggingAddressSetStatus(WriteStatus);  // writeStatus
        return size;
    }

    public override string ToString() {
        string _cgen_outs = "{";

        _cgen_outs += "write_status: ";
        _cgen_outs += WriteStatus.ToString();
        _cgen_outs += "}\n";

        return _cgen_outs;
    }
}

/// <summary>
/// Wraps one OblaniaEUI64 and hands serialize, deserialize, size and text to it, so this message's
/// layout is exactly that type's layout.
/// </summary>
public class MacAddressMessage : SerializableBase {
    // --------------------------------------------------------------
    // Instance Variables
    // --------------------------------------------------------------

    private OblaniaEUI64 mac; /// serialized as class OblaniaEUI64

    public OblaniaEUI64 Mac {
        get { return mac; }
        set { mac = value; }
    }

    /// Empty constructor
    public MacAddressMessage() {
        // Created here because deserialize fills the existing Mac in place rather than replacing
        // it.
        mac = new OblaniaEUI64();
    }

    /* Value Constructor */
    public MacAddressMessage(OblaniaEUI64 mac) {
        // Stores the reference passed in. serialize and serialLength then call through it, so it
        // must not be null.
        this.mac = mac;
    }

    // --------------------------------------------------------------
    // Serialization Methods
    // --------------------------------------------------------------

    public byte[] ToBytes() {
        // The buffer length is whatever Mac.serialLength() reports.
        byte[] data = new byte[serialLength()]; // Create serial data
        serialize(data, 0);                 // Serialize into byte array
        return data;                              // Return serial data
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // The nested type writes its own bytes and returns the next position.
        _cgen_offset = Mac.serialize(_cgen_dest, _cgen_offset);

        return _cgen_offset;
    }

    public static MacAddressMessage FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static MacAddressMessage FromBytesAt(byte[] data, int offset) {
        MacAddressMessage instance = new MacAddressMessage();   // Create instance to deserialize into
        instance.deserialize(data, offset);                // Deserialize instance
        return instance;                              // Return deserialized instance
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // Mac must be non-null here. The empty constructor, which FromBytesAt uses, provides it.
        _cgen_offset = Mac.deserialize(_cgen_src, _cgen_offset);

        return _cgen_offset;
    }

    public int serialLength() {
        int size = 0;
        // The message adds no bytes of its own around the address.
        size += Mac.serialLength();  // mac
        return size;
    }

    public override string ToString() {
        string _cgen_outs = "{";

        _cgen_outs += "mac: ";
        // The nested type's ToString supplies the address text.
        _cgen_outs += Mac.ToString();
        _cgen_outs += "}\n";

        return _cgen_outs;
    }
}

/// <summary>
/// Two unsigned 32-bit values, offset then length, eight bytes in all. Here length is a plain
/// value, not a count of entries that follow.
/// </summary>
public class AddressRange : SerializableBase {
    // --------------------------------------------------------------
    // Instance Variables
    // --------------------------------------------------------------

    private uint offset; /// serialized as uint
    private uint length; /// serialized as uint

    public uint Offset {
        get { return offset; }
        set { offset = value; }
    }
    public uint Length {
        get { return length; }
        set { length = value; }
    }

    /// Empty constructor
    public AddressRange() { }
    /* Value Constructor */
    public AddressRange(uint offset, uint length) {
        this.offset = offset;
        this.length = length;
    }

    // --------------------------------------------------------------
    // Serialization Methods
    // --------------------------------------------------------------

    public byte[] ToBytes() {
        // Always eight bytes: two UInt32 fields.
        byte[] data = new byte[serialLength()]; // Create serial data
        serialize(data, 0);                 // Serialize into byte array
        return data;                              // Return serial data
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // Offset goes first and Length second. deserialize reads them back in the same order.
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, Offset);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, Length);

        return _cgen_offset;
    }

    public static AddressRange FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    /// <summary>
    /// Fills a default instance from data starting at startOffset.
    /// </summary>
    public static AddressRange FromBytesAt(byte[] data, int startOffset) {
        AddressRange instance = new AddressRange();   // Create instance to deserialize into
        instance.deserialize(data, startOffset);                // Deserialize instance
        return instance;                              // Return deserialized instance
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // Reads into the offset field, while the buffer position advances through _cgen_offset.
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out offset);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out length);

        return _cgen_offset;
    }

    public int serialLength() {
        int size = 0;
        size += 4;  // offset
        // Two fixed four-byte fields, eight in total, matching the two writes in serialize.
        size += 4;  // length
        return size;
    }

    public override string ToString() {
        string _cgen_outs = "{";
        _cgen_outs += "offset: ";
        // Both values print as eight hex digits, so an offset of 4096 shows as 0x00001000.
        _cgen_outs += "0x" + Offset.ToString("x8");
        _cgen_outs += ", ";

        _cgen_outs += "length: ";
        _cgen_outs += "0x" + Length.ToString("x8");
        _cgen_outs += "}\n";

        return _cgen_outs;
    }
}
