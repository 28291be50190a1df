/*
 * Keeps a registry of SatelliteCloud hubs, each mapped to a remote controller, a local controller
 * and a cloud session, and answers controller, session and status lookups for devices, networks
 * and groups from it. SetPowerAsync and ResetAllAsync both feed VerifyControllersAsync. It
 * heartbeats hubs that are already connected, then runs DiscoverHubsAsync and
 * ConnectMatchingHubAsync for the rest, and ConnectMatchingHubAsync hands each found hub to
 * AddControllerAsync to ping it, open both links, read its network settings and open a session.
 * Each connection attempt ends with an entry in Entries: a real one on success, or a simulated
 * fake one carrying the failure status. Lookups fall back to the shared Unconnected controller
 * when no entry matches, and replacing or removing an entry disposes the old one.
 */
using StatusCodes = EnumCodec;
using MessageInterface = CommandFactory;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Schedulers;

using Oblania.Data.Entities;

using Oblania.UI.Reporting;

using Oblania.Controller.Response;

public partial class CloudHub : IDeviceRegistry, IEnumerable<DeviceController>, IDisposable
{
    /// <summary>
    /// Stores each controller that we know about, indexed by
    /// the SatelliteCloud that the controller talks to.
    /// </summary>
    protected readonly ConcurrentDictionary<SatelliteCloud, ControllerEntry> Entries;

    /// <summary>
    /// Session supplied to the constructor and exposed through Hub. It may be null, and
    /// GetHubSessionAsync then yields a null session instead of calling it.
    /// </summary>
    protected readonly ControllerSession Hub2;

    /// <summary>
    /// Created on first use by GetScheduler, and disposed and reset to null by ReleaseAll so that
    /// the next call builds a fresh one.
    /// </summary>
    private TaskScheduler scheduler;

    /// <summary>
    /// Returned for devices that have no controller of their own.
    /// </summary>
    protected readonly DeviceController Unconnected;

    /// <summary>
    /// Gets the session object that we use to talk to the cloud service.
    /// </summary>
    public ControllerSession Hub
    {
        get { return Hub2; }
    }

    /// <summary>
    /// Held for the whole of DiscoverHubsAsync through a using block, so the gate is released even
    /// if a discovery call throws.
    /// </summary>
    private ThrottleGate discoveryGate = new ThrottleGate(1);

    /// <summary>
    /// Hubs found by the previous discovery. DiscoverHubsAsync passes them to RefreshHubsAsync as
    /// the starting point of the next discovery.
    /// </summary>
    private List<DiscoveredSatelliteCloud> knownHubs = new List<DiscoveredSatelliteCloud>();

    /// <summary>
    /// Network address of each hub matched by serial number in ConnectMatchingHubAsync. A cloud
    /// that was never matched has no key here.
    /// </summary>
    private Dictionary<SatelliteCloud, string> hubKeys = new Dictionary<SatelliteCloud, string>();

    /// <summary>
    /// Entries starts empty, so until a verification runs every lookup returns the Unconnected
    /// controller built here.
    /// </summary>
    public CloudHub(ControllerSession session)
    {
        Entries = new ConcurrentDictionary<SatelliteCloud, ControllerEntry>();
        Hub2 = session;
        // Unconnected is a simulated controller at address (0, 0), the same form AddFakeController
        // gives to failed hubs.
        PanController controller = new PanController(PanController.ControllerType.Simulated, true, null);
        controller.Name = "Unconnected";
        Unconnected = controller;
        Unconnected.SetAddress(new DeviceAddress(0, 0UL));
    }

    /// <summary>
    /// Returns true if the controller for the specified device is connected.
    /// </summary>
    public bool IsReady(Device device)
    {
        // A device with no matching entry resolves to Unconnected, so the result is then that
        // controller's own IsConnected.
        return FindForDevice(device).IsConnected;
    }

    public bool IsActive
    {
        // True only when the runtime object is a HubControllerService, never for a plain CloudHub.
        get { return this is HubControllerService; }
    }

    public string GetKey(SatelliteCloud cloud)
    {
        // Returns null for a cloud that has no key, instead of throwing as the indexer would.
        if (hubKeys.ContainsKey(cloud))
        {
            return hubKeys[cloud];
        }
        return null;
    }

    private IEnumerable<DiscoveredSatelliteCloud> KnownHubs
    {
        // Hands out an array copy, so readers never see the list change under them.
        get { return knownHubs.ToArray(); }
        // Copies the sequence it is given, so a lazy LINQ result is evaluated once here and is not
        // re-run later.
        set { knownHubs = new List<DiscoveredSatelliteCloud>(value); }
    }

