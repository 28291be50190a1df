using System.Collections.Generic;
using System.Threading.Tasks;
using Oblania.Data.Entities;

/// <summary>
/// ICloudManager's members are the publisher's methods of the same job (README): a hub's network interface set
/// (SetNetworkInterfaceParameters), its telnet settings sent (SetTelnetState), remote access (the hubs bound to the
/// cloud's message broker, ConnectToMqttBrokerAsync). The hubs' networks synced (StateSyncAllSatellitesAsync) and the
/// publish of the hubs' data model (PublishDataToSatelliteClouds) are in files out of the build, and both work on
/// the hub's N4 data model, which no message or record in the tree carries: refused by name.
/// </summary>
public partial class SatelliteCloudPublisher
{
    Task ICloudManager.SyncClouds()
    {
        throw new System.NotSupportedException("StateSyncAllSatellitesAsync (each network's PAN created or kept in the hub's N4 data model, then synced): no message or record in the tree carries that model.");
    }

    Task ICloudManager.SyncCloudList(IEnumerable<SatelliteCloud> satelliteClouds)
    {
        throw new System.NotSupportedException("PublishDataToSatelliteClouds (the hubs' N4 data model published): no message or record in the tree carries that model.");
    }

    public Task ActivateCloud(SatelliteCloud satelliteCloud, bool save = false)
    {
        return SetNetworkInterfaceParameters(satelliteCloud, save);
    }

    public Task SetCloudState(SatelliteCloud satelliteCloud, bool enabled)
    {
        return SetTelnetState(satelliteCloud, enabled);
    }

    public Task SetCloudStates(IEnumerable<SatelliteCloud> satelliteClouds, bool enabled)
    {
        return ConnectToMqttBrokerAsync(satelliteClouds, enabled);
    }

    /// <summary>PublishData's step: the hub's network (its PAN in the N4 data model) filled with the devices' objects.</summary>
    private Task PublishNetworkAsync(DeviceGateway gateway, CommandResult session, List<System.Guid> deviceIds)
    {
        throw DeviceGateway.Refused("PublishNetworkAsync (the devices' objects published to the hub's PAN)");
    }

    /// <summary>PublishData's last step on hubs from 1.16.1: what the publish left on the hub's data model cleared.</summary>
    private Task ClearPublishedAsync(SatelliteCloud satelliteCloud)
    {
        throw DeviceGateway.Refused("ClearPublishedAsync (the hub's published objects cleared)");
    }
}
