/*
 * Builds device registries for a location's hubs. The two Load methods keep the provisioned
 * devices of the Dimmer type, cast them, and pass them to BuildSatelliteBatchAsync. That method
 * chooses a CloudHub or a HubControllerService from the flag, registers each device, and awaits
 * ResetAllAsync before it returns. CreateBatch and CreateEmptyBatch return registries without
 * loading any devices.
 */
using Oblania.Controller;
using Oblania.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

public class SatelliteCloudService
{
    public static IDeviceRegistry CreateBatch(DeviceController controller)
    {
        return new LightingScope(controller);
    }

    public static async Task<IDeviceRegistry> LoadSatelliteBatchAsync(ControllerSession session, Location location)
    {
        // Only the location's hubs are gathered (DeviceTypes.Dimmer is the SatelliteCloud type).
        var sceneTargets = location.ProvisionedDevices.Where(x => x.DeviceType == Oblania.Controller.Controller.DeviceTypes.Dimmer)
            .Select(x => x as SatelliteCloud);
        return await BuildSatelliteBatchAsync(session, location, sceneTargets, true);
    }

    /// <summary>
    /// This selects the same devices as LoadSatelliteBatchAsync. Only the false flag differs, so a
    /// HubControllerService is built instead of a CloudHub.
    /// </summary>
    public static async Task<IDeviceRegistry> LoadSatelliteBatchNoRefreshAsync(ControllerSession session, Location location)
    {
        var sceneTargets = location.ProvisionedDevices.Where(x => x.DeviceType == Oblania.Controller.Controller.DeviceTypes.Dimmer)
            .Select(x => x as SatelliteCloud);
        return await BuildSatelliteBatchAsync(session, location, sceneTargets, false);
    }

    public static IDeviceRegistry CreateEmptyBatch()
    {
        return new CloudHub(null);
    }

    public static async Task<IDeviceRegistry> BuildSatelliteBatchAsync(ControllerSession session, Location location,
        IEnumerable<SatelliteCloud> sceneTargets, bool useFullBatch = true)
    {
        CloudHub batch = useFullBatch ? new CloudHub(session) : new HubControllerService(session);
        foreach (var device in sceneTargets)
        {
            batch.AddFakeController(device, LinkStateCodes.N4StatusCode.NotApplicable);
        }
        // The batch is returned only after this awaited reset finishes, so callers never receive a
        // registry whose reset is still running.
        await batch.ResetAllAsync(false, true, false, 2, false);
        return batch;
    }
}