    /// <summary>
    /// Only a hub given directly passes checkLocal through. A device that is not a hub is resolved
    /// to its parent hub through its network and verified without the local version check. A device
    /// with no network does nothing.
    /// </summary>
    public virtual async Task SetPowerAsync(Device device, bool throwOnFailure, bool checkLocal = false)
    {
        if (device is SatelliteCloud)
        {
            List<SatelliteCloud> clouds = new List<SatelliteCloud>();
            clouds.Add(device as SatelliteCloud);
            await VerifyControllersAsync(clouds, throwOnFailure, 2, checkLocal);
        }
        else if (device.Network != null)
        {
            List<SatelliteCloud> networkClouds = new List<SatelliteCloud>();
            // FindEntry returns a pair with a null Key when no hub owns the network, and that null
            // Key goes into the list unchanged.
            networkClouds.Add(FindEntry(device.Network).Key);
            await VerifyControllersAsync(networkClouds, throwOnFailure, 2, false);
        }
    }

    /// <summary>
    /// Devices without a network are skipped, and Distinct collapses devices that share a network
    /// so that each network is resolved to its hub once.
    /// </summary>
    public async Task SetPowerAsync(IEnumerable<Device> devices, bool throwOnFailure)
    {
        await VerifyControllersAsync(
            devices.Where(d => d.Network != null)
                   .Select(d => d.Network)
                   .Distinct()
                   .Select(n => FindEntry(n).Key),
            throwOnFailure, 2, false);
    }

    public async Task SetPowerAsync(Network network, bool throwOnFailure)
    {
        // A null network returns at once without verifying anything.
        if (network == null)
        {
            return;
        }
        List<SatelliteCloud> clouds = new List<SatelliteCloud>();
        clouds.Add(FindEntry(network).Key);
        await VerifyControllersAsync(clouds, throwOnFailure, 2, false);
    }

    /// <summary>
    /// Null networks are dropped and duplicates removed before each network is mapped to its hub.
    /// </summary>
    public async Task SetPowerAsync(IEnumerable<Network> networks, bool throwOnFailure)
    {
        await VerifyControllersAsync(
            networks.Where(n => n != null)
                    .Distinct()
                    .Select(n => FindEntry(n).Key),
            throwOnFailure, 2, false);
    }

    /// <summary>
    /// Verifies controllers by attempting a connection.
    /// </summary>
    public async Task ResetAllAsync(bool throwOnFailure, bool retainUnconnected, bool removeDisconnected = false, int passes = 2, bool force = false)
    {
        // The Keys snapshot is copied with ToList before any entry is removed. Removal is decided
        // by the cloud's own Status, not by whether its local controller is connected.
        if (removeDisconnected)
        {
            foreach (SatelliteCloud cloud in Entries.Keys.Where(c => c.Status != Device.DeviceStatus.Connected).ToList())
            {
                RemoveEntry(cloud);
            }
        }
        // Starts from hubs whose local controller is connected. If retainUnconnected is set, hubs
        // whose local controller is not connected are added too, so every remaining entry is
        // rechecked.
        List<SatelliteCloud> clouds = new List<SatelliteCloud>(ConnectedClouds);
        if (retainUnconnected)
        {
            clouds.AddRange(Entries.Where(e => !e.Value.LocalController.IsConnected).Select(e => e.Key));
        }
        // force becomes checkLocal, which adds the local version-info check to each pass.
        await VerifyControllersAsync(clouds, throwOnFailure, passes, force);
    }

    private FrameResponse SendHeartbeat(DeviceController controller)
    {
        // Heartbeat is sent through the given controller to address (0, 0), and the response gets
        // a custom timeout of 1000 before the caller awaits it.
        FrameResponse response = controller.Heartbeat(new DeviceAddress(0, 0UL));
        response.SetCustomTimeout(1000);
        return response;
    }

    private VersionInfoResponse RequestVersionInfo(DeviceController controller, SatelliteCloud cloud)
    {
        // The target comes from DeviceExtensions.SatelliteCloudControlTarget for this cloud, and
        // the caller awaits the response's Task.
        VersionInfoResponse response = controller.GetVersionInfo(DeviceExtensions.SatelliteCloudControlTarget(cloud));
        return response;
    }

    /// <summary>
    /// Makes at most two discovery passes and stops as soon as every requested serial number
    /// appears. Pass 0 queries only the hubs of the location; pass 1 adds a broadcast discovery. If
    /// clouds is empty, All is true and the loop breaks before clouds.First() is reached.
    /// </summary>
    protected virtual async Task<IEnumerable<DiscoveredSatelliteCloud>> DiscoverHubsAsync(IList<SatelliteCloud> clouds)
    {
        IEnumerable<DiscoveredSatelliteCloud> discovered;
        using (await discoveryGate.EnterAsync())
        {
            // Refreshes the hubs found last time first, which is often enough for the loop to end
            // before it sends any discovery queries.
            discovered = (await Hub2.RefreshHubsAsync(KnownHubs, default(CancellationToken))).ToArray();
            for (int pass = 0; pass < 2; pass++)
            {
                if (clouds.All(c => discovered.Select(h => h.SerialNumber).Contains(c.SerialNumber)))
                {
                    break;
                }
                AppLog.Default.Info("Discovering Hubs -- pass {0}", pass + 1);
                // On pass 0 an already-completed empty result stands in for the broadcast, so that
                // the WhenAll and Union below handle both passes the same way.
                Task<IEnumerable<DiscoveredSatelliteCloud>> broadcast = pass <= 0
                    ? Task.FromResult<IEnumerable<DiscoveredSatelliteCloud>>(new DiscoveredSatelliteCloud[0])
                    : Hub2.DiscoverHubsAsync(default(CancellationToken), DiscoveryMode.Default);
                Task<IEnumerable<DiscoveredSatelliteCloud>> located = Hub2.DiscoverLocationHubsAsync(
                    clouds.First().Location.Id, default(CancellationToken), DiscoveryMode.Default, false);
                await Task.WhenAll(broadcast, located);
                IEnumerable<DiscoveredSatelliteCloud> found = broadcast.Result.Union(located.Result);
                // Results build up across passes, so a hub found on pass 0 is still present after
                // pass 1.
                discovered = discovered.Union(found).ToList();
                AppLog.Default.Info("Found {0} Hubs", discovered.Count());
            }
            // Saves the combined result so the next call starts its refresh from it.
            KnownHubs = discovered;
        }
        return discovered;
    }

