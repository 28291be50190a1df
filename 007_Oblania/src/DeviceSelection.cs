using System.Collections.Generic;
// The source a device set is taken from: the device settings sidebar's mode (lamps, keypads, satellites, hubs...).
using DeviceSource = Oblania.MockUp.Enums.SidebarMode;
using Oblania.Data.Entities;

/// <summary>
/// A selection of devices together with its source.
/// </summary>
public class DeviceSelection
{
    /// <summary>
    /// Gets or sets the source of the selection.
    /// </summary>
    public DeviceSource Source { get; set; }

    /// <summary>
    /// Gets or sets the keypads.
    /// </summary>
    public IEnumerable<Keypad> Keypads { get; set; }

    /// <summary>
    /// Gets or sets the satellites.
    /// </summary>
    public IEnumerable<Satellite> Satellites { get; set; }

    /// <summary>
    /// Gets or sets the selected devices.
    /// </summary>
    public ISet<Device> Devices { get; set; }

    /// <summary>
    /// Initializes a new instance of the DeviceSelection class.
    /// </summary>
    public DeviceSelection(DeviceSource source, ISet<Device> devices)
    {
        // Keypads and Satellites are not set here and stay null until assigned, so readers must
        // allow for null.
        Source = source;
        // The set is stored as passed, not copied, so later changes to it by the caller show
        // through.
        Devices = devices;
    }
}
