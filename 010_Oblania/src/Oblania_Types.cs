/*
 * Defines message classes that convert between an object and a flat byte array, each by the same
 * pattern. serialLength adds up the byte counts of the fields. SerializeToBytes allocates a buffer
 * of exactly that size and calls serialize at offset 0. serialize and deserialize walk the fields
 * in a fixed order, pass the running offset from one codec call to the next, and return the offset
 * just past the last byte handled. FromBytes builds an instance with the parameterless
 * constructor, which preallocates any nested objects, and fills it through deserialize. Nested
 * records and enums are handled by PrimitiveCodec, EnumCodec or the nested type's own read, write
 * and length methods, so the field order in serialize, deserialize and serialLength has to match.
 */
using System;

/// <summary>
/// Wraps one InterfaceChannel; the wire form is exactly the channel's bytes, with no header or
/// length prefix added.
/// </summary>
public class LocalAddressMessage2 : SerializableBase
{
    private InterfaceChannel localAddress;
    public InterfaceChannel LocalAddress { get { return localAddress; } set { localAddress = value; } }

    /// <summary>
    /// Creates the channel up front because deserialize reads into the existing localAddress
    /// instead of assigning a new one; without it FromBytes would dereference null.
    /// </summary>
    public LocalAddressMessage2 ()
    {
        localAddress = new InterfaceChannel();
    }
    /// <summary>
    /// Stores the given reference, so a later deserialize on this message overwrites that same
    /// channel object the caller passed in.
    /// </summary>
    public LocalAddressMessage2 (InterfaceChannel _localAddress)
    {
        localAddress = _localAddress;
    }
    /// <summary>
    /// The buffer is sized from serialLength and the offset returned by serialize is discarded, so
    /// the two methods must agree on the byte count for the array to be filled exactly.
    /// </summary>
    public byte[] SerializeToBytes()
    {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = localAddress.SerializeTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    public static LocalAddressMessage2 FromBytes(byte[] _cgen_src)
    {
        return FromBytes(_cgen_src, 0);
    }
    /// <summary>
    /// The end offset from deserialize is dropped here; a caller parsing several messages back to
    /// back from one array should create an instance and call deserialize directly to learn where
    /// the next message starts.
    /// </summary>
    public static LocalAddressMessage2 FromBytes(byte[] _cgen_src, int _cgen_offset)
    {
        LocalAddressMessage2 o = new LocalAddressMessage2();
        o.deserialize(_cgen_src, _cgen_offset);
        return o;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = localAddress.DeserializeFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += localAddress.GetSerializedLength();
        return _cgen_length;
    }
    /// <summary>
    /// The closing brace is followed by a newline, so nested ToString output from wrapper messages
    /// spans several lines.
    /// </summary>
    public override string ToString()
    {
        string _cgen_ret = "{";
        _cgen_ret += "localAddress: ";
        _cgen_ret += localAddress.ToString();
        _cgen_ret += "}\n";
        return _cgen_ret;
    }
}
/// <summary>
/// A header of totalPackets, packetId, a logic type and count, followed by a variable number of
/// ExtendedAddress entries; count decides how many entries reach the wire, not the length of Data.
/// </summary>
public class MultiPacketMessage : SerializableBase
{
    /// <summary>
    /// Cap on the number of entries handled. Every loop stops at the smaller of Count and
    /// MaxPackets, so with Count = 20 only 16 entries are written, read or sized, while the count
    /// field itself still carries 20.
    /// </summary>
    public const uint MaxPackets = 16;
    private UInt16 totalPackets;
    private UInt16 packetId;
    private EnumCodec.TLogicType messageType;
    private UInt16 count;
    private ExtendedAddress[] data;
    public UInt16 TotalPackets { get { return totalPackets; } set { totalPackets = value; } }
    public UInt16 PacketId { get { return packetId; } set { packetId = value; } }
    public EnumCodec.TLogicType MessageType { get { return messageType; } set { messageType = value; } }
    public UInt16 Count { get { return count; } set { count = value; } }
    public ExtendedAddress[] Data { get { return data; } set { data = value; } }

