using Window = Oblania.Controller.Window;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Controller.Response;
using Oblania.Generated;

/// <summary>
/// Whether a connection is usable: false while it is closed or suspended.
/// </summary>
public class LinkSettings
{
    public bool IsConnected { get; set; }
}

/// <summary>
/// A controller's link to its hub: the channel, the TransactionManager that gives each request its
/// transaction id, and the routing of a request by its target (address 0 is the controller itself,
/// any other address a unicast to that EUI-64 over the mesh, a batch goes to the controller; a
/// group or every device goes out as a mesh broadcast whose message names the group or the pan).
/// While suspended (during a long logic update) the connection reports itself not connected.
/// </summary>
public partial class DeviceConnection : IDisposable
{
    private readonly TransactionManager transactions;

    public DeviceConnection(CommandChannel channel)
    {
        Channel = channel;
        transactions = new TransactionManager(channel);
        Settings = new LinkSettings();
    }

    public CommandChannel Channel { get; private set; }

    public LinkSettings Settings { get; private set; }

    public bool IsConnected { get; set; }

    public async Task OpenAsync()
    {
        await Channel.OpenAsync();
        Settings.IsConnected = IsConnected = true;
    }

    public Task SuspendAsync()
    {
        Settings.IsConnected = false;
        return Task.FromResult(0);
    }

    /// <summary>
    /// Ends a suspension: the connection is usable again if it is still open.
    /// </summary>
    public Task ResumeAsync()
    {
        Settings.IsConnected = IsConnected;
        return Task.FromResult(0);
    }

    public void Send(ulong address, CommandMessage message, GenericHandler handler)
    {
        Destination destination = new Destination();
        if (address == 0)
        {
            handler.MessageType = GenericHandler.TransactionType.Local;
            destination.InterfaceType = ProtocolEnums.InterfaceType.Local;
        }
        else
        {
            handler.MessageType = GenericHandler.TransactionType.Unicast;
            destination.InterfaceType = ProtocolEnums.InterfaceType.HttpConnectionToOblania;
            destination.ZigbeeRoutingInformation.AddressType = ProtocolEnums.ZigbeeAddressType.InterPanInitiatorOrUnknownEntry;
            byte[] mac = new byte[8];
            for (int i = 0; i < 8; i++)
                mac[i] = (byte)(address >> (56 - 8 * i));
            destination.ZigbeeRoutingInformation.InterPanInitiatorOrUnknownEntry.MacAddress = new OblaniaEUI64(mac);
        }
        handler.SentPacket = message;
        transactions.SendMessage(destination, message, handler);
    }

    /// <summary>
    /// The pan a group or broadcast message names: 0xFFFF, any pan (the broadcast pan), so the hub's
    /// own network takes it.
    /// </summary>
    public const ushort BroadcastPanId = 0xFFFF;

    /// <summary>
    /// The source endpoint a mesh broadcast goes out from.
    /// </summary>
    public const byte BroadcastSource = 12;

    /// <summary>
    /// Sends to the devices of a group: a groupcast message with the pan and the group (010's
    /// DataPacket2 groupcast header, DualWordPayload), on the mesh broadcast.
    /// </summary>
    public void SendGroup(ushort group, CommandMessage message, GenericHandler handler)
    {
        message.Type = ProtocolEnums.MessageType.kMessageType_Groupcast;
        message.Header = new DualWordPayload(BroadcastPanId, group).ToBytes();
        SendOnBroadcast(message, handler);
    }

    /// <summary>
    /// Sends to every device: a broadcast message with the pan (010's DataPacket2 broadcast header,
    /// WordPayload), on the mesh broadcast.
    /// </summary>
    public void SendBroadcast(CommandMessage message, GenericHandler handler)
    {
        message.Type = ProtocolEnums.MessageType.kMessageType_Broadcast;
        message.Header = new WordPayload(BroadcastPanId).ToBytes();
        SendOnBroadcast(message, handler);
    }

    /// <summary>
    /// The mesh broadcast destination (010's ZigbeeAddress NetworkedBroadcast: the source endpoint
    /// byte); the transaction waits as a broadcast does.
    /// </summary>
    private void SendOnBroadcast(CommandMessage message, GenericHandler handler)
    {
        handler.MessageType = GenericHandler.TransactionType.Broadcast;
        Destination destination = new Destination();
        destination.InterfaceType = ProtocolEnums.InterfaceType.HttpConnectionToOblania;
        destination.ZigbeeRoutingInformation.AddressType = ProtocolEnums.ZigbeeAddressType.kZigbeeAddressType_NetworkedBroadcast;
        destination.ZigbeeRoutingInformation.LocalEndpoint.Source = BroadcastSource;
        handler.SentPacket = message;
        transactions.SendMessage(destination, message, handler);
    }

    /// <summary>
    /// Messages and handlers are paired in order; the batch goes to the controller itself.
    /// </summary>
    public void SendBatch(IEnumerable<CommandMessage> messages, IEnumerable<GenericHandler> handlers)
    {
        Destination destination = new Destination();
        destination.InterfaceType = ProtocolEnums.InterfaceType.Local;
        List<Tuple<CommandMessage, GenericHandler>> pairs = messages.Zip(handlers, (m, h) => Tuple.Create(m, h)).ToList();
        foreach (Tuple<CommandMessage, GenericHandler> pair in pairs)
        {
            pair.Item2.MessageType = GenericHandler.TransactionType.Local;
            pair.Item2.SentPacket = pair.Item1;
        }
        transactions.SendBatch(destination, pairs);
    }