    /// <summary>
    /// Runs up to attempts heartbeat rounds and then connects whatever is still unconfirmed. For
    /// example, with clouds A and B and checkLocal false: in round 0, A's local controller is
    /// connected and its heartbeat succeeds, so A leaves expectedClouds; B is not connected, is not
    /// pinged, and stays. B is then discovered and connected, and is reported unavailable only if
    /// its entry is still disconnected afterwards.
    /// </summary>
    private async Task VerifyControllersAsync(IEnumerable<SatelliteCloud> clouds, bool throwOnFailure, int attempts = 2, bool checkLocal = false)
    {
        using (new TraceScope("VerifyControllersInternal"))
        {
            // Two separate copies: expectedClouds tracks hubs still waiting for a heartbeat, and
            // remainingClouds tracks hubs still waiting for the local version check.
            List<SatelliteCloud> expectedClouds = clouds.ToList();
            List<SatelliteCloud> remainingClouds = clouds.ToList();
            if (!checkLocal)
            {
                // With no local check nothing is left to confirm locally, so the report further
                // down stays empty.
                remainingClouds.Clear();
            }

            for (int attempt = 0; attempt < attempts; attempt++)
            {
                // Only hubs whose local controller is connected are heartbeated, and the heartbeat
                // goes through the remote controller. Entries[c] throws KeyNotFoundException for a
                // cloud that has no entry.
                KeyValuePair<SatelliteCloud, FrameResponse>[] entriesToCheck = expectedClouds
                    .Where(c => Entries[c].LocalController.IsConnected)
                    .Select(c => new KeyValuePair<SatelliteCloud, FrameResponse>(c, SendHeartbeat(Entries[c].RemoteController)))
                    .ToArray();
                // All heartbeats run together; the round waits only for the slowest one.
                await Task.WhenAll(entriesToCheck.Select(p => p.Value.Task));
                foreach (KeyValuePair<SatelliteCloud, FrameResponse> pair in entriesToCheck.Where(p => p.Value.WasSuccessful()))
                {
                    // Hubs confirmed here are not checked again in later rounds.
                    expectedClouds.Remove(pair.Key);
                }

                if (checkLocal)
                {
                    KeyValuePair<SatelliteCloud, VersionInfoResponse>[] configsToCheck = remainingClouds
                        .Where(c => Entries[c].LocalController.IsConnected)
                        .Select(c => new KeyValuePair<SatelliteCloud, VersionInfoResponse>(c, RequestVersionInfo(Entries[c].LocalController, c)))
                        .ToArray();
                    // Version-info requests go through each hub's local controller and are awaited
                    // together, in the same way as the heartbeats.
                    await Task.WhenAll(configsToCheck.Select(p => p.Value.Task));
                    foreach (KeyValuePair<SatelliteCloud, VersionInfoResponse> pair in configsToCheck.Where(p => p.Value.WasSuccessful()))
                    {
                        remainingClouds.Remove(pair.Key);
                    }
                }
            }

            // Every hub answered a heartbeat, so no discovery is needed and only the local-check
            // results remain to report.
            if (!expectedClouds.Any())
            {
                AppLog.Default.Info("VerifyControllersInternal:  found all expected hubs!");
                if (remainingClouds.Any())
                {
                    AppLog.Default.Info("local controller test failed on these hubs:");
                    foreach (SatelliteCloud cloud in remainingClouds)
                    {
                        AppLog.Default.Info("  {0}", cloud.SerialNumber);
                    }
                    if (throwOnFailure)
                    {
                        // One error per hub that failed the local version check.
                        throw new ProvisioningException(remainingClouds.Select(c => new DongleCommunicationError<SatelliteCloud>(c, "")));
                    }
                }
                return;
            }

            AppLog.Default.Info("VerifyControllersInternal:  attempting connection to {0} hubs", expectedClouds.Count);
            // Only the hubs that never answered are looked up and reconnected.
            IEnumerable<DiscoveredSatelliteCloud> hubs = await DiscoverHubsAsync(expectedClouds);
            try
            {
                // Connection exceptions are only logged here. Whether a hub counts as unavailable
                // is decided afterwards from the state of its entry.
                await Task.WhenAll(expectedClouds.Select(c => ConnectMatchingHubAsync(c, hubs)));
            }
            catch (Exception ex)
            {
                AppLog.Default.Info("Exception from VerifyControllersHelper: {0}", ex.Message);
            }

            // A hub counts as unavailable when its entry's local controller is still disconnected
            // after the connection attempt, fake entries included.
            IEnumerable<SatelliteCloud> unavailableClouds = DisconnectedClouds.Where(c => expectedClouds.Contains(c));
            if (unavailableClouds.Any())
            {
                AppLog.Default.Info("One or more hubs is unavailable:");
                foreach (SatelliteCloud cloud in unavailableClouds)
                {
                    AppLog.Default.Info("  {0}", cloud.SerialNumber);
                }
                if (throwOnFailure)
                {
                    throw new ProvisioningException(unavailableClouds.Select(c => new DongleCommunicationError<SatelliteCloud>(c, "")));
                }
            }
        }
    }

