/// <summary>
/// A device as the service layer addresses it (008's controllers and DeviceExtensions): its logical
/// address on the hub's network and its 64-bit long (EUI-64) address, with the channel and
/// sub-channel of the lamp on it (0xffff: the device as a whole). A long address of 0 is the
/// controller itself. Joined to 010's DeviceAddress, whose bytes are the device's short address.
/// </summary>
public partial class DeviceAddress
{
    public DeviceAddress(ushort logicalAddress, ulong longAddress = 0UL) : this()
    {
        LogicalAddress = logicalAddress;
        LongAddress = longAddress;
    }

    public ushort LogicalAddress { get; set; }

    public ulong LongAddress { get; set; }

    public ushort ShortAddress { get; set; }

    public ushort Channel { get; set; }

    public ushort SubChannel { get; set; }

    public ushort PowerLevel { get; set; }

    /// <summary>The long address, the same value as LongAddress (a discovery reply's device is stored by it).</summary>
    public ulong MacAddress { get { return LongAddress; } set { LongAddress = value; } }

    /// <summary>
    /// The kind of device at the address as a discovery reply names it (010's device type).
    /// </summary>
    public ProtocolEnums.DeviceType ControllerType { get; private set; }

    public void SetControllerType(ProtocolEnums.DeviceType deviceType)
    {
        ControllerType = deviceType;
    }
}
