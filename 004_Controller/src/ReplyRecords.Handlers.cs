// ObjectDefinition is the handler base DeviceReplyHandler, whose statuses ObjectResponseHandler.cs's and
// PayloadResponseHandler.cs's handlers read, as HandlerStatus and MessageSocketStatus are.
global using ObjectDefinition = DeviceReplyHandler;
// A bare payload that ResponseHandler dispatches (HandleResponse(CommandTag)) and TypedResponseHandler
// keeps: any record of the device protocol (the raw payload among them), as CommandBody is
// GenericHandlerWithResponse's.
global using CommandTag = IRecordSerializer;
// The network criteria AddressHandler builds from an address reply (port, info, record, identifier,
// group) and the EUI and motion sensor replies carry: 010's NetworkParameters (PAN id, extended PAN id,
// network key, trust centre EUI-64, channel).
global using Criteria = NetworkParameters;
// A full content summary's part (TGetFullContentSummaryResponseHandler): 010's ContentTable, the record
// OpcodePacket yields for GetFullContentSummaryResponse, its entries 010's ContentEntry.
global using ContentSummaryPart = ContentTable;
global using ContentSummaryItem = ContentEntry;
// A device list entry reply on ResponseHandler (EntryListAssembler): the entry list message
// EntryListHandler reads (total, index, 010's DeviceInfo).
global using EntryListResponse = EntryListMessage;
// A K3150 firmware status reply on ResponseHandler (FirmwareStatusHandler2): 010's FirmwareStatusMessage.
global using FirmwareStatusData = FirmwareStatusMessage;
// A filter mode reply on GenericHandlerWithResponse (FilterModeHandler2): the filter reply FilterModeHandler
// reads (its mode, as FilterMode).
global using FilterEnvelope = FilterResponse;
// An XML subtree reply (ConfigurationDataHandler): 010's ConfigurationResponse, the record OpcodePacket
// yields for GetXMLSubtreeFromConfigurationResponse (status, the part fields, the data with its offset).
global using ChunkResponse = ConfigurationResponse;
// A pub/sub propagation reply and its acknowledgement on GenericHandlerWithResponse
// (SubscriptionResponseHandler): the publishing propagator's reply and acknowledgement
// PublishingPropagatorHandler reads (opcode and status; the ack status).
global using PropagationResponse = PropagatorPayload;
global using TxResponse = PropagatorAck;
// A part of a multi-part reply (PartCollectingHandler's PartData, PartsCollectHandler's DmxFixtureFrame).
global using PartData = DmxFixtureFrame;
// A store-timestamp reply and a store-XML-subtree reply on GenericHandlerWithResponse
// (TimestampStatusHandler, SubtreeDataHandler): 010's TimestampStatusMessage and SubtreeDataResponse,
// the records OpcodePacket yields for StoreTimestampResponse and StoreXMLSubtreeDataResponse.
global using TimestampMessage = TimestampStatusMessage;
global using SubtreeDataMessage = SubtreeDataResponse;

using System;

// The reply records whose fields the response handlers of DevicePacketManagers.cs, ObjectResponseHandler.cs,
// callbacks.cs, the Oblania/Controller/Response files and the single-handler files read, with their
// bases' overloads for them. Each holds the fields its handlers read, typed as they read them,
// in 010's record form. A reply laid out as a 010 record carries that record; a part whose own fields
// nobody reads carries its bytes as they stand (OpaquePayload), last in its record.
/// <summary>
/// A faceplate storage read: the stored record (header kind and its chunk).
/// </summary>
public class FacePlateRead : IRecordSerializer
{
    private FaceplateStorageRecord _Header;

    public FaceplateStorageRecord Header { get { return _Header; } set { _Header = value; } }