    /// <summary>
    /// Matches the discovered hub by serial number. A match stores its address and runs
    /// AddControllerAsync without rethrowing, so a failure leaves a fake entry rather than an
    /// exception; no match stores a fake entry with NotDiscovered.
    /// </summary>
    protected virtual async Task ConnectMatchingHubAsync(SatelliteCloud cloud, IEnumerable<DiscoveredSatelliteCloud> hubs)
    {
        DiscoveredSatelliteCloud hub = hubs.FirstOrDefault(h => h.SerialNumber == cloud.SerialNumber);
        if (hub != null)
        {
            hubKeys[cloud] = hub.Address;
            await AddControllerAsync(cloud, hub, false);
        }
        else
        {
            AppLog.Default.Info("Did not discover hub {0}", cloud.SerialNumber);
            AddFakeController(cloud, LinkStateCodes.N4StatusCode.NotDiscovered);
        }
    }

    /// <summary>
    /// Pings a host to test whether a hub is reachable.
    /// </summary>
    /// <param name="host">the address to ping</param>
    /// <returns>true if the host is reachable within 2 tries</returns>
    private async Task<bool> PingAsync(string host)
    {
        Ping ping = new Ping();
        // Two tries, each with a 1000 ms timeout; the first successful reply returns true at once.
        for (int attempt = 0; attempt < 2; attempt++)
        {
            AppLog.Default.Info("pinging {0} (try {1})", host, attempt + 1);
            // An exception from SendPingAsync, for example for a host that cannot be resolved,
            // propagates to the caller instead of counting as a failed try.
            PingReply reply = await ping.SendPingAsync(host, 1000);
            if (reply.Status == IPStatus.Success)
            {
                AppLog.Default.Info("ping to {0} SUCCEEDED", host);
                return true;
            }
        }
        AppLog.Default.Info("ping to {0} FAILED", host);
        return false;
    }

