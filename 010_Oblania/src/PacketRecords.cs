/*
 * Converts small fixed-order message records to and from flat byte arrays and renders them as hex
 * text. Each record writes its fields in declaration order through PrimitiveCodec, EnumCodec or a
 * nested object's own write call, and reads them back in the same order. The serialize and
 * deserialize calls take a buffer and a start offset and return the offset just past the bytes
 * they handled, so records can be chained back to back in one buffer. ToBytes first sizes an exact
 * buffer with serialLength and then serializes into it from offset 0. FromBytes builds a default
 * instance, whose constructor pre-allocates every array and nested object, and then deserializes
 * into that instance in place.
 */
using System;
using Oblania.Generated;

/// <summary>
/// Wire layout: one byte EnableTestMode, two bytes ChannelOffset, one byte NumValues, then
/// min(NumValues, 50) bytes of TestPacket, so the record's length follows NumValues.
/// </summary>
public class TestPacketConfig: SerializableBase {
    /// <summary>
    /// Caps every loop over TestPacket and the length sum, and matches the 50 slots the default
    /// constructor allocates, which keeps the capped read loop inside that array.
    /// </summary>
    public const uint MaxValues = 50;

    private byte enableTestMode;
    private ushort channelOffset;
    private byte numValues;
    private byte[] testPacket;

    public byte EnableTestMode { get { return enableTestMode; } set { enableTestMode = value; } }
    public ushort ChannelOffset { get { return channelOffset; } set { channelOffset = value; } }
    public byte NumValues { get { return numValues; } set { numValues = value; } }
    public byte[] TestPacket { get { return testPacket; } set { testPacket = value; } }

    public TestPacketConfig() {
        // deserialize writes into this existing array instead of allocating one, so FromBytes
        // depends on this allocation; slots past NumValues stay zero after a fresh read.
        testPacket = new byte[50];
    }

    public TestPacketConfig(byte enableTestModeValue, ushort channelOffsetValue, byte numValuesValue, byte[] testPacketValue) {
        enableTestMode = enableTestModeValue;
        channelOffset = channelOffsetValue;
        numValues = numValuesValue;
        // The caller's array is stored by reference, so later serialize and deserialize calls read
        // from and write into that same array.
        testPacket = testPacketValue;
    }

    public byte[] ToBytes() {
        // serialLength reads the current NumValues, so fields must be set before ToBytes; for
        // example NumValues = 7 gives a 1 + 2 + 1 + 7 = 11-byte buffer.
        var _cgen_buffer = new byte[serialLength()];
        serialize(_cgen_buffer, 0);
        return _cgen_buffer;
    }

    /// <summary>
    /// The caller must make room for serialLength() bytes starting at the given offset; the return
    /// value is where the next record may start.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, EnableTestMode);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, ChannelOffset);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, NumValues);
        // The double bound copies only the first NumValues bytes and never more than 50, the same
        // count serialLength adds, so the buffer from ToBytes is filled exactly.
        for (int i = 0; i < NumValues && i < MaxValues; i++) {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, TestPacket[i]);
        }
        return _cgen_offset;
    }

    /// <summary>
    /// The offset returned by deserialize is dropped here; call deserialize directly when the
    /// number of bytes consumed is needed.
    /// </summary>
    public static TestPacketConfig FromBytes(byte[] bytes) {
        return FromBytes(bytes, 0);
    }

    public static TestPacketConfig FromBytes(byte[] bytes, int offset) {
        var result = new TestPacketConfig();
        result.deserialize(bytes, offset);
        return result;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out enableTestMode);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out channelOffset);
        // The count is read before the loop below, so the loop runs on the value just taken from
        // the buffer, not on the value held before.
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out numValues);
        for (int i = 0; i < NumValues && i < MaxValues; i++) {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out testPacket[i]);
        }
        return _cgen_offset;
    }

    public int serialLength() {
        int length = 0;
        length += 1;
        length += 2;
        length += 1;
        // Math.Min clamps to the cap; NumValues = 200 gives 1 + 2 + 1 + 50 = 54 bytes, the same 54
        // bytes serialize writes.
        length += (int)Math.Min(NumValues, MaxValues);
        return length;
    }

    override public string ToString() {
        string result = "{";
        result += "enableTestMode: ";
        // Bytes print as two hex digits and ushorts as four, so a ChannelOffset of 255 shows as
        // 0x00ff.
        result += "0x" + EnableTestMode.ToString("x2");
        result += ", ";
        result += "channelOffset: ";
        result += "0x" + ChannelOffset.ToString("x4");
        result += ", ";
        result += "numValues: ";
        result += "0x" + NumValues.ToString("x2");
        result += ", ";
        result += "testPacket: ";
        var _cgen_delimiter = "[";
        // Like the codec loops this one is capped at MaxValues, so a NumValues above the
        // array length truncates here rather than throwing.
        for (int i = 0; i < NumValues && i < MaxValues; _cgen_delimiter = ", ", i++) {
            result += _cgen_delimiter;
        result += "0x" + TestPacket[i].ToString("x2");
        }
        result += "]";
        // Each record's text ends in a newline, so a record nested inside another puts a line
        // break inside its parent's text.
        result += "}\n";
        return result;
    }
}