    /// <summary>
    /// Fills all 16 slots so that deserialize can read into Data[i] for any count up to the cap
    /// without allocating.
    /// </summary>
    public MultiPacketMessage()
    {
        data = new ExtendedAddress[MaxPackets];
        for (int i = 0; i < Data.Length; i++)
        {
            this.Data[i] = new ExtendedAddress();
        }
    }
    /// <summary>
    /// Data is used as given; every loop indexes it up to min(Count, 16), so the array needs at
    /// least that many non-null elements before serialize, deserialize, serialLength or ToString is
    /// called.
    /// </summary>
    public MultiPacketMessage(UInt16 _totalPackets, UInt16 _packetId, EnumCodec.TLogicType _messageType, UInt16 _count, ExtendedAddress[] _data)
    {
        totalPackets = _totalPackets;
        packetId = _packetId;
        messageType = _messageType;
        count = _count;
        data = _data;
    }
    public byte[] SerializeToBytes()
    {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Byte order on the wire is totalPackets, packetId, messageType, count, then the entries, each
    /// write starting at the offset the previous one returned.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.TotalPackets);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.PacketId);
        _cgen_offset = EnumCodec.WriteLogicType(_cgen_dest, _cgen_offset, this.MessageType);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Count);
        // Entries beyond Count are left out; with Count = 3 only Data[0] to Data[2] are written,
        // whatever the array holds after them.
        for (int _cgen_idx = 0; (_cgen_idx < Count && _cgen_idx < MaxPackets); _cgen_idx++)
        {
            _cgen_offset = Data[_cgen_idx].Serialize(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }
    public static MultiPacketMessage FromBytes(byte[] _cgen_src)
    {
        return FromBytes(_cgen_src, 0);
    }
    public static MultiPacketMessage FromBytes(byte[] _cgen_src, int _cgen_offset)
    {
        MultiPacketMessage o = new MultiPacketMessage();
        o.deserialize(_cgen_src, _cgen_offset);
        return o;
    }
    /// <summary>
    /// Reads straight into the backing fields through out parameters, in the same order serialize
    /// writes them.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.totalPackets);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.packetId);
        _cgen_offset = EnumCodec.ReadLogicType(_cgen_src, _cgen_offset, out this.messageType);
        // count must be read before the loop, because the loop bound Count comes from this value
        // and not from the old state of the object.
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.count);
        // With a stored count of 20, only 16 entries are read; any remaining entry bytes are not
        // consumed and the returned offset points just past the sixteenth.
        for (int _cgen_idx = 0; (_cgen_idx < Count && _cgen_idx < MaxPackets); _cgen_idx++)
        {
            _cgen_offset = Data[_cgen_idx].Deserialize(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }
    /// <summary>
    /// Example with count = 2: 2 + 2 + the logic type size + 2 + Data[0].SerialLength() +
    /// Data[1].SerialLength().
    /// </summary>
    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 2; // totalPackets
        _cgen_length += 2; // packetId
        // The size is looked up for the value currently held, so it matches what WriteLogicType
        // will write for that same value.
        _cgen_length += EnumCodec.GetLogicTypeSize(messageType);
        _cgen_length += 2; // count
        for (int _cgen_idx = 0; (_cgen_idx < Count && _cgen_idx < MaxPackets); _cgen_idx++)
        {
            _cgen_length += Data[_cgen_idx].SerialLength();
        }
        return _cgen_length;
    }
    public override string ToString()
    {
        string _cgen_ret = "{";
        // Numeric fields print as four hex digits, so totalPackets = 5 shows as 0x0005.
        _cgen_ret += "totalPackets: "; _cgen_ret += "0x" + totalPackets.ToString("x4"); _cgen_ret += ", ";
        _cgen_ret += "packetId: "; _cgen_ret += "0x" + packetId.ToString("x4"); _cgen_ret += ", ";
        _cgen_ret += "type: "; _cgen_ret += messageType.ToString(); _cgen_ret += ", ";
        _cgen_ret += "count: "; _cgen_ret += "0x" + count.ToString("x4"); _cgen_ret += ", ";
        // Lists only the first min(count, 16) entries, in brackets, separated by ", "; a count of
        // 0 prints "[]".
        _cgen_ret += "data: "; string _cgen_sep = "["; for (int _cgen_idx = 0; (_cgen_idx < count && _cgen_idx < MaxPackets); _cgen_idx++) { _cgen_ret += _cgen_sep; _cgen_ret += Data[_cgen_idx].ToString(); _cgen_sep = ", "; } _cgen_ret += "]";
        _cgen_ret += "}\n";
        return _cgen_ret;
    }
}
/// <summary>
/// A local InterfaceChannel, a logic action, a count, then up to MaxEntries LogicEntry records,
/// each written through the entry's own WriteTo.
/// </summary>
public class LogicCommandMessage : SerializableBase
{
    /// <summary>
    /// Same capping rule as MultiPacketMessage: loops run to the smaller of Count and 16, while the
    /// count field keeps its own value.
    /// </summary>
    public const uint MaxEntries = 16;
    private InterfaceChannel localAddress;
    private EnumCodec.TLogicAction command;
    private UInt16 count;
    private LogicEntry[] entries;
    public InterfaceChannel LocalAddress { get { return localAddress; } set { localAddress = value; } }
    public EnumCodec.TLogicAction Command { get { return command; } set { command = value; } }
    public UInt16 Count { get { return count; } set { count = value; } }
    public LogicEntry[] Entries { get { return entries; } set { entries = value; } }