    /// <summary>
    /// Attempt a connection to the given satellite.
    /// </summary>
    /// <remarks>
    /// On success, we'll insert the controllers into the controllers collection.
    /// On failure, a fake controller carrying the failure status takes its place.
    /// </remarks>
    public virtual async Task AddControllerAsync(SatelliteCloud cloud, DiscoveredSatelliteCloud hub, bool rethrow)
    {
        // Set before any connection step, so a cloud keeps its discovery data even when the
        // connection fails.
        cloud.ProvisioningInfo = hub;
        byte[] ketranetKey = new byte[16];
        // A 16-byte array is used as the key unless the cloud is provisioned and its location
        // carries a key of its own.
        if (cloud.IsProvisioned && cloud.Location.KetranetKey != null)
        {
            ketranetKey = cloud.Location.KetranetKey;
        }
        Exception error = null;
        // Each failing step sets status just before throwing. The finally block then records
        // whatever value status holds, and an exception raised before any assignment leaves it at
        // Ok.
        LinkStateCodes.N4StatusCode status = LinkStateCodes.N4StatusCode.Ok;
        try
        {
            bool pinged = await PingAsync(hub.Address);
            if (!pinged)
            {
                status = LinkStateCodes.N4StatusCode.PingFailed;
                AppLog.Default.Info("Unable to ping hub {0}", cloud.SerialNumber);
                throw new ProvisioningException(new DongleCommunicationError<SatelliteCloud>(cloud, "Can't ping N4!"));
            }

            bool isRemoteReady = true;
            // With PlainLinkPort 0 the remote link uses RemoteSettings. Otherwise it uses
            // LocalSettings on that port, so the remote link is then also a plain link.
            ControllerSettings remoteSettings = PlainLinkPort == 0 ? (ControllerSettings)new RemoteSettings(hub.Address, ketranetKey)
                : new LocalSettings(hub.Address, ketranetKey) { Port = PlainLinkPort };
            remoteSettings.SerialNumber = cloud.SerialNumber;
            // isRemoteReady is always true here, so both links are marked reachable.
            remoteSettings.IsReachable = isRemoteReady;
            PanController remoteLink = new PanController(remoteSettings);
            remoteLink.Name = "Remote for " + cloud.SerialNumber;
            await remoteLink.ConnectAsync();
            remoteLink.LongAddress = cloud.LongAddress;
            // Connection state is checked after ConnectAsync. On failure the link is closed before
            // throwing, so no open link is left behind.
            if (!remoteLink.IsConnected)
            {
                remoteLink.Close();
                AppLog.Default.Info("Unable to init remote usb connection to hub {0}", cloud.SerialNumber);
                status = LinkStateCodes.N4StatusCode.ConnectFailed;
                throw new ProvisioningException(new DongleCommunicationError<SatelliteCloud>(cloud, "N4 Remote KC init failed!"));
            }
            remoteLink.SetAddress(DeviceExtensions.ToDeviceParams(cloud));

            LocalSettings localSettings = new LocalSettings(hub.Address, ketranetKey);
            // Keeps the default port of LocalSettings unless PlainLinkPort names one.
            localSettings.Port = PlainLinkPort == 0 ? localSettings.Port : PlainLinkPort;
            localSettings.SerialNumber = cloud.SerialNumber;
            localSettings.IsReachable = isRemoteReady;
            PanController localLink = new PanController(localSettings);
            localLink.Name = "Local for " + cloud.SerialNumber;
            await localLink.ConnectAsync();
            localLink.SetAddress(new DeviceAddress(cloud.LogicalAddress, 0UL), cloud.LogicalAddress, StatusCodes.InterfaceType.Ketranet);
            localLink.LongAddress = cloud.LongAddress;

            // The satellite-parameter request confirms that the local link works, not just that it
            // connected.
            GenericHandler handler = await localLink.GetSatelliteParams(localLink.LocalAddress);
            if (!localLink.IsConnected || handler.WasNotSuccessful())
            {
                // Read before Close, so the choice between ConnectFailed and ParamsFailed does not
                // depend on what Close does to IsConnected.
                bool localConnected = localLink.IsConnected;
                localLink.Close();
                remoteLink.Close();
                if (!localConnected)
                {
                    AppLog.Default.Info("Unable to init ketranet connection to hub {0}", cloud.SerialNumber);
                    status = LinkStateCodes.N4StatusCode.ConnectFailed;
                    throw new ProvisioningException(new DongleCommunicationError<SatelliteCloud>(cloud, "N4 Local KC init failed!"));
                }
                AppLog.Default.Info("Ketranet GetSatelliteParams failed to hub {0}", cloud.SerialNumber);
                status = LinkStateCodes.N4StatusCode.ParamsFailed;
                throw new ProvisioningException(new DongleCommunicationError<SatelliteCloud>(cloud, "N4 KC was fine, but GetSatelliteParams failed!"));
            }

            ParamsResponse paramsHandler = localLink.GetNetworkParams(
                new ChannelAddress(DeviceExtensions.ToDeviceParams(cloud), 0, 0, MessageInterface.OBLANIA_MESSAGE_INTERFACE.NETWORK_PARAMS),
                StatusCodes.TNetworkInterfaceType.Default);
            // A failed network-params read is not fatal: connection continues and the static IP
            // fields of the cloud are left as they were.
            await paramsHandler;
            if (paramsHandler.WasSuccessful())
            {
                SatelliteParams satelliteParams = paramsHandler.Params;
                // AddressMode 0 is treated as static addressing; any other value clears
                // StaticIpEnabled.
                cloud.StaticIpEnabled = satelliteParams.AddressMode == 0;
                if (cloud.StaticIpEnabled)
                {
                    // Each value is reversed after BitConverter.GetBytes so its high byte becomes
                    // the first octet. On a little-endian machine 0xC0A80001 gives bytes 01 00 A8
                    // C0, reversed to C0 A8 00 01, which prints as 192.168.0.1.
                    cloud.StaticIp = new IPAddress(Enumerable.Reverse(BitConverter.GetBytes(satelliteParams.StaticIp)).ToArray()).ToString();
                    cloud.StaticSubnetMask = new IPAddress(Enumerable.Reverse(BitConverter.GetBytes(satelliteParams.SubnetMask)).ToArray()).ToString();
                    cloud.StaticGateway = new IPAddress(Enumerable.Reverse(BitConverter.GetBytes(satelliteParams.Gateway)).ToArray()).ToString();
                }
            }

            try
            {
                // The session is opened last, so an entry is stored only once both links and the
                // session are ready.
                CommandResult session = await GetHubSessionAsync(hub);
                ControllerEntry entry = new ControllerEntry(remoteLink, localLink, session, LinkStateCodes.N4StatusCode.Ok);
                // Replacing an entry disposes the old one, closing its links and session before
                // the new entry takes its place.
                Entries.AddOrUpdate(cloud, entry, (key, existing) =>
                {
                    existing.Dispose();
                    return entry;
                });
            }
            catch (Exception ex)
            {
                if (ex is CloudFaultException)
                {
                    // A cloud fault keeps its own status code and is wrapped as a
                    // ProvisioningException. Any other exception records Unknown.
                    status = (ex as CloudFaultException).StatusCode;
                    ex = new ProvisioningException(new DongleCommunicationError<SatelliteCloud>(cloud, ex.Message));
                }
                else
                {
                    status = LinkStateCodes.N4StatusCode.Unknown;
                }
                // Both links are closed before the exception leaves, because no entry owns them
                // yet.
                localLink.Close();
                remoteLink.Close();
                throw ex;
            }
        }
        catch (Exception ex)
        {
            AppLog.Default.Info("Exception in AddController when connecting to {0}: {1}", cloud.SerialNumber, ex.Message);
            // The error is kept instead of rethrown, so that the finally block can store the fake
            // entry first.
            error = ex;
        }
        finally
        {
            if (error != null)
            {
                // Every failure ends with a fake entry carrying status, so DisconnectedClouds and
                // GetStatus report this hub. The exception reaches the caller only when rethrow is
                // set.
                AddFakeController(cloud, status);
                if (rethrow)
                {
                    throw error;
                }
            }
        }
    }