public partial class ChannelAddress: SerializableBase {
    /// <summary>
    /// Wire layout: two bytes Channel followed by whatever Address writes, with the total reported
    /// as 2 plus Address.GetSize().
    /// </summary>
    private ushort channel;
    private FixtureState address;

    public ushort Channel { get { return channel; } set { channel = value; } }
    public FixtureState Address { get { return address; } set { address = value; } }

    public ChannelAddress() {
        // deserialize calls ReadFrom on the existing Address rather than creating one, so the
        // default constructor has to supply it.
        address = new FixtureState();
    }

    public ChannelAddress(ushort channelValue, FixtureState addressValue) {
        channel = channelValue;
        address = addressValue;
    }

    public byte[] ToBytes() {
        var _cgen_buffer = new byte[serialLength()];
        serialize(_cgen_buffer, 0);
        return _cgen_buffer;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, Channel);
        // The nested write picks up at the offset left by the channel field and returns the offset
        // after its own bytes, which becomes this record's result.
        _cgen_offset = Address.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static ChannelAddress FromBytes(byte[] bytes) {
        return FromBytes(bytes, 0);
    }

    public static ChannelAddress FromBytes(byte[] bytes, int offset) {
        var result = new ChannelAddress();
        result.deserialize(bytes, offset);
        return result;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out channel);
        // Read order mirrors serialize exactly: channel first, then the nested address filled in
        // place.
        _cgen_offset = Address.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength() {
        int length = 0;
        length += 2;
        // The address's share of the length comes from the address object itself, so this sum
        // follows whatever size it reports.
        length += Address.GetSize();
        return length;
    }

    override public string ToString() {
        string result = "{";
        result += "channel: ";
        result += "0x" + Channel.ToString("x4");
        result += ", ";
        result += "address: ";
        // Concatenation uses the address's own ToString output.
        result += Address;
        result += "}\n";
        return result;
    }
}



/// <summary>
/// A single two-byte field, so serialLength is always 2 and ToBytes always returns a 2-byte array.
/// </summary>
public class ChannelInfo2: SerializableBase {
    private ushort channel;

    public ushort Channel { get { return channel; } set { channel = value; } }

    public ChannelInfo2() {
    }

    public ChannelInfo2(ushort channelValue) {
        channel = channelValue;
    }

    public byte[] ToBytes() {
        var _cgen_buffer = new byte[serialLength()];
        serialize(_cgen_buffer, 0);
        return _cgen_buffer;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, Channel);
        return _cgen_offset;
    }

    public static ChannelInfo2 FromBytes(byte[] bytes) {
        return FromBytes(bytes, 0);
    }

    public static ChannelInfo2 FromBytes(byte[] bytes, int offset) {
        var result = new ChannelInfo2();
        result.deserialize(bytes, offset);
        return result;
    }

    /// <summary>
    /// Reads two bytes at the offset and returns that offset plus whatever PrimitiveCodec advances
    /// for a ushort.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out channel);
        return _cgen_offset;
    }

    public int serialLength() {
        int length = 0;
        length += 2;
        return length;
    }

    override public string ToString() {
        string result = "{";
        result += "channel: ";
        result += "0x" + Channel.ToString("x4");
        result += "}\n";
        return result;
    }
}



/// <summary>
/// Wire layout: two bytes TotalPackets, one byte Count, then min(Count, 4) FixtureState entries,
/// then min(Count, 4) two-byte channels; the single Count drives both lists.
/// </summary>
public class PacketList: SerializableBase {
    public const uint MaxPackets = 4;
    /// <summary>
    /// Both caps are 4, the same size as the arrays the default constructor makes.
    /// </summary>
    public const uint MaxChannels = 4;

    private ushort totalPackets;
    private byte count;
    private FixtureState[] list;
    private ushort[] channels;

