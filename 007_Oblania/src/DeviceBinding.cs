using System.Collections.Generic;
using Oblania.Data.Entities;

public class DeviceBinding
{
    public PublishStatus Status { get; set; }

    public IEnumerable<Device> Devices { get; set; }

    /// <summary>The devices still failing (the publish screen's retry list): Devices.</summary>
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
