using Oblania.Controller.Controller;
using LampKind = Oblania.Data.Entities.LampType;

/// <summary>
/// The service layer's part of a device's address record (NetworkNode, DeviceExtensions): the kind
/// of device at the address, and for a lamp its lamp type.
/// </summary>
public partial class DeviceAddress
{
    public DeviceTypes DeviceType { get; set; }

    public LampKind LampType { get; set; }

    /// <summary>
    /// The address's 16-bit (logical) part, which the firmware checks compare with a device's
    /// logical address (DeviceHardwareHelper: the controller's own device flashes its CPU first).
    /// </summary>
    public ushort nCoreVoltageShort { get { return LogicalAddress; } }

    /// <summary>
    /// The device's unique (long, MAC) address, its kind, and the endpoint on its
    /// channel (the sub-channel).
    /// </summary>
    public ulong uniqueAddress { get { return LongAddress; } set { LongAddress = value; } }

    public ulong Address { get { return LongAddress; } set { LongAddress = value; } }

    public DeviceTypes provisionedDeviceType { get { return DeviceType; } set { DeviceType = value; } }

    public ushort Endpoint { get { return SubChannel; } set { SubChannel = value; } }

    /// <summary>The long address (0: the controller itself).</summary>
    public ulong tvtiittqqf { get { return LongAddress; } set { LongAddress = value; } }
}
