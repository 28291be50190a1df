using System.Collections.Generic;
using System.Threading.Tasks;
using Oblania.Data.Entities;

/// <summary>
/// The service members the location collector (DevicePublisher) runs: each calls the
/// member of that signature and job.
/// </summary>
public static class SatelliteServicePublish
{
    /// <summary>The hubs' networks synced.</summary>
    public static Task mxnvbojkkj(this ICloudManager clouds)
    {
        return clouds.SyncClouds();
    }

    /// <summary>The given hubs' data published.</summary>
    public static Task mxnvbojkkk(this ICloudManager clouds, IEnumerable<SatelliteCloud> satelliteClouds)
    {
        return clouds.SyncCloudList(satelliteClouds);
    }

    /// <summary>A device's transmit and receive checked (TestTxRx).</summary>
    public static Task eiolngakjg(this IEnablementService enablement, Device device)
    {
        return enablement.IdentifyDevice(device);
    }

    /// <summary>A device's logical address set; a failure's result, else null.</summary>
    public static Task<DeviceResult<Device>> xjqsrwuuqk(this ISatelliteProvisioning provisioning, Device device)
    {
        return provisioning.GetDeviceRoute(device);
    }

    /// <summary>The ZigBee MACs of the devices a device reaches stored on it (all its network's, or those given).</summary>
    public static Task xjqsrwuuqi(this ISatelliteProvisioning provisioning, Location location, Device device, IEnumerable<Device> targets)
    {
        return provisioning.PlaceLocationDevice(location, device, targets);
    }
}
