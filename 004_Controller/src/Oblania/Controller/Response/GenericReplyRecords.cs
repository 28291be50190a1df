// The reply records of the multi-part DMX handlers are 010's records that OpcodePacket yields for
// their opcodes: an input-buffer part (QueryDMXInputBufferResponse) is FixedDataBlock, an
// input-mapping part (QueryDMXInputMappingResponse) is ChannelTable with its TwoByteRecord entries,
// and an output-buffer part (QueryDMXOutputBufferResponse) is FixedBuffer.
global using InputBufferPart = FixedDataBlock;
global using MappingPart = ChannelTable;
global using MappingEntry = TwoByteRecord;
global using ReportDMXOutputBufferResponse = FixedBuffer;

using System;

// The reply records whose fields the handlers on GenericHandlerWithResponse read. Each holds
// the fields its handlers read, typed as they read
// them, in 010's record form. A part whose own fields nobody reads (EndpointMode, ProfileInfo...)
// is carried as it stands, last in its record.

/// <summary>
/// A reply of one byte: the records below that carry just that value derive from it and read it
/// through properties of their own (UShortReply and UIntReply likewise, big-endian).
/// </summary>
public abstract class ByteReply : IRecordSerializer
{
    protected byte _value;

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        return BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _value);
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        return BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _value);
    }

    public int serialLength()
    {
        return 1;
    }
}

/// <summary>A reply of one 16-bit value.</summary>
public abstract class UShortReply : IRecordSerializer
{
    protected ushort _value;

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        return BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _value);
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        return BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _value);
    }

    public int serialLength()
    {
        return 2;
    }
}

/// <summary>A reply of one 32-bit value.</summary>
public abstract class UIntReply : IRecordSerializer
{
    protected uint _value;

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        return BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, _value);
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        return BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _value);
    }

    public int serialLength()
    {
        return 4;
    }
}

/// <summary>A reply that is one record of its own (T), read through the deriving record's properties.</summary>
public abstract class NestedReply<T> : IRecordSerializer where T : IRecordSerializer, new()
{
    protected T _value = new T();

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        return _value.serialize(_cgen_dest, _cgen_offset);
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        return _value.deserialize(_cgen_src, _cgen_offset);
    }

    public int serialLength()
    {
        return _value.serialLength();
    }
}

/// <summary>
/// A 32-bit value, read as a count, a timer value or a timestamp (Timestamp).
/// </summary>
public class RecordInfo : UIntReply
{
    public uint count { get { return _value; } set { _value = value; } }
    public uint Timestamp { get { return _value; } set { _value = value; } }
    public uint chipID { get { return _value; } set { _value = value; } }
}

/// <summary>
/// An enable flag (nonzero: enabled), read as value or enabled.
/// </summary>
public class EnablePayload : ByteReply
{
    public byte value { get { return _value; } set { _value = value; } }
    public byte enabled { get { return _value; } set { _value = value; } }
}