    /// <summary>
    /// The port of the LocalHubHost setting (a host, or host:port, port 8125 by default): a hub's links and its session
    /// open as plain links on it. 0 when the setting names no host: the hub's own links (the keyed TLS link on 8124, the
    /// plain link on 8125).
    /// </summary>
    internal static int PlainLinkPort
    {
        get
        {
            string[] host = Oblania.MockUp.Properties.Settings.Default.LocalHubHost.Split(':');
            // Worked cases: an empty setting splits to [""] and gives 0; "myhost" gives 8125;
            // "myhost:9000" gives 9000. A non-numeric port makes int.Parse throw FormatException.
            return host[0].Length == 0 ? 0 : host.Length > 1 ? int.Parse(host[1]) : 8125;
        }
    }

    /// <summary>
    /// Creates a fake controller for a satellite.
    /// </summary>
    /// <param name="cloud">the satellite</param>
    /// <param name="status">the status to report for this satellite</param>
    public void AddFakeController(SatelliteCloud cloud, LinkStateCodes.N4StatusCode status = LinkStateCodes.N4StatusCode.Ok)
    {
        DeviceController fake;
        // The same simulated controller is used as both remote and local, which
        // ControllerEntry.Dispose detects so that it closes it only once.
        PanController controller = new PanController(PanController.ControllerType.Simulated, true, null);
        controller.Name = "Fake KC for " + cloud.SerialNumber;
        fake = controller;
        fake.SetAddress(new DeviceAddress(0, 0UL));
        // A fake entry has no session, so session lookups for this hub return null.
        ControllerEntry entry = new ControllerEntry(fake, fake, null, status);
        Entries.AddOrUpdate(cloud, entry, (key, existing) =>
        {
            existing.Dispose();
            return entry;
        });
    }

    /// <summary>
    /// Adds a pre-existing controller.
    /// Don't use this unless you really know what you're doing!
    /// </summary>
    /// <param name="cloud">the satellite this controller is for</param>
    /// <param name="remote">
    /// the controller that we use to talk directly to this satellite
    /// </param>
    /// <param name="local">
    /// the controller that we use to talk to other Ketranet hubs
    /// </param>
    /// <param name="session"></param>
    internal void AddOrUpdateEntry(SatelliteCloud cloud, DeviceController remote, DeviceController local, CommandResult session)
    {
        // The new entry's status is always Ok, whatever the state of the controllers passed in.
        ControllerEntry entry = new ControllerEntry(remote, local, session, LinkStateCodes.N4StatusCode.Ok);
        // ConcurrentDictionary may run the update delegate more than once under contention. Each
        // run disposes the existing entry it was given.
        Entries.AddOrUpdate(cloud, entry, (key, existing) =>
        {
            existing.Dispose();
            return entry;
        });
    }

    protected virtual async Task<CommandResult> GetHubSessionAsync(DiscoveredSatelliteCloud hub)
    {
        // With no cloud session, entries are created with a null Session instead of failing.
        if (Hub2 == null)
        {
            return null;
        }
        return await Hub2.OpenSessionAsync(hub, default(CancellationToken), true);
    }

    /// <summary>
    /// Shortcut for retrieving a Controller based on a Device
    /// </summary>
    /// <remarks>E.G. myControllers[someDevice]</remarks>
    public DeviceController this[Device dev]
    {
        get { return FindForDevice(dev); }
    }

    public DeviceController this[Network net]
    {
        get { return FindForNetwork(net); }
    }

    /// <summary>
    /// Returns the task scheduler associated with this controller.
    /// </summary>
    /// <remarks>
    /// We create a task scheduler with 1 as its maximum concurrency,
    /// setting us up to only execute one task at a time.
    /// </remarks>
    public TaskScheduler GetScheduler(DeviceController controller)
    {
        // The controller argument is not used: every caller shares one scheduler, created on first
        // call with a concurrency of 1.
        return scheduler ?? (scheduler = new QueuedTaskScheduler(1));
    }

