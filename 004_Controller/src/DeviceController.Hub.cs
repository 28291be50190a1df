using System;
using System.Threading.Tasks;
using Oblania.Controller.Response;
using Oblania.Generated;
using SetupCommand = EnumCodec.SetupCommand;

/// <summary>
/// The hub requests the service layer (008's CloudHub, HubControllerService, NetworkProvisioner)
/// sends through a controller, and the hub's address on its network that they go to.
/// </summary>
public partial class DeviceController
{
    public string Name { get; set; }

    /// <summary>
    /// The hub's long (EUI-64) address.
    /// </summary>
    public ulong LongAddress { get; set; }

    /// <summary>
    /// The device the controller's own requests go to (set by SetAddress).
    /// </summary>
    public DeviceAddress Target { get; private set; }

    /// <summary>
    /// The hub's logical address on its own network (set by SetAddress).
    /// </summary>
    public DeviceAddress LocalAddress { get; private set; }

    /// <summary>
    /// The interface the hub's network is reached by.
    /// </summary>
    public ProtocolEnums.InterfaceType Interface { get; private set; }

    public void SetAddress(DeviceAddress target)
    {
        Target = target;
        LocalAddress = target;
    }

    public void SetAddress(DeviceAddress target, ushort logicalAddress, ProtocolEnums.InterfaceType networkInterface)
    {
        Target = target;
        LocalAddress = new DeviceAddress(logicalAddress, target.LongAddress);
        Interface = networkInterface;
    }

    public void SetTarget(DeviceAddress target)
    {
        SetAddress(target);
    }

    public void SetTarget(DeviceAddress target, ushort logicalAddress, ProtocolEnums.InterfaceType networkInterface)
    {
        SetAddress(target, logicalAddress, networkInterface);
    }

    public void Disconnect()
    {
        Close();
    }

    /// <summary>
    /// Checks that the device answers (a NoOp).
    /// </summary>
    public FrameResponse Heartbeat(DeviceAddress address)
    {
        FrameResponse response = new FrameResponse();
        Send(MessageFactory.CreateHeartbeat(Route(address)), Route(address), response);
        return response;
    }

    /// <summary>
    /// The version record of the target's device (setup GetVersionInfo).
    /// </summary>
    public VersionInfoResponse GetVersionInfo(ChannelAddress target)
    {
        return GetVersionInfo(target.Device);
    }

    public VersionInfoResponse GetVersionInfo(DeviceAddress device)
    {
        VersionInfoResponse response = new VersionInfoResponse();
        Send(MessageFactory.CreateSetupQuery(SetupCommand.kSetupCommandType_GetVersionInfo), Route(device), response);
        return response;
    }

    /// <summary>
    /// The hub's satellite parameters (setup GetSatelliteParams).
    /// </summary>
    public SatelliteParamsResponse GetSatelliteParams(DeviceAddress address)
    {
        SatelliteParamsResponse response = new SatelliteParamsResponse();
        Send(MessageFactory.CreateSetupQuery(SetupCommand.kSetupCommandType_GetSatelliteParams), Route(address), response);
        return response;
    }

    /// <summary>
    /// The address mode, static address, mask and gateway of one network interface of the target's
    /// device (GetNetworkInterfaceParameters), its reply awaited even when the device is the link's own (AwaitsReply).
    /// </summary>
    public ParamsResponse GetNetworkParams(ChannelAddress target, ProtocolEnums.TNetworkInterfaceType type)
    {
        ParamsResponse response = new ParamsResponse { AwaitsReply = true };
        ulong address = Route(target.Device);
        Send(MessageFactory.CreateNetworkInterfaceRequest(address, type), address, response);
        return response;
    }

    /// <summary>
    /// The status of the hub's last message (GetMessageStatus).
    /// </summary>
    public StatusHandler RequestStatus()
    {
        StatusHandler response = new StatusHandler();
        Send(MessageFactory.CreateStatusRequest(Route(Target)), Route(Target), response);
        return response;
    }

    /// <summary>
    /// The hub's network parameters (setup GetNetworkParams).
    /// </summary>
    public SetupReplyResponse RequestConfiguration()
    {
        SetupReplyResponse response = new SetupReplyResponse();
        Send(MessageFactory.CreateSetupQuery(SetupCommand.kSetupCommandType_GetNetworkParams), Route(Target), response);
        return response;
    }

    /// <summary>
    /// One entry of the device's neighbor table (DiagnosticReadNeighborTableEntry).
    /// </summary>
    public NeighborTableResponse ReadNeighborTableEntry(DeviceAddress device, byte index)
    {
        NeighborTableResponse response = new NeighborTableResponse();
        Send(MessageFactory.CreateNeighborTableRequest(Route(device), index), Route(device), response);
        return response;
    }

    /// <summary>
    /// Checks the radio link to the device both ways (setup TestTxRx).
    /// </summary>
    public FrameResponse TestTxRx(DeviceAddress device)
    {
        FrameResponse response = new FrameResponse();
        Send(MessageFactory.CreateSetupQuery(SetupCommand.kSetupCommandType_TestTxRx), Route(device), response);
        return response;
    }

    /// <summary>
    /// The network's coordinator (the hub), by its own address, as the mesh scan starts from it.
    /// </summary>
    public DeviceAddress GetCoordinatorAddress()
    {
        return LocalAddress ?? new DeviceAddress(0, LongAddress);
    }