    public FacePlateRead()
    {
        _Header = new FaceplateStorageRecord();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _Header.Write(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _Header.Read(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _Header.GetSize();
        return _cgen_length;
    }
}

/// <summary>
/// A faceplate storage reply: the stored record (header kind and its chunk).
/// </summary>
public class TFaceplateStorageResp : IRecordSerializer
{
    private FaceplateStorageRecord _chunk;

    public FaceplateStorageRecord chunk { get { return _chunk; } set { _chunk = value; } }

    public TFaceplateStorageResp()
    {
        _chunk = new FaceplateStorageRecord();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _chunk.Write(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _chunk.Read(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _chunk.GetSize();
        return _cgen_length;
    }
}

/// <summary>
/// A faceplate storage header reply: the stored record (header kind and its chunk).
/// </summary>
public class FaceplateStorageHeaderReply : IRecordSerializer
{
    private FaceplateStorageRecord _Record;

    public FaceplateStorageRecord Record { get { return _Record; } set { _Record = value; } }

    public FaceplateStorageHeaderReply()
    {
        _Record = new FaceplateStorageRecord();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _Record.Write(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _Record.Read(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _Record.GetSize();
        return _cgen_length;
    }
}

/// <summary>
/// An address reply: the group (the channel), the port (the PAN id), then the address info (the extended PAN id).
/// </summary>
public class AddressResponse : IRecordSerializer
{
    private byte _Group;
    private ushort _Port;
    private Key8 _Info;

    public byte Group { get { return _Group; } set { _Group = value; } }
    public ushort Port { get { return _Port; } set { _Port = value; } }
    public Key8 Info { get { return _Info; } set { _Info = value; } }

    public AddressResponse()
    {
        _Info = new Key8();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _Group);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _Port);
        _cgen_offset = _Info.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _Group);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _Port);
        _cgen_offset = _Info.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += 2;
        _cgen_length += _Info.GetSize();
        return _cgen_length;
    }
}

/// <summary>
/// A descriptor reply: the address it describes (group, port, info).
/// </summary>
public class DescriptorResponse2 : NestedReply<AddressResponse>
{
    public AddressResponse Descriptor { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A device record: its version (major, minor, patch and build text).
/// </summary>
public class DeviceVersionRecord : IRecordSerializer
{
    private FirmwareVersion2 _Version;

    public FirmwareVersion2 Version { get { return _Version; } set { _Version = value; } }

    public DeviceVersionRecord()
    {
        _Version = new FirmwareVersion2();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _Version.Write(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _Version.Read(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _Version.GetSize();
        return _cgen_length;
    }
}

/// <summary>
/// An indexed device reply: the device record.
/// </summary>
public class AddressIndexPayload : NestedReply<DeviceVersionRecord>
{
    public DeviceVersionRecord Record { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A device reply: the device record.
/// </summary>
public class DeviceVersionReply : NestedReply<DeviceVersionRecord>
{
    public DeviceVersionRecord Record { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A device record's version as text (DeviceInfoHandler5 looks for the DFU marker in it): the version
/// with its build, as FirmwareVersion2Text writes it.
/// </summary>
public static class kltrackrck
{
    public static string VersionText(FirmwareVersion2 version)
    {
        return version.ToVersionString();
    }
}

/// <summary>
/// A stage version as VersionInfoHandler reads it: major, minor, patch and its build text
/// (the git tag, kept as VersionTools keeps a version's build).
/// </summary>
public partial class FirmwareVersion
{
    public ushort major { get { return Major; } set { Major = value; } }

    public ushort minor { get { return Minor; } set { Minor = value; } }

    public ushort patch { get { return Patch; } set { Patch = value; } }

    public byte[] gitTag { get { return this.GetBuild(); } set { this.SetBuild(value); } }
}

/// <summary>
/// A firmware stage's version: major, minor and patch, then the git tag's 11 bytes (as 010's
/// FirmwareVersion2 carries its build).
/// </summary>
public class QueryFirmwareSCML1StageVersionResponsePayload : IRecordSerializer
{
    private FirmwareVersion _singleStageVersion;

    public FirmwareVersion singleStageVersion { get { return _singleStageVersion; } set { _singleStageVersion = value; } }

    public QueryFirmwareSCML1StageVersionResponsePayload()
    {
        _singleStageVersion = new FirmwareVersion();
        _singleStageVersion.gitTag = new byte[FirmwareVersion2.BuildLength];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _singleStageVersion.Serialize(_cgen_dest, _cgen_offset);
        byte[] _cgen_tag = _singleStageVersion.gitTag ?? new byte[0];
        for (int _cgen_i = 0; _cgen_i < FirmwareVersion2.BuildLength; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _cgen_i < _cgen_tag.Length ? _cgen_tag[_cgen_i] : (byte)0);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _singleStageVersion.Deserialize(_cgen_src, _cgen_offset);
        byte[] _cgen_tag = new byte[FirmwareVersion2.BuildLength];
        for (int _cgen_i = 0; _cgen_i < _cgen_tag.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _cgen_tag[_cgen_i]);
        }
        _singleStageVersion.gitTag = _cgen_tag;
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _singleStageVersion.SerialLength();
        _cgen_length += (int)FirmwareVersion2.BuildLength;
        return _cgen_length;
    }
}

/// <summary>
/// A version as VersionInfoHandler checks it: major.minor.patch.
/// </summary>
public static class VersionFormatter
{
    public static string Format(FirmwareVersion version)
    {
        return version.Major + "." + version.Minor + "." + version.Patch;
    }
}

/// <summary>
/// The stage version query's reply: the stage version.
/// </summary>
public class QueryFirmwareSCML1StageVersionResponse : NestedReply<QueryFirmwareSCML1StageVersionResponsePayload>
{
    public QueryFirmwareSCML1StageVersionResponsePayload payload { get { return _value; } set { _value = value; } }
}

/// <summary>
/// One stage's version: the stage version.
/// </summary>
public class SingleFirmwareSCML1Version : NestedReply<QueryFirmwareSCML1StageVersionResponsePayload>
{
    public QueryFirmwareSCML1StageVersionResponsePayload payload { get { return _value; } set { _value = value; } }
}

public class PayloadData2 : OpaquePayload { }
/// <summary>
/// A payload reply: the payload data.
/// </summary>
public class PayloadReply : NestedReply<PayloadData2>
{
    public PayloadData2 Payload { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A publishing propagator reply: its opcode, then its status.
/// </summary>
public class PropagatorPayload : IRecordSerializer
{
    private EnumCodec.PublishingPropagatorResponseOpcode _Opcode;
    private EnumCodec.PublishingPropagatorStatus _Status;

    public EnumCodec.PublishingPropagatorResponseOpcode Opcode { get { return _Opcode; } set { _Opcode = value; } }
    public EnumCodec.PublishingPropagatorStatus Status { get { return _Status; } set { _Status = value; } }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WritePublishingPropagatorResponseOpcode(_cgen_dest, _cgen_offset, _Opcode);
        _cgen_offset = EnumCodec.WritePublishingPropagatorStatus(_cgen_dest, _cgen_offset, _Status);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadPublishingPropagatorResponseOpcode(_cgen_src, _cgen_offset, out _Opcode);
        _cgen_offset = EnumCodec.ReadPublishingPropagatorStatus(_cgen_src, _cgen_offset, out _Status);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += EnumCodec.GetPublishingPropagatorResponseOpcodeSize(_Opcode);
        _cgen_length += EnumCodec.GetPublishingPropagatorStatusSize(_Status);
        return _cgen_length;
    }
}

/// <summary>
/// A publishing propagator acknowledgement: its status (1: acknowledged).
/// </summary>
public class PropagatorAck : ByteReply
{
    public byte AckStatus { get { return _value; } set { _value = value; } }
    public byte OperationStatus { get { return _value; } set { _value = value; } }
}

public class PropagatorEntry : OpaquePayload { }
/// <summary>
/// A lamp state reply: the lamp state.
/// </summary>
public class LampStateReply : IRecordSerializer
{
    private LampState _State;

    public LampState State { get { return _State; } set { _State = value; } }

    public LampStateReply()
    {
        _State = new LampState();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _State.Write(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _State.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _State.GetSize();
        return _cgen_length;
    }
}

/// <summary>
/// A raw reading reply: the reading.
/// </summary>
public class RawReadingReply : NestedReply<RawReading>
{
    public RawReading Reading { get { return _value; } set { _value = value; } }
}

public class RawReading : OpaquePayload { }
/// <summary>
/// The reading DualStateHandler derives from a raw reading: built from the reading it follows.
/// </summary>
public class SensorReading
{
    public SensorReading(RawReading reading)
    {
        Reading = reading;
    }

    public RawReading Reading { get; private set; }
}

/// <summary>
/// An exists reply: the result, the message header, the opcode it answers, then its body.
/// </summary>
public class ExistsResponse : IRecordSerializer
{
    private EnumCodec.TExists _Result;
    private ExistsHeader _Header;
    private EnumCodec.OpcodeType _Opcode;
    private ExistsBody _Body;

    public EnumCodec.TExists Result { get { return _Result; } set { _Result = value; } }
    public ExistsHeader Header { get { return _Header; } set { _Header = value; } }
    public EnumCodec.OpcodeType Opcode { get { return _Opcode; } set { _Opcode = value; } }
    public ExistsBody Body { get { return _Body; } set { _Body = value; } }

    public ExistsResponse()
    {
        _Header = new ExistsHeader();
        _Body = new ExistsBody();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)_Result);
        _cgen_offset = _Header.serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, (ushort)_Opcode);
        _cgen_offset = _Body.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        byte _cgen_Result;
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _cgen_Result);
        _Result = (EnumCodec.TExists)_cgen_Result;
        _cgen_offset = _Header.deserialize(_cgen_src, _cgen_offset);
        ushort _cgen_Opcode;
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _cgen_Opcode);
        _Opcode = (EnumCodec.OpcodeType)_cgen_Opcode;
        _cgen_offset = _Body.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += _Header.serialLength();
        _cgen_length += 2;
        _cgen_length += _Body.serialLength();
        return _cgen_length;
    }
}

/// <summary>
/// An exists reply's header: its message type, then its status.
/// </summary>
public class ExistsHeader : IRecordSerializer
{
    private EnumCodec.MessageType _MessageType;
    private ExistsStatus _Status;

    public EnumCodec.MessageType MessageType { get { return _MessageType; } set { _MessageType = value; } }
    public ExistsStatus Status { get { return _Status; } set { _Status = value; } }

    public ExistsHeader()
    {
        _Status = new ExistsStatus();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteMessageType(_cgen_dest, _cgen_offset, _MessageType);
        _cgen_offset = _Status.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadMessageType(_cgen_src, _cgen_offset, out _MessageType);
        _cgen_offset = _Status.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += EnumCodec.GetMessageTypeSize(_MessageType);
        _cgen_length += _Status.serialLength();
        return _cgen_length;
    }
}

/// <summary>
/// An exists reply's status code.
/// </summary>
public class ExistsStatus : ByteReply
{
    public byte Code { get { return _value; } set { _value = value; } }
}

/// <summary>
/// An exists reply's body: the device.
/// </summary>
public class ExistsBody : NestedReply<ExistsDevice>
{
    public ExistsDevice Device { get { return _value; } set { _value = value; } }
}

/// <summary>
/// The device an exists reply names: its address.
/// </summary>
public class ExistsDevice : NestedReply<ExistsAddress>
{
    public ExistsAddress Address { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A device's address value.
/// </summary>
public class ExistsAddress : UShortReply
{
    public ushort Value { get { return _value; } set { _value = value; } }
}

/// <summary>
/// The boot extend information reply: its information entries.
/// </summary>
public class TBootExtendInformations : NestedReply<BootExtendInformation>
{
    public BootExtendInformation extendInformation { get { return _value; } set { _value = value; } }
}

/// <summary>
/// The count of boot information entries, then the entries.
/// </summary>
public class BootExtendInformation : IRecordSerializer
{
    private byte _count;
    private BootInformationEntry[] _information;

    public byte count { get { return _count; } set { _count = value; } }
    public BootInformationEntry[] information { get { return _information; } set { _information = value; } }

    public BootExtendInformation()
    {
        _information = new BootInformationEntry[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _count);
        for (int _cgen_i = 0; _cgen_i < _information.Length; _cgen_i++)
        {
            _cgen_offset = _information[_cgen_i].serialize(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _count);
        _information = new BootInformationEntry[_count];
        for (int _cgen_i = 0; _cgen_i < _information.Length; _cgen_i++)
        {
            _information[_cgen_i] = new BootInformationEntry();
            _cgen_offset = _information[_cgen_i].deserialize(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        for (int _cgen_i = 0; _cgen_i < _information.Length; _cgen_i++)
        {
            _cgen_length += _information[_cgen_i].serialLength();
        }
        return _cgen_length;
    }
}

/// <summary>
/// One boot information entry: its text bytes.
/// </summary>
public class BootInformationEntry : IRecordSerializer
{
    private byte[] _data;

    public byte[] data { get { return _data; } set { _data = value; } }

    public BootInformationEntry()
    {
        _data = new byte[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)_data.Length);
        for (int _cgen_i = 0; _cgen_i < _data.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _data[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        byte _cgen_dataCount;
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _cgen_dataCount);
        _data = new byte[_cgen_dataCount];
        for (int _cgen_i = 0; _cgen_i < _data.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _data[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += 1 * _data.Length;
        return _cgen_length;
    }
}

public partial class ProtocolEnums
{
    /// <summary>
    /// The battery dock GetBatteryModuleTypeResponseHandler finds in the boot information's text (no
    /// reply carries it as a value).
    /// </summary>
    public enum BATTERY_DOCK_TYPE
    {
        BATTERY_DOCK_TYPE_NONE,
        BATTERY_DOCK_TYPE_STANDARD,
        BATTERY_DOCK_TYPE_USB,
        BATTERY_DOCK_TYPE_MINI
    }
}

/// <summary>
/// An interpan setup reply: the device's status.
/// </summary>
public class KBasicSetupResponse : IRecordSerializer
{
    private Oblania.Generated.OblaniaStatus _status;

    public Oblania.Generated.OblaniaStatus status { get { return _status; } set { _status = value; } }

    public KBasicSetupResponse()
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
/// An interpan action reply: the device's status.
/// </summary>
public class KBasicActionResponse : IRecordSerializer
{
    private Oblania.Generated.OblaniaStatus _status;

    public Oblania.Generated.OblaniaStatus status { get { return _status; } set { _status = value; } }

    public KBasicActionResponse()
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
/// An interpan acknowledgement: its ack status.
/// </summary>
public class InterpanAck : IRecordSerializer
{
    private Oblania.Generated.OblaniaStatus _ackType;

    public Oblania.Generated.OblaniaStatus ackType { get { return _ackType; } set { _ackType = value; } }

    public InterpanAck()
    {
        _ackType = new Oblania.Generated.OblaniaStatus();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _ackType.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _ackType.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _ackType.serialLength();
        return _cgen_length;
    }
}

/// <summary>
/// The driver characteristics reply: the characteristics.
/// </summary>
public class ECC_GetDriverCharacteristics : NestedReply<DeviceEndpoint2>
{
    public DeviceEndpoint2 DriverCharacteristics { get { return _value; } set { _value = value; } }
}

/// <summary>
/// The fault report reply: the health log.
/// </summary>
public class ECCGetFaultReport : NestedReply<ECCHealthLogStats>
{
    public ECCHealthLogStats HealthLogReport { get { return _value; } set { _value = value; } }
}

public class DeviceEndpoint2 : OpaquePayload { }
public class ECCHealthLogStats : OpaquePayload { }
/// <summary>
/// The current data block of a fault report's health log (DeviceInfoHandler4's Session): built from
/// the log it belongs to.
/// </summary>
public class ECCCurrentDataBlock
{
    public ECCCurrentDataBlock(ECCHealthLogStats healthLog)
    {
        HealthLog = healthLog;
    }

    public ECCHealthLogStats HealthLog { get; private set; }
}

/// <summary>
/// A reply's link quality, the route it came from and its message, as InterpanHandlerWithResponse
/// reads them.
/// </summary>
public partial class MessageHeader
{
    public FrameHeader kLinkQuality
    {
        get { return connQuality; }
    }

    public Destination rspSource
    {
        get { return srcRoute; }
    }

    public GenericMessage netMsg
    {
        get { return genericMessage; }
    }
}

public partial class GenericMessage
{
    public ProtocolEnums.MessageType msgType
    {
        get { return messageType; }
    }
}

/// <summary>
/// One segment of a multi-part reply: the whole reply's length and segment count, where this segment's bytes go, the bytes, then the segment's id.
/// </summary>
public class PartialResponse : IRecordSerializer
{
    private ushort _totalLength;
    private ushort _numSegments;
    private ushort _variableOffset;
    private ushort _variableLength;
    private byte[] _variableBytes;
    private ushort _segmentID;

    public ushort totalLength { get { return _totalLength; } set { _totalLength = value; } }
    public ushort numSegments { get { return _numSegments; } set { _numSegments = value; } }
    public ushort variableOffset { get { return _variableOffset; } set { _variableOffset = value; } }
    public ushort variableLength { get { return _variableLength; } set { _variableLength = value; } }
    public byte[] variableBytes { get { return _variableBytes; } set { _variableBytes = value; } }
    public ushort segmentID { get { return _segmentID; } set { _segmentID = value; } }

    public PartialResponse()
    {
        _variableBytes = new byte[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _totalLength);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _numSegments);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _variableOffset);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _variableLength);
        for (int _cgen_i = 0; _cgen_i < _variableBytes.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _variableBytes[_cgen_i]);
        }
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _segmentID);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _totalLength);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _numSegments);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _variableOffset);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _variableLength);
        _variableBytes = new byte[_variableLength];
        for (int _cgen_i = 0; _cgen_i < _variableBytes.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _variableBytes[_cgen_i]);
        }
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _segmentID);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 2;
        _cgen_length += 2;
        _cgen_length += 2;
        _cgen_length += 2;
        _cgen_length += 1 * _variableBytes.Length;
        _cgen_length += 2;
        return _cgen_length;
    }
}

/// <summary>
/// The entries a multi-part reply assembles to: the count of ping replies, then the replies.
/// </summary>
public class EntryCollection : IRecordSerializer
{
    private ushort _pingResponsesCount;
    private RecordEntry2[] _pingResponseArray;

    public ushort pingResponsesCount { get { return _pingResponsesCount; } set { _pingResponsesCount = value; } }
    public RecordEntry2[] pingResponseArray { get { return _pingResponseArray; } set { _pingResponseArray = value; } }

    public EntryCollection()
    {
        _pingResponseArray = new RecordEntry2[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _pingResponsesCount);
        for (int _cgen_i = 0; _cgen_i < _pingResponseArray.Length; _cgen_i++)
        {
            _cgen_offset = _pingResponseArray[_cgen_i].serialize(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _pingResponsesCount);
        _pingResponseArray = new RecordEntry2[_pingResponsesCount];
        for (int _cgen_i = 0; _cgen_i < _pingResponseArray.Length; _cgen_i++)
        {
            _pingResponseArray[_cgen_i] = new RecordEntry2();
            _cgen_offset = _pingResponseArray[_cgen_i].deserialize(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 2;
        for (int _cgen_i = 0; _cgen_i < _pingResponseArray.Length; _cgen_i++)
        {
            _cgen_length += _pingResponseArray[_cgen_i].serialLength();
        }
        return _cgen_length;
    }
}

/// <summary>
/// One ping reply: the fixture it came from, then the published command it carries.
/// </summary>
public class RecordEntry2 : IRecordSerializer
{
    private PingDestination _destination;
    private PublishCommand _ins;

    public PingDestination destination { get { return _destination; } set { _destination = value; } }
    public PublishCommand ins { get { return _ins; } set { _ins = value; } }

    public RecordEntry2()
    {
        _destination = new PingDestination();
        _ins = new PublishCommand();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _destination.serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = _ins.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _destination.deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = _ins.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _destination.serialLength();
        _cgen_length += _ins.serialLength();
        return _cgen_length;
    }
}

/// <summary>
/// A fixture's address: its space, universe and channel.
/// </summary>
public class PingDestination : IRecordSerializer
{
    private byte _address_space;
    private byte _address_universe;
    private byte _address_channel;

    public byte address_space { get { return _address_space; } set { _address_space = value; } }
    public byte address_universe { get { return _address_universe; } set { _address_universe = value; } }
    public byte address_channel { get { return _address_channel; } set { _address_channel = value; } }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _address_space);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _address_universe);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _address_channel);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _address_space);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _address_universe);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _address_channel);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += 1;
        _cgen_length += 1;
        return _cgen_length;
    }
}

