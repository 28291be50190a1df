using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;

/// <summary>
/// ICloudManager's members are the publisher's methods of the same job: a hub's network interface set
/// (SetNetworkInterfaceParameters), its telnet settings sent (SetTelnetState), remote access (the hubs bound to the
/// cloud's message broker, ConnectToMqttBrokerAsync), the hubs' networks synced (StateSyncAllSatellitesAsync, .2.cs).
/// The publish of the hubs' data model (PublishDataToSatelliteClouds) is in a file out of the build (its steps are
/// defined nowhere): refused by name for any hub given.
/// </summary>
public partial class SatelliteCloudPublisher
{
    Task ICloudManager.SyncClouds()
    {
        return StateSyncAllSatellitesAsync();
    }

    Task ICloudManager.SyncCloudList(IEnumerable<SatelliteCloud> satelliteClouds)
    {
        // With no hub given (a publish of lamps alone) there is no hub data to publish.
        if (!satelliteClouds.Any())
            return Task.CompletedTask;
        throw new System.NotSupportedException("PublishDataToSatelliteClouds (the hubs' N4 data model published) is out of the build: its steps PublishLocationAsync, PublishKeypadsAsync, UnpublishNetworkAsync and PostPublishData are defined nowhere.");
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

    /// <summary>
    /// PublishData's step: the hub's network (its PAN in the N4 data model) given the devices' objects, then the model
    /// saved on the hub.
    /// </summary>
    private async Task PublishNetworkAsync(DeviceGateway gateway, CommandResult session, List<System.Guid> deviceIds)
    {
        await gateway.PublishObjectsAsync(deviceIds);
        await session.yixdiybcwu();
    }

    /// <summary>PublishData's last step on hubs from 1.16.1: the objects the publish left in the hub's PAN cleared.</summary>
    private Task ClearPublishedAsync(SatelliteCloud satelliteCloud)
    {
        return GetPrimaryNetwork(satelliteCloud).PublishObjectsAsync(new System.Guid[0]);
    }
}
