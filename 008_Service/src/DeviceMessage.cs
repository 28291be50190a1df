using System.Linq;

/// <summary>
/// One 010 request a publish builder makes before it is addressed (ActionFactory wraps each with
/// its targets): the request as the link sends it. Two messages of the same bytes are equal, so a
/// device's set of messages holds each once.
/// </summary>
public class DeviceMessage
{
    public DeviceMessage(EnumCodec.OpcodeType opcode, byte[] record)
    {
        Command = MessageFactory.CreateCommandRequest(null, opcode, record, 0);
    }

    public DeviceMessage(CommandMessage command)
    {
        Command = command;
    }

    public CommandMessage Command { get; private set; }

    public override bool Equals(object obj)
    {
        var other = obj as DeviceMessage;
        return other != null && other.Command.Payload.SequenceEqual(Command.Payload);
    }

    public override int GetHashCode()
    {
        return Command.Payload.Aggregate(17, (hash, b) => hash * 31 + b);
    }
}

/// <summary>
/// A channel address as a message target (004's target class) of the publish builders, with the
/// long (MAC) address of its device and its device's logical address.
/// </summary>
public partial class ChannelAddress : MessageTarget
{
    public ChannelAddress(ChannelAddress other)
        : this(other.Device, other.Channel, other.SubChannel)
    {
        Interface = other.Interface;
        ServicePart = other.ServicePart;
        Part = other.Part;
    }

    public ushort LogicalAddress { get { return Device == null ? (ushort)0xffff : Device.LogicalAddress; } }

    public ulong MacAddress { get { return Device == null ? 0UL : Device.LongAddress; } }

    public ulong ymfttebkcr { get { return MacAddress; } }
}