/// <summary>
/// A device's interface header: the interface it is reached on, then the device.
/// </summary>
public class InterfaceHeader : IRecordSerializer
{
    private EnumCodec.InterfaceType _Type;
    private DeviceInfo2 _Device;

    public EnumCodec.InterfaceType Type { get { return _Type; } set { _Type = value; } }
    public DeviceInfo2 Device { get { return _Device; } set { _Device = value; } }

    public InterfaceHeader()
    {
        _Device = new DeviceInfo2();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteInterfaceType(_cgen_dest, _cgen_offset, _Type);
        _cgen_offset = _Device.Serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadInterfaceType(_cgen_src, _cgen_offset, out _Type);
        _cgen_offset = _Device.Deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += EnumCodec.GetInterfaceTypeSize(_Type);
        _cgen_length += _Device.SerialLength();
        return _cgen_length;
    }

    public InterfaceHeader(EnumCodec.InterfaceType type, DeviceInfo2 device)
    {
        _Type = type;
        _Device = device;
    }
}

/// <summary>
/// One entry of a device list: the device's interface header, then its type.
/// </summary>
public class DeviceEntry : IRecordSerializer
{
    private InterfaceHeader _Header;
    private EnumCodec.DeviceType _Type;

    public InterfaceHeader Header { get { return _Header; } set { _Header = value; } }
    public EnumCodec.DeviceType Type { get { return _Type; } set { _Type = value; } }

    public DeviceEntry()
    {
        _Header = new InterfaceHeader();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _Header.serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = EnumCodec.WriteDeviceType(_cgen_dest, _cgen_offset, _Type);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _Header.deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = EnumCodec.ReadDeviceType(_cgen_src, _cgen_offset, out _Type);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _Header.serialLength();
        _cgen_length += EnumCodec.GetDeviceTypeSize(_Type);
        return _cgen_length;
    }

    public DeviceEntry(InterfaceHeader header, EnumCodec.DeviceType type)
    {
        _Header = header;
        _Type = type;
    }
}

/// <summary>
/// An interface's list reply: the interface, the list's total, this page's offset and count, then the page's entries.
/// </summary>
public class InterfaceResponse : IRecordSerializer
{
    private EnumCodec.InterfaceType _Interface;
    private ushort _Total;
    private ushort _Offset;
    private byte _Count;
    private DeviceEntry[] _Entries;

    public EnumCodec.InterfaceType Interface { get { return _Interface; } set { _Interface = value; } }
    public ushort Total { get { return _Total; } set { _Total = value; } }
    public ushort Offset { get { return _Offset; } set { _Offset = value; } }
    public byte Count { get { return _Count; } set { _Count = value; } }
    public DeviceEntry[] Entries { get { return _Entries; } set { _Entries = value; } }

