using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.Controller.Response;
using Oblania.UI.Reporting;

/// <summary>
/// An open installation's connection to its hubs (the screens' AppContext). ConnectAsync builds the registry of the
/// location's provisioned hubs (008's CloudHub: each hub's local and remote controller, found by discovery through
/// the ControllerSession); the hub checks, the identify light and the lamp levels go through the hub each device's
/// network belongs to. The factory creates one for each installation it opens.
/// The services that 008 runs over the open registry (provisioning, diagnostics, the hub settings, the timestamp
/// check and the publish's location collector) are set by OpenServices (InstallationConnection.Service.cs).
/// </summary>
public partial class InstallationConnection : AppContext, IHubAddressFormatter, IIdentityOperations, IIdentifyLight,
    ILampOperations, IDimmerOperations, IPublishOperations, IPublishHandler, IDisposable
{
    private readonly ControllerSession session;

    private readonly Oblania.Data.Endpoint endpoint;

    private CloudHub registry;

    private bool opening;

    private ILightControl lightingService;

    private readonly List<Task> transitions = new List<Task>();

    private IDataSyncOperations dataSync;
    private IBroadcastOperations broadcast;
    private IDeviceStatusOperations deviceStatus;
    private IPanSetup panSetup;
    private ILocationCollector collector;

    /// <summary>
    /// The session discovers the hubs (its DiscoveryAddress) and opens their cloud sessions; the endpoint is the
    /// program's data store, where the hub services record their events.
    /// </summary>
    public InstallationConnection(ControllerSession session, Oblania.Data.Endpoint endpoint = Oblania.Data.Endpoint.Production)
    {
        this.session = session;
        this.endpoint = endpoint;
        registry = new CloudHub(session);
        OpenServices(registry);
    }

    /// <summary>The lamp service the level changes go through: the one set, else 008's over the open hubs.</summary>
    private ILightControl lighting
    {
        get { return lightingService ?? new LightingService2(registry); }
    }

    /// <summary>The installation opened last (null before ConnectAsync).</summary>
    public Location Location { get; private set; }

    /// <summary>The hubs' registry: one entry for each provisioned hub of the location.</summary>
    public CloudHub Registry { get { return registry; } }

    /// <summary>
    /// Opens the location's provisioned hubs: each is discovered and its links opened; a hub that can't be reached
    /// stays in the registry with its failure status and is listed in the ProvisioningException this throws.
    /// force also checks the local link of hubs that answer. The index (the list's channel) is not read: each
    /// network keeps its own channel.
    /// </summary>
    public async Task ConnectAsync(Location location, int index, bool force)
    {
        CloudHub hubs = IsRemoteConnection && location == Location ? registry : Open(new CloudHub(session), location);
        await VerifyAsync(() => hubs.ResetAllAsync(true, true, false, 2, force));
    }

    /// <summary>The registry of the location's provisioned hubs, to be opened, in place of the last one.</summary>
    private CloudHub Open(CloudHub hubs, Location location)
    {
        Location = location;
        foreach (SatelliteCloud cloud in location.ProvisionedHubs)
        {
            hubs.AddFakeController(cloud, LinkStateCodes.N4StatusCode.NotApplicable);
        }
        CloudHub previous = registry;
        registry = hubs;
        previous.Dispose();
        OpenServices(hubs);
        return hubs;
    }

    /// <summary>
    /// The detail screen's switch to a remote connection when no hub answers on the local network: the location's hubs
    /// are reached through the cloud's broker from now on (008's HubControllerService, opened by the next ConnectAsync,
    /// which keeps it for this location), and the lamp service goes over them. The settings (the screen's, which it
    /// never sets) aren't read: the broker is the session's environment's.
    /// </summary>
    public Task<ILightControl> CreateRemoteAsync(RemoteSettings settings, Location location)
    {
        return Task.FromResult<ILightControl>(new LightingService2(Open(new HubControllerService(session), location)));
    }

    /// <summary>Sets the services 008 runs over the registry of the opened hubs.</summary>
    partial void OpenServices(CloudHub hubs);

    private async Task VerifyAsync(Func<Task> verify)
    {
        opening = true;
        try
        {
            await verify();
        }
        finally
        {
            opening = false;
        }
    }

    /// <summary>The hubs are reached through the cloud's broker rather than on the local network.</summary>
    public bool IsRemoteConnection { get { return registry.IsActive; } }

    /// <summary>True while the hubs are being opened or checked again: hubs can't be added or removed meanwhile.</summary>
    public bool IsLocked { get { return opening; } }

    /// <summary>The devices of the hub's network can be reached (through its remote controller).</summary>
    public bool IsPartitionConnected(SatelliteCloud satelliteCloud)
    {
        return satelliteCloud.Network != null && registry.FindForNetwork(satelliteCloud.Network).IsConnected;
    }

    /// <summary>The hub itself answers on its local link.</summary>
    public bool IsHubConnected(SatelliteCloud satelliteCloud)
    {
        return registry.ConnectedClouds.Contains(satelliteCloud);
    }

    /// <summary>The hub is in the registry without a failure: it is shown available.</summary>
    public bool ShowAlcyone(SatelliteCloud satelliteCloud)
    {
        return registry.GetStatus(satelliteCloud) == LinkStateCodes.N4StatusCode.Ok;
    }

    /// <summary>Checks every hub again and reconnects the ones that dropped; force reports those still down.</summary>
    public Task UpdateStatusAsync(bool force)
    {
        return VerifyAsync(() => registry.ResetAllAsync(force, true, false, 2, force));
    }

    /// <summary>Checks the hubs of these networks; force reports those that can't be reached.</summary>
    public Task UpdateNetworksAsync(HashSet<Network> networks, bool force)
    {
        return VerifyAsync(() => registry.SetPowerAsync(networks, force));
    }

    public IHubAddressFormatter AddressFormatter { get { return this; } }

    /// <summary>The hub's static address when it has one, else the address it answered discovery from.</summary>
    public string GetIpAddress(SatelliteCloud satelliteCloud)
    {
        if (satelliteCloud.StaticIpEnabled && !string.IsNullOrEmpty(satelliteCloud.StaticIp))
        {
            return satelliteCloud.StaticIp;
        }
        DiscoveredSatelliteCloud found = satelliteCloud.ProvisioningInfo as DiscoveredSatelliteCloud;
        return registry.GetKey(satelliteCloud) ?? (found != null ? found.Address : null);
    }

    public IIdentityOperations Api { get { return this; } }

    public IIdentifyLight IdentifyLight { get { return this; } }

    public IIdentifyLight ConjureManager { get { return this; } }

    /// <summary>
    /// Starts the device's identify light; once (ytwvjtnfhu) stops it after the timeout (seconds), continuously
    /// (ytwvjtnfhv) leaves it on until StopIdentifyAsync. True when the device answered.
    /// </summary>
    public async Task<bool> StartIdentifyAsync(Device device, ushort timeout, IdentifyOptions options)
    {
        return await SetIdentityLightAsync(device, options == IdentifyOptions.ytwvjtnfhv ? 0 : timeout, null);
    }

    public Task StopIdentifyAsync(Device device)
    {
        return ResetIdentityLightAsync(device);
    }

    /// <summary>
    /// Starts the device's identify light; with seconds above 0 it is stopped after them and finished is called.
    /// </summary>
    public async Task<bool> SetIdentityLightAsync(Device device, int seconds, Action finished)
    {
        bool started = await SendIdentifyAsync(device, true);
        if (started && seconds > 0)
        {
            StopIdentifyLater(device, seconds, finished);
        }
        return started;
    }

    public async Task ResetIdentityLightAsync(Device device)
    {
        await SendIdentifyAsync(device, false);
    }

    private async void StopIdentifyLater(Device device, int seconds, Action finished)
    {
        await Task.Delay(TimeSpan.FromSeconds(seconds));
        await ResetIdentityLightAsync(device);
        finished?.Invoke();
    }

    /// <summary>
    /// The identify through the device's hub: on is its setup Identify (the controller's NotifyDevice), off the
    /// Unidentify, sent the same way (to the device's long address, the hub itself when it has none).
    /// </summary>
    private async Task<bool> SendIdentifyAsync(Device device, bool on)
    {
        DeviceController controller = registry.FindForDevice(device);
        DeviceAddress address = device.ToDeviceParams();
        if (on)
        {
            return await controller.NotifyDevice(address).SucceededAsync();
        }
        ulong target = address.LongAddress != 0 ? address.LongAddress : controller.LongAddress;
        FrameResponse response = new FrameResponse();
        controller.Send(MessageFactory.identifyRQ(new DeviceAddress2(target), 0, controller.Config), target, response);
        return await response.SucceededAsync();
    }

    public ILampOperations LampOperations { get { return this; } }

    /// <summary>Another lamp service for the level changes (the detail screen's remote one).</summary>
    public void SetLightingService(ILightControl lightingService)
    {
        this.lightingService = lightingService;
    }

    /// <summary>
    /// Sets the group's level and power through the lamp service (its arguments in its order: the sense-colour flag,
    /// the fade time and the last number, which its callers pass as 3). Stays a pending transition until done.
    /// </summary>
    public Task UpdateLampAsync(Group group, double intensity, bool power, bool fade, int delay, int attempts)
    {
        Task update = lighting.SetGroupLevelAsync(group, intensity, power, fade, (ushort)delay, (uint)attempts);
        lock (transitions)
        {
            transitions.RemoveAll(t => t.IsCompleted);
            transitions.Add(update);
        }
        return update;
    }

    /// <summary>The scene editor's group level: the same level change.</summary>
    public Task SetGroupLevelAsync(Group group, double intensity, bool isOn, bool acknowledge, int fadeTime, uint retries)
    {
        return UpdateLampAsync(group, intensity, isOn, acknowledge, fadeTime, (int)retries);
    }

    /// <summary>The lamp service itself, for the screens that send light content (the colour director's preview).</summary>
    public ILightControl CommandService { get { return lighting; } }

    public IDimmerOperations Controller { get { return this; } }

    /// <summary>Sets the dimmer's output through the lamp service, its arguments in the service's order.</summary>
    public Task SetAbsoluteIntensity(Dimmer dimmer, uint intensity, bool fade, ushort option, uint delay)
    {
        return lighting.SetDimmerLevelAsync(dimmer, intensity, fade, option, delay);
    }

    public IPublishHandler PublishHandler { get { return this; } }

    /// <summary>Waits for the lamp level changes still going out.</summary>
    public async Task FlushPendingTransitions()
    {
        Task[] pending;
        lock (transitions)
        {
            pending = transitions.ToArray();
            transitions.Clear();
        }
        await Task.WhenAll(pending);
    }

    public IPublishOperations Synchronizer { get { return this; } }

    /// <summary>
    /// Publishes the device set through the location collector of the open hubs (008's DevicePublisher, the
    /// CloudController's): the links checked, the pre-publish steps, the set's commands, the clocks and time triggers,
    /// then the hubs' data. Each flag is the collector's of the same meaning: forceFullPublish checks each device's
    /// provisioning first, resendUnchanged leaves out the pre- and post-publish steps, skipVerify leaves out the
    /// message status polling after the commands, extraFlag1 leaves out the hubs' publish; extraFlag2 names no step.
    /// The progress counts nothing the collector reports.
    /// </summary>
    public Task<IEnumerable<DeviceResult<Device>>> PublishAsync(Location location, ISet<Device> devices, DeviceSet deviceSet, IProgress<int> progress,
        bool forceFullPublish, bool resendUnchanged, bool skipVerify, bool extraFlag1, bool? extraFlag2)
    {
        return collector.CollectLocationDevices(location, devices, deviceSet, null, forceFullPublish, resendUnchanged, skipVerify, extraFlag1);
    }

    /// <summary>Closes the links to the hubs (the installation is closed).</summary>
    public void Dispose()
    {
        registry.Dispose();
    }

    public IDataSyncOperations Sync { get { return dataSync; } }

    public IBroadcastOperations Broadcast { get { return broadcast; } }

    public IDeviceStatusOperations Devices { get { return deviceStatus; } }

    public IPanSetup PanSetup { get { return panSetup; } }
}
