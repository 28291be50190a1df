using System.Collections.Generic;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.Data.Services;

/// <summary>
/// The services the screens call on the open installation, over 008's service contracts: the
/// hub and network provisioning over ISatelliteProvisioning (008's NetworkProvisioner), the device checks of the
/// diagnostics over IEnablementService (008's DeviceOperations) and the hubs' settings over ICloudManager (008's
/// SatelliteCloudPublisher), all run over the open hubs. OpenServices sets them over the connection's first (empty)
/// registry and again whenever the hubs are opened.
/// </summary>
public partial class InstallationConnection : IProvisioningOperations, IHubProvisioning, IInstallationSyncCheck, IHubDeprovisioning,
    IDiagnosticsOperations, IHubNetworkSettings, IDeviceReplacement, IHubRemoteAccess
{
    private ISatelliteProvisioning provisioner;

    private IEnablementService deviceChecks;

    private ICloudManager hubSettings;

    /// <summary>
    /// The hub services over the opened hubs are 008's CloudController's: the provisioning (its NetworkProvisioner,
    /// whose hub service it is), the device checks (its DeviceOperations), the hubs' settings (its
    /// SatelliteCloudPublisher) and the publish's location collector (its DevicePublisher).
    /// </summary>
    partial void OpenServices(CloudHub hubs)
    {
        CloudController controller = new CloudController(hubs, Location, endpoint);
        provisioner = controller.Provisioning;
        deviceChecks = controller.Enablement;
        hubSettings = controller.Clouds;
        collector = controller.Emitters;
        // The screens' other services are the same 008 classes': the PAN setup is the hub
        // settings' (SatelliteCloudPublisher), the device data read the device checks' (SatelliteProvisioner), the
        // broadcast check the lamp groups' (DeviceGroupManager), the device status reads the provisioning's.
        panSetup = controller.Clouds as IPanSetup;
        dataSync = controller.Devices as IDataSyncOperations;
        broadcast = controller.Lamps as IBroadcastOperations;
        deviceStatus = controller.Provisioning as IDeviceStatusOperations;
    }

    public IProvisioningOperations ProvisioningService { get { return this; } }

    /// <summary>Every network of the installation read again from its hub.</summary>
    public Task SynchronizeAsync()
    {
        return provisioner.SyncAll();
    }

    /// <summary>The network made ready for discovery (its hub checked, a secure network cleared, its sync started).</summary>
    public Task OpenNetworkAsync(Network network)
    {
        return provisioner.ClearNetwork(network);
    }

    /// <summary>The devices the network's hub reports, as new or known entities of the installation.</summary>
    public Task<IEnumerable<Device>> DiscoverDevicesAsync(Network network, bool clearExisting, int maximumDevices, bool secure)
    {
        return provisioner.GetNetworkDevices(network, clearExisting, maximumDevices, secure);
    }

    public IHubNetworkSettings _Network { get { return this; } }

    /// <summary>The hub's telnet settings (as the hub entity holds them) sent to it; publish also refreshes it.</summary>
    public Task UpdateTelnetSettings(SatelliteCloud satelliteCloud, bool publish)
    {
        return hubSettings.SetCloudState(satelliteCloud, publish);
    }

    public IHubRemoteAccess HubService { get { return this; } }

    public Task SaveRemoteAccessStatus(IEnumerable<SatelliteCloud> hubs, bool enabled)
    {
        return hubSettings.SetCloudStates(hubs, enabled);
    }

    public Task SaveChanges(bool published)
    {
        return UpdateStatusAsync(published);
    }

    public IHubProvisioning NetworkService { get { return this; } }

    public Task<IEnumerable<SatelliteCloud>> GetUnprovisionedSatelliteCloudsAsync()
    {
        return provisioner.GetClouds();
    }

    public Task ProvisionSatelliteCloudAsync(SatelliteCloud satelliteCloud, Network network, bool useDebugKeepApiAuthDisabled)
    {
        return provisioner.JoinCloud(satelliteCloud, network, useDebugKeepApiAuthDisabled);
    }

    public Task AssignDeviceToNetwork(Device device, Network network)
    {
        return provisioner.AssignDeviceToNetwork(device, network);
    }

    public Task AssignSatelliteToNetworkAsync(Satellite satellite, Network network)
    {
        return provisioner.UnjoinSatellite(satellite, network);
    }

    public Task RefreshDiscovery(IEnumerable<Device> devices, Network network, bool forceRejoin)
    {
        return provisioner.ReassignDevices(devices, network, forceRejoin);
    }

    public Task SetNetworkForDevicesAsync(IEnumerable<Device> devices, Network network, bool refresh)
    {
        return provisioner.ReassignDevices(devices, network, refresh);
    }

    public Task FinalizeAsync()
    {
        return SynchronizeAsync();
    }

    public Task AddDeviceToGroupsAsync(Device device, IEnumerable<Group> groups)
    {
        return provisioner.AssignDeviceGroups(device, groups);
    }

    public IInstallationSyncCheck SyncManager { get { return this; } }

    /// <summary>008's timestamp check (GetLocationStatus) as the detail screen reads it: its outcome, device and timestamps.</summary>
    public async Task<InstallationSnapshot> GetSyncSnapshotAsync(Location location)
    {
        SyncResult result = await provisioner.GetLocationStatus(location);
        return new InstallationSnapshot
        {
            Status = (InstallationSnapshot.SyncConfirmationStatus)result.Status,
            Device = result.TargetDevice,
            ExpectedTimestamp = result.Message,
            ReceivedTimestamp = result.Description
        };
    }

    public Task<bool> ConfirmSyncAsync(IPersistenceService persistenceService, bool force)
    {
        return provisioner.CheckPersistence(persistenceService, force);
    }

    /// <summary>The device replacement's discovery and provisioning, over the provisioner's members of the same jobs.</summary>
    public IDeviceReplacement SystemController { get { return this; } }

    public Task<IEnumerable<SatelliteCloud>> GetDiscoveredClouds()
    {
        return provisioner.GetClouds();
    }

    public Task FakeNetworkDiscovery(Network network)
    {
        return provisioner.GetNetworkDevices(network);
    }

    public Task<Device> FakeDeviceDiscovery(string serialNumber, Network network)
    {
        return provisioner.FindDeviceByName(serialNumber, network);
    }

    public Task ProvisionFakeDevice(Satellite satellite)
    {
        return provisioner.ResetSatellite(satellite);
    }

    public Task ProvisionFakeDevice(Device replaced, Device replacement)
    {
        return provisioner.SwapDevices(replaced, replacement);
    }

    public Task ManualSyncService(IPersistenceService persistenceService, bool force)
    {
        return provisioner.CheckPersistence(persistenceService, force);
    }

    public Task ClearAllButDevicesInNetwork(IEnumerable<Device> devices, Network network)
    {
        return provisioner.UnjoinDevices(devices, network);
    }

    public IHubDeprovisioning SatelliteCloudService { get { return this; } }

    public Task DeprovisionAsync(SatelliteCloud satelliteCloud)
    {
        return provisioner.RemoveCloud(satelliteCloud);
    }

    public IDiagnosticsOperations Diagnostics { get { return this; } }

    /// <summary>The mesh check of the network (the coordinator's and each device's neighbours).</summary>
    public Task UpdateNetworkMetaDataAsync(Network network)
    {
        return deviceChecks.EnableNetwork(network);
    }

    /// <summary>The device's CPU answers and holds its logical address.</summary>
    public Task UpdateCpuStatusAsync(Device device)
    {
        return deviceChecks.EnableDevice(device);
    }

    public Task RunBroadcastAckTestAsync(Device device, ushort address, List<ushort> logicalAddresses)
    {
        return deviceChecks.TestGroupBroadcastAckAsync(device, address, logicalAddresses);
    }

    /// <summary>A lamp (or a satellite's lamps) reporting emergency mode.</summary>
    public Task UpdateIsInEmergencyModeAsync(Device device)
    {
        return deviceChecks.PairDevice(device);
    }

    /// <summary>The emitters' forward-voltage check.</summary>
    public Task UpdateEmitterVfStatusAsync(Device device)
    {
        return deviceChecks.UnpairDevice(device);
    }

    /// <summary>The satellite's status read (its supply and line sense).</summary>
    public Task UpdateIsBrownedOutAsync(Satellite satellite)
    {
        return deviceChecks.UpdateTransmitPower(satellite);
    }

    public void CheckBrownoutFirmware(Satellite satellite)
    {
        deviceChecks.RefreshNetwork(satellite);
    }

    public Task UpdateX2DimmerFaultCodeAsync(Keypad keypad)
    {
        return deviceChecks.EnableKeypad(keypad);
    }

    public Task UpdateDimmerFaultCodeAsync(DistributedController controller)
    {
        return deviceChecks.UpdateSatelliteTransmitPower(controller);
    }
}