    public ushort TotalPackets { get { return totalPackets; } set { totalPackets = value; } }
    public byte Count { get { return count; } set { count = value; } }
    public FixtureState[] List { get { return list; } set { list = value; } }
    public ushort[] Channels { get { return channels; } set { channels = value; } }

    public PacketList() {
        // Each slot gets its own FixtureState because deserialize reads into existing elements
        // through ReadFrom and never constructs them.
        list = new FixtureState[4];
        channels = new ushort[4];
        for (int i = 0; i < List.Length; i++) {
            List[i] = new FixtureState();
        }
    }

    /// <summary>
    /// The arrays passed in are stored as given, so their lengths and contents are what serialize
    /// and serialLength index.
    /// </summary>
    public PacketList(ushort totalPacketsValue, byte countValue, FixtureState[] listValue, ushort[] channelsValue) {
        totalPackets = totalPacketsValue;
        count = countValue;
        list = listValue;
        channels = channelsValue;
    }

    public byte[] ToBytes() {
        var _cgen_buffer = new byte[serialLength()];
        serialize(_cgen_buffer, 0);
        return _cgen_buffer;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, TotalPackets);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Count);
        // All list entries are written before any channel, and deserialize reads in the same
        // order; swapping the two loops would change the wire layout.
        for (int i = 0; i < Count && i < MaxPackets; i++) {
            _cgen_offset = List[i].WriteTo(_cgen_dest, _cgen_offset);
        }
        for (int i = 0; i < Count && i < MaxChannels; i++) {
            _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, Channels[i]);
        }
        return _cgen_offset;
    }

    public static PacketList FromBytes(byte[] bytes) {
        return FromBytes(bytes, 0);
    }

    public static PacketList FromBytes(byte[] bytes, int offset) {
        var result = new PacketList();
        result.deserialize(bytes, offset);
        return result;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out totalPackets);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out count);
        // Count has just been read from the buffer, so both read loops run on the received count,
        // each capped at 4.
        for (int i = 0; i < Count && i < MaxPackets; i++) {
            _cgen_offset = List[i].ReadFrom(_cgen_src, _cgen_offset);
        }
        for (int i = 0; i < Count && i < MaxChannels; i++) {
            _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out channels[i]);
        }
        return _cgen_offset;
    }

    public int serialLength() {
        int length = 0;
        length += 2;
        length += 1;
        // Entry sizes are asked of each FixtureState in turn, so entries of different sizes are
        // summed as they are.
        for (int i = 0; i < Count && i < MaxPackets; i++) {
            length += List[i].GetSize();
        }
        // Each channel adds two bytes; Count = 3 gives 2 + 1 + three entry sizes + 6, and Count =
        // 9 is clamped to four entries and 8 channel bytes.
        length += (int)Math.Min(Count, MaxChannels) * 2;
        return length;
    }

    override public string ToString() {
        string result = "{";
        result += "totalPackets: ";
        result += "0x" + TotalPackets.ToString("x4");
        result += ", ";
        result += "count: ";
        result += "0x" + Count.ToString("x2");
        result += ", ";
        result += "list: ";
        var _cgen_delimiter = "[";
        // These two display loops cap Count at 4, so a larger Count shows only the fixed
        // four-slot arrays.
        for (int i = 0; i < Count && i < MaxPackets; _cgen_delimiter = ", ", i++) {
            result += _cgen_delimiter;
        result += List[i].ToString();
        }
        result += "]";
        result += ", ";
        result += "channel: ";
        var _cgen_delimiter1 = "[";
        for (int i = 0; i < Count && i < MaxChannels; _cgen_delimiter1 = ", ", i++) {
            result += _cgen_delimiter1;
        result += "0x" + Channels[i].ToString("x4");
        }
        result += "]";
        result += "}\n";
        return result;
    }
}



/// <summary>
/// The record is only the enum field, so its size comes entirely from EnumCodec.
/// </summary>
public class DmxTypeInfo: SerializableBase {
    private EnumCodec.TDMXType dmxType;

    public EnumCodec.TDMXType DmxType { get { return dmxType; } set { dmxType = value; } }

    public DmxTypeInfo() {
    }

    public DmxTypeInfo(EnumCodec.TDMXType dmxTypeValue) {
        dmxType = dmxTypeValue;
    }

    public byte[] ToBytes() {
        var _cgen_buffer = new byte[serialLength()];
        serialize(_cgen_buffer, 0);
        return _cgen_buffer;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = EnumCodec.WriteDmxType(_cgen_dest, _cgen_offset, DmxType);
        return _cgen_offset;
    }