    /// <summary>
    /// Gets controllers whose SatelliteCloud hubs serve a specified group.
    /// </summary>
    public IEnumerable<DeviceController> this[Group group]
    {
        get { return FindForGroup(group); }
    }

    /// <summary>
    /// A hub itself gets its local controller. Any other device is resolved through its network to
    /// the parent hub and gets that hub's remote controller. No matching entry gives Unconnected.
    /// </summary>
    public DeviceController FindForDevice(Device device)
    {
        KeyValuePair<SatelliteCloud, ControllerEntry> entry;
        if (device is SatelliteCloud)
        {
            // A hub is looked up by comparing keys directly, not through its network.
            entry = Entries.FirstOrDefault(e => e.Key == device);
        }
        else
        {
            // A non-hub device with a null network gets a pair with a null Key and so falls
            // through to Unconnected.
            entry = FindEntry(device.Network);
        }
        if (entry.Key == null)
        {
            return Unconnected;
        }
        if (device != entry.Key)
        {
            return entry.Value.RemoteController;
        }
        return entry.Value.LocalController;
    }

    /// <summary>
    /// Here the choice depends only on mode: Live gives the local controller, and every other mode
    /// gives the remote one, for hubs and for other devices alike.
    /// </summary>
    public virtual DeviceController FindForDevice(Device device, ReadMode mode)
    {
        KeyValuePair<SatelliteCloud, ControllerEntry> entry;
        if (device is SatelliteCloud)
        {
            entry = Entries.FirstOrDefault(e => e.Key == device);
        }
        else
        {
            entry = FindEntry(device.Network);
        }
        if (entry.Key == null)
        {
            return Unconnected;
        }
        if (mode != ReadMode.Live)
        {
            return entry.Value.RemoteController;
        }
        return entry.Value.LocalController;
    }

    /// <summary>
    /// Always returns the remote controller of the network's hub, or Unconnected when no hub owns
    /// the network.
    /// </summary>
    public DeviceController FindForNetwork(Network network)
    {
        KeyValuePair<SatelliteCloud, ControllerEntry> entry = FindEntry(network);
        if (entry.Key != null)
        {
            return entry.Value.RemoteController;
        }
        return Unconnected;
    }

    /// <summary>
    /// Same lookup as the one-argument overload, but ReadMode.Live selects the local controller
    /// instead.
    /// </summary>
    public DeviceController FindForNetwork(Network network, ReadMode mode)
    {
        KeyValuePair<SatelliteCloud, ControllerEntry> entry = FindEntry(network);
        if (entry.Key == null)
        {
            return Unconnected;
        }
        if (mode != ReadMode.Live)
        {
            return entry.Value.RemoteController;
        }
        return entry.Value.LocalController;
    }

    /// <summary>
    /// A network belongs to the hub whose Id equals the network's ParentDeviceId. Both a null
    /// network and no match give a pair with a null Key, which is what callers test.
    /// </summary>
    private KeyValuePair<SatelliteCloud, ControllerEntry> FindEntry(Network network)
    {
        if (network == null)
        {
            return new KeyValuePair<SatelliteCloud, ControllerEntry>(null, null);
        }
        return Entries.FirstOrDefault(e => e.Key.Id == network.ParentDeviceId);
    }

    /// <summary>
    /// Explicit interface member that forwards to the public FindForGroup.
    /// </summary>
    IEnumerable<DeviceController> ILightingService.FindForGroup(Group group) => FindForGroup(group);

    /// <summary>
    /// Lazy query: it is re-evaluated over the current entries each time the result is enumerated.
    /// A hub qualifies when any device on its network has the group among its emitter groups.
    /// </summary>
    public IEnumerable<DeviceController> FindForGroup(Group group)
    {
        return Entries
            .Where(e => e.Key.Network != null && e.Key.Network.Devices.Any(d => d.AllEmitterGroups.Contains(group)))
            .Select(e => e.Value.RemoteController);
    }

    public SatelliteCloud FindCloudBySerial(string serial)
    {
        // Returns null when no hub has that serial; if several match, the first in enumeration
        // order wins.
        return Entries.FirstOrDefault(e => e.Key.SerialNumber == serial).Key;
    }

