using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The service layer's kinds of a command's target (DeviceExtensions, DeviceOperations): how it
/// is addressed, and which part of a device a channel address names. They sort targets and pick
/// the emitters a target reaches; the requests carry the device, channel and sub-channel.
/// </summary>
public static partial class ServiceInterface
{
    public enum AddressMode
    {
        Unicast,
        Group,
        Broadcast
    }

    public enum OBLANIA_MESSAGE_INTERFACE
    {
        D_GET_DEVICE_INFO,
        // SatelliteCloudPublisher's requests to the hub itself on its local link (the hub device, as D_GET_DEVICE_INFO).
        OBLANIA_MESSAGE_INTERFACE_LOCAL = D_GET_DEVICE_INFO,
        D_GET_COLOR_STATE,
        D_ADDRESS_KET_CHANNEL,
        // 008's SatelliteProvisioner: a linear on a satellite's channel (addressed as the channel).
        LINEAR = D_ADDRESS_KET_CHANNEL,
        // The part a publish packet of CommandPublisher is encoded for (its data transmit).
        OBLANIA_MESSAGE_InterFace_Data_Xmit,
        D_SET_ANALOG_IO,
        D_SET_DMX_OUT,
        D_SET_DIM_0_10,
        KMI_BROADCAST,
        // SatelliteDmxMessages: the satellite's I/O as a whole (its DMX input), as a group's listener.
        SATELLITE_IO,
        // The parts LocalAddressPublisher and DeviceMessageBuilder address: a ZigBee lamp's emitter (as
        // EmitterControlTarget addresses it), a keypad's own Ethernet endpoint, a satellite's analog
        // output and DMX fixture channels, a dimmer's port, and a device as a whole.
        OBLANIA_MESSAGE_INTERFACE_ETHERNET,
        OBLANIA_MESSAGE_INTERFACE_ZIGBEE = D_GET_COLOR_STATE,
        SatelliteIOAddress = D_SET_ANALOG_IO,
        SatDmxOutEndpoint = D_SET_DMX_OUT,
        DuetDimmerChannel = D_SET_DIM_0_10,
        NoInterface = D_GET_DEVICE_INFO,
        // AnalogCommandBuilder's unit-wide analog I/O commands (the satellite's analog ports as a whole).
        AnalogIo = D_SET_ANALOG_IO
    }
}

/// <summary>
/// A command's target: one device or a channel of it (ChannelAddress), a group, or every device.
/// 0xffff in LogicalAddress, Channel or SubChannel stands for any.
/// </summary>
public interface TargetAddress
{
    ServiceInterface.AddressMode AddressType { get; }
    ushort LogicalAddress { get; }
    ServiceInterface.OBLANIA_MESSAGE_INTERFACE Interface { get; }
    ushort Channel { get; }
    ushort SubChannel { get; }

    /// <summary>
    /// The addresses of those given that this target reaches.
    /// </summary>
    ISet<DeviceAddress> Match(ISet<DeviceAddress> addresses);
}

public partial class ChannelAddress : TargetAddress
{
    public ChannelAddress(DeviceAddress device, ushort channel, ushort subChannel, ServiceInterface.OBLANIA_MESSAGE_INTERFACE part)
        : this(device, channel, subChannel)
    {
        ServicePart = part;
    }

    public ServiceInterface.OBLANIA_MESSAGE_INTERFACE ServicePart { get; set; }

    ServiceInterface.AddressMode TargetAddress.AddressType { get { return ServiceInterface.AddressMode.Unicast; } }

    ushort TargetAddress.LogicalAddress { get { return Device == null ? (ushort)0xffff : Device.LogicalAddress; } }

    ServiceInterface.OBLANIA_MESSAGE_INTERFACE TargetAddress.Interface { get { return ServicePart; } }

    public ISet<DeviceAddress> Match(ISet<DeviceAddress> addresses)
    {
        return new HashSet<DeviceAddress>(addresses.Where(a => Device != null && a.LongAddress == Device.LongAddress));
    }
}

public class GroupAddress : MessageTarget, TargetAddress
{
    public GroupAddress(ushort logicalAddress)
    {
        LogicalAddress = logicalAddress;
    }

    public ServiceInterface.AddressMode AddressType { get { return ServiceInterface.AddressMode.Group; } }
    public ushort LogicalAddress { get; private set; }
    public ServiceInterface.OBLANIA_MESSAGE_INTERFACE Interface { get { return ServiceInterface.OBLANIA_MESSAGE_INTERFACE.KMI_BROADCAST; } }
    public ushort Channel { get { return 0xffff; } }
    public ushort SubChannel { get { return 0xffff; } }

    /// <summary>
    /// A group's members are known from the model (its emitters and master groups), not from addresses.
    /// </summary>
    public ISet<DeviceAddress> Match(ISet<DeviceAddress> addresses)
    {
        return new HashSet<DeviceAddress>();
    }
}

public class BroadcastAddress : TargetAddress
{
    public ServiceInterface.AddressMode AddressType { get { return ServiceInterface.AddressMode.Broadcast; } }
    public ushort LogicalAddress { get { return 0xffff; } }
    public ServiceInterface.OBLANIA_MESSAGE_INTERFACE Interface { get { return ServiceInterface.OBLANIA_MESSAGE_INTERFACE.KMI_BROADCAST; } }
    public ushort Channel { get { return 0xffff; } }
    public ushort SubChannel { get { return 0xffff; } }

    public ISet<DeviceAddress> Match(ISet<DeviceAddress> addresses)
    {
        return new HashSet<DeviceAddress>(addresses);
    }
}
