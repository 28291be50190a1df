using System.Collections.Generic;

/// <summary>
/// A network summary as the service layer reads it (DeviceExtensions.ResolveDevices): the devices
/// the network reports and, for those it has them for, each device's record and family.
/// </summary>
public partial class CommandResponse2
{
    public class DeviceEntry
    {
        public DeviceRecord Record { get; set; }
        public EnumCodec.DeviceFamilyType FamilyType { get; set; }
    }

    private List<DeviceAddress> devices = new List<DeviceAddress>();
    private Dictionary<DeviceAddress, DeviceEntry> deviceInfo = new Dictionary<DeviceAddress, DeviceEntry>();

    public List<DeviceAddress> Devices { get { return devices; } }

    public Dictionary<DeviceAddress, DeviceEntry> DeviceInfo { get { return deviceInfo; } }
}
