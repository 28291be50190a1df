using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Oblania.Data.Entities;
using Oblania.Data.Services;

public interface ISatelliteProvisioning
{
    ControllerSession Options { get; }

    Task<IEnumerable<SatelliteCloud>> GetUnprovisionedSatelliteCloudsAsync();

    /// <summary>
    /// Here refresh is optional and defaults to false, but UpdateDevice requires it explicitly.
    /// </summary>
    Task ProvisionSatelliteCloudAsync(SatelliteCloud nc, Network n, bool refresh = false);

    Task UpdateDevice(SatelliteCloud nc, Network n, bool refresh);

    Task ClearNetwork(Network network);

    /// <summary>
    /// network defaults to null when omitted.
    /// </summary>
    Task JoinAllDevices(IEnumerable<Device> devices, Network network = null);

    Task ReassignDevices(IEnumerable<Device> devices, Network network, bool refresh = false);

    void ResetProvisioning();

    Task<bool> IsNetworkProvisioned(Network network);

    Task<bool> IsNetworkReady(Network network);

    /// <summary>
    /// Unlike the other members, refresh defaults to true here, with tries defaulting to 2 and
    /// force to false.
    /// </summary>
    Task<IEnumerable<Device>> DiscoverDevicesAsync(Network network, bool refresh = true, int tries = 2, bool force = false);

    Task RefreshAllNetworks();

    Task AssignDeviceToNetwork(Device device, Network network);

    Task AddDeviceToGroupsAsync(Device device, IEnumerable<Group> groups);

    Task AssignSatelliteToNetworkAsync(Satellite satellite, Network network);

    /// <summary>
    /// Marked Obsolete, so every call site gets a warning; its message names the replacement route.
    /// </summary>
    [Obsolete("should use GetDeprovisionPubliser and the PublishingService to send the unjoin")]
    Task UnjoinDevicesLegacy(IEnumerable<Device> devices);

    Task FlushPendingJobs();

    Task DeprovisionSatelliteCloudAsync(SatelliteCloud satelliteCloud);

    Task MoveDevice(Device device, Network network, bool refresh);

    Task ReconcileAll();

    Task<IEnumerable<Device>> discoverLostDevicesAsync(Device target);

    Task unjoinLostDeviceAsync(Device from, Device to);

    Task ReplaceDeviceAsync(Device from, Device to);

    Task scanSatelliteCloudAsync(Satellite satellite);

    Task<Device> FindDeviceByName(string name, Network network);

    Task<CommandResponse2> GetNetworkSummary(Network network, bool refresh = false);

    /// <summary>
    /// lamps is optional and defaults to null.
    /// </summary>
    Task PlaceLocationDevice(Location cloudLocation, Device device, IEnumerable<Device> lamps = null);

    /// <summary>
    /// forDiscovery defaults to false.
    /// </summary>
    Task PrepareSatellite(Satellite satellite, bool forDiscovery = false);

    Task<DeviceResult<Device>> TrySetLogical(Device device);

    Task<SyncResult> GetLocationStatus(Location location);

    Task<bool> CheckPersistence(IPersistenceService service, bool showLocal = false);

    Task DetachSatellite(Satellite satellite);
}
