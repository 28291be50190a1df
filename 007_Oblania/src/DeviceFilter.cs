using System.Collections.Generic;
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