    /// <summary>
    /// Runs a request on the hub's own address and waits for its reply.
    /// </summary>
    public async Task<T> SendAsync<T>(Func<DeviceAddress, T> request) where T : GenericHandler
    {
        T response = request(LocalAddress ?? new DeviceAddress(0));
        await response;
        return response;
    }

    /// <summary>
    /// Where a request for the address goes: the device its long address names; an address with
    /// none (the hub by its logical address) is the hub itself, at the controller's LongAddress; a
    /// controller without one sends to its own link (a local transaction, over on the link's ack).
    /// </summary>
    private ulong Route(DeviceAddress address)
    {
        return address != null && address.LongAddress != 0 ? address.LongAddress : LongAddress;
    }
}

/// <summary>
/// The device to a channel address belongs to, as the service layer builds it.
/// </summary>
public partial class ChannelAddress
{
    /// <summary>
    /// The device as a whole (channel and sub-channel 0xffff).
    /// </summary>
    public ChannelAddress(DeviceAddress device) : this(device, 0xffff, 0xffff)
    {
    }

    public ChannelAddress(DeviceAddress device, ushort channel, ushort subChannel)
    {
        Device = device;
        Channel = channel;
        SubChannel = subChannel;
    }

    public ChannelAddress(DeviceAddress device, ushort channel, ushort subChannel, ProtocolEnums.InterfaceType networkInterface)
        : this(device, channel, subChannel)
    {
        Interface = networkInterface;
    }

    public DeviceAddress Device { get; set; }

    public ushort SubChannel { get; set; }
}

/// <summary>
/// The reply to a heartbeat.
/// </summary>
public partial class FrameResponse : DeviceResponse
{
}

/// <summary>
/// A reply to a setup command: the reply's setup message, and the status on the link.
/// </summary>
public class SetupReplyResponse : DeviceResponse
{
    public SetupMessage SetupReply { get; private set; }

    public override void HandleResponse(ResponseHeader response)
    {
        ReadSetupReply();
        Complete2(response.Status);
    }

    protected void ReadSetupReply()
    {
        try
        {
            SetupReply = SetupMessage.Deserialize(Reply.Reply.Payload);
        }
        catch (Exception)
        {
            SetupReply = null;
        }
    }
}

public partial class VersionInfoResponse : SetupReplyResponse
{
    public WrapperRecord Version
    {
        get { return SetupReply != null ? SetupReply.Payload as WrapperRecord : null; }
    }

    /// <summary>
    /// The radio's hardware version, which 008's DeviceOperations reads from this reply: the reply's
    /// record (010's WrapperRecord over DeviceEntry2) is laid out as 010's DeviceInfo3 (the
    /// version as FirmwareVersion2 lays it out, the device type, the build configuration), and the
    /// build configuration (DeviceEntry2.Port) is the hardware version read.
    /// </summary>
    public RadioVersion versionData
    {
        get { return Version != null ? new RadioVersion { comHwVersion = Version.Body.Port } : null; }
    }
}

/// <summary>
/// A radio's version as DeviceOperations reads it (see VersionInfoResponse.versionData).
/// </summary>
public class RadioVersion
{
    public uint comHwVersion;
}

public class SatelliteParamsResponse : SetupReplyResponse
{
    public SatelliteEntry Params
    {
        get { return SetupReply != null ? SetupReply.Payload as SatelliteEntry : null; }
    }

    /// <summary>
    /// The reply as 008's DeviceOperations reads it (its PendingOperation): the satellite's
    /// parameters, whose logical address is the record's id (010's SatelliteRecord: the id, the
    /// satellite kind, nine slots).
    /// </summary>
    public SatelliteParamsData responseData
    {
        get { return new SatelliteParamsData(Params != null ? Params.Record : null); }
    }
}

public class SatelliteParamsData
{
    public SatelliteParamsData(SatelliteRecord record)
    {
        satelliteParams = record != null ? new SatelliteIdentity { logicalAddress = record.Id } : null;
    }

    public SatelliteIdentity satelliteParams { get; private set; }
}

public class SatelliteIdentity
{
    public uint logicalAddress;
}

/// <summary>
/// A network interface's parameters: address mode (0: static; the byte 010's IpConfig calls
/// UseDhcp, NetworkInterfaceInfo's Index), static address, mask and gateway.
/// </summary>
public class SatelliteParams
{
    public SatelliteParams(NetworkInterfaceInfo record)
    {
        AddressMode = record.Index;
        StaticIp = record.Address;
        SubnetMask = record.Mask;
        Gateway = record.Gateway;
    }

    public byte AddressMode { get; private set; }

    public uint StaticIp { get; private set; }

    public uint SubnetMask { get; private set; }

    public uint Gateway { get; private set; }
}

public class NeighborTableResponse : DeviceResponse
{
    public DiagnosticReadNeighborTableEntryResponsePayload Payload
    {
        get { return ReplyPacket != null ? ReplyPacket.Payload as DiagnosticReadNeighborTableEntryResponsePayload : null; }
    }
}

public class ParamsResponse : DeviceResponse
{
    public SatelliteParams Params
    {
        get
        {
            NetworkInterfaceInfo record = ReplyPacket != null ? ReplyPacket.Payload as NetworkInterfaceInfo : null;
            return record != null ? new SatelliteParams(record) : null;
        }
    }
}
