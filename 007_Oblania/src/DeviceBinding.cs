using System.Collections.Generic;
using Oblania.Data.Entities;

public class DeviceBinding
{
    public PublishStatus Status { get; set; }

    public IEnumerable<Device> Devices { get; set; }

    /// <summary>The publish screen hands on the devices still failing (its retry list), which callers read under this name.</summary>
    public IEnumerable<Device> FailedDevices { get { return Devices; } }

    /// <summary>
    /// Stores both values as given; devices may be null or empty.
    /// </summary>
    public DeviceBinding(PublishStatus status, IEnumerable<Device> devices)
    {
        Status = status;
        Devices = devices;
    }
}
