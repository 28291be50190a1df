using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Controller.Response;
using Oblania.Generated;
using Opcode = EnumCodec.OpcodeType;
using SetupCommand = EnumCodec.SetupCommand;

/// <summary>
/// The hub provisioning requests 008's NetworkProvisioner sends through a hub's controller (its join, its
/// network key, its routing, its removal, the network's reset and a satellite's move to the network), each the
/// 010 opcode or setup command of its job.
/// </summary>
public partial class DeviceController
{
    /// <summary>The hub's radio MAC (GetRadioMAC), which the provisioner keeps as the hub's unique (long) address.</summary>
    public Task<GenericHandler> getSerialAsync(DeviceAddress device)
    {
        return Completed(Query<FrameResponse>(device, Opcode.kOpcodeType_GetRadioMAC, null));
    }

    /// <summary>The MAC of the hub's own radio (setup GetLocalRadioMAC), read to check the hub answers its setup commands.</summary>
    public Task<GenericHandler> getMacAsync(DeviceAddress device)
    {
        AttachLinearResponse response = new AttachLinearResponse { AwaitsReply = true };
        Send(MessageFactory.CreateSetupQuery(SetupCommand.kSetupCommandType_GetLocalRadioMAC), Route(device), response);
        return Completed(response);
    }

    /// <summary>
    /// The network's key put in the hub's key table (setup AddToKeyTable: the network's parameters as Record3 holds
    /// them, its 16-byte key among them). The logical address, group and lamp state go in no field of that record.
    /// </summary>
    public GenericHandler setDeviceKetranetKeyAsync(DeviceAddress device, NetworkParameters network, ushort logicalAddress, ushort group, ushort mask,
        object level, object fade, object attenuation, object color, bool stage, bool verify)
    {
        Record3 key = new Record3(network.PanId, new FixedBlock8(network.ExtendedPanId.Bytes), new FixedBlock16(network.NetworkKey.Bytes),
            network.TrustCenterEui64, network.Channel);
        return AddToKeyTable(device, new HeaderRecord4(key));
    }

    /// <summary>The hub's key table entry cleared: AddToKeyTable with no network (a zero key).</summary>
    public GenericHandler clearDeviceKetranetKeyAsync(DeviceAddress device, bool stage, ushort group, object level, object fade, object attenuation, object color, bool verify)
    {
        return AddToKeyTable(device, new HeaderRecord4());
    }

    private SatelliteResponse AddToKeyTable(DeviceAddress device, HeaderRecord4 record)
    {
        SatelliteResponse response = new SatelliteResponse();
        Send(MessageFactory.CreateSetupRequest(SetupCommand.kSetupCommandType_AddToKeyTable, record), Route(device), response);
        return response;
    }

    /// <summary>The interface the hub mixes its traffic from (SetInterfaceMixing: the source's address).</summary>
    public GenericHandler SetInterfaceMixingAsync(ChannelAddress source, object mix)
    {
        return Request<SatelliteResponse>(source.Device, Opcode.kOpcodeType_SetInterfaceMixing, Envelope(source));
    }

    /// <summary>Where the hub sends by default (StoreDestinationAddress).</summary>
    public GenericHandler SetDefaultDestinationAsync(ChannelAddress destination)
    {
        return Request<SatelliteResponse>(destination.Device, Opcode.kOpcodeType_StoreDestinationAddress, Envelope(destination));
    }

    /// <summary>What the hub sends from by default (StoreSourceAddress).</summary>
    public GenericHandler SetDefaultSourceAsync(ChannelAddress source)
    {
        return Request<SatelliteResponse>(source.Device, Opcode.kOpcodeType_StoreSourceAddress, Envelope(source));
    }

    /// <summary>A channel address as a unicast destination record (the device's logical address, interface and channel).</summary>
    private static MessageEnvelope Envelope(ChannelAddress address)
    {
        ExtendedAddress unicast = new ExtendedAddress
        {
            LogicalAddress = address.Device.LogicalAddress,
            Interface = address.Interface,
            Channel = address.Channel,
            SubChannel = address.SubChannel
        };
        return new MessageEnvelope { Message = new AddressedMessage(EnumCodec.MessageType.kMessageType_Unicast, unicast) };
    }

    /// <summary>A command to the controller's network, through its device (SetNetworkCommand: the command and group).</summary>
    public Task<GenericHandler> SendCommand(byte command, ushort group, object cache, object routeOptions, object action, object schedule,
        int timeoutMs, object context, int delayMs, bool verify)
    {
        return Completed(Request<SatelliteResponse>(Target, Opcode.kOpcodeType_SetNetworkCommand, new NetworkCommandRecord(command, group)));
    }

