using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using E = Oblania.Data.Entities;

/// <summary>
/// The publish and detail screens' calls on the installation's connection.
/// </summary>
public partial interface AppContext
{
    /// <summary>Publishes a device set to the installation's devices.</summary>
    IPublishOperations Synchronizer { get; }

    /// <summary>The lighting changes waiting to go out, flushed before a retry publishes.</summary>
    IPublishHandler PublishHandler { get; }

    /// <summary>
    /// Opens the installation's connection to its hubs (the detail screen's start; the index is the one the
    /// installation list opened it under); a ProvisioningException lists the hubs it could not reach.
    /// </summary>
    Task ConnectAsync(E.Location location, int index, bool force);

    /// <summary>The hub timestamp check the detail screen runs on entering a secure installation.</summary>
    IInstallationSyncCheck SyncManager { get; }

    /// <summary>Hub removal (the detail screen's installation delete).</summary>
    IHubDeprovisioning SatelliteCloudService { get; }

    /// <summary>Discovery and provisioning of a replacement device (the detail screen's device replacement).</summary>
    IDeviceReplacement SystemController { get; }

    /// <summary>Hands the level changes another lamp service (the detail screen's remote one).</summary>
    void SetLightingService(ILightControl lightingService);

    /// <summary>The hubs' remote access (the detail screen's remote access switch).</summary>
    IHubRemoteAccess HubService { get; }

    /// <summary>Before the remote access is tried again: the hubs checked again (failures thrown when asked).</summary>
    Task SaveChanges(bool published);

    /// <summary>The lamp service over the installation's hubs reached remotely (the remote switch's SyncStatusService).</summary>
    Task<ILightControl> CreateRemoteAsync(RemoteSettings settings, E.Location location);

    /// <summary>
    /// The channel change's commit: the hub's network moves the devices staged onto the pending network there (setup
    /// MoveStagedDevices), the hub's controller found as the option says.
    /// </summary>
    Oblania.Controller.Response.GenericHandler MoveStagedDevices(E.Device hub, DeviceLookupOption option);

    /// <summary>The channel change's commit on an installation reached through its N1: its connection opened again.</summary>
    Task FixN1(E.Location location, int index, bool force);

    /// <summary>The channel change's commit on a hub installation: the hub joins the pending network.</summary>
    IHubChannelChange SatelliteClouds { get; }

    /// <summary>The hubs' IP settings (the device settings' IP option).</summary>
    IHubIpSettings Hubs { get; }
}

/// <summary>How the channel change finds the hub's controller: None reads no link again (the registry's cached entry).</summary>
public enum DeviceLookupOption
{
    None = ReadMode.Cached
}

public interface IHubChannelChange
{
    /// <summary>The hub joins the network (its channel, PAN and key); reconnect also sets its security again.</summary>
    Task FixSatelliteCloud(E.SatelliteCloud hub, E.Network network, bool reconnect);
}

public interface IHubIpSettings
{
    /// <summary>
    /// Sends the hub the addressing its entity holds (a fixed address, gateway and mask, or DHCP); applyImmediately
    /// has it renew its address now rather than at its next reboot.
    /// </summary>
    Task ApplyIpSettingsAsync(E.SatelliteCloud hub, bool applyImmediately);
}

public interface IHubRemoteAccess
{
    /// <summary>Remote access turned on or off on each hub (008's ICloudManager.SetCloudStates).</summary>
    Task SaveRemoteAccessStatus(IEnumerable<E.SatelliteCloud> hubs, bool enabled);
}

public partial interface IHubProvisioning
{
    /// <summary>
    /// The devices (null: none kept) reassigned to the network, as a replacement joins it or the network is rejoined
    /// after a cancelled one (008's ReassignDevices; refresh keeps the discovered list).
    /// </summary>
    Task SetNetworkForDevicesAsync(IEnumerable<E.Device> devices, E.Network network, bool refresh);
}

public partial interface IDimmerOperations
{
    /// <summary>Ends a deprovisioning publish: the hubs' device tables synchronized with the devices left.</summary>
    Task FinalizeAsync();
}

public interface IDeviceReplacement
{
    /// <summary>The hubs the last discovery found.</summary>
    Task<IEnumerable<E.SatelliteCloud>> GetDiscoveredClouds();

    /// <summary>Runs a discovery on the network.</summary>
    Task FakeNetworkDiscovery(E.Network network);

    /// <summary>The discovered device of that serial number on the network, or null.</summary>
    Task<E.Device> FakeDeviceDiscovery(string serialNumber, E.Network network);

    /// <summary>Provisions the satellite's lamps again (a color lamp's replacement).</summary>
    Task ProvisionFakeDevice(E.Satellite satellite);

    /// <summary>Provisions the replacement in the replaced device's place.</summary>
    Task ProvisionFakeDevice(E.Device replaced, E.Device replacement);

    /// <summary>Stores a new sync timestamp on the installation's timestamp device (force: even when the check failed).</summary>
    Task ManualSyncService(Oblania.Data.Services.IPersistenceService persistenceService, bool force);

    /// <summary>Takes every device but the given ones (none: all) off the network's discovery list, so it rejoins.</summary>
    Task ClearAllButDevicesInNetwork(IEnumerable<E.Device> devices, E.Network network);
}

public interface IInstallationSyncCheck
{
    /// <summary>Compares the location's last connection with the timestamp its timestamp device stores.</summary>
    Task<InstallationSnapshot> GetSyncSnapshotAsync(E.Location location);

    /// <summary>Stores a new timestamp on the device and the location (force: even when the check failed).</summary>
    Task<bool> ConfirmSyncAsync(Oblania.Data.Services.IPersistenceService persistenceService, bool force);
}

public interface IHubDeprovisioning
{
    Task DeprovisionAsync(E.SatelliteCloud satelliteCloud);
}

public interface IPublishOperations
{
    /// <summary>
    /// Sends the device set to the devices and answers one failure for each device it did not reach or that
    /// refused a command.
    /// </summary>
    Task<IEnumerable<DeviceResult<E.Device>>> PublishAsync(E.Location location, ISet<E.Device> devices, DeviceSet deviceSet, IProgress<int> progress,
        bool forceFullPublish, bool resendUnchanged, bool skipVerify, bool extraFlag1, bool? extraFlag2);
}

public interface IPublishHandler
{
    Task FlushPendingTransitions();
}
