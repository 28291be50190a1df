/// <summary>
/// A channel address as the service layer (008) builds it: the device, the channel, the
/// sub-channel and the part of the device the command is for (CommandFactory's message interface).
/// </summary>
public partial class ChannelAddress
{
    public ChannelAddress(DeviceAddress device, ushort channel, ushort subChannel, CommandFactory.OBLANIA_MESSAGE_INTERFACE part)
        : this(device, channel, subChannel)
    {
        Part = part;
    }

    public CommandFactory.OBLANIA_MESSAGE_INTERFACE Part { get; set; }
}