    /// <summary>A command to every device of the network (SetNetworkCommand on the broadcast).</summary>
    public Task<GenericHandler> BroadcastCommandAsync(byte command, ushort group, object cache, object routeOptions, object action, object schedule,
        int timeoutMs, object context, int delayMs, bool verify)
    {
        SatelliteResponse response = new SatelliteResponse();
        SendBroadcast(new CommandMessage { Payload = new OpcodePacket(Opcode.kOpcodeType_SetNetworkCommand, new NetworkCommandRecord(command, group)).ToBytes() }, response);
        return Completed(response);
    }

    /// <summary>The messages the hub holds for its network (its queue's high watermark, GetQueueHighWatermark).</summary>
    public GenericHandler GetGatewayMessages()
    {
        return Request<SatelliteResponse>(Target, Opcode.kOpcodeType_GetQueueHighWatermark, new InterfaceMessage(Interface));
    }

    /// <summary>The network's coordinator leaves its network once its devices are unjoined (setup LocalLeaveNetwork).</summary>
    public GenericHandler ResetNetwork()
    {
        SatelliteResponse response = new SatelliteResponse();
        Send(MessageFactory.CreateSetupQuery(SetupCommand.kSetupCommandType_LocalLeaveNetwork), Route(Target), response);
        return response;
    }

    /// <summary>The devices staged onto another network (TemporaryUnjoinDeviceToArbitraryNetwork) moved there (setup MoveStagedDevices).</summary>
    public GenericHandler MoveStagedDevices()
    {
        SatelliteResponse response = new SatelliteResponse();
        Send(MessageFactory.CreateSetupQuery(SetupCommand.kSetupCommandType_MoveStagedDevices), Route(Target), response);
        return response;
    }

    /// <summary>A short address on the hub's network for the device (GetShortAddress: the device's EUI-64).</summary>
    public AddressRequest RequestAddress(DeviceAddress device)
    {
        byte[] eui = Enumerable.Range(0, 8).Select(i => (byte)(device.LongAddress >> (56 - 8 * i))).ToArray();
        return Query<AddressRequest>(Target, Opcode.kOpcodeType_GetShortAddress, new Eui64Message(new OblaniaEUI64(eui)));
    }

    /// <summary>
    /// The device at its short address is assigned to the network with the devices given (SetAssignedNetwork: their
    /// logical and long addresses, at most ShortArrayBlock.ItemCapacity).
    /// </summary>
    public Task<GenericHandler> AssignNetworkAsync(ChannelAddress target, List<DeviceAddress> devices)
    {
        List<DeviceAddress> batch = devices.Take((int)ShortArrayBlock.ItemCapacity).ToList();
        ShortArrayBlock record = new ShortArrayBlock((byte)batch.Count, batch.Select(d => d.LogicalAddress).ToArray(),
            batch.Select(d => new EuiAddress(new OblaniaEUI64(Enumerable.Range(0, 8).Select(i => (byte)(d.LongAddress >> (56 - 8 * i))).ToArray()))).ToArray());
        return Completed(Request<SatelliteResponse>(target.Device, Opcode.kOpcodeType_SetAssignedNetwork, record));
    }

    /// <summary>A request to the controller's own device (the hub), its reply read as T.</summary>
    public T RequestHub<T>(Opcode opcode, IRecordSerializer record) where T : DeviceResponse, new()
    {
        return Query<T>(Target, opcode, record);
    }

    /// <summary>A query of the device, its reply awaited even when the device is the link's own (AwaitsReply).</summary>
    private T Query<T>(DeviceAddress device, Opcode opcode, IRecordSerializer record) where T : DeviceResponse, new()
    {
        T response = new T { AwaitsReply = true };
        ulong address = Route(device);
        CommandMessage command = new CommandMessage { Type = address == 0 ? ProtocolEnums.MessageType.Local : ProtocolEnums.MessageType.Unicast, Payload = new OpcodePacket(opcode, record).ToBytes() };
        Send(command, address, response);
        return response;
    }
}

/// <summary>The hub's radio MAC from its GetRadioMAC reply (010's Eui64Message; 0 without one).</summary>
public partial class FrameResponse
{
    public ulong UniqueAddress
    {
        get
        {
            Eui64Message record = ReplyPacket != null ? ReplyPacket.Payload as Eui64Message : null;
            return record != null && record.Eui64 != null && record.Eui64.Value != null ? AddressConverter.ToLongAddress(record.Eui64.Value) : 0UL;
        }
    }
}

/// <summary>The short address a GetShortAddress reply grants (its 32-bit value).</summary>
public class AddressRequest : DeviceResponse
{
    public AddressReply Response
    {
        get
        {
            UInt32Message record = ReplyPacket != null ? ReplyPacket.Payload as UInt32Message : null;
            return new AddressReply { Payload = new AddressRequestPayload { ShortAddress = record != null ? record.Value : 0u } };
        }
    }
}
