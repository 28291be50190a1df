using System.Collections.Generic;
using Oblania.Data.Entities;

/// <summary>
/// Holds two lists of devices.
/// </summary>
public class DeviceListHolder
{
    /// <summary>
    /// Both lists are private with no members reading them, so nothing outside this class can see
    /// them.
    /// </summary>
    private List<Device> PrimaryDevices { get; set; }

    private List<Device> SecondaryDevices { get; set; }
}
