/*
 * Handlers that each override HandleResponse for one protocol response type, store what arrives in
 * their own fields or properties, and then signal completion to the base handler, mostly through
 * MarkResponseReceived. SampleHandler, MeasurementHandler2, the backup availability handler and
 * SnapshotHandler2 instead set ResponseReceived themselves and call SignalComplete, and
 * FrameHandler3 calls only SignalComplete. The multi-part handlers keep a running count across
 * messages and mark completion only once that count reaches the total carried in the latest
 * message. The faceplate storage handler checks the opCode first, and all of its getters branch on
 * the opCode of the stored record, so callers read results through them once the response has
 * arrived.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Oblania.Controller.Response;
using Oblania.Generated;

/// <summary>
/// An ApiHandler that reacts to a TFaceplateStorageHeaderResponse message.
/// </summary>
public class TFaceplateStorageHeaderResponseHandler : GenericHandlerWithResponse
{
    /// <summary>
    /// The information returned in the response from the TFaceplateStorageHeaderResponse message.
    /// </summary>
    private FaceplateStorageRecord response;

    /// <summary>
    /// The placeholder record is what every getter reads until a valid response arrives; what they
    /// return then depends on the placeholder's default opCode, which is not set here.
    /// </summary>
    public TFaceplateStorageHeaderResponseHandler()
    {
        response = new FaceplateStorageRecord();
    }

    /// <summary>
    /// Updates the handler's member variable with the information contained in the TFaceplateStorageHeaderResponse object
    /// </summary>
    internal override void HandleResponse(MessageHeader header, TFaceplateStorageHeaderResponse response)
    {
        // Only READ and WRITE chunks are accepted. Any other opCode marks ErrorStatus and keeps
        // the earlier record, so the getters go on answering from the previous response or the
        // placeholder.
        if ((response.chunk.opCode == ProtocolEnums.TFaceplateStorageHeaderChunk.WRITE) || (response.chunk.opCode == ProtocolEnums.TFaceplateStorageHeaderChunk.READ))
        {
            // The parameter hides the field of the same name, so the field is reached through
            // this.
            this.response = response.chunk;
            MarkResponseReceived(SuccessStatus);
        }
        else
        {
            MarkResponseReceived(ErrorStatus);
        }
    }

    /// <summary>
    /// ASCIIEncoding.Default is the inherited Encoding.Default, so projectName is decoded with the
    /// platform default encoding. Bytes such as trailing zeros in the array stay in the string as
    /// characters.
    /// </summary>
    public string GetName()
    {
        if (response.opCode == ProtocolEnums.TFaceplateStorageHeaderChunk.WRITE)
            return ASCIIEncoding.Default.GetString(response.writePayload.projectName);
        else if (response.opCode == ProtocolEnums.TFaceplateStorageHeaderChunk.READ)
            return ASCIIEncoding.Default.GetString(response.readPayload.projectName);
        else
            return "";
    }

    /// <summary>
    /// Returns interfaceVersion from whichever payload the opCode selects, or 0 when the opCode is
    /// neither READ nor WRITE.
    /// </summary>
    public byte GetIndex()
    {
        if (response.opCode == ProtocolEnums.TFaceplateStorageHeaderChunk.WRITE)
            return response.writePayload.interfaceVersion;
        else if (response.opCode == ProtocolEnums.TFaceplateStorageHeaderChunk.READ)
            return response.readPayload.interfaceVersion;
        else
            return 0;
    }

    /// <summary>
    /// Returns the payload's own array object, so changes made by a caller show up in the stored
    /// record. The fallback is a new four-element array of zeros on every call.
    /// </summary>
    public ushort[] GetValues()
    {
        if (response.opCode == ProtocolEnums.TFaceplateStorageHeaderChunk.WRITE)
            return response.writePayload.firmwareVersion;
        else if (response.opCode == ProtocolEnums.TFaceplateStorageHeaderChunk.READ)
            return response.readPayload.firmwareVersion;
        else
            return new ushort[4];
    }

    /// <summary>
    /// For WRITE, each HasFlag getter tests its own payload field for a value above zero. For READ,
    /// it tests one bit of readOptionFlags: with readOptionFlags 5, HasFlagOne and HasFlagFour are
    /// true and HasFlagTwo is false. For any other opCode this one returns true.
    /// </summary>
    public bool HasFlagOne()
    {
        if (response.opCode == ProtocolEnums.TFaceplateStorageHeaderChunk.WRITE)
            return (response.writePayload.writeClearFlags > 0);
        else if (response.opCode == ProtocolEnums.TFaceplateStorageHeaderChunk.READ)
            return ((int)response.readPayload.readOptionFlags & 1) > 0;
        else
            return true;
    }

    /// <summary>
    /// Same pattern using bit 2 and writeDataFlags; it also returns true when the opCode is neither
    /// READ nor WRITE.
    /// </summary>
    public bool HasFlagTwo()
    {
        if (response.opCode == ProtocolEnums.TFaceplateStorageHeaderChunk.WRITE)
            return (response.writePayload.writeDataFlags > 0);
        else if (response.opCode == ProtocolEnums.TFaceplateStorageHeaderChunk.READ)
            return ((int)response.readPayload.readOptionFlags & 2) > 0;
        else
            return true;
    }

    /// <summary>
    /// Bit 4 or writeEventFlags; unlike the first two getters, the fallback here is false.
    /// </summary>
    public bool HasFlagFour()
    {
        if (response.opCode == ProtocolEnums.TFaceplateStorageHeaderChunk.WRITE)
            return (response.writePayload.writeEventFlags > 0);
        else if (response.opCode == ProtocolEnums.TFaceplateStorageHeaderChunk.READ)
            return ((int)response.readPayload.readOptionFlags & 4) > 0;
        else
            return false;
    }

    /// <summary>
    /// Bit 8 or writeSignatureFlags; the fallback is false.
    /// </summary>
    public bool HasFlagEight()
    {
        if (response.opCode == ProtocolEnums.TFaceplateStorageHeaderChunk.WRITE)
            return (response.writePayload.writeSignatureFlags > 0);
        else if (response.opCode == ProtocolEnums.TFaceplateStorageHeaderChunk.READ)
            return ((int)response.readPayload.readOptionFlags & 8) > 0;
        else
            return false;
    }

    /// <summary>
    /// Only READ carries this bit. Every other opCode, WRITE included, returns true.
    /// </summary>
    public bool HasFlagSixteen()
    {
        if (response.opCode == ProtocolEnums.TFaceplateStorageHeaderChunk.READ)
            return ((int)response.readPayload.readOptionFlags & 16) > 0;
        else
            return true;
    }

    /// <summary>
    /// Only READ carries this bit; WRITE and every other opCode return false.
    /// </summary>
    public bool HasFlagThirtyTwo()
    {
        if (response.opCode == ProtocolEnums.TFaceplateStorageHeaderChunk.READ)
            return ((int)response.readPayload.readOptionFlags & 32) > 0;
        else
            return false;
    }

    /// <summary>
    /// Gives the raw flag set for READ, and 0 (no flags) for WRITE and any other opCode.
    /// </summary>
    public ProtocolEnums.TFaceplateOptions GetOptions()
    {
        if (response.opCode == ProtocolEnums.TFaceplateStorageHeaderChunk.READ)
            return response.readPayload.readOptionFlags;
        else
            return 0;
    }

    /// <summary>
    /// READ and WRITE both give the record's ToString text; only an unknown opCode gives an empty
    /// string.
    /// </summary>
    public string GetChunkText()
    {
        if (response.opCode == ProtocolEnums.TFaceplateStorageHeaderChunk.WRITE)
            return response.ToString();
        else if (response.opCode == ProtocolEnums.TFaceplateStorageHeaderChunk.READ)
            return response.ToString();
        else
            return "";
    }
}


/// <summary>
/// An ApiHandler that reacts to a TFaceplateVarsValues message.
/// </summary>
public class DeviceKindHandler : GenericHandlerWithResponse
{
    /// <summary>
    /// The kind of variable determined from the response to the TFaceplateVarsValues message.
    /// </summary>
    public ProtocolEnums.VarType Kind;

    /// <summary>
    /// Backing field for Payload, which only this class can replace.
    /// </summary>
    private TFaceplateVarValue payload;

    public TFaceplateVarValue Payload
    {
        get { return payload; }
        private set { payload = value; }
    }

    /// <summary>
    /// Kind starts as UNDEFINED, so a caller that reads it before any response sees that value.
    /// </summary>
    public DeviceKindHandler()
    {
        Payload = new TFaceplateVarValue();
        Kind = ProtocolEnums.VarType.UNDEFINED;
    }

    /// <summary>
    /// Updates the handler's member variable with the information contained in the TFaceplateVarsValues object
    /// </summary>
    internal override void HandleResponse(MessageHeader header, TFaceplateVarValue response)
    {
        // The whole response is stored before classification, so Payload holds it even when Kind
        // ends up UNDEFINED.
        Payload = response;

        // Needs varNameArray.array to hold at least five entries, since entries 0 and 4 are read.
        string varNameStr = ASCIIEncoding.Default.GetString(response.varNameArray.array[0].array);
        // A name containing "zone" in any case, such as "Zone1", selects ZONE_POWER whatever entry
        // 4 says.
        if (varNameStr.ToLower().Contains("zone"))
            Kind = ProtocolEnums.VarType.INPUT_VAR_TYPE_ZONE_POWER;
        else
        {
            // "power" is tested before "scene", so type text holding both words gives POWER. Text
            // with neither gives UNDEFINED, and the handler still reports success.
            string varTypeStr = ASCIIEncoding.Default.GetString(response.varNameArray.array[4].array).ToLower();
            if (varTypeStr.Contains("power"))
                Kind = ProtocolEnums.VarType.INPUT_VAR_TYPE_POWER;
            else if (varTypeStr.Contains("scene"))
                Kind = ProtocolEnums.VarType.INPUT_VAR_TYPE_SCENE;
            else
                Kind = ProtocolEnums.VarType.UNDEFINED;
        }

        MarkResponseReceived(SuccessStatus);
    }
}


public class ValueHandler2 : GenericHandlerWithResponse
{
    /// <summary>
    /// Holds the last ValueResponse received; the constructor leaves it at its default value.
    /// </summary>
    public ValueResponse Value;

    public ValueHandler2()
    {
    }

    internal override void HandleResponse(MessageHeader data, ValueResponse response)
    {
        Value = response;
        MarkResponseReceived(SuccessStatus);
    }
}


public class ChannelHandler : GenericHandlerWithResponse
{
    private DeviceEndpoint2 info;
    private ushort channelId;

    public DeviceEndpoint2 Info
    {
        get { return info; }
        private set { info = value; }
    }

    public ushort ChannelId
    {
        get { return channelId; }
        private set { channelId = value; }
    }

    public ChannelHandler()
    {
        Info = new DeviceEndpoint2();
    }

    /// <summary>
    /// Copies the endpoint and channel id out of the response before marking success.
    /// </summary>
    internal override void HandleResponse(MessageHeader header, ChannelResponse response)
    {
        Info = response.endpoint;
        ChannelId = response.channelId;

        MarkResponseReceived(SuccessStatus);
    }
}


public class DescriptorHandler3 : GenericHandlerWithResponse
{
    private DescriptorResponse _response;

    public DescriptorResponse Descriptor
    {
        get { return _response; }
        private set { _response = value; }
    }

    public DescriptorHandler3()
    {
        // The placeholder lets Descriptor be read before a response arrives; a response replaces
        // it entirely.
        Descriptor = new DescriptorResponse();
    }

    internal override void HandleResponse(MessageHeader header, DescriptorResponse response)
    {
        this.Descriptor = response;
        MarkResponseReceived(SuccessStatus);
    }
}

public class ProfileHandler3 : GenericHandlerWithResponse
{
    private ProfileResponse _response;

    public ProfileResponse Profile
    {
        get { return _response; }
        private set { _response = value; }
    }

    public ProfileHandler3()
    {
        // The placeholder lets Profile be read before a response arrives; a response replaces it
        // entirely.
        Profile = new ProfileResponse();
    }

    internal override void HandleResponse(MessageHeader header, ProfileResponse response)
    {
        this.Profile = response;
        MarkResponseReceived(SuccessStatus);
    }
}


public class SampleHandler : GenericHandlerWithResponse
{
    private SampleResponse _response;

    public SampleResponse Sample
    {
        get { return _response; }
        private set { _response = value; }
    }

    public SampleHandler()
    {
    }

    internal override void HandleResponse(MessageHeader header, SampleResponse response)
    {
        // The received flag is set before the sample is stored and completion is signalled.
        ResponseReceived = true;
        this.Sample = response;
        this.SignalComplete(SuccessStatus);
    }
}

public class MeasurementHandler2 : GenericHandlerWithResponse
{
    private MeasurementResponse _response;

    public MeasurementResponse Measurement
    {
        get { return _response; }
        private set { _response = value; }
    }

    public MeasurementHandler2()
    {
    }

    internal override void HandleResponse(MessageHeader header, MeasurementResponse response)
    {
        ResponseReceived = true;
        this.Measurement = response;
        this.SignalComplete(SuccessStatus);
    }
}

public class OblaniaGetBackupAvailabiltyResponseHandler : GenericHandlerWithResponse
{
    /// <summary>
    /// HasData stays false until a response with a nonzero enabled field arrives.
    /// </summary>
    private bool hasData = false;
    private EnablePayload response;

    public bool HasData
    {
        get { return hasData; }
        private set { hasData = value; }
    }

    public EnablePayload Data
    {
        get { return response; }
        private set { response = value; }
    }

    public OblaniaGetBackupAvailabiltyResponseHandler()
    {
        HasData = false;
    }

    internal override void HandleResponse(MessageHeader header, EnablePayload response)
    {
        ResponseReceived = true;
        this.Data = response;
        // Any nonzero value counts as available: enabled 2 gives true, and only 0 gives false.
        HasData = response.enabled != 0;
        this.SignalComplete(SuccessStatus);
    }
}

public class SnapshotHandler2 : GenericHandlerWithResponse
{
    private UInt32 counter = 0;
    private SnapshotResponse response;

    public UInt32 Counter
    {
        get { return counter; }
        private set { counter = value; }
    }

    public SnapshotResponse Snapshot
    {
        get { return response; }
        private set { response = value; }
    }

    public SnapshotHandler2()
    {
        Counter = 0;
    }

    internal override void HandleResponse(MessageHeader header, SnapshotResponse response)
    {
        ResponseReceived = true;
        this.Snapshot = response;
        // The counter is copied into its own property, so Counter keeps it alongside the stored
        // Snapshot.
        Counter = response.counter;
        this.SignalComplete(SuccessStatus);
    }
}

public class FrameHandler3 : GenericHandlerWithResponse
{
    private AttributeTable frame;
    private uint offset;
    private bool isComplete;

    public AttributeTable Frame
    {
        get { return frame; }
        private set { frame = value; }
    }

    public uint Offset
    {
        get { return offset; }
        private set { offset = value; }
    }

    public bool IsComplete2
    {
        get { return isComplete; }
        private set { isComplete = value; }
    }

    public FrameHandler3()
    {
    }

    /// <summary>
    /// This overload sets only Frame, so Offset and IsComplete2 keep whatever values an earlier
    /// exception response left.
    /// </summary>
    internal override void HandleResponse(MessageHeader header, FrameResponse2 response)
    {
        Frame = response.frame;

        SignalComplete(SuccessStatus);
    }

    internal override void HandleResponse(MessageHeader header, FrameExceptionResponse response)
    {
        Frame = response.frame;
        Offset = response.offset;
        // Any nonzero completeFlag counts as complete, e.g. 1 or 255 both give true.
        IsComplete2 = response.completeFlag == 0 ? false : true;

        SignalComplete(SuccessStatus);
    }
}

public class IdentifierHandler2 : GenericHandlerWithResponse
{
    private Guid identifier;

    private IdentifierResponse _response;

    public Guid Identifier
    {
        get { return identifier; }
        private set { identifier = value; }
    }

    public IdentifierResponse Token
    {
        get { return _response; }
        private set { _response = value; }
    }

    public IdentifierHandler2()
    {

    }

    internal override void HandleResponse(MessageHeader header, IdentifierResponse response)
    {
        this.Token = response;
        // Token is stored first. If the Guid constructor rejects the identifier for its length or
        // format, the exception leaves Token set and no completion marked.
        Identifier = (new Guid(this.Token.identifier));

        MarkResponseReceived(SuccessStatus);
    }
}

public class PartsCollectHandler : GenericMultiPartResponseHandler
{
    /// <summary>
    /// Counts the parts received across calls and is never reset, so a reused handler carries the
    /// old count forward.
    /// </summary>
    private int readSoFar = 0;

    public List<DmxFixtureFrame> Parts = new List<DmxFixtureFrame>();

    public PartsCollectHandler()
    {
        readSoFar = 0;
    }

    internal override void HandleResponse(MessageHeader header, PartResponse response)
    {
        // A total of 0 means there are no parts: completion is marked at once and nothing is
        // added.
        if (response.total == 0)
        {
            this.MarkResponseReceived(SuccessStatus);
            return;
        }

        Parts.Add(response.part);
        readSoFar += 1;
        // Each message adds one part. With total 3, the third message completes, and any later
        // message still adds its part and marks completion again.
        if (readSoFar >= response.total)
        {
            this.MarkResponseReceived(SuccessStatus);
        }
    }
}

public class BatchHandler : GenericMultiPartResponseHandler
{
    private int readSoFar = 0;

    public List<BatchResponse> Parts = new List<BatchResponse>();

    public List<CommandHeader> Items = new List<CommandHeader>();

    public BatchHandler()
    {
        readSoFar = 0;
    }

    internal override void HandleResponse(MessageHeader header, BatchResponse response)
    {
        Parts.Add(response);
        // Only the first count entries of items are copied, so items must hold at least count
        // entries.
        for (int i = 0; i < response.count; i++)
        {
            Items.Add(response.items[i]);
        }
        // The running total grows by each batch's count. With totalCount 10 and batches of 4, 4
        // and 2, it goes 4, 8, 10 and completes on the third batch.
        readSoFar += response.count;
        if (readSoFar >= response.totalCount)
        {
            this.MarkResponseReceived(SuccessStatus);
        }
    }
}

public class OblaniaCountResponseHandler : GenericHandlerWithResponse
{
    public UInt16 Number;

    OblaniaCountResponse response;
    
    public OblaniaCountResponse Item
    {
        get { return response; }
        private set { response = value; }
    }

    public OblaniaCountResponseHandler()
    {
        Item = new OblaniaCountResponse();
    }

    internal override void HandleResponse(MessageHeader header, OblaniaCountResponse response)
    {
        this.Item = response;
        // Number is a copy of the response's total, kept apart from the full Item.
        this.Number = response.total;
        MarkResponseReceived(SuccessStatus);
    }
}

public class ChunkHandler : GenericMultiPartResponseHandler
{
    int readSoFar;

    public List<ChunkResponse2> Chunks = new List<ChunkResponse2>();

    public ChunkHandler()
    {
        readSoFar = 0;
    }

    internal override void HandleResponse(MessageHeader header, ChunkResponse2 response)
    {
        Chunks.Add(response);
        // Each message adds its own chunkCount rather than 1. With totalChunks 6 and messages
        // reporting 3 and 3, completion comes on the second message.
        this.readSoFar += response.chunkCount;
        if (this.readSoFar >= response.totalChunks)
        {
            this.MarkResponseReceived(SuccessStatus);
        }
    }
}

public class PayloadHandler4 : GenericHandlerWithResponse
{
    private byte[] payload;

    public byte[] Payload
    {
        get { return payload; }
        // The setter is public, so code outside the handler can replace the stored array. The
        // handler stores the response's array object itself.
        set { payload = value; }
    }

    public PayloadHandler4()
    {
    }

    internal override void HandleResponse(MessageHeader header, PayloadResponse response)
    {
        Payload = response.payload;

        MarkResponseReceived(SuccessStatus);
    }
}

public class ConfigurationHandler3 : GenericHandlerWithResponse
{
    private NetworkParameters configuration;

    public NetworkParameters Configuration
    {
        get { return configuration; }
        // The setter is public, so callers may overwrite the configuration after or before a
        // response is received.
        set { configuration = value; }
    }

    public ConfigurationHandler3()
    {
        Configuration = new NetworkParameters();
    }

    internal override void HandleResponse(MessageHeader header, ConfigurationResponse2 response)
    {
        Configuration = response.configuration;

        MarkResponseReceived(SuccessStatus);
    }
}
