/*
 * Response handlers that each take one decoded response payload, copy the values callers need into
 * fields or properties, and then usually call MarkResponseReceived with the success status. Most
 * classes finish on their first response. GreenPhyDeviceListHandler and BinaryBlobResponseHandler
 * derive from GenericMultiPartResponseHandler instead: they gather several messages into shared
 * per-instance state and report completion only once the pieces add up. GreenPhyDeviceListHandler
 * also has static factories that build instances already completed through SignalComplete, without
 * going through HandleResponse. Every instance keeps its own state, except
 * RandomTextResponseHandler, whose instances share one static Random.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Oblania.Controller.Response;
using Oblania.Generated;

// utility classes to provide specialized fetchers of values from the various
// command responses. i know.. i said util classes were icky and should
// be avoided. they are icky.

// Collects the device list and admission status reported over GreenPHY
public class GreenPhyDeviceListHandler : GenericMultiPartResponseHandler
{
    /// <summary>
    /// Becomes true once a GAQ_ADMISSION_LINEAR message has been handled; greenPhyDevices,
    /// provisionRunCount, lastDiscoveredLinear and hardwareErrorDetected keep their defaults until
    /// then.
    /// </summary>
    public bool hasExtraFields = false;
    public ushort greenPhyDevices = 0;
    public uint provisionRunCount = 0;
    public ushort lastDiscoveredLinear = 0;

    public bool hardwareErrorDetected = false;
    /// <summary>
    /// Becomes true once a GAQ_ADMISSION_LINEAR_110 message has been handled, and gates errorCode,
    /// repairActive, failedDevices and rerunQueued in the same way.
    /// </summary>
    public bool fields110Valid = false;

    public ProtocolEnums.ErrorCode errorCode;
    public bool repairActive = false;
    /// <summary>
    /// Always five bytes, overwritten in place from bytes 0 to 4 of the first entry's payload.
    /// </summary>
    public byte[] failedDevices = new byte[5];
    public bool rerunQueued = false;

    /// <summary>
    /// Starts as 40 null slots, so completion cannot happen until a GAQ_ALL_NODE_STATE part resizes
    /// it or fills all 40.
    /// </summary>
    internal Device[] devices = new Device[40];
    /// <summary>
    /// Hands out the internal array itself, so callers see later parts land in it and can change
    /// its entries.
    /// </summary>
    public Device[] AttachedDevices
    {
        get
        {
            return devices;
        }
    }

    /// <summary>
    /// Dispatches on the message type; any other type is ignored and leaves both state and
    /// completion untouched.
    /// </summary>
    internal override void HandleResponse(MessageHeader header, GreenPhyMessage response)
    {
        switch (response.MsgType)
        {
            case ProtocolEnums.InterfaceType.GAQ_ALL_NODE_STATE:
                // Array.Resize keeps existing entries up to the new length. If parts disagree on
                // FullSetCount, a later part can drop filled entries or add new null slots.
                if (devices.Length != response.FullSetCount)
                {
                    Array.Resize<Device>(ref devices, response.FullSetCount);
                }
                // Places Count entries at position Index, so parts can arrive in any order; with
                // FullSetCount 25 and parts at Index 0, 10 and 20 (counts 10, 10, 5) every slot
                // ends up filled. A part whose Index plus Count runs past the array makes
                // Array.Copy throw.
                Array.Copy(response._133_OneNetworkState, 0, devices, response.Index, response.Count);

                // Completion means no slot is null. A repeated part only overwrites the same
                // slots, and an empty set (FullSetCount 0) completes on its first part because All
                // is true for an empty array.
                if ( devices.All((cnh) => cnh != null))
                {
                    MarkResponseReceived(GenericHandler.SuccessStatus);
                }
                break;
            // Reads FullSetCount and Index as the device count and last discovered linear; this
            // message never marks the handler complete.
            case ProtocolEnums.InterfaceType.GAQ_ADMISSION_LINEAR:
                hasExtraFields = true;
                greenPhyDevices = response.FullSetCount;
                lastDiscoveredLinear = response.Index;
                if (response.Count > 0)
                {
                    // Only the first entry's payload is read, and only when Count is positive; a
                    // byte 0 of 255 sets the hardware error flag.
                    hardwareErrorDetected = response._133_OneNetworkState[0].Destination.Identity.Data._133_Payload[0] == 255;
                    // Builds a big-endian 16-bit count from payload bytes 4 and 5; bytes 0x01 and
                    // 0x02 give 256 + 2 = 258.
                    provisionRunCount = (uint)((response._133_OneNetworkState[0].Destination.Identity.Data._133_Payload[4] << 8) + response._133_OneNetworkState[0].Destination.Identity.Data._133_Payload[5]);
                }
                break;
            case ProtocolEnums.InterfaceType.GAQ_ADMISSION_LINEAR_110:
                fields110Valid = true;
                // Casts FullSetCount straight to the enum, so a value with no named member still
                // passes through as that number.
                errorCode = (ProtocolEnums.ErrorCode)response.FullSetCount;
                // Any nonzero Index counts as repair active.
                repairActive = response.Index > 0;
                if (response.Count > 0)
                {
                    failedDevices[0] = response._133_OneNetworkState[0].Destination.Identity.Data._133_Payload[0];
                    failedDevices[1] = response._133_OneNetworkState[0].Destination.Identity.Data._133_Payload[1];
                    failedDevices[2] = response._133_OneNetworkState[0].Destination.Identity.Data._133_Payload[2];
                    failedDevices[3] = response._133_OneNetworkState[0].Destination.Identity.Data._133_Payload[3];
                    failedDevices[4] = response._133_OneNetworkState[0].Destination.Identity.Data._133_Payload[4];
                    // Any nonzero byte 5 counts as a queued rerun.
                    rerunQueued = response._133_OneNetworkState[0].Destination.Identity.Data._133_Payload[5] > 0;
                }
                break;
        }
    }

    /// <summary>
    /// Factory with a zero-length device list, already completed with success; the extra-field
    /// flags stay false.
    /// </summary>
    static internal GreenPhyDeviceListHandler CreateEmpty()
    {
        GreenPhyDeviceListHandler testCase = new GreenPhyDeviceListHandler();
        testCase.devices = new Device[0];
        testCase.SignalComplete(GenericHandler.SuccessStatus);
        return testCase;
    }

    /// <summary>
    /// Factory filling all 40 slots, matching the default array size, with identical default light
    /// devices.
    /// </summary>
    static internal GreenPhyDeviceListHandler CreateWith40Devices()
    {
        GreenPhyDeviceListHandler testCase = new GreenPhyDeviceListHandler();
        Device[] users = new Device[40];

        for (int i = 0; i < users.Length; i++)
        {
            Device user = new Device(new Destination(ProtocolEnums.InterfaceType.NONE, new DeviceIdentity()), ProtocolEnums.DeviceType.Oblania_Light);
            users[i] = user;
        }
        testCase.devices = users;
        testCase.SignalComplete(GenericHandler.SuccessStatus);
        return testCase;
    }

    /// <summary>
    /// Factory with 41 devices, one more than the default array size.
    /// </summary>
    static internal GreenPhyDeviceListHandler CreateWith41Devices()
    {
        GreenPhyDeviceListHandler testCase = new GreenPhyDeviceListHandler();
        Device[] users = new Device[41];

        for (int i = 0; i < users.Length; i++)
        {
            Device user = new Device(new Destination(ProtocolEnums.InterfaceType.NONE, new DeviceIdentity()), ProtocolEnums.DeviceType.Oblania_Light);
            users[i] = user;
        }
        testCase.devices = users;
        testCase.SignalComplete(GenericHandler.SuccessStatus);
        return testCase;
    }

    static internal GreenPhyDeviceListHandler CreateWithOneDevice()
    {
        GreenPhyDeviceListHandler testCase = new GreenPhyDeviceListHandler();
        Device[] users = new Device[1];

        for (int i = 0; i < users.Length; i++)
        {
            Device user = new Device(new Destination(ProtocolEnums.InterfaceType.NONE, new DeviceIdentity()), ProtocolEnums.DeviceType.Oblania_Light);
            users[i] = user;
        }
        testCase.devices = users;
        testCase.SignalComplete(GenericHandler.SuccessStatus);
        return testCase;
    }

    /// <summary>
    /// Same as CreateEmpty, but also sets hasExtraFields and hardwareErrorDetected, and only after
    /// SignalComplete.
    /// </summary>
    static internal GreenPhyDeviceListHandler CreateEmptyWithExtraFields()
    {
        GreenPhyDeviceListHandler testCase = new GreenPhyDeviceListHandler();
        testCase.devices = new Device[0];
        testCase.SignalComplete(GenericHandler.SuccessStatus);
        testCase.hasExtraFields = true;
        testCase.hardwareErrorDetected = true;
        return testCase;
    }

    /// <summary>
    /// Same as CreateEmpty, with hasExtraFields as the only extra flag.
    /// </summary>
    static internal GreenPhyDeviceListHandler CreateEmptyWithExtraFlag()
    {
        GreenPhyDeviceListHandler testCase = new GreenPhyDeviceListHandler();
        testCase.devices = new Device[0];
        testCase.SignalComplete(GenericHandler.SuccessStatus);
        testCase.hasExtraFields = true;
        return testCase;
    }

    /// <summary>
    /// greenPhyDevices says 100 while AttachedDevices holds 40, so the reported count and the array
    /// length differ here.
    /// </summary>
    static internal GreenPhyDeviceListHandler CreateWith100GreenPhyDevices()
    {
        GreenPhyDeviceListHandler testCase = new GreenPhyDeviceListHandler();
        Device[] users = new Device[40];

        for (int i = 0; i < users.Length; i++)
        {
            Device user = new Device(new Destination(ProtocolEnums.InterfaceType.NONE, new DeviceIdentity()), ProtocolEnums.DeviceType.Oblania_Light);
            users[i] = user;
        }
        testCase.devices = users;
        testCase.provisionRunCount = 1;
        testCase.hasExtraFields = true;
        testCase.greenPhyDevices = 100;
        testCase.SignalComplete(GenericHandler.SuccessStatus);
        return testCase;
    }

    /// <summary>
    /// Here greenPhyDevices equals the 40 attached devices.
    /// </summary>
    static internal GreenPhyDeviceListHandler CreateWith40GreenPhyDevices()
    {
        GreenPhyDeviceListHandler testCase = new GreenPhyDeviceListHandler();
        Device[] users = new Device[40];

        for (int i = 0; i < users.Length; i++)
        {
            Device user = new Device(new Destination(ProtocolEnums.InterfaceType.NONE, new DeviceIdentity()), ProtocolEnums.DeviceType.Oblania_Light);
            users[i] = user;
        }
        testCase.devices = users;
        testCase.provisionRunCount = 1;
        testCase.greenPhyDevices = 40;
        testCase.hasExtraFields = true;
        testCase.SignalComplete(GenericHandler.SuccessStatus);
        return testCase;
    }

    /// <summary>
    /// A full 40-device list with hasExtraFields set, but completed with ErrorStatus instead of
    /// success.
    /// </summary>
    static internal GreenPhyDeviceListHandler CreateWithError()
    {
        GreenPhyDeviceListHandler testCase = new GreenPhyDeviceListHandler();
        Device[] users = new Device[40];

        for (int i = 0; i < users.Length; i++)
        {
            Device user = new Device(new Destination(ProtocolEnums.InterfaceType.NONE, new DeviceIdentity()), ProtocolEnums.DeviceType.Oblania_Light);
            users[i] = user;
        }
        testCase.devices = users;
        testCase.hasExtraFields = true;
        testCase.SignalComplete(GenericHandler.ErrorStatus);
        return testCase;
    }

    /// <summary>
    /// The labels in this text do not match the field names. Count() counts array slots, null ones
    /// included.
    /// </summary>
    public override String ToString()
    {
        return "ExtraFieldsVaild: " + hasExtraFields
            +" mGreenPhyDevices: "+ greenPhyDevices
            + " mNumProvRuns: " + provisionRunCount
            + " mLastDiscoveredLinear: " + lastDiscoveredLinear
            +" mHwErrDetected: " + hardwareErrorDetected
            + " Fields110Valid: " + fields110Valid
            + " mErrCode: " + errorCode
            +" mRepairActive: " + repairActive
            + " mFailedDevices: " + String.Join(",", failedDevices)
            + " mRerunQueued: " + rerunQueued
            + " AttachedDevicesCount: " + AttachedDevices.Count();
    }
};

// Handles a counter value response
public class CounterResponseHandler : GenericHandlerWithResponse
{
    private uint mResponseValue;
    private CounterPayload mResponseData;
    public uint ResponseValue { get { return mResponseValue; } private set { mResponseValue = value; } }
    public CounterPayload ResponseData { get { return mResponseData; } private set { mResponseData = value; } }

    public CounterResponseHandler()
    {
        ResponseValue = 0;
    }

    /// <summary>
    /// Keeps both the whole payload and its Value; ResponseValue stays 0 and ResponseData stays
    /// unset until a response arrives.
    /// </summary>
    internal override void HandleResponse(MessageHeader header, CounterPayload response)
    {
        ResponseData = response;
        ResponseValue = response.Value;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

// Handles a calibration response
public class CalibrationResponseHandler : GenericHandlerWithResponse
{
    private ProtocolEnums.CalStage mStage;
    private CalibrationPayload mData;
    public ProtocolEnums.CalStage Stage { get { return mStage; } private set { mStage = value; } }
    public CalibrationPayload Data { get { return mData; } private set { mData = value; } }

    public CalibrationResponseHandler()
    {
        // Data starts as an empty payload, so reading it before a response does not return null.
        Stage = default(ProtocolEnums.CalStage);
        Data = new CalibrationPayload();
    }

    internal override void HandleResponse(MessageHeader header, CalibrationPayload response)
    {
        Data = response;
        Stage = response.Stage;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

// Handles an enabled/disabled response
public class EnabledStateHandler2 : GenericHandlerWithResponse
{
    private bool mIsEnabled;
    private EnablePayload mPayload;
    public bool IsEnabled { get { return mIsEnabled; } private set { mIsEnabled = value; } }
    public EnablePayload Payload { get { return mPayload; } private set { mPayload = value; } }

    public EnabledStateHandler2()
    {
        IsEnabled = false;
    }

    internal override void HandleResponse(MessageHeader header, EnablePayload response)
    {
        Payload = response;
        // Only an EnableValue of exactly 1 counts as enabled; 0, 2 and every other value give
        // false.
        IsEnabled = response.EnableValue == 1;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

// Handles a single byte response
public class ByteResponseHandler : GenericHandlerWithResponse
{
    private byte mByteValue;
    /// <summary>
    /// The setter is public, so callers can set this value without any response.
    /// </summary>
    public byte ByteValue { get { return mByteValue; } set { mByteValue = value; } }

    internal override void HandleResponse(MessageHeader header, BytePayload response)
    {
        ByteValue = response.Value;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
};

// Handles a configuration response
public class ConfigResponseHandler2 : GenericHandlerWithResponse
{
    private ConfigValue2 mConfig;
    public ConfigValue2 Config { get { return mConfig; } set { mConfig = value; } }

    internal override void HandleResponse(MessageHeader header, ConfigPayload response)
    {
        // Keeps only the Config member of the payload and discards the rest.
        Config = response.Config;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

// Handles an active/inactive response
public class ActiveStateHandler : GenericHandlerWithResponse
{
    private bool mIsActive;
    private EnablePayload mPayload;
    public bool IsActive { get { return mIsActive; } private set { mIsActive = value; } }
    public EnablePayload Payload { get { return mPayload; } private set { mPayload = value; } }

    public ActiveStateHandler()
    {
        IsActive = false;
    }

    internal override void HandleResponse(MessageHeader header, EnablePayload response)
    {
        Payload = response;
        // Same rule as EnabledStateHandler2: only an EnableValue of exactly 1 counts as active.
        IsActive = response.EnableValue == 1;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

// handles getting the channel, pan id and node address
public class AddressInfoResponseHandler : GenericHandlerWithResponse
{
    byte mChannel = 0;
    public byte Channel { get { return mChannel; } set { mChannel = value; } }

    ushort mPanId = 0;
    public UInt16 PanId { get { return mPanId; } set { mPanId = value; } }

    DeviceAddress2 mNodeAddress;
    public DeviceAddress2 NodeAddress { get { return mNodeAddress; } set { mNodeAddress = value; } }

    NetworkParameters mEuiAddress;
    public NetworkParameters EuiAddress { get { return mEuiAddress; } set { mEuiAddress = value; } }

    /// <summary>
    /// Two overloads fill the same properties, one from a bare address payload and one from a
    /// wrapper around it. Both build EuiAddress from pan id, node address and channel with a fresh
    /// AddressBuilder and OblaniaEUI64, so a change to one overload needs the same change in the
    /// other.
    /// </summary>
    internal override void HandleResponse(MessageHeader header, AddressPayload response)
    {
        Channel = response.Channel;
        PanId = response.PanId;
        NodeAddress = response.NodeAddress;
        EuiAddress = new NetworkParameters(response.PanId, response.NodeAddress, new AddressBuilder(), new OblaniaEUI64(), response.Channel);

        MarkResponseReceived(GenericHandler.SuccessStatus);
    }

    internal override void HandleResponse(MessageHeader header, AddressWrapperPayload response)
    {
        Channel = response.Address.Channel;
        PanId = response.Address.PanId;
        NodeAddress = response.Address.NodeAddress;
        EuiAddress = new NetworkParameters(response.Address.PanId, response.Address.NodeAddress, new AddressBuilder(), new OblaniaEUI64(), response.Address.Channel);

        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

// handles getting the peripheral state 
public class PeripheralStateHandler : GenericHandlerWithResponse
{
    ProtocolEnums.OblaniaPeripheralState mState;
    PeripheralPayload mPayload;
    public ProtocolEnums.OblaniaPeripheralState State { get { return mState; } private set { mState = value; } }
    public PeripheralPayload Payload { get { return mPayload; } private set { mPayload = value; } }

    public PeripheralStateHandler()
    {
        // State starts at the enum default, whatever member that is, until a response arrives.
        State = default(ProtocolEnums.OblaniaPeripheralState);
    }

    internal override void HandleResponse(MessageHeader header, PeripheralPayload response)
    {
        Payload = response;
        State = response.State;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

// Handles a single short value response
public class ShortResponseHandler : GenericHandlerWithResponse
{
    private ushort mShortValue;
    public ushort ShortValue { get { return mShortValue; } set { mShortValue = value; } }

    internal override void HandleResponse(MessageHeader header, ShortPayload response)
    {
        // Stores the unsigned 16-bit value as received.
        ShortValue = response.Value;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

/// <summary>
/// Copies the provisioning state out of the payload and completes with success; the public setter
/// also allows it to be set directly.
/// </summary>
public class GetProvisioningStateHandler : GenericHandlerWithResponse
{
    private ProtocolEnums.ProvisioningStateType mProvState;
    public ProtocolEnums.ProvisioningStateType ProvisioningState { get { return mProvState; } set { mProvState = value; } }

    internal override void HandleResponse(MessageHeader header, ProvisioningPayload response)
    {
        ProvisioningState = response.ProvisioningState;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

// Keeps the whole data payload of a response
public class DataResponseHandler : GenericHandlerWithResponse
{
    private DataPayload mData;
    public DataPayload Data { get { return mData; } private set { mData = value; } }

    /// <summary>
    /// Keeps a reference to the whole payload rather than picking out fields.
    /// </summary>
    internal override void HandleResponse(MessageHeader header, DataPayload response)
    {
        Data = response;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

// Handles responses carrying ascii text
public class AsciiTextResponseHandler : GenericHandlerWithResponse
{
    String mText;
    public String Text { get { return mText; } protected set { mText = value; } }

    TextPayload2 mPayload;
    public TextPayload2 Payload { get { return mPayload; } protected set { mPayload = value; } }

    /// <summary>
    /// Payload starts non-null because the TextUpdatePayload overload writes into Payload.Name
    /// instead of replacing Payload.
    /// </summary>
    public AsciiTextResponseHandler()
        : base()
    {
        Payload = new TextPayload2();
        Text = "";
    }

    internal override void HandleResponse(MessageHeader header, TextPayload2 response)
    {
        Payload = response;
        // Encoding.ASCII turns each byte above 127 into '?' and keeps zero bytes as '\0'
        // characters, so padded names keep their trailing nulls in Text.
        Text = Encoding.ASCII.GetString(response.Name);
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }

    /// <summary>
    /// Only Name is replaced, and the replacement happens on the current Payload object, so its
    /// other fields keep what an earlier TextPayload2 response put there.
    /// </summary>
    internal override void HandleResponse(MessageHeader header, TextUpdatePayload response)
    {
        Payload.Name = response.Name;
        Text = Encoding.ASCII.GetString(response.Name);
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }

    /// <summary>
    /// Changes Text only; Payload.Name keeps the old bytes, so the two can disagree afterwards.
    /// </summary>
    public void SetText(String newName)
    {
        Text = newName;
    }
};

// Text handler that starts out with random test text
public class RandomTextResponseHandler : AsciiTextResponseHandler
{
    /// <summary>
    /// One generator shared by all instances, so separately created handlers get different text.
    /// </summary>
    private static Random m_rand = new Random();

    public RandomTextResponseHandler()
    {
        RandomizeText();
    }

    public void RandomizeText()
    {
        // fill in some random test text
        Byte[] fakeTestText = new Byte[8];
        // Eight random bytes; because of the ASCII decoding, each byte above 127 shows up as '?'
        // in Text, about half of them on average.
        m_rand.NextBytes(fakeTestText);
        Payload = new TextPayload2(fakeTestText);
        Text = Encoding.ASCII.GetString(Payload.Name);
    }
}

// gets the eui address
public class EuiAddressHandler : GenericHandlerWithResponse
{
    NetworkParameters mEuiAddress;
    public NetworkParameters EuiAddress { get { return mEuiAddress; } set { mEuiAddress = value; } }

    internal override void HandleResponse(MessageHeader header, EuiPayload response)
    {
        // Takes the EUI address object from the payload as it is.
        EuiAddress = response.EuiAddress;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

// gets the radio rssi
public class GetRadioRssiResponseHandler : GenericHandlerWithResponse
{
    private sbyte mRssi = 0;
    public sbyte Rssi { get { return mRssi; } set { mRssi = value; } }

    internal override void HandleResponse(MessageHeader header, SignedBytePayload response)
    {
        // A signed byte, so negative readings keep their sign.
        Rssi = response.RssiVal;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

// Handles a destination response
public class DestinationResponseHandler : GenericHandlerWithResponse
{
    private DestinationPayload mDestination;
    public DestinationPayload Destination { get { return mDestination; } private set { mDestination = value; } }

    public DestinationResponseHandler()
    {
        Destination = new DestinationPayload();
    }

    internal override void HandleResponse(MessageHeader header, DestinationPayload response)
    {
        Destination = response;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }

    /// <summary>
    /// "none" is returned when no destination exists. Content messages are shown briefly with a
    /// target that defaults to broadcast and becomes the group id for GROUP messages, so group 5
    /// with content id 12 gives "{content id: 12 group: 5}". Everything else falls back to the
    /// payload's own ToString.
    /// </summary>
    public override String ToString()
    {
        if (Destination.Exists == ProtocolEnums.TExists.NotExists)
        {
            return "none";
        }
        String target = "broadcast";
        if (Destination.Target.Type == ProtocolEnums.MessageType.GROUP)
        {
            target = "group: " + Destination.Target.Group.Id;
        }
        if (Destination.Opcode == ProtocolEnums.OpcodeType.CONTENT)
        {
            return "{content id: " + Destination.Body.Content.Header.ContentId + " " + target + "}";
        }
        return Destination.ToString();
    }
}

// Handles multi-part binary blobs from requests
public class BinaryBlobResponseHandler : GenericMultiPartResponseHandler
{
    public int receivedTotal;    // number of fragments
    public List<MultiPartChunk> chunks = new List<MultiPartChunk>();  // contains the actual data

    // 0 parts
    public BinaryBlobResponseHandler() : base()
    {
        receivedTotal = 0;
    }

    /// <summary>
    /// Chunks are appended in arrival order, not sorted. Completion compares the running sum of
    /// NumPartsThisChunk against the NumParts of the latest chunk: with NumParts 5 and chunks of 2,
    /// 2 and 1, it completes on the third. A repeated chunk adds its parts again, and chunks
    /// arriving after completion are still appended and mark completion again.
    /// </summary>
    internal override void HandleResponse(MessageHeader header, MultiPartChunk response)
    {
        chunks.Add(response);

        receivedTotal += response.NumPartsThisChunk;
        if (receivedTotal >= response.NumParts)
        {
            this.MarkResponseReceived(GenericHandler.SuccessStatus);
        }
    }
};
