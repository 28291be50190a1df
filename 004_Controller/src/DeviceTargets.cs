// DevicePath, DeviceTarget and DeviceRoute are a command's target (MessageTarget); GeneralResponseHandler
// is GenericHandler and HandlerStatus the handler base DeviceReplyHandler.
global using DevicePath = MessageTarget;
global using DeviceTarget = MessageTarget;
global using DeviceRoute = MessageTarget;
global using GeneralResponseHandler = Oblania.Controller.Response.GenericHandler;
global using HandlerStatus = DeviceReplyHandler;
// The device facade's (DeviceController, ControllerSession) device target, RoutedMessage, is a
// ClientDeviceWrapper, and the request it sends, Packet2, the link's CommandMessage.
global using RoutedMessage = ClientDeviceWrapper;
global using Packet2 = CommandMessage;
// A logic action of a ControllerSession batch is one rule of 010's SetLogic record.
global using LogicAction = LogicRule;

using System;
using System.Collections.Generic;

/// <summary>
/// Where a command goes. The controller picks the route from the kind of target it is handed (a
/// device, a network, a ZigBee address); the kinds carry their own addresses.
/// </summary>
public abstract class MessageTarget
{
}

/// <summary>
/// A target that has an address form of its own (device, network, ZigBee address).
/// </summary>
public interface IAddressable
{
}

/// <summary>
/// The address block a message header carries for its target.
/// </summary>
public abstract class AddressDetails
{
    public abstract int GetSize();

    public abstract int Pack(byte[] buffer, int offset);
}

/// <summary>
/// A device on the mesh: its EUI-64, and the endpoint and profile a command is addressed to.
/// </summary>
public class DeviceAddress2
{
    public DeviceAddress2()
    {
    }

    public DeviceAddress2(ulong address, ushort endpoint = 0, ushort profile = 0)
    {
        Address = address;
        Endpoint = endpoint;
        Profile = profile;
    }

    public ulong Address { get; set; }

    public ushort Endpoint { get; set; }

    public ushort Profile { get; set; }

    /// <summary>
    /// The kind of device at the address, as a discovery reply names it; not part of the address's
    /// equality.
    /// </summary>
    public ProtocolEnums.DeviceType DeviceType { get; private set; }

    public void SetDeviceType(ProtocolEnums.DeviceType deviceType)
    {
        DeviceType = deviceType;
    }

    public override bool Equals(object obj)
    {
        DeviceAddress2 other = obj as DeviceAddress2;
        return other != null && other.Address == Address && other.Endpoint == Endpoint && other.Profile == Profile;
    }

    public override int GetHashCode()
    {
        return Address.GetHashCode() ^ (Endpoint << 16) ^ Profile;
    }
}

/// <summary>
/// The header block of a unicast to one device: EUI-64 (8 bytes), endpoint and profile (2 each),
/// big-endian.
/// </summary>
public class DeviceAddressDetails : AddressDetails
{
    public DeviceAddressDetails(DeviceAddress2 address)
    {
        Address = address;
    }

    public DeviceAddress2 Address { get; private set; }

    public override int GetSize()
    {
        return 12;
    }

    public override int Pack(byte[] buffer, int offset)
    {
        for (int shift = 56; shift >= 0; shift -= 8)
            buffer[offset++] = (byte)(Address.Address >> shift);
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, Address.Endpoint);
        return PrimitiveCodec.WriteUInt16(buffer, offset, Address.Profile);
    }
}

/// <summary>
/// One device as a command target: its address, the endpoint and profile addressed and the
/// interface of the device the command is for. A device address of 0 is the controller itself
/// (the local processor).
/// </summary>
public class ClientDeviceWrapper : MessageTarget, IMessage, IAddressable
{
    public ClientDeviceWrapper() : this(new DeviceAddress2())
    {
    }

    public ClientDeviceWrapper(DeviceAddress2 address)
        : this(address, address.Endpoint, address.Profile, CommandFactory.OBLANIA_MESSAGE_INTERFACE.ZIGBEE)
    {
    }

    public ClientDeviceWrapper(DeviceAddress2 address, ushort endpoint, ushort profile, CommandFactory.OBLANIA_MESSAGE_INTERFACE messageInterface)
    {
        Address = new DeviceAddress2(address.Address, endpoint, profile);
        Interface = messageInterface;
    }

    public DeviceAddress2 Address { get; private set; }

    /// <summary>
    /// The device's EUI-64, the address a unicast is routed by.
    /// </summary>
    public ulong MacAddress { get { return Address.Address; } }

    public MessageFactory.FrameClass Group { get { return MessageFactory.FrameClass.Device; } }

    public CommandFactory.OBLANIA_MESSAGE_INTERFACE Interface { get; private set; }

    public MessageFactory.FrameCategory Flags
    {
        get { return MacAddress == 0 ? MessageFactory.FrameCategory.Local : MessageFactory.FrameCategory.Unicast; }
    }

    public ulong Timestamp { get; set; }

    public ushort Sequence { get; set; }

    public ushort SourcePort { get; set; }

    public ushort TargetPort { get; set; }

    public ushort PayloadLength { get; set; }

    public AddressDetails GetHeader()
    {
        return new DeviceAddressDetails(Address);
    }

    public ProtocolEnums.MessageType GetMessageKind()
    {
        return MacAddress == 0 ? ProtocolEnums.MessageType.Local : ProtocolEnums.MessageType.Unicast;
    }

    public ISet<DeviceAddress2> GetNodes(ISet<DeviceAddress2> nodes)
    {
        nodes.Add(Address);
        return nodes;
    }

    public byte[] GetPayload()
    {
        AddressDetails header = GetHeader();
        byte[] bytes = new byte[header.GetSize()];
        header.Pack(bytes, 0);
        return bytes;
    }

    public bool Equals(IMessage other)
    {
        ClientDeviceWrapper device = other as ClientDeviceWrapper;
        return device != null && device.Address.Equals(Address) && device.Interface == Interface;
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as IMessage);
    }

    public override int GetHashCode()
    {
        return Address.GetHashCode() ^ (int)Interface;
    }
}