    public InterfaceResponse()
    {
        _Entries = new DeviceEntry[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteInterfaceType(_cgen_dest, _cgen_offset, _Interface);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _Total);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _Offset);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _Count);
        for (int _cgen_i = 0; _cgen_i < _Entries.Length; _cgen_i++)
        {
            _cgen_offset = _Entries[_cgen_i].serialize(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadInterfaceType(_cgen_src, _cgen_offset, out _Interface);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _Total);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _Offset);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _Count);
        _Entries = new DeviceEntry[_Count];
        for (int _cgen_i = 0; _cgen_i < _Entries.Length; _cgen_i++)
        {
            _Entries[_cgen_i] = new DeviceEntry();
            _cgen_offset = _Entries[_cgen_i].deserialize(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += EnumCodec.GetInterfaceTypeSize(_Interface);
        _cgen_length += 2;
        _cgen_length += 2;
        _cgen_length += 1;
        for (int _cgen_i = 0; _cgen_i < _Entries.Length; _cgen_i++)
        {
            _cgen_length += _Entries[_cgen_i].serialLength();
        }
        return _cgen_length;
    }
}

public partial class ProtocolEnums
{
    /// <summary>
    /// The kind DeviceListHandler reads from a WiFi state reply's total, kept as a number (no value is named).
    /// </summary>
    public enum KindType { }
}

/// <summary>
/// A product info reply: the product info.
/// </summary>
public class ProductInfoResponse : NestedReply<ProductInfoData>
{
    public ProductInfoData ProductInfo { get { return _value; } set { _value = value; } }
}

public class ProductInfoData : OpaquePayload { }
/// <summary>
/// An id list reply: how many packets the device still holds, the count of ids, then the ids.
/// </summary>
public class IdListResponse : IRecordSerializer
{
    private ushort _PendingCount;
    private byte _Count;
    private ushort[] _Ids;

    public ushort PendingCount { get { return _PendingCount; } set { _PendingCount = value; } }
    public byte Count { get { return _Count; } set { _Count = value; } }
    public ushort[] Ids { get { return _Ids; } set { _Ids = value; } }

