using System.Collections.Generic;
using Part = ServiceInterface.OBLANIA_MESSAGE_INTERFACE;

/// <summary>
/// A command's target (TargetAddress) as 010's records carry it inside a message (the satellite
/// publish's triggers, DMX setups and group assignments): how it is reached (GetDevNode: unicast,
/// groupcast, broadcast) and its address (GetFixture: a channel's pan, logical address, interface,
/// channel and sub-channel; a group's pan and logical address; every device's pan). The pan is
/// 0xffff, any pan, as TargetAddress's any.
/// </summary>
public static class TargetAddressRecords
{
    private const ushort AnyPan = 0xffff;

    public static EnumCodec.MessageType GetDevNode(this TargetAddress target)
    {
        switch (target.AddressType)
        {
            case ServiceInterface.AddressMode.Group:
                return EnumCodec.MessageType.kMessageType_Groupcast;
            case ServiceInterface.AddressMode.Broadcast:
                return EnumCodec.MessageType.kMessageType_Broadcast;
            default:
                return EnumCodec.MessageType.kMessageType_Unicast;
        }
    }

    public static IRangeCodec GetFixture(this TargetAddress target)
    {
        switch (target.AddressType)
        {
            case ServiceInterface.AddressMode.Group:
                return new PanLogicalAddress(AnyPan, target.LogicalAddress);
            case ServiceInterface.AddressMode.Broadcast:
                return new PanAddress(AnyPan);
            default:
                return new ExtendedAddress(AnyPan, target.LogicalAddress, InterfaceOf(target.Interface), target.Channel, target.SubChannel);
        }
    }

    /// <summary>
    /// The target with the way it is reached (010's AddressedMessage).
    /// </summary>
    public static AddressedMessage ToAddressedMessage(this TargetAddress target)
    {
        return new AddressedMessage(target.GetDevNode(), target.GetFixture());
    }

    /// <summary>
    /// The same address in the column form the trigger and DMX fixture records read (010's Message4).
    /// </summary>
    public static Message4 ToMessage4(this TargetAddress target)
    {
        return new Message4(target.GetDevNode(), target.ToColumnAddress());
    }

    public static IColumnSerializer ToColumnAddress(this TargetAddress target)
    {
        switch (target.AddressType)
        {
            case ServiceInterface.AddressMode.Group:
                return new DualWordPayload(AnyPan, target.LogicalAddress);
            case ServiceInterface.AddressMode.Broadcast:
                return new WordPayload(AnyPan);
            default:
                return new InterfaceDescriptor(AnyPan, target.LogicalAddress, InterfaceOf(target.Interface), target.Channel, target.SubChannel);
        }
    }

    /// <summary>
    /// An output on its device: its interface, channel and sub-channel (010's InterfaceRecord).
    /// </summary>
    public static InterfaceRecord ToTargetRecord(this TargetAddress target)
    {
        return new InterfaceRecord(InterfaceOf(target.Interface), target.Channel, target.SubChannel);
    }

    /// <summary>
    /// A publish batch of one command to the target, indexed by it: the opcode and its record.
    /// </summary>
    public static List<ActionItem> Command(this TargetAddress target, EnumCodec.OpcodeType opcode, IRecordSerializer record)
    {
        var body = new byte[record.serialLength()];
        record.serialize(body, 0);
        return target.Command(MessageFactory.CreateCommandRequest(null, opcode, body, 0));
    }

    public static List<ActionItem> Command(this TargetAddress target, CommandMessage message)
    {
        return new List<ActionItem>
        {
            new ActionItem
            {
                Targets = new HashSet<TargetAddress> { target },
                Commands = new List<CommandItem> { new CommandItem(message) }
            }
        };
    }

    /// <summary>
    /// The device interface a part of a device is reached on: the device itself, a lamp's light, a
    /// satellite's channel, its analog ports, its DMX output and input, a 0-10 V dimmer.
    /// </summary>
    public static EnumCodec.InterfaceType InterfaceOf(Part part)
    {
        switch (part)
        {
            case Part.D_GET_COLOR_STATE:
                return EnumCodec.InterfaceType.kInterfaceType_ZigBee;
            case Part.D_ADDRESS_KET_CHANNEL:
                return EnumCodec.InterfaceType.kInterfaceType_SAT;
            case Part.D_SET_ANALOG_IO:
                return EnumCodec.InterfaceType.kInterfaceType_AnalogOutput;
            case Part.D_SET_DMX_OUT:
                return EnumCodec.InterfaceType.kInterfaceType_DMX;
            case Part.SATELLITE_IO:
                return EnumCodec.InterfaceType.kInterfaceType_DMXInput;
            case Part.D_SET_DIM_0_10:
                return EnumCodec.InterfaceType.kInterfaceType_Triac;
            default:
                return EnumCodec.InterfaceType.kInterfaceType_None;
        }
    }
}

public partial class ChannelAddress
{
    /// <summary>
    /// The long address of the device the channel is on (0 without a device).
    /// </summary>
    public ulong LongAddress
    {
        get { return Device == null ? 0UL : Device.LongAddress; }
    }
}