    public IEnumerator<DeviceController> GetEnumerator()
    {
        // Enumerates one remote controller per entry, fake entries included.
        return Entries.Select(e => e.Value.RemoteController).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Enumerates the satellite hubs whose local controller is connected
    /// </summary>
    public IEnumerable<SatelliteCloud> ConnectedClouds
    {
        get
        {
            // Live query over Entries; each enumeration reflects the entries and connection states
            // at that moment.
            return Entries.Where(e => e.Value.LocalController.IsConnected).Select(e => e.Key);
        }
    }

    public IEnumerable<Network> AllNetworks2
    {
        get
        {
            // Includes every entry, connected or not, and yields null for hubs that have no
            // network.
            return Entries.Select(e => e.Key.Network);
        }
    }

    public IEnumerable<Network> AllNetworks
    {
        get
        {
            // Yields only connected hubs that have a network, the same filter as
            // ConnectedNetworks.
            return Entries
                .Where(e => e.Value.LocalController.IsConnected && e.Key.Network != null)
                .Select(e => e.Key.Network);
        }
    }

    public IEnumerable<Network> ConnectedNetworks
    {
        get
        {
            return Entries
                .Where(e => e.Value.LocalController.IsConnected && e.Key.Network != null)
                .Select(e => e.Key.Network);
        }
    }

    /// <summary>
    /// Enumerates the satellite hubs whose local controller is not connected
    /// </summary>
    public IEnumerable<SatelliteCloud> DisconnectedClouds
    {
        get
        {
            // Fake entries are included here whenever their simulated local controller reports
            // itself not connected.
            return Entries.Where(e => !e.Value.LocalController.IsConnected).Select(e => e.Key);
        }
    }

    /// <summary>
    /// A hub returns the session of its own entry; any other device returns the session of its
    /// network's hub. Either may be null.
    /// </summary>
    public virtual CommandResult GetHubSession(Device device)
    {
        if (device is SatelliteCloud)
        {
            KeyValuePair<SatelliteCloud, ControllerEntry> entry = Entries.FirstOrDefault(e => e.Key == device);
            if (entry.Value != null)
            {
                return entry.Value.Session;
            }
            return null;
        }
        return GetSessionForNetwork(device.Network);
    }

    public LinkStateCodes.N4StatusCode GetStatus(SatelliteCloud cloud)
    {
        // A hub with no entry reports Unknown instead of throwing.
        if (Entries.ContainsKey(cloud))
        {
            return Entries[cloud].Status;
        }
        return LinkStateCodes.N4StatusCode.Unknown;
    }

    public CommandResult GetSessionForNetwork(Network network)
    {
        KeyValuePair<SatelliteCloud, ControllerEntry> entry = FindEntry(network);
        if (entry.Key == null)
        {
            return null;
        }
        // Can still be null for a fake entry, which never has a session.
        return entry.Value.Session;
    }

    /// <summary>
    /// Disposes of the controllers for the specified satellite
    /// </summary>
    public void DisposeEntry(SatelliteCloud cloud)
    {
        // Disposes the entry but leaves it in Entries, so lookups still return its closed
        // controllers until it is removed.
        if (Entries.ContainsKey(cloud))
        {
            Entries[cloud].Dispose();
        }
    }

    /// <summary>
    /// Removes a controller for the specified satellite and disposes of it
    /// </summary>
    public void RemoveEntry(SatelliteCloud cloud)
    {
        // Disposal comes before removal. A cloud that has no entry is simply ignored by both
        // steps.
        DisposeEntry(cloud);
        ControllerEntry removed = null;
        Entries.TryRemove(cloud, out removed);
    }

    public void RemoveDisconnected()
    {
        ControllerEntry removed;
        // The disconnected set is copied first, so removals do not change the query while it is
        // being walked.
        foreach (SatelliteCloud cloud in DisconnectedClouds.ToList())
        {
            DisposeEntry(cloud);
            removed = null;
            Entries.TryRemove(cloud, out removed);
        }
    }

    /// <summary>
    /// Disposes of all controllers
    /// </summary>
    public void ReleaseAll()
    {
        // Entries are disposed but left in the dictionary, so later lookups still find their
        // closed controllers.
        foreach (KeyValuePair<SatelliteCloud, ControllerEntry> entry in Entries)
        {
            entry.Value.Dispose();
        }
        if (scheduler is QueuedTaskScheduler)
        {
            ((QueuedTaskScheduler)scheduler).Dispose();
            scheduler = null;
        }
    }

    public void Dispose()
    {
        ReleaseAll();
    }

    // LCOV_EXCL_START
    protected class ControllerEntry : IDisposable
    {
        /// <summary>
        /// Controller used for the remote link of this hub and for the devices on its network.
        /// </summary>
        public DeviceController RemoteController;
        /// <summary>
        /// Controller for the hub's local link. For fake entries it is the same object as
        /// RemoteController.
        /// </summary>
        public DeviceController LocalController;
        /// <summary>
        /// Cloud session for this hub, or null for fake entries and when no cloud session exists.
        /// </summary>
        public CommandResult Session;

        /// <summary>
        /// the N4StatusCode associated with the controller
        /// for this satellite hub
        /// </summary>
        public LinkStateCodes.N4StatusCode Status;

        /// <summary>
        /// Takes references to the controllers and session without opening or checking anything;
        /// Dispose later closes them.
        /// </summary>
        public ControllerEntry(
            DeviceController remote,
            DeviceController local,
            CommandResult session,
            LinkStateCodes.N4StatusCode status)
        {
            RemoteController = remote;
            LocalController = local;
            Session = session;
            Status = status;
        }

        public void Dispose()
        {
            // A fake entry uses one object for both links, and this check makes sure it is closed
            // only once.
            if (!ReferenceEquals(RemoteController, LocalController))
            {
                RemoteController.Close();
            }
            LocalController.Close();
            // The session's own link to the hub is closed with them (it opens again at its next request).
            if (Session != null)
            {
                Session.Close();
            }
        }
    }
    // LCOV_EXCL_STOP
}
