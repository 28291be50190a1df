using System;
using System.Threading.Tasks;
using Oblania.Data.Entities;

/// <summary>
/// The device status reads the screens make through the connection's Devices: a satellite's attached linears
/// counted (PrepareSatellite), a device's status read (the enablement checks' ResetDeviceState: its CPU status).
/// </summary>
internal partial class NetworkProvisioner : IDeviceStatusOperations
{
    public Task UpdateDeviceStatusAsync(Location location, Device device, IProgress<string> progress)
    {
        return cloudClient.Enablement.ResetDeviceState(device);
    }

    public Task UpdateDeviceLinearCountAsync(Satellite satellite, bool force)
    {
        return PrepareSatellite(satellite, force);
    }
}