    /// <summary>
    /// Allocates the channel and all 16 entries so deserialize can fill them in place.
    /// </summary>
    public LogicCommandMessage()
    {
        localAddress = new InterfaceChannel();
        entries = new LogicEntry[MaxEntries];
        for (int i = 0; i < Entries.Length; i++)
        {
            this.Entries[i] = new LogicEntry();
        }
    }
    /// <summary>
    /// Entries is used as given; it must hold at least min(Count, 16) non-null elements before any
    /// of the loops below run.
    /// </summary>
    public LogicCommandMessage(InterfaceChannel _localAddress, EnumCodec.TLogicAction _command, UInt16 _count, LogicEntry[] _entries)
    {
        localAddress = _localAddress;
        command = _command;
        count = _count;
        entries = _entries;
    }
    public byte[] SerializeToBytes()
    {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Wire order is channel, command, count, then entries; deserialize reads in the same order.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = LocalAddress.SerializeTo(_cgen_dest, _cgen_offset);
        _cgen_offset = EnumCodec.WriteLogicAction(_cgen_dest, _cgen_offset, this.Command);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Count);
        for (int _cgen_idx = 0; (_cgen_idx < Count && _cgen_idx < MaxEntries); _cgen_idx++)
        {
            _cgen_offset = Entries[_cgen_idx].WriteTo(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }
    public static LogicCommandMessage FromBytes(byte[] _cgen_src)
    {
        return FromBytes(_cgen_src, 0);
    }
    public static LogicCommandMessage FromBytes(byte[] _cgen_src, int _cgen_offset)
    {
        LogicCommandMessage o = new LogicCommandMessage();
        o.deserialize(_cgen_src, _cgen_offset);
        return o;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // The channel is filled in place through the property, so the instance created by the
        // constructor (or set by the caller) is what receives the bytes.
        _cgen_offset = LocalAddress.DeserializeFrom(_cgen_src, _cgen_offset);
        _cgen_offset = EnumCodec.ReadLogicAction(_cgen_src, _cgen_offset, out this.command);
        // Count is read before the loop because the loop bound comes from it.
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.count);
        for (int _cgen_idx = 0; (_cgen_idx < Count && _cgen_idx < MaxEntries); _cgen_idx++)
        {
            _cgen_offset = Entries[_cgen_idx].ReadFrom(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }
    /// <summary>
    /// Example with count = 1: channel length + action size + 2 + Entries[0].GetByteCount();
    /// entries past the count add nothing.
    /// </summary>
    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += LocalAddress.GetSerializedLength();
        _cgen_length += EnumCodec.GetLogicActionSize(command);
        _cgen_length += 2; // count
        for (int _cgen_idx = 0; (_cgen_idx < Count && _cgen_idx < MaxEntries); _cgen_idx++)
        {
            _cgen_length += Entries[_cgen_idx].GetByteCount();
        }
        return _cgen_length;
    }
    public override string ToString()
    {
        string _cgen_ret = "{";
        _cgen_ret += "localAddress: "; _cgen_ret += LocalAddress.ToString(); _cgen_ret += ", ";
        _cgen_ret += "cmd: "; _cgen_ret += command.ToString(); _cgen_ret += ", ";
        _cgen_ret += "count: "; _cgen_ret += "0x" + count.ToString("x4"); _cgen_ret += ", ";
        // Prints only the first min(count, 16) entries, in brackets; each entry's own ToString
        // ends with a newline, so entries appear on separate lines.
        _cgen_ret += "data: "; string _cgen_sep = "["; for (int _cgen_idx = 0; (_cgen_idx < count && _cgen_idx < MaxEntries); _cgen_idx++) { _cgen_ret += _cgen_sep; _cgen_ret += Entries[_cgen_idx].ToString(); _cgen_sep = ", "; } _cgen_ret += "]";
        _cgen_ret += "}\n";
        return _cgen_ret;
    }
}
/// <summary>
/// One element of LogicCommandMessage: an ExtendedAddress followed by a logic type and a logic
/// action. It does not derive from SerializableBase and uses WriteTo, ReadFrom and GetByteCount,
/// the names LogicCommandMessage calls for each element.
/// </summary>
public class LogicEntry
{
    private ExtendedAddress address;
    private EnumCodec.TLogicType entryType;
    private EnumCodec.TLogicAction action;
    public ExtendedAddress Address { get { return address; } set { address = value; } }
    public EnumCodec.TLogicType EntryType { get { return entryType; } set { entryType = value; } }
    public EnumCodec.TLogicAction Action { get { return action; } set { action = value; } }