    public static DmxTypeInfo FromBytes(byte[] bytes) {
        return FromBytes(bytes, 0);
    }

    public static DmxTypeInfo FromBytes(byte[] bytes, int offset) {
        var result = new DmxTypeInfo();
        result.deserialize(bytes, offset);
        return result;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = EnumCodec.ReadDmxType(_cgen_src, _cgen_offset, out dmxType);
        return _cgen_offset;
    }

    public int serialLength() {
        int length = 0;
        // The size is looked up for the current DmxType value, so serialLength must be called
        // after DmxType is set and not cached across changes.
        length += EnumCodec.GetDmxTypeSize(DmxType);
        return length;
    }

    override public string ToString() {
        string result = "{";
        result += "dmxType: ";
        result += DmxType;
        result += "}\n";
        return result;
    }
}



public class ScheduledEvent2: SerializableBase {
    private ushort index;
    private TimeStamp fireDateTime;
    private byte active;
    private CronGroupEntry eventRule;
    private CalendarDate startDate;
    private CalendarDate endDate;
    private ushort opcode;

    public ushort Index { get { return index; } set { index = value; } }
    public TimeStamp FireDateTime { get { return fireDateTime; } set { fireDateTime = value; } }
    public byte Active { get { return active; } set { active = value; } }
    public CronGroupEntry EventRule { get { return eventRule; } set { eventRule = value; } }
    public CalendarDate StartDate { get { return startDate; } set { startDate = value; } }
    public CalendarDate EndDate { get { return endDate; } set { endDate = value; } }
    public ushort Opcode { get { return opcode; } set { opcode = value; } }

    /// <summary>
    /// All four nested objects are created here because deserialize fills them in place through
    /// ReadFrom.
    /// </summary>
    public ScheduledEvent2() {
        fireDateTime = new TimeStamp();
        eventRule = new CronGroupEntry();
        startDate = new CalendarDate();
        endDate = new CalendarDate();
    }

    public ScheduledEvent2(ushort indexValue, TimeStamp fireDateTimeValue, byte activeValue, CronGroupEntry eventRuleValue, CalendarDate startDateValue, CalendarDate endDateValue, ushort opcodeValue) {
        index = indexValue;
        fireDateTime = fireDateTimeValue;
        active = activeValue;
        eventRule = eventRuleValue;
        startDate = startDateValue;
        endDate = endDateValue;
        opcode = opcodeValue;
    }

    public byte[] ToBytes() {
        var _cgen_buffer = new byte[serialLength()];
        serialize(_cgen_buffer, 0);
        return _cgen_buffer;
    }

    /// <summary>
    /// Seven fields in a fixed order: two-byte Index, FireDateTime, one-byte Active, EventRule,
    /// StartDate, EndDate, two-byte Opcode; deserialize must follow this order.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, Index);
        _cgen_offset = FireDateTime.WriteTo(_cgen_dest, _cgen_offset);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Active);
        _cgen_offset = EventRule.WriteTo(_cgen_dest, _cgen_offset);
        _cgen_offset = StartDate.WriteTo(_cgen_dest, _cgen_offset);
        _cgen_offset = EndDate.WriteTo(_cgen_dest, _cgen_offset);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, Opcode);
        return _cgen_offset;
    }

    public static ScheduledEvent2 FromBytes(byte[] bytes) {
        return FromBytes(bytes, 0);
    }

    public static ScheduledEvent2 FromBytes(byte[] bytes, int offset) {
        var result = new ScheduledEvent2();
        result.deserialize(bytes, offset);
        return result;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out index);
        // The nested objects are refilled in place, so a reused instance is overwritten field by
        // field rather than replaced.
        _cgen_offset = FireDateTime.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out active);
        _cgen_offset = EventRule.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = StartDate.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = EndDate.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out opcode);
        return _cgen_offset;
    }

    /// <summary>
    /// Five bytes are fixed (2 + 1 + 2) and the rest is the sum of the four nested sizes, each
    /// asked of the current object.
    /// </summary>
    public int serialLength() {
        int length = 0;
        length += 2;
        length += FireDateTime.GetSerializedSize();
        length += 1;
        length += EventRule.GetSerializedSize();
        length += StartDate.GetSerializedSize();
        length += EndDate.GetSerializedSize();
        length += 2;
        return length;
    }

    override public string ToString() {
        string result = "{";
        result += "index: ";
        result += "0x" + Index.ToString("x4");
        result += ", ";
        result += "fireDateTime: ";
        result += FireDateTime;
        result += ", ";
        result += "active: ";
        result += "0x" + Active.ToString("x2");
        result += ", ";
        result += "eventRule: ";
        result += EventRule;
        result += ", ";
        result += "startDate: ";
        result += StartDate;
        result += ", ";
        result += "endDate: ";
        result += EndDate;
        result += ", ";
        result += "opcode: ";
        result += "0x" + Opcode.ToString("x4");
        result += "}\n";
        return result;
    }
}



