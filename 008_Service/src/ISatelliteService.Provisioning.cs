using System.Collections.Generic;
using System.Threading.Tasks;
using Oblania.Data.Entities;

/// <summary>
/// The service members provisioning (NetworkProvisioner) runs: each calls the member of
/// that signature and job.
/// </summary>
public static class SatelliteServiceProvisioning
{
    /// <summary>The device's data read again (versions, firmware: PingDevice).</summary>
    public static Task RefreshAsync(this IDeviceDiagnostics devices, Device device)
    {
        return devices.PingDevice(device);
    }

    public static Task txxwuglxkn(this IDeviceDiagnostics devices, Device device)
    {
        return devices.PingDevice(device);
    }

    public static Task<bool> txxwuglxkq(this IDeviceDiagnostics devices, Satellite satellite)
    {
        return devices.IsSatelliteOnline(satellite);
    }

    public static Task yavjvcykpl(this ILampService lamps, Lamp lamp, Group group)
    {
        return lamps.SetLampGroup(lamp, group);
    }

    public static Task<IEnumerable<DeviceResult<Device>>> uipqalxrqy(this ILocationCollector collector, Location location, ISet<Device> devices,
        CommandPublisher publisher, System.IProgress<string> progress, bool refresh, bool force, bool skipPing, bool verbose, IEnumerable<Group> groups)
    {
        return collector.CollectLocationDevices(location, devices, publisher, progress, refresh, force, skipPing, verbose, groups);
    }

    /// <summary>A satellite's line conditions checked (the brownout check, InvalidLineConditions).</summary>
    public static Task eiolngakit(this IEnablementService enablement, Satellite satellite)
    {
        return enablement.UpdateTransmitPower(satellite);
    }
}
