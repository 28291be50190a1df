using System.Collections.Generic;

/// <summary>
/// The device rows a device setting applies to (DeviceSettingsViewModel's list). 001's DeviceCollection is another
/// type, in its own namespace.
/// </summary>
public interface DeviceCollection
{
    IEnumerable<DeviceItem> Devices { get; }
}