    public IdListResponse()
    {
        _Ids = new ushort[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _PendingCount);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _Count);
        for (int _cgen_i = 0; _cgen_i < _Ids.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _Ids[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _PendingCount);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _Count);
        _Ids = new ushort[_Count];
        for (int _cgen_i = 0; _cgen_i < _Ids.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _Ids[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 2;
        _cgen_length += 1;
        _cgen_length += 2 * _Ids.Length;
        return _cgen_length;
    }
}

/// <summary>
/// A sequence number reply.
/// </summary>
public class SequenceNumberData : UShortReply
{
    public ushort Value { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A 32-bit value reply (a timestamp or a serial number).
/// </summary>
public class TimestampData : UIntReply
{
    public uint Value { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A count reply.
/// </summary>
public class CountData : UShortReply
{
    public ushort Count { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A ready flag reply (nonzero: ready).
/// </summary>
public class ReadyFlagData : ByteReply
{
    public byte Flag { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A parameter set reply: the parameter set (010's ParameterSet: a block count and its block).
/// </summary>
public class ParameterSetData : IRecordSerializer
{
    private ParameterSet _Parameters;

    public ParameterSet Parameters { get { return _Parameters; } set { _Parameters = value; } }

    public ParameterSetData()
    {
        _Parameters = new ParameterSet();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _Parameters.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _Parameters.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _Parameters.GetSize();
        return _cgen_length;
    }
}

/// <summary>
/// A descriptor reply: the descriptor.
/// </summary>
public class DescriptorData3 : NestedReply<DescriptorInfo>
{
    public DescriptorInfo Descriptor { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A version reply: the version as one number.
/// </summary>
public class VersionData : UShortReply
{
    public ushort Version { get { return _value; } set { _value = value; } }
}

/// <summary>
/// The power amplifier's status: its mode (bit 0x80: bypassed).
/// </summary>
public class AmplifierStatusData : IRecordSerializer
{
    private EnumCodec.PAMode _Mode;

    public EnumCodec.PAMode Mode { get { return _Mode; } set { _Mode = value; } }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WritePAMode(_cgen_dest, _cgen_offset, _Mode);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadPAMode(_cgen_src, _cgen_offset, out _Mode);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += EnumCodec.GetPAModeSize(_Mode);
        return _cgen_length;
    }
}

/// <summary>
/// A profile reply: the profile.
/// </summary>
public class ProfileData : NestedReply<ProfileInfo>
{
    public ProfileInfo Profile { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A status flags reply: the flags (a count, as CountResponseHandler reads them).
/// </summary>
public class CountReply : UIntReply
{
    public uint Flags { get { return _value; } set { _value = value; } }
    public uint Count { get { return _value; } set { _value = value; } }
}

/// <summary>
/// An extended status reply: the status flags reply it wraps.
/// </summary>
public class ExtendedStatusReport : NestedReply<CountReply>
{
    public CountReply Reply { get { return _value; } set { _value = value; } }
    public CountReply Status { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A timing reply: the duration.
/// </summary>
public class TimingData : UIntReply
{
    public uint Duration { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A measurement reply: its baseline.
/// </summary>
public class MeasurementData : NestedReply<BaselineData>
{
    public BaselineData Baseline { get { return _value; } set { _value = value; } }
}

public class BaselineData : OpaquePayload { }
/// <summary>
/// A payload reply: the block header it carries (its bytes, as PayloadHandler4 reads them).
/// </summary>
public class PayloadResponse : IRecordSerializer
{
    private BlockHeader _Payload;

    public BlockHeader Payload { get { return _Payload; } set { _Payload = value; } }

    public PayloadResponse()
    {
        _Payload = new BlockHeader();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _Payload.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _Payload.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _Payload.serialLength();
        return _cgen_length;
    }

    public byte[] payload { get { return _Payload.Data; } }
}

public class BlockHeader : OpaquePayload { }
/// <summary>
/// A details reply: the details.
/// </summary>
public class ResponseBody2 : NestedReply<DetailsData>
{
    public DetailsData Details { get { return _value; } set { _value = value; } }
}

public class DetailsData : OpaquePayload { }
/// <summary>
/// A flags reply: one byte (the category in bits 0 to 4, the kind above).
/// </summary>
public class FlagsPayload : ByteReply
{
    public byte Value { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A body reply: the count of entries, then the entries.
/// </summary>
public class BodyData : IRecordSerializer
{
    private byte _count;
    private BodyEntry[] _Entries;

    public byte count { get { return _count; } set { _count = value; } }
    public BodyEntry[] Entries { get { return _Entries; } set { _Entries = value; } }

    public BodyData()
    {
        _Entries = new BodyEntry[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _count);
        for (int _cgen_i = 0; _cgen_i < _Entries.Length; _cgen_i++)
        {
            _cgen_offset = _Entries[_cgen_i].serialize(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _count);
        _Entries = new BodyEntry[_count];
        for (int _cgen_i = 0; _cgen_i < _Entries.Length; _cgen_i++)
        {
            _Entries[_cgen_i] = new BodyEntry();
            _cgen_offset = _Entries[_cgen_i].deserialize(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        for (int _cgen_i = 0; _cgen_i < _Entries.Length; _cgen_i++)
        {
            _cgen_length += _Entries[_cgen_i].serialLength();
        }
        return _cgen_length;
    }
}

/// <summary>
/// One entry of a body reply: the count of items, then the items.
/// </summary>
public class BodyEntry : IRecordSerializer
{
    private byte _count;
    private BodyItem[] _Items;

    public byte count { get { return _count; } set { _count = value; } }
    public BodyItem[] Items { get { return _Items; } set { _Items = value; } }

    public BodyEntry()
    {
        _Items = new BodyItem[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _count);
        for (int _cgen_i = 0; _cgen_i < _Items.Length; _cgen_i++)
        {
            _cgen_offset = _Items[_cgen_i].serialize(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _count);
        _Items = new BodyItem[_count];
        for (int _cgen_i = 0; _cgen_i < _Items.Length; _cgen_i++)
        {
            _Items[_cgen_i] = new BodyItem();
            _cgen_offset = _Items[_cgen_i].deserialize(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        for (int _cgen_i = 0; _cgen_i < _Items.Length; _cgen_i++)
        {
            _cgen_length += _Items[_cgen_i].serialLength();
        }
        return _cgen_length;
    }
}

/// <summary>
/// One item of a body reply entry: its bytes (the first: 0x01 enabled).
/// </summary>
public class BodyItem : IRecordSerializer
{
    private byte[] _Data;

    public byte[] Data { get { return _Data; } set { _Data = value; } }

    public BodyItem()
    {
        _Data = new byte[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)_Data.Length);
        for (int _cgen_i = 0; _cgen_i < _Data.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _Data[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        byte _cgen_DataCount;
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _cgen_DataCount);
        _Data = new byte[_cgen_DataCount];
        for (int _cgen_i = 0; _cgen_i < _Data.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _Data[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += 1 * _Data.Length;
        return _cgen_length;
    }
}

/// <summary>
/// A request reply: its summary.
/// </summary>
public class RequestData : NestedReply<SummaryData>
{
    public SummaryData Summary { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A code reply.
/// </summary>
public class CodeData : ByteReply
{
    public byte Code { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A preferences reply: the preferences.
/// </summary>
public class PreferencesEnvelope : NestedReply<PreferencesData>
{
    public PreferencesData Preferences { get { return _value; } set { _value = value; } }
}

public class PreferencesData : OpaquePayload { }
/// <summary>
/// A text reply: whether it holds data, the text's length and bytes (TextHandler reads them as Bytes), a short code, then an offset and a length.
/// </summary>
public class TextPayload : IRecordSerializer
{
    private byte _HasData;
    private ushort _TextLength;
    private byte[] _TextBytes;
    private ushort _ShortCode;
    private uint _Offset;
    private uint _Length;

    public byte HasData { get { return _HasData; } set { _HasData = value; } }
    public ushort TextLength { get { return _TextLength; } set { _TextLength = value; } }
    public byte[] TextBytes { get { return _TextBytes; } set { _TextBytes = value; } }
    public byte[] Bytes { get { return _TextBytes; } set { _TextBytes = value; } }
    public ushort ShortCode { get { return _ShortCode; } set { _ShortCode = value; } }
    public uint Offset { get { return _Offset; } set { _Offset = value; } }
    public uint Length { get { return _Length; } set { _Length = value; } }

    public TextPayload()
    {
        _TextBytes = new byte[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _HasData);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _TextLength);
        for (int _cgen_i = 0; _cgen_i < _TextBytes.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _TextBytes[_cgen_i]);
        }
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _ShortCode);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, _Offset);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, _Length);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _HasData);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _TextLength);
        _TextBytes = new byte[_TextLength];
        for (int _cgen_i = 0; _cgen_i < _TextBytes.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _TextBytes[_cgen_i]);
        }
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _ShortCode);
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _Offset);
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _Length);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += 2;
        _cgen_length += 1 * _TextBytes.Length;
        _cgen_length += 2;
        _cgen_length += 4;
        _cgen_length += 4;
        return _cgen_length;
    }
}

/// <summary>
/// One part of a multi-part reply: the number of parts, then the part (a DMX fixture frame).
/// </summary>
public class PartResponse : IRecordSerializer
{
    private ushort _TotalParts;
    private DmxFixtureFrame _Part;

    public ushort TotalParts { get { return _TotalParts; } set { _TotalParts = value; } }
    public ushort total { get { return _TotalParts; } set { _TotalParts = value; } }
    public DmxFixtureFrame Part { get { return _Part; } set { _Part = value; } }
    public DmxFixtureFrame part { get { return _Part; } set { _Part = value; } }

    public PartResponse()
    {
        _Part = new DmxFixtureFrame();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _TotalParts);
        _cgen_offset = _Part.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _TotalParts);
        _cgen_offset = _Part.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 2;
        _cgen_length += _Part.serialLength();
        return _cgen_length;
    }
}

public class DmxFixtureFrame : OpaquePayload { }
/// <summary>
/// An envelope reply: its id.
/// </summary>
public class EnvelopeData : UIntReply
{
    public uint Id { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A frame reply: its checksum, then the range it covers (carried as it stands).
/// </summary>
public class FrameData : IRecordSerializer
{
    private uint _Checksum;
    private RangeData _Range;

    public uint Checksum { get { return _Checksum; } set { _Checksum = value; } }
    public RangeData Range { get { return _Range; } set { _Range = value; } }

    public FrameData()
    {
        _Range = new RangeData();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, _Checksum);
        _cgen_offset = _Range.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _Checksum);
        _cgen_offset = _Range.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 4;
        _cgen_length += _Range.serialLength();
        return _cgen_length;
    }
}

/// <summary>
/// A port reply.
/// </summary>
public class PortData : UIntReply
{
    public uint Port { get { return _value; } set { _value = value; } }
}

/// <summary>
/// An account reply: the account.
/// </summary>
public class AccountEnvelope : NestedReply<AccountData>
{
    public AccountData Account { get { return _value; } set { _value = value; } }
}

public class AccountData : OpaquePayload { }
/// <summary>
/// An address reply: the address.
/// </summary>
public class AddressEnvelope : NestedReply<AddressData>
{
    public AddressData Address { get { return _value; } set { _value = value; } }
}

public class AddressData : OpaquePayload { }
/// <summary>
/// A wrapper reply: its payload bytes.
/// </summary>
public class WrapperData : IRecordSerializer
{
    private byte[] _Payload;

    public byte[] Payload { get { return _Payload; } set { _Payload = value; } }

    public WrapperData()
    {
        _Payload = new byte[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)_Payload.Length);
        for (int _cgen_i = 0; _cgen_i < _Payload.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _Payload[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        byte _cgen_PayloadCount;
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _cgen_PayloadCount);
        _Payload = new byte[_cgen_PayloadCount];
        for (int _cgen_i = 0; _cgen_i < _Payload.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _Payload[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += 1 * _Payload.Length;
        return _cgen_length;
    }
}

public partial class ProtocolEnums
{
    /// <summary>
    /// The category CategoryHandler reads from a flags reply's low five bits, kept as a number (no value is named).
    /// </summary>
    public enum CategoryKind { }
}

/// <summary>
/// A serial number reply: the serial number's text.
/// </summary>
public class StringResponse : NestedReply<SerialText>
{
    public SerialText serialNumber { get { return _value; } set { _value = value; } }
    public SerialText Serial { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A text: its length, then its bytes.
/// </summary>
public class SerialText : IRecordSerializer
{
    private byte _length;
    private byte[] _data;

    public byte length { get { return _length; } set { _length = value; } }
    public byte Length { get { return _length; } set { _length = value; } }
    public byte[] data { get { return _data; } set { _data = value; } }
    public byte[] Bytes { get { return _data; } set { _data = value; } }

    public SerialText()
    {
        _data = new byte[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _length);
        for (int _cgen_i = 0; _cgen_i < _data.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _data[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _length);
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
        _cgen_length += 1;
        _cgen_length += 1 * _data.Length;
        return _cgen_length;
    }
}

/// <summary>
/// An Ethernet settings reply: the settings.
/// </summary>
public class SourceResponse : NestedReply<InfoData2>
{
    public InfoData2 settings { get { return _value; } set { _value = value; } }
}

public class InfoData2 : OpaquePayload { }
/// <summary>
/// The number of configuration elements.
/// </summary>
public class UShortResponse : UShortReply
{
    public ushort configurationElementCount { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A container reply: the container.
/// </summary>
public class ContainerResponse : NestedReply<ContainerData>
{
    public ContainerData payload { get { return _value; } set { _value = value; } }
}

public class ContainerData : OpaquePayload { }
/// <summary>
/// An index reply.
/// </summary>
public class IndexedResponse : UShortReply
{
    public ushort index { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A record reply: the record.
/// </summary>
public class RecordResponse : NestedReply<RecordData3>
{
    public RecordData3 payload { get { return _value; } set { _value = value; } }
}

public class RecordData3 : OpaquePayload { }
/// <summary>
/// A flag reply.
/// </summary>
public class FlagResponse : ByteReply
{
    public byte flag { get { return _value; } set { _value = value; } }
    public byte Flag { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A data reply: the data.
/// </summary>
public class DataResponse2 : NestedReply<DataBody>
{
    public DataBody data { get { return _value; } set { _value = value; } }
}

public class DataBody : OpaquePayload { }
/// <summary>
/// One chunk of a multi-part compressed reply: the whole reply's length, this chunk's offset and length, its bytes, then the number of chunks.
/// </summary>
public class MultiPartResponse : IRecordSerializer
{
    private ushort _Length;
    private ushort _Offset;
    private ushort _ChunkLength;
    private byte[] _Buffer;
    private ushort _NumberOfChunks;

    public ushort Length { get { return _Length; } set { _Length = value; } }
    public ushort Offset { get { return _Offset; } set { _Offset = value; } }
    public ushort ChunkLength { get { return _ChunkLength; } set { _ChunkLength = value; } }
    public byte[] Buffer { get { return _Buffer; } set { _Buffer = value; } }
    public ushort NumberOfChunks { get { return _NumberOfChunks; } set { _NumberOfChunks = value; } }

    public MultiPartResponse()
    {
        _Buffer = new byte[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _Length);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _Offset);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _ChunkLength);
        for (int _cgen_i = 0; _cgen_i < _Buffer.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _Buffer[_cgen_i]);
        }
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _NumberOfChunks);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _Length);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _Offset);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _ChunkLength);
        _Buffer = new byte[_ChunkLength];
        for (int _cgen_i = 0; _cgen_i < _Buffer.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _Buffer[_cgen_i]);
        }
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _NumberOfChunks);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 2;
        _cgen_length += 2;
        _cgen_length += 2;
        _cgen_length += 1 * _Buffer.Length;
        _cgen_length += 2;
        return _cgen_length;
    }
}

public class ResponseValue : OpaquePayload { }
public class ObjectPayload : OpaquePayload { }
public class DetailPayload : OpaquePayload { }
public class PropagationEntry : OpaquePayload { }
public class ConfigPayload2 : OpaquePayload { }
public class DataPayload2 : OpaquePayload { }
/// <summary>
/// A device's address reply as StateResponseHandler2 reads it: the device's version.
/// </summary>
public class AddressResponse2 : IRecordSerializer
{
    private FirmwareVersion _DevEdRespPl;

    public FirmwareVersion DevEdRespPl { get { return _DevEdRespPl; } set { _DevEdRespPl = value; } }

    public AddressResponse2()
    {
        _DevEdRespPl = new FirmwareVersion();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _DevEdRespPl.Serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _DevEdRespPl.Deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _DevEdRespPl.SerialLength();
        return _cgen_length;
    }
}

/// <summary>
/// A combined reply: the readback.
/// </summary>
public class CombinedResponse : NestedReply<Readback>
{
    public Readback ReadbackPl { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A readback: the version, then the reference id.
/// </summary>
public class Readback : IRecordSerializer
{
    private FirmwareVersion _Values;
    private ushort _RefId;

    public FirmwareVersion Values { get { return _Values; } set { _Values = value; } }
    public ushort RefId { get { return _RefId; } set { _RefId = value; } }

    public Readback()
    {
        _Values = new FirmwareVersion();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _Values.Serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _RefId);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _Values.Deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _RefId);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _Values.SerialLength();
        _cgen_length += 2;
        return _cgen_length;
    }
}

/// <summary>
/// A faceplate storage header reply: the stored record (header kind and its chunk).
/// </summary>
public class TFaceplateStorageHeaderResponse : IRecordSerializer
{
    private FaceplateStorageRecord _chunk;

    public FaceplateStorageRecord chunk { get { return _chunk; } set { _chunk = value; } }

    public TFaceplateStorageHeaderResponse()
    {
        _chunk = new FaceplateStorageRecord();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _chunk.Write(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _chunk.Read(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _chunk.GetSize();
        return _cgen_length;
    }
}

/// <summary>
/// A faceplate variable's value: its name parts.
/// </summary>
public class TFaceplateVarValue : NestedReply<VarNameArray>
{
    public VarNameArray varNameArray { get { return _value; } set { _value = value; } }
}

/// <summary>
/// The count of a variable's name parts, then the parts.
/// </summary>
public class VarNameArray : IRecordSerializer
{
    private byte _count;
    private VarNamePart[] _array;

    public byte count { get { return _count; } set { _count = value; } }
    public VarNamePart[] array { get { return _array; } set { _array = value; } }

    public VarNameArray()
    {
        _array = new VarNamePart[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _count);
        for (int _cgen_i = 0; _cgen_i < _array.Length; _cgen_i++)
        {
            _cgen_offset = _array[_cgen_i].serialize(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _count);
        _array = new VarNamePart[_count];
        for (int _cgen_i = 0; _cgen_i < _array.Length; _cgen_i++)
        {
            _array[_cgen_i] = new VarNamePart();
            _cgen_offset = _array[_cgen_i].deserialize(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        for (int _cgen_i = 0; _cgen_i < _array.Length; _cgen_i++)
        {
            _cgen_length += _array[_cgen_i].serialLength();
        }
        return _cgen_length;
    }
}

/// <summary>
/// One part of a variable's name: its text bytes.
/// </summary>
public class VarNamePart : IRecordSerializer
{
    private byte[] _array;

    public byte[] array { get { return _array; } set { _array = value; } }

    public VarNamePart()
    {
        _array = new byte[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)_array.Length);
        for (int _cgen_i = 0; _cgen_i < _array.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _array[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        byte _cgen_arrayCount;
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _cgen_arrayCount);
        _array = new byte[_cgen_arrayCount];
        for (int _cgen_i = 0; _cgen_i < _array.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _array[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += 1 * _array.Length;
        return _cgen_length;
    }
}

public partial class ProtocolEnums
{
    /// <summary>
    /// The kind DeviceKindHandler finds in a faceplate variable's name (no reply carries it as a value).
    /// </summary>
    public enum VarType
    {
        UNDEFINED,
        INPUT_VAR_TYPE_ZONE_POWER,
        INPUT_VAR_TYPE_POWER,
        INPUT_VAR_TYPE_SCENE
    }
}

/// <summary>
/// A channel reply: the channel's id, then its endpoint (carried as it stands).
/// </summary>
public class ChannelResponse : IRecordSerializer
{
    private ushort _channelId;
    private DeviceEndpoint2 _endpoint;

    public ushort channelId { get { return _channelId; } set { _channelId = value; } }
    public DeviceEndpoint2 endpoint { get { return _endpoint; } set { _endpoint = value; } }

    public ChannelResponse()
    {
        _endpoint = new DeviceEndpoint2();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _channelId);
        _cgen_offset = _endpoint.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _channelId);
        _cgen_offset = _endpoint.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 2;
        _cgen_length += _endpoint.serialLength();
        return _cgen_length;
    }
}

public class SampleResponse : OpaquePayload { }
public class MeasurementResponse : OpaquePayload { }
public class AttributeTable : OpaquePayload { }
/// <summary>
/// A snapshot reply: its counter.
/// </summary>
public class SnapshotResponse : UIntReply
{
    public uint counter { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A frame reply: the frame's attribute table.
/// </summary>
public class FrameResponse2 : NestedReply<AttributeTable>
{
    public AttributeTable frame { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A frame exception reply: the offset, whether the frame is complete, then the frame's attribute table (carried as it stands).
/// </summary>
public class FrameExceptionResponse : IRecordSerializer
{
    private uint _offset;
    private byte _completeFlag;
    private AttributeTable _frame;

    public uint offset { get { return _offset; } set { _offset = value; } }
    public byte completeFlag { get { return _completeFlag; } set { _completeFlag = value; } }
    public AttributeTable frame { get { return _frame; } set { _frame = value; } }

    public FrameExceptionResponse()
    {
        _frame = new AttributeTable();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, _offset);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _completeFlag);
        _cgen_offset = _frame.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _offset);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _completeFlag);
        _cgen_offset = _frame.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 4;
        _cgen_length += 1;
        _cgen_length += _frame.serialLength();
        return _cgen_length;
    }
}

/// <summary>
/// An identifier reply: the 16 bytes of a GUID.
/// </summary>
public class IdentifierResponse : IRecordSerializer
{
    private byte[] _identifier;

    public byte[] identifier { get { return _identifier; } set { _identifier = value; } }

    public IdentifierResponse()
    {
        _identifier = new byte[16];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        for (int _cgen_i = 0; _cgen_i < _identifier.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _identifier[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        for (int _cgen_i = 0; _cgen_i < _identifier.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _identifier[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1 * _identifier.Length;
        return _cgen_length;
    }
}

/// <summary>
/// A batch reply: the count of command headers, the headers, then the batch's total count.
/// </summary>
public class BatchResponse : IRecordSerializer
{
    private byte _count;
    private CommandHeader[] _items;
    private ushort _totalCount;

    public byte count { get { return _count; } set { _count = value; } }
    public CommandHeader[] items { get { return _items; } set { _items = value; } }
    public ushort totalCount { get { return _totalCount; } set { _totalCount = value; } }

    public BatchResponse()
    {
        _items = new CommandHeader[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _count);
        for (int _cgen_i = 0; _cgen_i < _items.Length; _cgen_i++)
        {
            _cgen_offset = _items[_cgen_i].WriteTo(_cgen_dest, _cgen_offset);
        }
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _totalCount);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _count);
        _items = new CommandHeader[_count];
        for (int _cgen_i = 0; _cgen_i < _items.Length; _cgen_i++)
        {
            _items[_cgen_i] = new CommandHeader();
            _cgen_offset = _items[_cgen_i].ReadFrom(_cgen_src, _cgen_offset);
        }
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _totalCount);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        for (int _cgen_i = 0; _cgen_i < _items.Length; _cgen_i++)
        {
            _cgen_length += _items[_cgen_i].GetSize();
        }
        _cgen_length += 2;
        return _cgen_length;
    }
}

/// <summary>
/// A count reply.
/// </summary>
public class OblaniaCountResponse : UShortReply
{
    public ushort total { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A chunk reply as ChunkHandler reads it: the chunks it covers, then the total.
/// </summary>
public class ChunkResponse2 : IRecordSerializer
{
    private ushort _chunkCount;
    private ushort _totalChunks;

    public ushort chunkCount { get { return _chunkCount; } set { _chunkCount = value; } }
    public ushort totalChunks { get { return _totalChunks; } set { _totalChunks = value; } }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _chunkCount);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _totalChunks);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _chunkCount);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _totalChunks);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 2;
        _cgen_length += 2;
        return _cgen_length;
    }
}

/// <summary>
/// A network configuration reply: the network parameters.
/// </summary>
public class ConfigurationResponse2 : IRecordSerializer
{
    private NetworkParameters _configuration;

    public NetworkParameters configuration { get { return _configuration; } set { _configuration = value; } }

    public ConfigurationResponse2()
    {
        _configuration = new NetworkParameters();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _configuration.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _configuration.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _configuration.serialLength();
        return _cgen_length;
    }
}

/// <summary>
/// An entity reply: the entity.
/// </summary>
public class RawPayloadResponse : NestedReply<EntityData>
{
    public EntityData Entity { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A page reply: the page.
/// </summary>
public class PageResponse : NestedReply<PageData>
{
    public PageData Page { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A status code reply.
/// </summary>
public class StatusReply : UShortReply
{
    public ushort Code { get { return _value; } set { _value = value; } }
}

/// <summary>
/// An item reply: the item.
/// </summary>
public class ItemReply : NestedReply<ItemData2>
{
    public ItemData2 Item { get { return _value; } set { _value = value; } }
}

/// <summary>
/// An index reply.
/// </summary>
public class IndexReply : UShortReply
{
    public ushort Index { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A detail reply: the detail.
/// </summary>
public class DetailReply : NestedReply<DetailData2>
{
    public DetailData2 Detail { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A flag reply.
/// </summary>
public class FlagReply : ByteReply
{
    public byte Flag { get { return _value; } set { _value = value; } }
}

public class EntityData : OpaquePayload { }
public class PageData : OpaquePayload { }
public class ItemData2 : OpaquePayload { }
public class DetailData2 : OpaquePayload { }
/// <summary>
/// An XML subtree reply as XmlSubtreeResponseHandler reads it: the layout of the GetXMLSubtreeFromConfiguration
/// reply (010's ConfigurationResponse).
/// </summary>
public class XmlSubtreeResponse : ConfigurationResponse
{
}

/// <summary>
/// A byte sequence reply: the count of bytes, then the bytes.
/// </summary>
public class ByteSequenceReply : IRecordSerializer
{
    private byte _Count;
    private byte[] _Bytes;

    public byte Count { get { return _Count; } set { _Count = value; } }
    public byte[] Bytes { get { return _Bytes; } set { _Bytes = value; } }

    public ByteSequenceReply()
    {
        _Bytes = new byte[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _Count);
        for (int _cgen_i = 0; _cgen_i < _Bytes.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _Bytes[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _Count);
        _Bytes = new byte[_Count];
        for (int _cgen_i = 0; _cgen_i < _Bytes.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _Bytes[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += 1 * _Bytes.Length;
        return _cgen_length;
    }
}

/// <summary>
/// A PCAL command reply: the command it answers.
/// </summary>
public class PcalCommandReply : IRecordSerializer
{
    private EnumCodec.TPCALCommand _Command;

    public EnumCodec.TPCALCommand Command { get { return _Command; } set { _Command = value; } }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)_Command);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        byte _cgen_command;
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _cgen_command);
        _Command = (EnumCodec.TPCALCommand)_cgen_command;
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        return _cgen_length;
    }
}

/// <summary>
/// A firmware transfer page's status.
/// </summary>
public class TransferPageStatusReply : ByteReply
{
    public byte Status { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A firmware transfer status.
/// </summary>
public class TransferStatusReply : ByteReply
{
    public byte Status { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A firmware transfer page's end: its status, then its block map (the rest of the reply).
/// </summary>
public class TransferPageEndReply : IRecordSerializer
{
    private byte _Status;
    private byte[] _BlockMap;

    public byte Status { get { return _Status; } set { _Status = value; } }
    public byte[] BlockMap { get { return _BlockMap; } set { _BlockMap = value; } }

    public TransferPageEndReply()
    {
        _BlockMap = new byte[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _Status);
        for (int _cgen_i = 0; _cgen_i < _BlockMap.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _BlockMap[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _Status);
        _BlockMap = new byte[(_cgen_src.Length - _cgen_offset) / 1];
        for (int _cgen_i = 0; _cgen_i < _BlockMap.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _BlockMap[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += 1 * _BlockMap.Length;
        return _cgen_length;
    }
}

/// <summary>
/// A firmware image's status.
/// </summary>
public class ImageStatusReply : ByteReply
{
    public byte Status { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A firmware transfer status with a flag and an offset.
/// </summary>
public class FlagAndOffsetReply : IRecordSerializer
{
    private byte _Status;
    private byte _Flag;
    private ushort _Offset;

    public byte Status { get { return _Status; } set { _Status = value; } }
    public byte Flag { get { return _Flag; } set { _Flag = value; } }
    public ushort Offset { get { return _Offset; } set { _Offset = value; } }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _Status);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _Flag);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _Offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _Status);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _Flag);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _Offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += 1;
        _cgen_length += 2;
        return _cgen_length;
    }
}

public class CommonACPResponsePayload : OpaquePayload { }
public class QueryFirmwareVersionClassicConsoleResponsePayload : OpaquePayload { }
public class QueryFirmwareVersionResponsePayload : OpaquePayload { }
public class QueryScriptResponse : OpaquePayload { }
public class QueryTriggerSourceResponse : OpaquePayload { }
public class QueryI2cTriggerSourceResponse : OpaquePayload { }
public class ExtendedResponsePayload : OpaquePayload { }
public class QueryScriptListResponse : OpaquePayload { }
/// <summary>
/// A script data reply: the count of bytes, then the bytes.
/// </summary>
public class QueryScriptDataResponse : IRecordSerializer
{
    private byte _length;
    private byte[] _data;

    public byte length { get { return _length; } set { _length = value; } }
    public byte[] data { get { return _data; } set { _data = value; } }

    public QueryScriptDataResponse()
    {
        _data = new byte[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _length);
        for (int _cgen_i = 0; _cgen_i < _data.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _data[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _length);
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
        _cgen_length += 1;
        _cgen_length += 1 * _data.Length;
        return _cgen_length;
    }
}

/// <summary>
/// A PCAL reply's header: the command it answers.
/// </summary>
public class TPCALResponseHeader : IRecordSerializer
{
    private EnumCodec.TPCALCommand _command;

    public EnumCodec.TPCALCommand command { get { return _command; } set { _command = value; } }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)_command);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        byte _cgen_command;
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _cgen_command);
        _command = (EnumCodec.TPCALCommand)_cgen_command;
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        return _cgen_length;
    }
}

/// <summary>
/// A group bitmap reply: 64 bytes of group bits, the 1024-group block they start in, then the 512-group half.
/// </summary>
public class GroupBitmapMessage : IRecordSerializer
{
    private byte[] _data;
    private byte _numerationOffset;
    private byte _highLowFlag;

    public byte[] data { get { return _data; } set { _data = value; } }
    public byte numerationOffset { get { return _numerationOffset; } set { _numerationOffset = value; } }
    public byte highLowFlag { get { return _highLowFlag; } set { _highLowFlag = value; } }

    public GroupBitmapMessage()
    {
        _data = new byte[64];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        for (int _cgen_i = 0; _cgen_i < _data.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _data[_cgen_i]);
        }
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _numerationOffset);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _highLowFlag);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        for (int _cgen_i = 0; _cgen_i < _data.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _data[_cgen_i]);
        }
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _numerationOffset);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _highLowFlag);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1 * _data.Length;
        _cgen_length += 1;
        _cgen_length += 1;
        return _cgen_length;
    }
}

/// <summary>
/// A device status reply: the device status.
/// </summary>
public class PayloadMessage3 : NestedReply<PayloadData>
{
    public PayloadData deviceStatus { get { return _value; } set { _value = value; } }
}

/// <summary>
/// Another device status reply: the device status.
/// </summary>
public class AltPayloadMessage : NestedReply<PayloadData>
{
    public PayloadData deviceStatus { get { return _value; } set { _value = value; } }
}

/// <summary>
/// One segment of a file: the segment's length, the file's length, the segment's offset, then its bytes.
/// </summary>
public class BlobChunkMessage : IRecordSerializer
{
    private ushort _dataSegmentLength;
    private uint _dataLength;
    private uint _dataOffset;
    private byte[] _data;

    public ushort dataSegmentLength { get { return _dataSegmentLength; } set { _dataSegmentLength = value; } }
    public uint dataLength { get { return _dataLength; } set { _dataLength = value; } }
    public uint dataOffset { get { return _dataOffset; } set { _dataOffset = value; } }
    public byte[] data { get { return _data; } set { _data = value; } }

    public BlobChunkMessage()
    {
        _data = new byte[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _dataSegmentLength);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, _dataLength);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, _dataOffset);
        for (int _cgen_i = 0; _cgen_i < _data.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _data[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _dataSegmentLength);
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _dataLength);
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _dataOffset);
        _data = new byte[_dataSegmentLength];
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
        _cgen_length += 4;
        _cgen_length += 4;
        _cgen_length += 1 * _data.Length;
        return _cgen_length;
    }
}

/// <summary>
/// A configuration fingerprint reply: the signature (the rest of the reply; its first 20 bytes are the digest).
/// </summary>
public class FingerprintMessage : IRecordSerializer
{
    private byte[] _signature;

    public byte[] signature { get { return _signature; } set { _signature = value; } }

    public FingerprintMessage()
    {
        _signature = new byte[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        for (int _cgen_i = 0; _cgen_i < _signature.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _signature[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _signature = new byte[(_cgen_src.Length - _cgen_offset) / 1];
        for (int _cgen_i = 0; _cgen_i < _signature.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _signature[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1 * _signature.Length;
        return _cgen_length;
    }
}

/// <summary>
/// An endpoint reply: the entry.
/// </summary>
public class EndpointMessage : NestedReply<EndpointEntry>
{
    public EndpointEntry entry { get { return _value; } set { _value = value; } }
}

/// <summary>
/// An endpoint entry: the endpoint.
/// </summary>
public class EndpointEntry : NestedReply<Oblania.Types.Common.EndpointData>
{
    public Oblania.Types.Common.EndpointData endpoint { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A signal reply: the device it came from, then the link quality it heard.
/// </summary>
public class AddressedMessage3 : IRecordSerializer
{
    private Oblania.Generated.OblaniaEUI64 _source;
    private SignalQuality _linkQuality;

    public Oblania.Generated.OblaniaEUI64 source { get { return _source; } set { _source = value; } }
    public SignalQuality linkQuality { get { return _linkQuality; } set { _linkQuality = value; } }

    public AddressedMessage3()
    {
        _source = new Oblania.Generated.OblaniaEUI64();
        _linkQuality = new SignalQuality();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _source.serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = _linkQuality.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _source.deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = _linkQuality.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _source.serialLength();
        _cgen_length += _linkQuality.serialLength();
        return _cgen_length;
    }
}

/// <summary>
/// A link's quality: its RSSI and LQI.
/// </summary>
public class SignalQuality : IRecordSerializer
{
    private byte _rssi;
    private byte _lqi;

    public byte rssi { get { return _rssi; } set { _rssi = value; } }
    public byte lqi { get { return _lqi; } set { _lqi = value; } }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _rssi);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _lqi);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _rssi);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _lqi);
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
/// A signal status reply (1: valid).
/// </summary>
public class SignalMessage : ByteReply
{
    public byte status { get { return _value; } set { _value = value; } }
}

namespace Oblania.Utils.Types
{
    /// <summary>
    /// A controller configuration's signature: its 20-byte digest.
    /// </summary>
    public class ControllerConfigurationSignature
    {
        public ControllerConfigurationSignature(byte[] digest)
        {
            Digest = digest;
        }

        public byte[] Digest { get; private set; }
    }
}

namespace Oblania.Types.Common
{
/// <summary>
/// A distributed controller's endpoint setting: the timeout, then the endpoint.
/// </summary>
public class EndpointData : IRecordSerializer
{
    private uint _Timeout;
    private ushort _Endpoint;

    public uint Timeout { get { return _Timeout; } set { _Timeout = value; } }
    public ushort Endpoint { get { return _Endpoint; } set { _Endpoint = value; } }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, _Timeout);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _Endpoint);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _Timeout);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _Endpoint);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 4;
        _cgen_length += 2;
        return _cgen_length;
    }

    public EndpointData()
    {
    }

    public EndpointData(uint timeout, ushort endpoint)
    {
        _Timeout = timeout;
        _Endpoint = endpoint;
    }
}

}

/// <summary>
/// The link quality of the hop a reply came in on, as SignalHandler reads it: the link carries the
/// quality byte alone, so no RSSI.
/// </summary>
public partial class MessageHeader
{
    public SignalQuality linkQuality
    {
        get { return new SignalQuality { lqi = connQuality.LinkQuality }; }
    }
}

/// <summary>
/// One part of a device file: the file's length, this part's offset and length, its bytes, the number of parts, then the file's content type.
/// </summary>
public class ContentDataPart : IRecordSerializer
{
    private uint _totalLength;
    private ushort _offset;
    private ushort _chunkLength;
    private byte[] _nextChunk;
    private ushort _totalChunks;
    private EnumCodec.ContentType _sourceType;

    public uint totalLength { get { return _totalLength; } set { _totalLength = value; } }
    public ushort offset { get { return _offset; } set { _offset = value; } }
    public ushort chunkLength { get { return _chunkLength; } set { _chunkLength = value; } }
    public byte[] nextChunk { get { return _nextChunk; } set { _nextChunk = value; } }
    public ushort totalChunks { get { return _totalChunks; } set { _totalChunks = value; } }
    public EnumCodec.ContentType sourceType { get { return _sourceType; } set { _sourceType = value; } }

    public ContentDataPart()
    {
        _nextChunk = new byte[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, _totalLength);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _offset);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _chunkLength);
        for (int _cgen_i = 0; _cgen_i < _nextChunk.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _nextChunk[_cgen_i]);
        }
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _totalChunks);
        _cgen_offset = EnumCodec.WriteContentType(_cgen_dest, _cgen_offset, _sourceType);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _totalLength);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _offset);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _chunkLength);
        _nextChunk = new byte[_chunkLength];
        for (int _cgen_i = 0; _cgen_i < _nextChunk.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _nextChunk[_cgen_i]);
        }
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _totalChunks);
        _cgen_offset = EnumCodec.ReadContentType(_cgen_src, _cgen_offset, out _sourceType);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 4;
        _cgen_length += 2;
        _cgen_length += 2;
        _cgen_length += 1 * _nextChunk.Length;
        _cgen_length += 2;
        _cgen_length += EnumCodec.ContentTypeSize(_sourceType);
        return _cgen_length;
    }
}

/// <summary>
/// One chunk of a calibration image: its index, the number of chunks, then its bytes (the rest of the reply).
/// </summary>
public class ImageChunkResponse : IRecordSerializer
{
    private byte _Index;
    private byte _NumPackets;
    private byte[] _Data;

    public byte Index { get { return _Index; } set { _Index = value; } }
    public byte NumPackets { get { return _NumPackets; } set { _NumPackets = value; } }
    public byte[] Data { get { return _Data; } set { _Data = value; } }

    public ImageChunkResponse()
    {
        _Data = new byte[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _Index);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _NumPackets);
        for (int _cgen_i = 0; _cgen_i < _Data.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _Data[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _Index);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _NumPackets);
        _Data = new byte[(_cgen_src.Length - _cgen_offset) / 1];
        for (int _cgen_i = 0; _cgen_i < _Data.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _Data[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += 1;
        _cgen_length += 1 * _Data.Length;
        return _cgen_length;
    }
}

/// <summary>
/// One packet of calibration status entries: its index, the number of packets, then its entries (the rest of the reply).
/// </summary>
public class RecordChunkResponse : IRecordSerializer
{
    private byte _Index;
    private byte _NumPackets;
    private RecordEntry3[] _Entries;

    public byte Index { get { return _Index; } set { _Index = value; } }
    public byte NumPackets { get { return _NumPackets; } set { _NumPackets = value; } }
    public RecordEntry3[] Entries { get { return _Entries; } set { _Entries = value; } }

    public RecordChunkResponse()
    {
        _Entries = new RecordEntry3[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _Index);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _NumPackets);
        for (int _cgen_i = 0; _cgen_i < _Entries.Length; _cgen_i++)
        {
            _cgen_offset = _Entries[_cgen_i].serialize(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _Index);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _NumPackets);
        _Entries = new RecordEntry3[(_cgen_src.Length - _cgen_offset) / new RecordEntry3().serialLength()];
        for (int _cgen_i = 0; _cgen_i < _Entries.Length; _cgen_i++)
        {
            _Entries[_cgen_i] = new RecordEntry3();
            _cgen_offset = _Entries[_cgen_i].deserialize(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += 1;
        for (int _cgen_i = 0; _cgen_i < _Entries.Length; _cgen_i++)
        {
            _cgen_length += _Entries[_cgen_i].serialLength();
        }
        return _cgen_length;
    }
}

/// <summary>
/// One calibration status entry: a 16-bit value (25 fill a packet's 50 bytes, as an image chunk's 50 bytes do).
/// </summary>
public class RecordEntry3 : UShortReply
{
    public ushort Value { get { return _value; } set { _value = value; } }
}

public partial class ResponseHandler
{
    internal virtual void HandleResponse(ResponseHeader header, TFaceplateStorageResp response)
    {
    }

    internal virtual void HandleResponse(ResponseHeader header, TBootExtendInformations response)
    {
    }

    internal virtual void HandleResponse(ResponseHeader header, ProductInfoResponse response)
    {
    }
}

namespace Oblania.Controller.Response
{
    public partial class GenericHandlerWithResponse
    {
        internal virtual void HandleResponse(MessageHeader header, FacePlateRead response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, QueryFirmwareSCML1StageVersionResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, SingleFirmwareSCML1Version response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ECC_GetDriverCharacteristics response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ECCGetFaultReport response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ResponseValue response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ObjectPayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, DetailPayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, PropagatorPayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, PropagatorAck response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ConfigPayload2 response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, DataPayload2 response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, AddressResponse2 response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, CombinedResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ResultPayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, RecordPayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, TFaceplateStorageHeaderResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, TFaceplateVarValue response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ChannelResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, SampleResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, MeasurementResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, SnapshotResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, FrameResponse2 response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, FrameExceptionResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, IdentifierResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, BatchResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, OblaniaCountResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ChunkResponse2 response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ConfigurationResponse2 response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ValueResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, DescriptorResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ProfileResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, PayloadResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, CommonACPResponsePayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, QueryFirmwareVersionClassicConsoleResponsePayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, QueryFirmwareVersionResponsePayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, QueryScriptResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, QueryTriggerSourceResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, QueryI2cTriggerSourceResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ExtendedResponsePayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, QueryScriptListResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, QueryScriptDataResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, TPCALResponseHeader response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, PayloadMessage3 response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, AddressedMessage3 response)
        {
        }
    }
}

namespace Oblania.Controller.Response
{
    public partial class InterpanHandlerWithResponse
    {
        internal virtual void HandleResponse(MessageHeader header, InterpanAck response)
        {
        }
    }
}

