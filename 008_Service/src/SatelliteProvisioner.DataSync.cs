using System.Threading.Tasks;
using Oblania.Data.Entities;

/// <summary>The diagnostics' device data read (the connection's Sync): the device's versions and firmware read again.</summary>
public partial class SatelliteProvisioner : IDataSyncOperations
{
    public Task UpdateAllDataAsync(Device device)
    {
        return PingDevice(device);
    }
}
