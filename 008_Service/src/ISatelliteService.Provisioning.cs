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
}
