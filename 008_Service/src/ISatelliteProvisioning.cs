/*
 * Declares provisioning of satellites and devices onto clouds and networks: joining and leaving
 * clouds, assigning, moving, linking and swapping devices, and querying network readiness, device
 * lists, routes and summaries. Most members are asynchronous; ResetProvisioning is the only void
 * member. The Options property exposes a ControllerSession. Several calls take a refresh flag, and
 * the defaults differ from member to member, so callers should check each signature.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Oblania.Data.Entities;
using Oblania.Data.Services;

public interface ISatelliteProvisioning
{
    /// <summary>
    /// Read-only ControllerSession for this provisioning instance.
    /// </summary>
    ControllerSession Options { get; }

    Task<IEnumerable<SatelliteCloud>> GetClouds();

    /// <summary>
    /// Here refresh is optional and defaults to false.
    /// </summary>
    Task JoinCloud(SatelliteCloud nc, Network n, bool refresh = false);

    /// <summary>
    /// Unlike JoinCloud, this overload requires refresh to be given explicitly.
    /// </summary>
    Task ApplyCloudJoin(SatelliteCloud nc, Network n, bool refresh);

    Task ClearNetwork(Network network);

    /// <summary>
    /// The network argument is optional and is null when omitted.
    /// </summary>
    Task UnjoinDevices(IEnumerable<Device> devices, Network network = null);

    Task ReassignDevices(IEnumerable<Device> devices, Network network, bool refresh = false);

    void ResetProvisioning();

    Task<bool> IsNetworkProvisioned(Network network);

    Task<bool> IsNetworkReady(Network network);

    /// <summary>
    /// Here refresh defaults to true, unlike the other members, tries defaults to 2 and force
    /// defaults to false.
    /// </summary>
    Task<IEnumerable<Device>> GetNetworkDevices(Network network, bool refresh = true, int tries = 2, bool force = false);

    Task SyncAll();

    Task AssignDeviceToNetwork(Device device, Network network);

    Task AssignDeviceGroups(Device device, IEnumerable<Group> groups);

    Task UnjoinSatellite(Satellite satellite, Network network);

    /// <summary>
    /// Marked Obsolete; its message names GetDeprovisionPubliser and the PublishingService as the
    /// route for sending the unjoin.
    /// </summary>
    [Obsolete("should use GetDeprovisionPubliser and the PublishingService to send the unjoin")]
    Task UnjoinDevicesLegacy(IEnumerable<Device> devices);

    Task FlushPendingJobs();

    Task RemoveCloud(SatelliteCloud satelliteCloud);

    Task MoveDevice(Device device, Network network, bool refresh);

    Task ReconcileAll();

    Task<IEnumerable<Device>> GetDeviceNeighbors(Device target);

    Task LinkDevices(Device from, Device to);

    Task SwapDevices(Device from, Device to);

    Task ResetSatellite(Satellite satellite);

    Task<Device> FindDeviceByName(string name, Network network);

    Task<CommandResponse2> GetNetworkSummary(Network network, bool refresh = false);

    /// <summary>
    /// The lamps argument is optional and is null when omitted.
    /// </summary>
    Task PlaceLocationDevice(Location cloudLocation, Device device, IEnumerable<Device> lamps = null);

    Task PrepareSatellite(Satellite satellite, bool forDiscovery = false);

    Task<DeviceResult<Device>> GetDeviceRoute(Device device);

    Task<SyncResult> GetLocationStatus(Location location);

    Task<bool> CheckPersistence(IPersistenceService service, bool showLocal = false);

    Task DetachSatellite(Satellite satellite);
}