/// <summary>
/// The attribute values of a block.
/// </summary>
public class BlockResponse : NestedReply<AttributeValue>
{
    public AttributeValue attribute { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A count of attribute values, then the values. A new one has room for the most values a count
/// can announce (255), so any reply's values can be copied into it.
/// </summary>
public class AttributeValue : IRecordSerializer
{
    private byte[] _values;

    public byte[] values { get { return _values; } set { _values = value; } }

    public AttributeValue()
    {
        _values = new byte[byte.MaxValue];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)_values.Length);
        for (int _cgen_i = 0; _cgen_i < _values.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _values[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        byte _cgen_valuesCount;
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _cgen_valuesCount);
        _values = new byte[_cgen_valuesCount];
        for (int _cgen_i = 0; _cgen_i < _values.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _values[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += 1 * _values.Length;
        return _cgen_length;
    }
}

/// <summary>
/// A data reply: the data length, a flag, then the data.
/// </summary>
public class DataResponse : IRecordSerializer
{
    private ushort _length;
    private byte _flag;
    private byte[] _data;

    public ushort length { get { return _length; } set { _length = value; } }
    public byte flag { get { return _flag; } set { _flag = value; } }
    public byte[] data { get { return _data; } set { _data = value; } }

    public DataResponse()
    {
        _data = new byte[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _length);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _flag);
        for (int _cgen_i = 0; _cgen_i < _data.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _data[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _length);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _flag);
        _data = new byte[_length];
        for (int _cgen_i = 0; _cgen_i < _data.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _data[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 2;
        _cgen_length += 1;
        _cgen_length += 1 * _data.Length;
        return _cgen_length;
    }
}

/// <summary>
/// One acknowledgement reply: its own count, then the number of ids it carries and those ids.
/// </summary>
public class AckPart : IRecordSerializer
{
    private uint _Count;
    private byte _IdCount;
    private ushort[] _Ids;

    public uint Count { get { return _Count; } set { _Count = value; } }
    public byte IdCount { get { return _IdCount; } set { _IdCount = value; } }
    public ushort[] Ids { get { return _Ids; } set { _Ids = value; } }

    public AckPart()
    {
        _Ids = new ushort[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, _Count);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _IdCount);
        for (int _cgen_i = 0; _cgen_i < _Ids.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _Ids[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _Count);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _IdCount);
        _Ids = new ushort[_IdCount];
        for (int _cgen_i = 0; _cgen_i < _Ids.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _Ids[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 4;
        _cgen_length += 1;
        _cgen_length += 2 * _Ids.Length;
        return _cgen_length;
    }
}

/// <summary>
/// The active flag (nonzero: active).
/// </summary>
public class ActiveInfo : ByteReply
{
    public byte Active { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A 16-bit code.
/// </summary>
public class CodeInfo : UShortReply
{
    public ushort Code { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A 32-bit counter.
/// </summary>
public class CounterInfo : UIntReply
{
    public uint Counter { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A reply wrapping one RecordInfo (its 32-bit value).
/// </summary>
public class NestedUIntResponse : NestedReply<RecordInfo>
{
    public RecordInfo Record { get { return _value; } set { _value = value; } }
    public RecordInfo chipID { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A 16-bit id.
/// </summary>
public class IdResponse : UShortReply
{
    public ushort id { get { return _value; } set { _value = value; } }
}

/// <summary>
/// The network inventory (010's NetworkInfo).
/// </summary>
public class ExtendedInfo : IRecordSerializer
{
    private NetworkInfo _inventory;

    public NetworkInfo inventory { get { return _inventory; } set { _inventory = value; } }

    public ExtendedInfo()
    {
        _inventory = new NetworkInfo();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _inventory.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _inventory.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _inventory.GetSerializedSize();
        return _cgen_length;
    }
}

/// <summary>
/// A 16-bit offset.
/// </summary>
public class OffsetResponse : UShortReply
{
    public ushort Offset { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A 6-byte hardware address (010's MacAddress).
/// </summary>
public class OptionsMessage : IRecordSerializer
{
    private MacAddress _Address;

    public MacAddress Address { get { return _Address; } set { _Address = value; } }

    public OptionsMessage()
    {
        _Address = new MacAddress();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _Address.SerializeTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _Address.DeserializeFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _Address.GetSerializedLength();
        return _cgen_length;
    }
}

/// <summary>
/// The endpoint mode, as it stands.
/// </summary>
public class ConfigResponse : NestedReply<EndpointMode>
{
    public EndpointMode mode { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A ConfigResponse wrapped in a reply of its own.
/// </summary>
public class WrappedResponse : NestedReply<ConfigResponse>
{
    public ConfigResponse config { get { return _value; } set { _value = value; } }
}

/// <summary>
/// The profile a detail reply carries, as it stands.
/// </summary>
public class DetailInfo : NestedReply<ProfileInfo>
{
    public ProfileInfo Profile { get { return _value; } set { _value = value; } }
}

/// <summary>
/// The range a reply carries, as it stands.
/// </summary>
public class RangeResponse : NestedReply<RangeInfo>
{
    public RangeInfo Range { get { return _value; } set { _value = value; } }
}

/// <summary>
/// The snapshot a reply carries, as it stands.
/// </summary>
public class SnapshotMessage : NestedReply<SnapshotInfo>
{
    public SnapshotInfo Snapshot { get { return _value; } set { _value = value; } }
}

/// <summary>
/// The label a reply carries, as it stands.
/// </summary>
public class LabelReply : NestedReply<LabelInfo>
{
    public LabelInfo Label { get { return _value; } set { _value = value; } }
}

/// <summary>
/// The configuration value a reply carries, as it stands.
/// </summary>
public class ConfigValueReply : NestedReply<ConfigValue>
{
    public ConfigValue Value { get { return _value; } set { _value = value; } }
}

/// <summary>
/// One entry of a device list: the total number of entries, this entry's index, then the entry.
/// </summary>
public partial class EntryListMessage : IRecordSerializer
{
    private ushort _Total;
    private ushort _Index;
    private DeviceInfo _Entry;

    public ushort Total { get { return _Total; } set { _Total = value; } }
    public ushort Index { get { return _Index; } set { _Index = value; } }
    public DeviceInfo Entry { get { return _Entry; } set { _Entry = value; } }

    public EntryListMessage()
    {
        _Entry = new DeviceInfo();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _Total);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _Index);
        _cgen_offset = _Entry.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _Total);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _Index);
        _cgen_offset = _Entry.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 2;
        _cgen_length += 2;
        _cgen_length += _Entry.serialLength();
        return _cgen_length;
    }
}

/// <summary>
/// The power-amplifier mode; its PAMODE_LOCKED bit travels inside it.
/// </summary>
public class FrameInfo : IRecordSerializer
{
    private EnumCodec.PAMode _PaMode;

    public EnumCodec.PAMode PaMode { get { return _PaMode; } set { _PaMode = value; } }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WritePAMode(_cgen_dest, _cgen_offset, _PaMode);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadPAMode(_cgen_src, _cgen_offset, out _PaMode);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += EnumCodec.GetPAModeSize(_PaMode);
        return _cgen_length;
    }
}

/// <summary>
/// The OTP checksum check status.
/// </summary>
public class OtpChecksumStatusResponse : IRecordSerializer
{
    private EnumCodec.OtpCheckStatus _checkStatus;

    public EnumCodec.OtpCheckStatus checkStatus { get { return _checkStatus; } set { _checkStatus = value; } }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteOtpCheckStatus(_cgen_dest, _cgen_offset, _checkStatus);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadOtpCheckStatus(_cgen_src, _cgen_offset, out _checkStatus);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += EnumCodec.GetOtpCheckStatusSize(_checkStatus);
        return _cgen_length;
    }
}

/// <summary>
/// A 16-bit identifier.
/// </summary>
public class IdentifierInfo : UShortReply
{
    public ushort Identifier { get { return _value; } set { _value = value; } }
}

/// <summary>
/// One active-fault block: its index and the number of blocks in all.
/// </summary>
public class ReportActiveFaultBlockResponse : IRecordSerializer
{
    private byte _blockIndex;
    private byte _totalFaultBlocks;

    public byte blockIndex { get { return _blockIndex; } set { _blockIndex = value; } }
    public byte totalFaultBlocks { get { return _totalFaultBlocks; } set { _totalFaultBlocks = value; } }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _blockIndex);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _totalFaultBlocks);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _blockIndex);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _totalFaultBlocks);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += 1;
        return _cgen_length;
    }
}

/// <summary>
/// One part of the active-fault query reply: the number of parts in all.
/// </summary>
public class QueryActiveFaultBlockResponse : UShortReply
{
    public ushort totalCount { get { return _value; } set { _value = value; } }
}

/// <summary>
/// One part of the event-queue reply: the number of parts in all.
/// </summary>
public class QueryEventQueueResponse : UShortReply
{
    public ushort totalCount { get { return _value; } set { _value = value; } }
}

/// <summary>
/// Whether the OTP image is loaded (1: loaded).
/// </summary>
public class IsOtpLoadedResp : ByteReply
{
    public byte loaded { get { return _value; } set { _value = value; } }
}

/// <summary>
/// The device's status for the session-count request.
/// </summary>
public class GetCurrentSessionCountResponse : IRecordSerializer
{
    private Oblania.Generated.OblaniaStatus _status;

    public Oblania.Generated.OblaniaStatus status { get { return _status; } set { _status = value; } }

    public GetCurrentSessionCountResponse()
    {
        _status = new Oblania.Generated.OblaniaStatus();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _status.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _status.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _status.serialLength();
        return _cgen_length;
    }
}


/// <summary>
/// Parts of replies whose own fields nothing reads: each carries its bytes as they stand.
/// </summary>
public class EndpointMode : OpaquePayload { }
public class ProfileInfo : OpaquePayload { }
public class RangeInfo : OpaquePayload { }
public class SnapshotInfo : OpaquePayload { }
public class LabelInfo : OpaquePayload { }
public class ConfigValue : OpaquePayload { }
public class DetailsResp : OpaquePayload { }

/// <summary>
/// A text reply read as an endpoint mode (EndpointModeHandler): the mode is the reply's bytes as they
/// stand.
/// </summary>
public partial class TextResponse
{
    public EndpointMode mode
    {
        get { return new EndpointMode { Data = Data }; }
    }
}

namespace Oblania.Controller.Response
{
    /// <summary>
    /// GenericHandlerWithResponse's overloads for the records above: as with its others, a payload a
    /// handler does not override is ignored.
    /// </summary>
    public partial class GenericHandlerWithResponse
    {
        internal virtual void HandleResponse(MessageHeader data, LabelReply response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ConfigValueReply response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, OtpChecksumStatusResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, DetailsResp response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ReportDMXOutputBufferResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ReportActiveFaultBlockResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, QueryActiveFaultBlockResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, QueryEventQueueResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, IsOtpLoadedResp response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, GetCurrentSessionCountResponse response)
        {
        }
    }
}

/// <summary>
/// A discovered device's report (DeviceDiscovery2): its MAC address and its device type.
/// </summary>
public class DeviceReport : IRecordSerializer
{
    private Oblania.Generated.OblaniaEUI64 _MacAddress;
    private EnumCodec.DeviceType _ModelNumberAsDeviceType;

    public Oblania.Generated.OblaniaEUI64 MacAddress { get { return _MacAddress; } set { _MacAddress = value; } }
    public EnumCodec.DeviceType ModelNumberAsDeviceType { get { return _ModelNumberAsDeviceType; } set { _ModelNumberAsDeviceType = value; } }

    public DeviceReport()
    {
        _MacAddress = new Oblania.Generated.OblaniaEUI64();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _MacAddress.serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = EnumCodec.WriteDeviceType(_cgen_dest, _cgen_offset, _ModelNumberAsDeviceType);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _MacAddress.deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = EnumCodec.ReadDeviceType(_cgen_src, _cgen_offset, out _ModelNumberAsDeviceType);
        return _cgen_offset;
    }

    public int serialLength()
    {
        return _MacAddress.serialLength() + EnumCodec.GetDeviceTypeSize(_ModelNumberAsDeviceType);
    }
}

/// <summary>
/// A discovered device's report with its device family.
/// </summary>
public class FamilyDeviceReport : IRecordSerializer
{
    private DeviceReport _Record;
    private EnumCodec.DeviceFamilyType _DeviceTypeByte;

    public DeviceReport Record { get { return _Record; } set { _Record = value; } }
    public EnumCodec.DeviceFamilyType DeviceTypeByte { get { return _DeviceTypeByte; } set { _DeviceTypeByte = value; } }

    public FamilyDeviceReport()
    {
        _Record = new DeviceReport();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _Record.serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = EnumCodec.WriteDeviceFamilyType(_cgen_dest, _cgen_offset, _DeviceTypeByte);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _Record.deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = EnumCodec.ReadDeviceFamilyType(_cgen_src, _cgen_offset, out _DeviceTypeByte);
        return _cgen_offset;
    }

    public int serialLength()
    {
        return _Record.serialLength() + EnumCodec.GetDeviceFamilyTypeSize(_DeviceTypeByte);
    }
}

/// <summary>
/// A device's status announcement: its global (MAC) address and its device type.
/// </summary>
public class DeviceStatus2 : IRecordSerializer
{
    private Oblania.Generated.OblaniaEUI64 _GlobalAddress48;
    private EnumCodec.DeviceType _DeviceType;

    public Oblania.Generated.OblaniaEUI64 GlobalAddress48 { get { return _GlobalAddress48; } set { _GlobalAddress48 = value; } }
    public EnumCodec.DeviceType DeviceType { get { return _DeviceType; } set { _DeviceType = value; } }

    public DeviceStatus2()
    {
        _GlobalAddress48 = new Oblania.Generated.OblaniaEUI64();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _GlobalAddress48.serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = EnumCodec.WriteDeviceType(_cgen_dest, _cgen_offset, _DeviceType);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _GlobalAddress48.deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = EnumCodec.ReadDeviceType(_cgen_src, _cgen_offset, out _DeviceType);
        return _cgen_offset;
    }

    public int serialLength()
    {
        return _GlobalAddress48.serialLength() + EnumCodec.GetDeviceTypeSize(_DeviceType);
    }
}