/// <summary>
/// A single two-byte field, so ToBytes always yields a 2-byte array.
/// </summary>
public class EventIndex: SerializableBase {
    private ushort index;

    public ushort Index { get { return index; } set { index = value; } }

    public EventIndex() {
    }

    public EventIndex(ushort indexValue) {
        index = indexValue;
    }

    public byte[] ToBytes() {
        var _cgen_buffer = new byte[serialLength()];
        serialize(_cgen_buffer, 0);
        return _cgen_buffer;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, Index);
        return _cgen_offset;
    }

    public static EventIndex FromBytes(byte[] bytes) {
        return FromBytes(bytes, 0);
    }

    public static EventIndex FromBytes(byte[] bytes, int offset) {
        var result = new EventIndex();
        result.deserialize(bytes, offset);
        return result;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out index);
        return _cgen_offset;
    }

    public int serialLength() {
        int length = 0;
        length += 2;
        return length;
    }

    override public string ToString() {
        string result = "{";
        result += "index: ";
        result += "0x" + Index.ToString("x4");
        result += "}\n";
        return result;
    }
}



/// <summary>
/// Wire layout: two bytes NumPackets, four bytes TotalLength, two bytes StartByte, two bytes
/// NumBytes, then min(NumBytes, 64) data bytes.
/// </summary>
public class PacketChunk: SerializableBase {
    public const uint MaxDataLength = 64;

    private ushort numPackets;
    private uint totalLength;
    private ushort startByte;
    private ushort numBytes;
    private byte[] data;

    public ushort NumPackets { get { return numPackets; } set { numPackets = value; } }
    public uint TotalLength { get { return totalLength; } set { totalLength = value; } }
    public ushort StartByte { get { return startByte; } set { startByte = value; } }
    public ushort NumBytes { get { return numBytes; } set { numBytes = value; } }
    public byte[] Data { get { return data; } set { data = value; } }

    public PacketChunk() {
        // The 64-byte array matches MaxDataLength, so the capped read loop stays inside it for any
        // received NumBytes.
        data = new byte[64];
    }

    public PacketChunk(ushort numPacketsValue, uint totalLengthValue, ushort startByteValue, ushort numBytesValue, byte[] dataValue) {
        numPackets = numPacketsValue;
        totalLength = totalLengthValue;
        startByte = startByteValue;
        numBytes = numBytesValue;
        data = dataValue;
    }

    public byte[] ToBytes() {
        var _cgen_buffer = new byte[serialLength()];
        serialize(_cgen_buffer, 0);
        return _cgen_buffer;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, NumPackets);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, TotalLength);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, StartByte);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, NumBytes);
        // Copies the first NumBytes bytes of Data, stopping at 64, the same count serialLength
        // adds.
        for (int i = 0; i < NumBytes && i < MaxDataLength; i++) {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Data[i]);
        }
        return _cgen_offset;
    }

    public static PacketChunk FromBytes(byte[] bytes) {
        return FromBytes(bytes, 0);
    }

    public static PacketChunk FromBytes(byte[] bytes, int offset) {
        var result = new PacketChunk();
        result.deserialize(bytes, offset);
        return result;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out numPackets);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out totalLength);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out startByte);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out numBytes);
        // NumBytes was just read above, so the number of data bytes consumed comes from the buffer
        // itself, at most 64.
        for (int i = 0; i < NumBytes && i < MaxDataLength; i++) {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out data[i]);
        }
        return _cgen_offset;
    }

    public int serialLength() {
        int length = 0;
        length += 2;
        length += 4;
        length += 2;
        length += 2;
        // The 10-byte header plus the clamped data count; NumBytes = 20 gives 30 bytes, and
        // NumBytes = 100 gives 10 + 64 = 74, matching what serialize writes.
        length += (int)Math.Min(NumBytes, MaxDataLength);
        return length;
    }

    override public string ToString() {
        string result = "{";
        result += "num_packets: ";
        result += "0x" + NumPackets.ToString("x4");
        result += ", ";
        result += "total_length: ";
        // TotalLength is a uint, so it prints as eight hex digits.
        result += "0x" + TotalLength.ToString("x8");
        result += ", ";
        result += "start_byte: ";
        result += "0x" + StartByte.ToString("x4");
        result += ", ";
        result += "num_bytes: ";
        result += "0x" + NumBytes.ToString("x4");
        result += ", ";
        result += "data: ";
        var _cgen_delimiter = "[";
        // The data display loop is capped at MaxDataLength, like the codec loops.
        for (int i = 0; i < NumBytes && i < MaxDataLength; _cgen_delimiter = ", ", i++) {
            result += _cgen_delimiter;
        result += "0x" + Data[i].ToString("x2");
        }
        result += "]";
        result += "}\n";
        return result;
    }
}



