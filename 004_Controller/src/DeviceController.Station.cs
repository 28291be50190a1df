using System.Collections.Generic;
using System.Linq;
using Oblania.Controller.Response;
using Oblania.Generated;
using SetupCommand = EnumCodec.SetupCommand;

/// <summary>
/// The requests 008's CloudController sends through a controller (the USB station's steps and the nodes a
/// controller reaches): each the 010 setup command of its job.
/// </summary>
public partial class DeviceController
{
    /// <summary>Whether the controller's link is up (its hub counts as active).</summary>
    public bool IsActive
    {
        get { return IsConnected; }
    }

    /// <summary>The nodes of the controller's network (setup GetDevicesOnCurrentNetwork, read to its end).</summary>
    public IEnumerable<NetworkNode> NetworkNodes
    {
        get
        {
            CommandResponse2 response = QueryNetworkDevices();
            response.Task.GetAwaiter().GetResult();
            return response.Devices.Select(device => new NetworkNode(device, this)).ToList();
        }
    }

    /// <summary>The controller's link closed.</summary>
    public void CloseLink()
    {
        Disconnect();
    }

    /// <summary>The device the controller's own requests go to.</summary>
    public void SetStationAddress(DeviceAddress target)
    {
        SetAddress(target);
    }

    /// <summary>The station answers with its own addresses (setup TestTxRx).</summary>
    public FrameResponse TestStationTxRx(DeviceAddress target)
    {
        TestTxRxResponse response = new TestTxRxResponse();
        Send(MessageFactory.CreateSetupQuery(SetupCommand.kSetupCommandType_TestTxRx), Route(target), response);
        return response;
    }

    /// <summary>The controller's own version record (setup GetVersionInfo).</summary>
    public VersionInfoResponse GetOwnVersionInfo()
    {
        return GetVersionInfo(Target);
    }

    /// <summary>The channel a new network starts on (setup GetDefaultChannel).</summary>
    public DefaultChannelResponse GetDefaultChannel(DeviceAddress target)
    {
        DefaultChannelResponse response = new DefaultChannelResponse();
        Send(MessageFactory.CreateSetupQuery(SetupCommand.kSetupCommandType_GetDefaultChannel), Route(target), response);
        return response;
    }

    /// <summary>Sets the channel a new network starts on (setup SetDefaultChannel).</summary>
    public GenericHandler SetDefaultChannel(DeviceAddress target, byte channel)
    {
        SatelliteResponse response = new SatelliteResponse();
        ControlByteMessage record = new ControlByteMessage();
        record.ControlValue = channel;
        Send(MessageFactory.CreateSetupRequest(SetupCommand.kSetupCommandType_SetDefaultChannel, record), Route(target), response);
        return response;
    }
}

/// <summary>
/// The reply to TestTxRx: 010's ExtendedAddressMessage (the station's short address and EUI-64).
/// </summary>
public class TestTxRxResponse : FrameResponse
{
    public override void HandleResponse(ResponseHeader response)
    {
        try
        {
            SetupMessage reply = SetupMessage.Deserialize(Reply.Reply.Payload);
            Addresses = reply != null ? reply.AsTestTxRxResponse : null;
        }
        catch (System.Exception)
        {
            Addresses = null;
        }
        base.HandleResponse(response);
    }
}

public partial class FrameResponse
{
    /// <summary>The addresses a TestTxRx reply carries (null for any other reply).</summary>
    public ExtendedAddressMessage Addresses { get; protected set; }

    /// <summary>The station's long address (its EUI-64; 0 when the reply held no address record).</summary>
    public ulong StationLongAddress
    {
        get
        {
            OblaniaEUI64 eui = Addresses != null ? Addresses.ExtendedAddress : null;
            return eui != null && eui.Value != null ? AddressConverter.ToLongAddress(eui.Value) : 0UL;
        }
    }
}

/// <summary>
/// The reply to GetDefaultChannel: 010's ByteMessage2, the channel.
/// </summary>
public class DefaultChannelResponse : SetupReplyResponse
{
    public byte Channel
    {
        get
        {
            ByteMessage2 record = SetupReply != null ? SetupReply.AsDefaultChannelResponse : null;
            return record != null ? record.ByteValue : (byte)0;
        }
    }
}

public partial class VersionInfoResponse
{
    /// <summary>
    /// The version record as 008's CloudController and provisioners read it (the stack's version, the custom
    /// hardware version): GetVersionInfo's reply (010's WrapperRecord over DeviceEntry2, laid out as
    /// DeviceInfo3) holds the version (its PacketHeader2, FirmwareVersion2's layout: major, minor, patch,
    /// build) and the build configuration (its Port), the hardware version (see versionData).
    /// </summary>
    public VersionRecord VersionData
    {
        get
        {
            if (Version == null)
                return null;
            PacketHeader2 version = Version.Body.Route;
            return new VersionRecord { Version = new FirmwareVersion(version.TypeCode, version.FlagBits, version.Checksum, version.Payload), VersionCustom = Version.Body.Port };
        }
    }
}

/// <summary>
/// A device's version as the service layer reads it: the stack's version (FirmwareRecord's) and the custom
/// hardware version (from GetVersionInfo: see VersionInfoResponse.VersionData).
/// </summary>
public class VersionRecord : FirmwareRecord
{
    public uint VersionCustom;
}
