using System.Threading.Tasks;

/// <summary>
/// The hub provisioning screen's network setup after its hubs are provisioned ("SetupPANs", the connection's
/// PanSetup): each network's PAN created or kept in its hub's data model, then synced (StateSyncAllSatellitesAsync).
/// </summary>
public partial class SatelliteCloudPublisher : IPanSetup
{
    public Task SetupPANs()
    {
        return StateSyncAllSatellitesAsync();
    }
}
