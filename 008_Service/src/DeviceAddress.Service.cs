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
}
