using System.Collections.Generic;
// The source a device set is taken from: the device settings sidebar's mode (lamps, keypads, satellites, hubs...).
using DeviceSource = Oblania.MockUp.Enums.SidebarMode;
using Oblania.Data.Entities;

public class DeviceFilter
{
    /// <summary>
    /// Two independent switches, kept together with the mode.
    /// </summary>
    public bool isFirstFilterEnabled { get; set; }

    public bool isSecondFilterEnabled { get; set; }

    public DeviceSource filterMode { get; set; }

    /// <summary>
    /// Result set for the chosen mode.
    /// </summary>
    public IEnumerable<Device> filteredDevices { get; set; }
}