    public void Dispose()
    {
        transactions.Dispose();
        // A channel that never opened has nothing to close.
        if (IsConnected)
            Channel.Close();
        else
            Channel.Dispose();
        Settings.IsConnected = IsConnected = false;
    }
}

/// <summary>
/// The device facade's core: sends the requests MessageFactory builds to a target over the
/// controller's connection, each with the handler that waits for its reply.
/// </summary>
public partial class DeviceControllerBase : IDisposable
{
    protected DeviceConnection connection;

    public DeviceControllerBase()
    {
    }

    public DeviceControllerBase(CommandChannel channel)
    {
        connection = new DeviceConnection(channel);
    }

    /// <summary>
    /// The link the requests go over; a controller built on a channel has its own.
    /// </summary>
    public DeviceConnection Connection { get { return connection; } set { connection = value; } }

    /// <summary>
    /// The session the requests belong to.
    /// </summary>
    public uint Config { get; set; }

    public bool IsConnected { get { return connection != null && connection.IsConnected; } }

    public virtual Task ConnectAsync()
    {
        return connection.OpenAsync();
    }

    /// <summary>
    /// A controller without a link fails each request at once, as a failed send.
    /// </summary>
    public void Send(Packet2 request, ulong address, GenericHandler handler)
    {
        if (connection == null)
            handler.HandleMessageSentStatus(GenericHandler.ErrorStatus);
        else
            connection.Send(address, request, handler);
    }

    /// <summary>
    /// Sends to the devices of the group; a controller without a link fails the request at once.
    /// </summary>
    public void SendGroup(Packet2 request, ushort group, GenericHandler handler)
    {
        if (connection == null)
            handler.HandleMessageSentStatus(GenericHandler.ErrorStatus);
        else
            connection.SendGroup(group, request, handler);
    }

    /// <summary>
    /// Sends to every device; a controller without a link fails the request at once.
    /// </summary>
    public void SendBroadcast(Packet2 request, GenericHandler handler)
    {
        if (connection == null)
            handler.HandleMessageSentStatus(GenericHandler.ErrorStatus);
        else
            connection.SendBroadcast(request, handler);
    }

    /// <summary>
    /// Sends to the target's device (the first node it names); a target that names no device is the
    /// controller itself.
    /// </summary>
    public void SendRequest(IMessage target, Packet2 request, GenericHandler handler)
    {
        DeviceAddress2 device = target.GetNodes(new HashSet<DeviceAddress2>()).FirstOrDefault();
        connection.Send(device != null ? device.Address : 0UL, request, handler);
    }

    public void SendBatch(ulong address, IEnumerable<Packet2> requests, IEnumerable<GenericHandler> handlers)
    {
        connection.SendBatch(requests, handlers);
    }

    /// <summary>
    /// Sets the lamp on the channel to the level over fadeTime.
    /// </summary>
    public AckResponse SetLampState(IMessage address, ChannelAddress target, IMessage sourceAddress, ushort level, DeviceId lampOptions, ushort fadeTime, ByteData lampState, ProtocolEnums.SetLampStateOptions options)
    {
        AckResponse response = new AckResponse();
        SendRequest(address, MessageFactory.CreateLampStateRequest(address, target, level, fadeTime, options), response);
        return response;
    }

    /// <summary>
    /// Runs a keypad command with its index as the argument.
    /// </summary>
    public AckResponse SendKeypadCommand(IMessage address, ChannelAddress target, IMessage sourceAddress, ProtocolEnums.TKeypadCommand command, int commandIndex)
    {
        AckResponse response = new AckResponse();
        SendRequest(address, MessageFactory.CreateKeypadCommand(address, command, commandIndex), response);
        return response;
    }

    /// <summary>
    /// Stores content on the device's channel block by block; the first reply that is not ok is
    /// returned and later blocks are not sent.
    /// </summary>
    public async Task<StatusHandler> SendPayloadAsync(IMessage address, ushort channel, ushort device, byte[] content, ProtocolEnums.ContentType type)
    {
        StatusHandler response = new StatusHandler();
        Address destination = new Address { Channel = channel, Device = device };
        foreach (Packet2 block in MessageFactory.CreateContentPackets(address, destination, type, content, Config))
        {
            response = new StatusHandler();
            SendRequest(address, block, response);
            await response;
            if (response.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.kStatus_Success)
                break;
        }
        return response;
    }

    public void ValidateWindow(Window window)
    {
        if (window == null || window.Left > window.Right || window.Top > window.Bottom)
            throw new ArgumentException("The window's left/top edge lies beyond its right/bottom edge.", "window");
    }

    public void ValidateRange(Range range)
    {
        if (range == null || range.Minimum > range.Maximum)
            throw new ArgumentException("The range's minimum lies above its maximum.", "range");
    }

    public void Close()
    {
        Dispose();
    }

    public void Dispose()
    {
        if (connection != null)
            connection.Dispose();
    }
}
