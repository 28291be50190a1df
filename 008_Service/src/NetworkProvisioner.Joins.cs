using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.Data.Services;

/// <summary>
/// ISatelliteProvisioning's members and the provisioner's own steps: each calls
/// the provisioner's method of that signature and job.
/// </summary>
internal partial class NetworkProvisioner
{
    #region ISatelliteProvisioning

    public Task<IEnumerable<SatelliteCloud>> GetClouds() { return GetUnprovisionedSatelliteCloudsAsync(); }

    public Task JoinCloud(SatelliteCloud nc, Network n, bool refresh = false) { return ProvisionSatelliteCloudAsync(nc, n, refresh); }

    public Task ApplyCloudJoin(SatelliteCloud nc, Network n, bool refresh) { return UpdateDevice(nc, n, refresh); }

    public Task ClearNetwork(Network network) { return PingNetwork(network); }

    public Task UnjoinDevices(IEnumerable<Device> devices, Network network = null) { return JoinAllDevices(devices, network); }

    public Task ReassignDevices(IEnumerable<Device> devices, Network network, bool refresh = false) { return RefreshDiscovery(devices, network, refresh); }

    public Task<bool> IsNetworkProvisioned(Network network) { return IsNetworkOnlineAsync(network); }

    public Task<bool> IsNetworkReady(Network network) { return CheckNetworkHandlersSucceeded(network); }

    public Task SyncAll() { return RefreshAllNetworks(); }

    public Task AssignDeviceGroups(Device device, IEnumerable<Group> groups) { return AddDeviceToGroupsAsync(device, groups); }

    public Task UnjoinSatellite(Satellite satellite, Network network) { return AssignSatelliteToNetworkAsync(satellite, network); }

    public Task UnjoinDevicesLegacy(IEnumerable<Device> devices) { return UnjoinLostDevicesFromNetworks(devices); }

    public Task FlushPendingJobs() { return RefreshNetworkStatuses(); }

    public Task RemoveCloud(SatelliteCloud satelliteCloud) { return DeprovisionSatelliteCloudAsync(satelliteCloud); }

    public Task MoveDevice(Device device, Network network, bool refresh) { return MoveDeviceToNetwork(device, network, refresh); }

    public Task ReconcileAll() { return RepairKnownNetworks(); }

    public Task<IEnumerable<Device>> GetDeviceNeighbors(Device target) { return discoverLostDevicesAsync(target); }

    public Task LinkDevices(Device from, Device to) { return unjoinLostDeviceAsync(from, to); }

    public Task SwapDevices(Device from, Device to) { return ReplaceDeviceAsync(from, to); }

    public Task ResetSatellite(Satellite satellite) { return scanSatelliteCloudAsync(satellite); }

    public Task<Device> FindDeviceByName(string name, Network network) { return FindDeviceByMacAsync(name, network); }

    public Task<CommandResponse2> GetNetworkSummary(Network network, bool refresh = false) { return SynchronizeDevices(network, refresh); }

    public Task PrepareSatellite(Satellite satellite, bool forDiscovery = false) { return GetAttachedLinears(satellite, forDiscovery); }

    public Task<DeviceResult<Device>> GetDeviceRoute(Device device) { return TrySetLogical(device); }

    public Task<SyncResult> GetLocationStatus(Location location) { return UpdateMultiCommandWithCurrentTime(location); }

    public Task<bool> CheckPersistence(IPersistenceService service, bool showLocal = false) { return StoreNewTimestamp(service, showLocal); }

    /// <summary>
    /// The satellite's last step (after its lamps are published or grouped): its linear lamps' stored states.
    /// </summary>
    public Task DetachSatellite(Satellite satellite) { return UpdateLampStates(satellite); }

    #endregion

    #region Own steps

    private Task RefreshDeviceAsync(Device device) { return ConfigureHardwareItem(device); }

    private Task InitializeKeypadAsync(Keypad keypad, MasterGroup masterGroup, Dimmer dimmer) { return UpdateLampStates(keypad, masterGroup, dimmer); }

    private Task ConfigureKeypadAsync(Keypad keypad, Dimmer dimmer, Group group) { return UpdateButtonsInKeypadFromCachedData(keypad, dimmer, group); }

    private Task AssignDeviceToNetworkAsync(Network network, Device device) { return JoinDeviceToNetwork(network, device); }

    private Task AttachControllerToGroupAsync(DistributedController controller, Group group) { return AttachControllerAsync(controller, group); }

    private Task BindKeypadToGroupAsync(Keypad keypad, Group group) { return BindKeypadAsync(keypad, group); }

    private Task AssignLampGroupsAsync(Lamp lamp, IEnumerable<Group> groups) { return AddLampToGroupsAsync(lamp, groups); }

    private Task RemoveLampGroupsAsync(Lamp lamp, IEnumerable<Group> groups) { return ProvisionLampAsync(lamp, groups); }

    private Task DimLampAsync(Lamp lamp) { return TurnOnLampAllowDimming(lamp); }

    private static Task<NetworkResult> ConvertProtocolAsync(DeviceController controller) { return ConvertProtocol(controller); }

    private static Task<bool> ValidateProtocolAsync(DeviceController controller, Network network) { return ProvisioningSetCurrentNetwork(controller, network); }

    private Task<CommandResponse2> QueryNetworkAsync(Network network, bool enableRoutes, int routeIndex) { return ReestablishRoutes(network, enableRoutes, routeIndex); }

    private Task<ChipInfo> GetSatelliteStatusAsync(Satellite satellite) { return GetAttachedLinearsAsync(satellite); }

    private Task ShutdownCloudAsync(SatelliteCloud cloud) { return StoreSatelliteCloudZBMacsToNetwork(cloud); }

    private Task DisconnectDeviceAsync(Device device) { return EventRuleEraseAllAsync(device); }

    private Task PowerCycleDeviceAsync(Device device) { return StoreControlDeviceProvisioningZBMACsToNetwork(device); }

    private Task CalibrateSatelliteAsync(Satellite satellite) { return UpdateLampsInSatelliteFromCachedData(satellite); }

    /// <summary>The network's hub (its parent device).</summary>
    private SatelliteCloud FindNetworkCloud(Network network) { return network.ParentDevice as SatelliteCloud; }

    /// <summary>Starts the network's ping loop, unless one runs (ResetProvisioning cancels them).</summary>
    private void StartNetworkSync(Network network)
    {
        var cancellation = new CancellationTokenSource();
        if (activeSyncs.TryAdd(network, cancellation))
        {
            var loop = PingLoop(network, cancellation);
        }
    }

    #endregion
}