    /// <summary>
    /// Only the address is allocated, because ReadFrom deserializes into it in place; entryType and
    /// action are assigned through out parameters and keep their default values until then.
    /// </summary>
    public LogicEntry()
    {
        address = new ExtendedAddress();
    }
    public LogicEntry(ExtendedAddress _address, EnumCodec.TLogicType _entryType, EnumCodec.TLogicAction _action)
    {
        address = _address;
        entryType = _entryType;
        action = _action;
    }
    public byte[] SerializeToBytes()
    {
        byte[] buffer = new byte[GetByteCount()];
        WriteTo(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Byte order is address, type, action; ReadFrom and GetByteCount follow the same sequence.
    /// </summary>
    public int WriteTo(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = Address.Serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = EnumCodec.WriteLogicType(_cgen_dest, _cgen_offset, this.EntryType);
        _cgen_offset = EnumCodec.WriteLogicAction(_cgen_dest, _cgen_offset, this.Action);
        return _cgen_offset;
    }
    public static LogicEntry FromBytes(byte[] _cgen_src)
    {
        return FromBytes(_cgen_src, 0);
    }
    public static LogicEntry FromBytes(byte[] _cgen_src, int _cgen_offset)
    {
        LogicEntry o = new LogicEntry();
        o.ReadFrom(_cgen_src, _cgen_offset);
        return o;
    }
    /// <summary>
    /// Returns the offset after the action, which LogicCommandMessage uses as the start of the next
    /// entry.
    /// </summary>
    public int ReadFrom(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = Address.Deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = EnumCodec.ReadLogicType(_cgen_src, _cgen_offset, out this.entryType);
        _cgen_offset = EnumCodec.ReadLogicAction(_cgen_src, _cgen_offset, out this.action);
        return _cgen_offset;
    }
    /// <summary>
    /// The enum sizes are looked up for the values currently held, so the total depends on the
    /// entry's contents as well as on the address length.
    /// </summary>
    public int GetByteCount()
    {
        int _cgen_length = 0;
        _cgen_length += Address.SerialLength();
        _cgen_length += EnumCodec.GetLogicTypeSize(entryType);
        _cgen_length += EnumCodec.GetLogicActionSize(action);
        return _cgen_length;
    }
    public override string ToString()
    {
        string _cgen_ret = "{";
        _cgen_ret += "address: "; _cgen_ret += Address.ToString(); _cgen_ret += ", ";
        _cgen_ret += "type: "; _cgen_ret += entryType.ToString(); _cgen_ret += ", ";
        _cgen_ret += "action: "; _cgen_ret += action.ToString();
        _cgen_ret += "}\n";
        return _cgen_ret;
    }
}
/// <summary>
/// Wraps one DistributedConfig; the message bytes are exactly the config's bytes, produced by its
/// WriteTo and sized by its GetSerialLength.
/// </summary>
public class ConfigurationRequest : SerializableBase
{
    private DistributedConfig configuration;
    public DistributedConfig Configuration { get { return configuration; } set { configuration = value; } }

    /// <summary>
    /// Allocates the config because deserialize calls ReadFrom on the existing object instead of
    /// creating one.
    /// </summary>
    public ConfigurationRequest ()
    {
        configuration = new DistributedConfig();
    }
    public ConfigurationRequest (DistributedConfig _configuration)
    {
        configuration = _configuration;
    }
    public byte[] SerializeToBytes()
    {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = configuration.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    public static ConfigurationRequest FromBytes(byte[] _cgen_src)
    {
        return FromBytes(_cgen_src, 0);
    }
    public static ConfigurationRequest FromBytes(byte[] _cgen_src, int _cgen_offset)
    {
        ConfigurationRequest o = new ConfigurationRequest();
        o.deserialize(_cgen_src, _cgen_offset);
        return o;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = configuration.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += configuration.GetSerialLength();
        return _cgen_length;
    }
    public override string ToString()
    {
        string _cgen_ret = "{";
        _cgen_ret += "configuration: ";
        _cgen_ret += configuration.ToString();
        _cgen_ret += "}\n";
        return _cgen_ret;
    }
}
/// <summary>
/// Carries a single header value, encoded and sized entirely by EnumCodec.
/// </summary>
public class DistributedHeaderMessage : SerializableBase
{
    private EnumCodec.TDistributedControllerConfigHeader header;
    public EnumCodec.TDistributedControllerConfigHeader Header { get { return header; } set { header = value; } }

    /// <summary>
    /// Needs no setup because deserialize assigns header through an out parameter.
    /// </summary>
    public DistributedHeaderMessage ()
    {
    }
    public DistributedHeaderMessage (EnumCodec.TDistributedControllerConfigHeader _header)
    {
        header = _header;
    }
    public byte[] SerializeToBytes()
    {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteDistributedControllerHeader(_cgen_dest, _cgen_offset, header);
        return _cgen_offset;
    }
    public static DistributedHeaderMessage FromBytes(byte[] _cgen_src)
    {
        return FromBytes(_cgen_src, 0);
    }
    public static DistributedHeaderMessage FromBytes(byte[] _cgen_src, int _cgen_offset)
    {
        DistributedHeaderMessage o = new DistributedHeaderMessage();
        o.deserialize(_cgen_src, _cgen_offset);
        return o;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadDistributedControllerHeader(_cgen_src, _cgen_offset, out this.header);
        return _cgen_offset;
    }
    public int serialLength()
    {
        int _cgen_length = 0;
        // The size comes from the current header value, so it tracks whatever
        // WriteDistributedControllerHeader writes for it.
        _cgen_length += EnumCodec.DistributedControllerHeaderSize(header);
        return _cgen_length;
    }
    public override string ToString()
    {
        string _cgen_ret = "{";
        _cgen_ret += "header: "; _cgen_ret += header.ToString();
        _cgen_ret += "}\n";
        return _cgen_ret;
    }
}
/// <summary>
/// Carries a single storage header chunk, encoded, decoded and sized entirely by EnumCodec.
/// </summary>
public class FaceplateHeaderMessage : SerializableBase
{
    private EnumCodec.TFaceplateStorageHeaderChunk headerChunk;
    public EnumCodec.TFaceplateStorageHeaderChunk HeaderChunk { get { return headerChunk; } set { headerChunk = value; } }

    /// <summary>
    /// Empty because deserialize assigns headerChunk through an out parameter.
    /// </summary>
    public FaceplateHeaderMessage ()
    {
    }
    public FaceplateHeaderMessage (EnumCodec.TFaceplateStorageHeaderChunk _headerChunk)
    {
        headerChunk = _headerChunk;
    }
    public byte[] SerializeToBytes()
    {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteFaceplateStorageHeaderChunk(_cgen_dest, _cgen_offset, headerChunk);
        return _cgen_offset;
    }
    public static FaceplateHeaderMessage FromBytes(byte[] _cgen_src)
    {
        return FromBytes(_cgen_src, 0);
    }
    public static FaceplateHeaderMessage FromBytes(byte[] _cgen_src, int _cgen_offset)
    {
        FaceplateHeaderMessage o = new FaceplateHeaderMessage();
        o.deserialize(_cgen_src, _cgen_offset);
        return o;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadFaceplateStorageHeaderChunk(_cgen_src, _cgen_offset, out this.headerChunk);
        return _cgen_offset;
    }
    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += EnumCodec.FaceplateStorageHeaderChunkSize(headerChunk);
        return _cgen_length;
    }
    public override string ToString()
    {
        string _cgen_ret = "{";
        _cgen_ret += "headerChunk: "; _cgen_ret += headerChunk.ToString();
        _cgen_ret += "}\n";
        return _cgen_ret;
    }
}
/// <summary>
/// Wraps one FaceplateStorageRecord; its Write, Read and GetSize define the whole byte layout.
/// </summary>
public class DataMessage2 : SerializableBase
{
    private FaceplateStorageRecord data;
    public FaceplateStorageRecord Data { get { return data; } set { data = value; } }

    /// <summary>
    /// Allocates the record so deserialize can call Read on it in place.
    /// </summary>
    public DataMessage2 ()
    {
        data = new FaceplateStorageRecord();
    }
    public DataMessage2 (FaceplateStorageRecord _data)
    {
        data = _data;
    }
    public byte[] SerializeToBytes()
    {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = data.Write(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    public static DataMessage2 FromBytes(byte[] _cgen_src)
    {
        return FromBytes(_cgen_src, 0);
    }
    public static DataMessage2 FromBytes(byte[] _cgen_src, int _cgen_offset)
    {
        DataMessage2 o = new DataMessage2();
        o.deserialize(_cgen_src, _cgen_offset);
        return o;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = data.Read(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += data.GetSize();
        return _cgen_length;
    }
    public override string ToString()
    {
        string _cgen_ret = "{";
        _cgen_ret += "data: ";
        _cgen_ret += data.ToString();
        _cgen_ret += "}\n";
        return _cgen_ret;
    }
}
/// <summary>
/// Wraps a DiagnosticResponse; the bytes are the same layout CommandResponse produces, so nothing
/// in the bytes marks which of the two classes wrote them.
/// </summary>
public class CommandRequest : SerializableBase
{
    private DiagnosticResponse command;
    public DiagnosticResponse Command { get { return command; } set { command = value; } }

    /// <summary>
    /// Allocates the wrapped object so deserialize can call ReadFrom on it in place.
    /// </summary>
    public CommandRequest ()
    {
        command = new DiagnosticResponse();
    }
    public CommandRequest (DiagnosticResponse _command)
    {
        command = _command;
    }
    public byte[] SerializeToBytes()
    {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = command.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    public static CommandRequest FromBytes(byte[] _cgen_src)
    {
        return FromBytes(_cgen_src, 0);
    }
    public static CommandRequest FromBytes(byte[] _cgen_src, int _cgen_offset)
    {
        CommandRequest o = new CommandRequest();
        o.deserialize(_cgen_src, _cgen_offset);
        return o;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = command.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += command.GetSerialLength();
        return _cgen_length;
    }
    public override string ToString()
    {
        string _cgen_ret = "{";
        _cgen_ret += "command: ";
        _cgen_ret += command.ToString();
        _cgen_ret += "}\n";
        return _cgen_ret;
    }
}
/// <summary>
/// Same byte layout as CommandRequest; only the class chosen by the caller to decode with tells a
/// request from a response.
/// </summary>
public class CommandResponse : SerializableBase
{
    private DiagnosticResponse response;
    public DiagnosticResponse Response { get { return response; } set { response = value; } }

    /// <summary>
    /// Allocates the wrapped object so deserialize can fill it in place.
    /// </summary>
    public CommandResponse ()
    {
        response = new DiagnosticResponse();
    }
    public CommandResponse (DiagnosticResponse _response)
    {
        response = _response;
    }
    public byte[] SerializeToBytes()
    {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = response.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    public static CommandResponse FromBytes(byte[] _cgen_src)
    {
        return FromBytes(_cgen_src, 0);
    }
    public static CommandResponse FromBytes(byte[] _cgen_src, int _cgen_offset)
    {
        CommandResponse o = new CommandResponse();
        o.deserialize(_cgen_src, _cgen_offset);
        return o;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = response.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += response.GetSerialLength();
        return _cgen_length;
    }
    public override string ToString()
    {
        string _cgen_ret = "{";
        _cgen_ret += "response: ";
        _cgen_ret += response.ToString();
        _cgen_ret += "}\n";
        return _cgen_ret;
    }
}
/// <summary>
/// Carries a single fade value type, encoded, decoded and sized by EnumCodec.
/// </summary>
public class FadeValueMessage : SerializableBase
{
    private EnumCodec.TFadeValueType fadeValueType;
    public EnumCodec.TFadeValueType FadeValueType { get { return fadeValueType; } set { fadeValueType = value; } }

    public FadeValueMessage ()
    {
    }
    public FadeValueMessage (EnumCodec.TFadeValueType _fadeValueType)
    {
        fadeValueType = _fadeValueType;
    }
    public byte[] SerializeToBytes()
    {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteFadeValueType(_cgen_dest, _cgen_offset, fadeValueType);
        return _cgen_offset;
    }
    public static FadeValueMessage FromBytes(byte[] _cgen_src)
    {
        return FromBytes(_cgen_src, 0);
    }
    public static FadeValueMessage FromBytes(byte[] _cgen_src, int _cgen_offset)
    {
        FadeValueMessage o = new FadeValueMessage();
        o.deserialize(_cgen_src, _cgen_offset);
        return o;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadFadeValueType(_cgen_src, _cgen_offset, out this.fadeValueType);
        return _cgen_offset;
    }
    public int serialLength()
    {
        int _cgen_length = 0;
        // The size comes from the current value, so it matches what WriteFadeValueType writes for
        // that value.
        _cgen_length += EnumCodec.SizeOfFadeValueType(fadeValueType);
        return _cgen_length;
    }
    public override string ToString()
    {
        string _cgen_ret = "{";
        _cgen_ret += "fadeValueType: "; _cgen_ret += fadeValueType.ToString();
        _cgen_ret += "}\n";
        return _cgen_ret;
    }
}
/// <summary>
/// A fixed four-byte message holding one unsigned 32-bit value.
/// </summary>
public class ValueMessage : SerializableBase
{
    private UInt32 value;
    /// <summary>
    /// The setter writes this.value because the field is named value and would otherwise be hidden
    /// by the setter's implicit parameter.
    /// </summary>
    public UInt32 Value { get { return value; } set { this.value = value; } }

    public ValueMessage ()
    {
    }
    public ValueMessage (UInt32 _value)
    {
        value = _value;
    }
    public byte[] SerializeToBytes()
    {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, Value);
        return _cgen_offset;
    }
    public static ValueMessage FromBytes(byte[] _cgen_src)
    {
        return FromBytes(_cgen_src, 0);
    }
    public static ValueMessage FromBytes(byte[] _cgen_src, int _cgen_offset)
    {
        ValueMessage o = new ValueMessage();
        o.deserialize(_cgen_src, _cgen_offset);
        return o;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Reads into the field directly through out, bypassing the property.
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.value);
        return _cgen_offset;
    }
    public int serialLength()
    {
        int _cgen_length = 0;
        // Fixed size: the length never depends on the value, so SerializeToBytes always allocates
        // four bytes.
        _cgen_length += 4; // value
        return _cgen_length;
    }
    public override string ToString()
    {
        string _cgen_ret = "{";
        // Prints eight hex digits, so 255 shows as 0x000000ff.
        _cgen_ret += "value: "; _cgen_ret += "0x" + Value.ToString("x8");
        _cgen_ret += "}\n";
        return _cgen_ret;
    }
}
/// <summary>
/// Three single bytes in the order channel, pwm, enable, for a fixed length of 3; no field is
/// range-checked, so any byte value passes through.
/// </summary>
public class ChannelPwmMessage : SerializableBase
{
    private byte channel;
    private byte pwm;
    private byte enable;
    public byte Channel { get { return channel; } set { this.channel = value; } }
    public byte Pwm { get { return pwm; } set { this.pwm = value; } }
    public byte Enable { get { return enable; } set { this.enable = value; } }

    public ChannelPwmMessage ()
    {
    }
    public ChannelPwmMessage (byte _channel, byte _pwm, byte _enable)
    {
        channel = _channel;
        pwm = _pwm;
        enable = _enable;
    }
    public byte[] SerializeToBytes()
    {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // The three writes must keep this order, because deserialize reads the bytes back
        // positionally with no tags.
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Channel);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Pwm);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Enable);
        return _cgen_offset;
    }
    public static ChannelPwmMessage FromBytes(byte[] _cgen_src)
    {
        return FromBytes(_cgen_src, 0);
    }
    public static ChannelPwmMessage FromBytes(byte[] _cgen_src, int _cgen_offset)
    {
        ChannelPwmMessage o = new ChannelPwmMessage();
        o.deserialize(_cgen_src, _cgen_offset);
        return o;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.channel);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.pwm);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.enable);
        return _cgen_offset;
    }
    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1; // channel
        _cgen_length += 1; // pwm
        _cgen_length += 1; // enable
        return _cgen_length;
    }
    public override string ToString()
    {
        string _cgen_ret = "{";
        // Each byte prints as two hex digits, so a pwm of 10 shows as 0x0a.
        _cgen_ret += "channel: "; _cgen_ret += "0x" + Channel.ToString("x2"); _cgen_ret += ", ";
        _cgen_ret += "pwm: "; _cgen_ret += "0x" + Pwm.ToString("x2"); _cgen_ret += ", ";
        _cgen_ret += "enable: "; _cgen_ret += "0x" + Enable.ToString("x2");
        _cgen_ret += "}\n";
        return _cgen_ret;
    }
}