/// <summary>
/// Wire layout: the DeviceType enum, two bytes LogicalDevice, the Mac value's own bytes, then two
/// bytes each for CurrentPageMinusOne and TotalPages.
/// </summary>
public class DevicePageInfo: SerializableBase {
    private EnumCodec.HardwareType deviceType;
    private ushort logicalDevice;
    private OblaniaEUI64 mac;
    private ushort currentPageMinusOne;
    private ushort totalPages;

    public EnumCodec.HardwareType DeviceType { get { return deviceType; } set { deviceType = value; } }
    public ushort LogicalDevice { get { return logicalDevice; } set { logicalDevice = value; } }
    public OblaniaEUI64 Mac { get { return mac; } set { mac = value; } }
    public ushort CurrentPageMinusOne { get { return currentPageMinusOne; } set { currentPageMinusOne = value; } }
    public ushort TotalPages { get { return totalPages; } set { totalPages = value; } }

    public DevicePageInfo() {
        // Mac is filled in place by its deserialize, so the default constructor must create it for
        // FromBytes to work.
        mac = new OblaniaEUI64();
    }

    public DevicePageInfo(EnumCodec.HardwareType deviceTypeValue, ushort logicalDeviceValue, OblaniaEUI64 macValue, ushort currentPageMinusOneValue, ushort totalPagesValue) {
        deviceType = deviceTypeValue;
        logicalDevice = logicalDeviceValue;
        mac = macValue;
        currentPageMinusOne = currentPageMinusOneValue;
        totalPages = totalPagesValue;
    }

    public byte[] ToBytes() {
        var _cgen_buffer = new byte[serialLength()];
        serialize(_cgen_buffer, 0);
        return _cgen_buffer;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = EnumCodec.WriteHardwareType(_cgen_dest, _cgen_offset, DeviceType);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, LogicalDevice);
        // The Mac object uses the same serialize/deserialize/serialLength calls as these records
        // rather than WriteTo/ReadFrom, and its returned offset chains on to the page fields.
        _cgen_offset = Mac.serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, CurrentPageMinusOne);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, TotalPages);
        return _cgen_offset;
    }

    public static DevicePageInfo FromBytes(byte[] bytes) {
        return FromBytes(bytes, 0);
    }

    public static DevicePageInfo FromBytes(byte[] bytes, int offset) {
        var result = new DevicePageInfo();
        result.deserialize(bytes, offset);
        return result;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = EnumCodec.ReadHardwareType(_cgen_src, _cgen_offset, out deviceType);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out logicalDevice);
        _cgen_offset = Mac.deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out currentPageMinusOne);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out totalPages);
        return _cgen_offset;
    }

    public int serialLength() {
        int length = 0;
        // The enum's size is looked up for the current DeviceType, and Mac reports its own length,
        // so only the 6 bytes of the three ushorts are fixed.
        length += EnumCodec.GetHardwareTypeSize(DeviceType);
        length += 2;
        length += Mac.serialLength();
        length += 2;
        length += 2;
        return length;
    }

    override public string ToString() {
        string result = "{";
        // The text labels here differ from the property names, so searching output by property
        // name will not find these fields.
        result += "currentDeviceType: ";
        result += DeviceType;
        result += ", ";
        result += "currentDeviceLogical: ";
        result += "0x" + LogicalDevice.ToString("x4");
        result += ", ";
        result += "currentDeviceMAC: ";
        result += Mac;
        result += ", ";
        result += "currentPageMinusOne: ";
        result += "0x" + CurrentPageMinusOne.ToString("x4");
        result += ", ";
        result += "totalPages: ";
        result += "0x" + TotalPages.ToString("x4");
        result += "}\n";
        return result;
    }
}
