/*
 * Keeps a concurrent map from device items to entries that hold a command connection, a status
 * connection, an optional session and a status code, and offers lookups over it by item, address,
 * group and name. The Save, SaveAll and Flush methods all pass their items to SyncAsync. SyncAsync
 * polls connected entries for status, then sends the items that did not answer through
 * LoadItemsAsync (model refresh and discovery) and RegisterNameAsync into ConnectAsync.
 * ConnectAsync pings the host, opens both connections, reads network settings and opens a session
 * before storing the entry; on failure it stores a placeholder entry carrying the failure status.
 * Replacing or removing an entry disposes the old one, and the Find methods return DefaultDevice
 * when nothing matches.
 */
using LampProtocol = EnumCodec;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using System.Threading.Tasks.Schedulers;
using System.Net;
using System.Net.NetworkInformation;

/// <summary>
/// Contains a collection of device connections, keyed by the device items they belong to.
/// </summary>
public class DeviceRegistry : IRecordCollection, System.Collections.Generic.IEnumerable<oblania_device>, System.Collections.IEnumerable, System.IDisposable
{
    #region Protected Objects
    /// <summary>
    /// Each entry is keyed by the device item object itself. AddOrUpdate calls in this class
    /// dispose any entry they replace, so a stored entry's connections are closed when another one
    /// takes its place.
    /// </summary>
    protected readonly ConcurrentDictionary<DeviceItem, RegistryEntry> entries = new ConcurrentDictionary<DeviceItem, RegistryEntry>();
    protected readonly BridgeSettings connection;
    /// <summary>
    /// Created lazily by GetScheduler and disposed and reset to null by Clear, so a later
    /// GetScheduler call builds a fresh one.
    /// </summary>
    private TaskScheduler _taskScheduler;
    /// <summary>
    /// Returned by every Find overload when no entry matches, so callers get a placeholder
    /// connection instead of null.
    /// </summary>
    protected readonly oblania_device DefaultDevice;
    #endregion

    public BridgeSettings Connection { get { return connection; } }

    /// <summary>
    /// Its LockAsync result is held for the whole body of LoadItemsAsync, so model refresh,
    /// discovery and the write back to _savedDevices happen inside that one using block.
    /// </summary>
    private LruCache _mutex = new LruCache(1);
    private List<DeviceModel> _cachedDevices = new List<DeviceModel>();
    /// <summary>
    /// Filled by RegisterNameAsync with the host address of the model matched by name, and read by
    /// GetName.
    /// </summary>
    private Dictionary<DeviceItem, string> _knownDeviceNames = new Dictionary<DeviceItem, string>();

    public DeviceRegistry(BridgeSettings settings)
    {
        connection = settings;

        // The default device is a placeholder connection rather than an opened transport, so the
        // registry has something to return before any device connects.
        DeviceConnection D = new DeviceConnection(DeviceConnection.ConnectionKind.Placeholder, true, null);
        D.Label = ResourceStrings.GetString(25637);
        DefaultDevice = D;

        // Registers the zero channel on the placeholder, the same channel used by RequestStatus
        // and by the placeholders built in SetStatus.
        DefaultDevice.Register(new DeviceChannel((ushort)0, 0ul));
    }

    /// <summary>
    /// Gets whether the connection found for the device is connected.
    /// </summary>
    /// <param name="device"></param>
    /// <returns></returns>
    public bool Contains(Device device) { return Find(device).IsConnected; }

    /// <summary>
    /// Gets whether this registry is a message sender.
    /// </summary>
    public bool IsEmpty { get { return (this is MqttMessageSender); } }

    /// <summary>
    /// Gets the host address recorded for a device item, if it is in the local cache.
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public string GetName (DeviceItem item)
    {
        // Returns null both for items never matched to a model and for items whose lookup in
        // RegisterNameAsync found nothing.
        if (_knownDeviceNames.ContainsKey(item)) { return _knownDeviceNames[item]; }
        return null;
    }

    #region Protected data stores.
    /// <summary>
    /// The getter hands out an array copy and the setter builds a new list, so callers never share
    /// the backing list; LoadItemsAsync reads it and writes it back while holding the lock.
    /// </summary>
    private IEnumerable<DeviceModel> _savedDevices { get { return _cachedDevices.ToArray(); } set { _cachedDevices = new List<DeviceModel>(value); } }
    #endregion

    #region Retrieve/Update stored device data.

    /// <summary>
    /// A DeviceItem is synced directly and honours includeValues; any other device is mapped
    /// through its address to the registered item, and that path always syncs with includeValues
    /// false. A device with no address and not a DeviceItem does nothing.
    /// </summary>
    public virtual async Task Save(Device device, bool throwOnError, bool includeValues = false)
    {
        if (device is DeviceItem)
        {
            await SyncAsync(new List<DeviceItem> { device as DeviceItem }, throwOnError, 2, includeValues);
        }
        else if (device.Address != null)
        {
            // GetEntryForAddress returns a pair with a null key when no entry has the address's
            // device id, which the next line uses to skip the sync.
            DeviceItem Key = GetEntryForAddress(device.Address).Key;
            if (Key != null) { await SyncAsync(new List<DeviceItem> { Key }, throwOnError, 2, false); }
        }
    }

    public async Task SaveAll(IEnumerable<Device> devices, bool throwOnError)
    {
        // Addresses are deduplicated before lookup, so several devices sharing one address cause
        // one sync of that item; addresses with no registered item are dropped.
        await SyncAsync(devices.Where(x => x.Address != null).Select(x => x.Address).Distinct().Select(x => GetEntryForAddress(x).Key).Where(x => x != null), throwOnError, 2, false);
    }

    public async Task Save(AddressRecord address, bool throwOnError)
    {
        if (address != null)
        {
            DeviceItem Key = GetEntryForAddress(address).Key;
            if (Key != null) { await SyncAsync(new List<DeviceItem> { Key }, throwOnError, 2, false); }
        }
    }

    public async Task SaveAll(IEnumerable<AddressRecord> addresses, bool throwOnError)
    {
        // Null addresses are filtered first because GetEntryForAddress would return an empty pair
        // for them anyway; duplicates are removed so each item is synced once.
        await SyncAsync(addresses.Where(x => x != null).Distinct().Select(x => GetEntryForAddress(x).Key).Where(x => x != null), throwOnError, 2, false);
    }

    public async Task Flush(bool throwOnError, bool includeDisconnected, bool removeUntrackedDevices = false, int retryCount = 2, bool includeValues = false)
    {
        //Remove devices which are no longer tracked as active.
        if (removeUntrackedDevices)
        {
            // ToList takes a snapshot of the keys before RemoveEntry disposes and removes entries,
            // so removal never runs against the live key sequence.
            foreach (var Device in entries.Keys.Where(x => x.State != DeviceState.Active).ToList()) { RemoveEntry(Device); }
        }

        // Starts from the items whose status connection is connected; with includeDisconnected the
        // disconnected ones are appended, so the list then covers every entry.
        List<DeviceItem> DevList = new List<DeviceItem>(ActiveKeys2);

        if (includeDisconnected)
        {
            // Disconnected items appended here fail the connected check in SyncAsync, so they stay
            // in its pending list and go on to reconnection through LoadItemsAsync.
            DevList.AddRange(entries.Where(x => !x.Value.SecondaryDevice.IsConnected).Select(x => x.Key));
        }

        await SyncAsync(DevList, throwOnError, retryCount, includeValues);
    }

    private DeviceResult2 RequestStatus(oblania_device device)
    {
        // The status query always uses the zero channel, and the one-second timeout bounds each
        // round of the retry loop in SyncAsync.
        DeviceResult2 Request = device.RequestStatus(new DeviceChannel((ushort)0, 0ul));
        Request.SetTimeout(1000);
        return Request;
    }

    private ChannelRequest SendShadeValue(oblania_device device, DeviceItem item)
    {
        // The message content comes from the item via DeviceProtocolHelpers.ToShadeMessage;
        // SyncAsync sends it on the entry's status connection.
        ChannelRequest Request = device.SendValue(DeviceProtocolHelpers.ToShadeMessage(item));
        return Request;
    }

    protected virtual async Task<IEnumerable<DeviceModel>> LoadItemsAsync(IList<DeviceItem> items)
    {
        IEnumerable<DeviceModel> Models;

        // The items passed in must not be empty, because the discovery step below reads the
        // account of the first item.
        using (await _mutex.LockAsync())
        {
            // Refreshes the models from the saved list, so the names already known from earlier
            // calls are checked first before any discovery runs.
            Models = (await connection.RefreshModelsAsync(_savedDevices, default(CancellationToken))).ToArray();

            // At most two discovery rounds. Round one queries only the first item's account and
            // uses an empty result for general discovery; round two also runs general discovery.
            // Example: with items A and B and only A refreshed, round one finds B through the
            // account, and round two stops at the check before querying again.
            for (int i = 0; i < 2; i++)
            {
                // Stops as soon as every requested item name appears among the model names; items
                // are matched by name only.
                if (items.All(x => Models.Select(m => m.Name).Contains(x.Name))) { break; }

                LogManager.Default.LogMessageFormat(ResourceStrings.GetString(25612), i + 1);

                Task<IEnumerable<DeviceModel>> Discovered = (i <= 0)
                    ? Task.FromResult<IEnumerable<DeviceModel>>(new DeviceModel[0])
                    : connection.DiscoverAsync(default(CancellationToken), DiscoveryOptions.None);
                Task<IEnumerable<DeviceModel>> AccountModels = connection.DiscoverAccountAsync(items.First().Account.Id, default(CancellationToken), DiscoveryOptions.None, false);

                await Task.WhenAll(Discovered, AccountModels);

                // Union removes duplicates between the two result sets using DeviceModel's
                // equality, then the merged set is added to what was already known.
                IEnumerable<DeviceModel> Found = Discovered.Result.Union(AccountModels.Result);
                Models = Models.Union(Found).ToList();

                LogManager.Default.LogMessageFormat(ResourceStrings.GetString(25711), Models.Count());
            }

            // Writes the merged models back so the next call starts its refresh from them.
            _savedDevices = Models;
        }

        return Models;
    }

    private async Task SyncAsync(IEnumerable<DeviceItem> items, bool throwOnError, int retryCount = 2, bool includeValues = false)
    {
        using (new LogScope(ResourceStrings.GetString(25696)))
        {
            // Devices tracks items still needing a status answer and Values tracks items still
            // needing a value write; each loop round removes items that succeed, so only failures
            // remain afterwards.
            List<DeviceItem> Devices = items.ToList();
            List<DeviceItem> Values = items.ToList();
            if (!includeValues) { Values.Clear(); }

            // Every round runs even when all items already succeeded; the lists then simply yield
            // no requests. With retryCount of zero nothing is polled and every item is treated as
            // failed.
            for (int i = 0; i < retryCount; i++)
            {
                // Only items with an entry whose status connection is connected are polled, and
                // the query goes to the entry's command connection. Items without such an entry
                // are never removed here and fall through to reconnection below.
                KeyValuePair<DeviceItem, DeviceResult2>[] StatusRequests = Devices
                    .Where(x => entries.ContainsKey(x) && entries[x].SecondaryDevice.IsConnected)
                    .Select(x => new KeyValuePair<DeviceItem, DeviceResult2>(x, RequestStatus(entries[x].PrimaryDevice)))
                    .ToArray();

                // Waits for all status requests together, so one round costs roughly one request
                // timeout rather than one per device.
                await Task.WhenAll(StatusRequests.Select(x => x.Value.Completion));

                foreach (var Request in StatusRequests.Where(x => DeviceRequestExtensions.Succeeded(x.Value))) { Devices.Remove(Request.Key); }

                if (includeValues)
                {
                    // Value writes use the same connected filter but go to the status connection,
                    // and each round resends only to the items that have not yet succeeded.
                    KeyValuePair<DeviceItem, ChannelRequest>[] ValueRequests = Values
                        .Where(x => entries.ContainsKey(x) && entries[x].SecondaryDevice.IsConnected)
                        .Select(x => new KeyValuePair<DeviceItem, ChannelRequest>(x, SendShadeValue(entries[x].SecondaryDevice, x)))
                        .ToArray();

                    await Task.WhenAll(ValueRequests.Select(x => x.Value.Completion));

                    foreach (var Request in ValueRequests.Where(x => DeviceRequestExtensions.Succeeded(x.Value))) { Values.Remove(Request.Key); }
                }
            }

            // When every polled item answered, no reconnection is needed; only value write
            // failures are reported, and those throw only if throwOnError is set.
            if (!Devices.Any())
            {
                LogManager.Default.LogMessageFormat(ResourceStrings.GetString(25670));

                if (Values.Any())
                {
                    LogManager.Default.LogMessageFormat(ResourceStrings.GetString(25521));
                    foreach (var Device in Values) { LogManager.Default.LogMessageFormat(ResourceStrings.GetString(25573), Device.Name); }

                    if (throwOnError)
                    {
                        throw new DeviceErrorException(Values.Select(x => new DeviceError<DeviceItem>(x, "")));
                    }
                }
                // Returning here skips LoadItemsAsync, whose discovery step needs a non-empty item
                // list.
                return;
            }

            LogManager.Default.LogMessageFormat(ResourceStrings.GetString(25599), Devices.Count);

            // Devices is non-empty here, which satisfies the precondition of LoadItemsAsync.
            IEnumerable<DeviceModel> Models = await LoadItemsAsync(Devices);

            try
            {
                // All reconnections run concurrently; an exception from any of them is only
                // logged, and the outcome is judged by the InactiveKeys check that follows.
                await Task.WhenAll(Devices.Select(x => RegisterNameAsync(x, Models)));
            }
            catch (Exception ex)
            {
                LogManager.Default.LogMessageFormat(ResourceStrings.GetString(25377), ex.Message);
            }

            // An item still counts as missing if its entry's status connection is not connected
            // after reconnection, including the placeholder entries SetStatus stores on failure.
            // Items with no entry at all are not listed here.
            IEnumerable<DeviceItem> Missing = InactiveKeys.Where(x => Devices.Contains(x));
            if (Missing.Any())
            {
                LogManager.Default.LogMessageFormat(ResourceStrings.GetString(25365));
                foreach (var MissingDevice in Missing) { LogManager.Default.LogMessageFormat(ResourceStrings.GetString(25573), MissingDevice.Name); }

                if (throwOnError)
                {
                    throw new DeviceErrorException(Missing.Select(x => new DeviceError<DeviceItem>(x, "")));
                }
            }
        }
    }

    protected virtual async Task RegisterNameAsync(DeviceItem item, IEnumerable<DeviceModel> models)
    {
        // Picks the first model whose name equals the item name, using the models returned by
        // LoadItemsAsync.
        DeviceModel Model = models.FirstOrDefault(x => x.Name == item.Name);
        if (Model != null)
        {
            // Records the host address before connecting, so GetName returns it even if the
            // connection attempt fails.
            _knownDeviceNames[item] = Model.HostAddress;
            // Called with throwOnError false, so a failed connection leaves a placeholder entry
            // with its status instead of an exception.
            await ConnectAsync(item, Model, false);
        }
        else
        {
            LogManager.Default.LogMessageFormat(ResourceStrings.GetString(25460), item.Name);
            // Stores a placeholder entry marked NotFound, which is not connected and so shows up
            // in InactiveKeys.
            SetStatus(item, DeviceStatusCode.N4StatusCode.NotFound);
        }
    }
    #endregion

    #region Keep track of which devices are managed, and cleanup.

    /// <summary>
    /// Tries up to two pings with a one-second timeout each and returns true on the first success,
    /// so an unreachable host costs about two seconds.
    /// </summary>
    private async Task<bool> PingHostAsync(string hostAddress)
    {
        Ping _pingSender = new Ping();

        for (int i = 0; i < 2; i++)
        {
            LogManager.Default.LogMessageFormat(ResourceStrings.GetString(25435), hostAddress, i + 1);

            // Wait 1 second for a reply.
            PingReply Response = await _pingSender.SendPingAsync(hostAddress, 1000);

            if (Response.Status == IPStatus.Success)
            {
                LogManager.Default.LogMessageFormat(ResourceStrings.GetString(25253), hostAddress);
                return true;
            }
        }

        LogManager.Default.LogMessageFormat(ResourceStrings.GetString(25231), hostAddress);
        return false;
    }

    public virtual async Task ConnectAsync(DeviceItem item, DeviceModel model, bool throwOnError)
    {
        // The model is assigned before any connection step, so the item keeps it even when the
        // attempt fails.
        item.Model = model;

        byte[] Key = new byte[16];
        // The account key replaces the default buffer only when the item is encrypted and the
        // account has a key; both transports receive the same array.
        if (item.IsEncrypted && item.Account.Key != null) { Key = item.Account.Key; }

        Exception Failure = null;
        // Each failure path sets Status before throwing, and the outer catch passes it to
        // SetStatus. A failure that happens before any assignment leaves it at Success.
        DeviceStatusCode.N4StatusCode Status = DeviceStatusCode.N4StatusCode.Success;

        try
        {
            // A failed ping ends the attempt before any transport is opened, so nothing needs
            // closing on this path.
            bool Reachable = await PingHostAsync(model.HostAddress);
            if (!Reachable)
            {
                Status = DeviceStatusCode.N4StatusCode.Unreachable;
                LogManager.Default.LogMessageFormat(ResourceStrings.GetString(25244), item.Name);
                throw new DeviceErrorException(new DeviceError<DeviceItem>(item, ResourceStrings.GetString(25317)));
            }

            bool Reconnect = true;

            CommandTransport Commands = new CommandTransport(model.HostAddress, Key);
            Commands.DeviceName = item.Name;
            Commands.Reconnect = Reconnect;

            DeviceConnection Primary = new DeviceConnection(Commands);
            Primary.Label = ResourceStrings.GetString(25334) + item.Name;
            // Options are applied after OpenAsync, and a failed open is detected through
            // IsConnected instead of an exception.
            await Primary.OpenAsync();
            Primary.Options = item.Options;

            if (!Primary.IsConnected)
            {
                Primary.Close();
                LogManager.Default.LogMessageFormat(ResourceStrings.GetString(25290), item.Name);
                Status = DeviceStatusCode.N4StatusCode.ConnectionFailed;
                throw new DeviceErrorException(new DeviceError<DeviceItem>(item, ResourceStrings.GetString(25146)));
            }

            // The command connection is registered under the device key built from the item, the
            // same key used in the network settings query header.
            Primary.Register(DeviceProtocolHelpers.ToDeviceKey(item));

            DeviceConnection Secondary = null;
            try
            {
            StatusTransport Statuses = new StatusTransport(model.HostAddress, Key);
            Statuses.DeviceName = item.Name;
            Statuses.Reconnect = Reconnect;

            Secondary = new DeviceConnection(Statuses);
            Secondary.Label = ResourceStrings.GetString(25088) + item.Name;
            await Secondary.OpenAsync();

            // The status connection is registered on the item's own channel id as a network
            // interface, and the info request below goes to that default channel.
            Secondary.Register(new DeviceChannel(item.ChannelId, 0ul), item.ChannelId, LampProtocol.InterfaceType.Network);
            Secondary.Options = item.Options;

            DeviceRequest InfoRequest = await Secondary.RequestInfo(Secondary.DefaultChannel);

            // Both connections are closed before throwing, which is why the catch below skips
            // closing again for a DeviceErrorException.
            if (!Secondary.IsConnected || DeviceRequestExtensions.Failed(InfoRequest))
            {
                Secondary.Close();
                Primary.Close();

                if (!Secondary.IsConnected)
                {
                    LogManager.Default.LogMessageFormat(ResourceStrings.GetString(25109), item.Name);
                    Status = DeviceStatusCode.N4StatusCode.ConnectionFailed;
                    throw new DeviceErrorException(new DeviceError<DeviceItem>(item, ResourceStrings.GetString(25159)));
                }

                LogManager.Default.LogMessageFormat(ResourceStrings.GetString(25006), item.Name);
                Status = DeviceStatusCode.N4StatusCode.NoResponse;
                throw new DeviceErrorException(new DeviceError<DeviceItem>(item, ResourceStrings.GetString(24960)));
            }

            // Read the device's network settings.
            NetworkInfoRequest NetworkRequest = Secondary.Query(new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(item), (ushort)0, (ushort)0, MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.NETWORK_CONFIG), LampProtocol.TNetworkInterfaceType.Default);
            await NetworkRequest;

            if (DeviceRequestExtensions.Succeeded(NetworkRequest))
            {
                NetworkInfo Info = NetworkRequest.Response;
                // Network info counts as valid only when the reported status is zero; otherwise
                // HasNetworkInfo becomes false and the address fields are left unchanged.
                item.HasNetworkInfo = Info.Status == 0;
                if (item.HasNetworkInfo)
                {
                    // Takes the value as a host-order integer whose most significant byte is the
                    // first octet. On a little-endian machine 0xC0A80001 gives bytes 01 00 A8 C0,
                    // which are reversed to 192.168.0.1.
                    item.IpAddress = new IPAddress(BitConverter.GetBytes(Info.IpAddress).Reverse().ToArray()).ToString();
                    item.Netmask = new IPAddress(BitConverter.GetBytes(Info.Netmask).Reverse().ToArray()).ToString();
                    item.Gateway = new IPAddress(BitConverter.GetBytes(Info.Gateway).Reverse().ToArray()).ToString();
                }
            }

            }
            catch (Exception ex)
            {
                // Errors thrown above as DeviceErrorException have already closed both
                // connections; any other exception, such as one from OpenAsync, closes them here
                // and is rethrown.
                if (!(ex is DeviceErrorException))
                {
                    if (Secondary != null) { Secondary.Close(); }
                    Primary.Close();
                }
                throw;
            }

            try
            {
                // The entry is stored only after a session opens, so a stored non-placeholder
                // entry always has both connections opened. The session is null when the registry
                // has no connection settings.
                DeliveryResult Session = await OpenSessionAsync(model);
                RegistryEntry Entry = new RegistryEntry(Primary, Secondary, Session, DeviceStatusCode.N4StatusCode.Success);
                // Replacing an existing entry disposes it, closing the item's previous
                // connections.
                entries.AddOrUpdate(item, Entry, (x, y) => { y.Dispose(); return Entry; });
            }
            catch (Exception ex)
            {
                // A protocol failure keeps its own status code and is wrapped so the item is named
                // in the error; any other exception is marked Unknown and rethrown as it is.
                if (ex is ProtocolException)
                {
                    Status = (ex as ProtocolException).StatusCode;
                    ex = new DeviceErrorException(new DeviceError<DeviceItem>(item, ex.Message));
                }
                else
                {
                    Status = DeviceStatusCode.N4StatusCode.Unknown;
                }

                Secondary.Close();
                Primary.Close();
                throw ex;
            }
        }
        catch (Exception ex)
        {
            LogManager.Default.LogMessageFormat(ResourceStrings.GetString(25073), item.Name, ex.Message);
            // Every failure path ends here, so the attempt is logged once and handled in one place
            // below.
            Failure = ex;
        }

        if (Failure != null)
        {
            // A failed attempt replaces the item's entry with a disconnected placeholder, which
            // disposes any earlier entry for the item.
            SetStatus(item, Status);
            if (throwOnError) { throw Failure; }
        }
    }

    #endregion

    #region IEnumerable<oblania_device>

    /// <summary>
    /// Records a placeholder connection for a device item with the given status code.
    /// </summary>
    /// <param name="item"></param>
    /// <param name="status"></param>
    public void SetStatus (DeviceItem item, DeviceStatusCode.N4StatusCode status = DeviceStatusCode.N4StatusCode.Success)
    {
        // Builds a placeholder like DefaultDevice but labelled for the item, and uses the same
        // object as both primary and secondary connection.
        DeviceConnection Placeholder = new DeviceConnection(DeviceConnection.ConnectionKind.Placeholder, true, null);
        Placeholder.Label = ResourceStrings.GetString(25657) + item.Name;
        oblania_device Device = Placeholder;
        Device.Register(new DeviceChannel((ushort)0, 0ul));

        // Because both connections are one object, RegistryEntry.Dispose closes it only once; the
        // null session makes GetSession and FetchSessionAsync return null for this item.
        RegistryEntry Entry = new RegistryEntry(Device, Device, null, status);
        entries.AddOrUpdate(item, Entry, (x, y) => { y.Dispose(); return Entry; });
    }

    internal void AddOrUpdateEntry(DeviceItem item, oblania_device primary, oblania_device secondary, DeliveryResult session)
    {
        // Stores caller-supplied connections as a successful entry, disposing any entry it
        // replaces just like ConnectAsync.
        RegistryEntry Entry = new RegistryEntry(primary, secondary, session, DeviceStatusCode.N4StatusCode.Success);
        entries.AddOrUpdate(item, Entry, (x, y) => { y.Dispose(); return Entry; });
    }

    protected virtual async Task<DeliveryResult> OpenSessionAsync(DeviceModel model)
    {
        // Without connection settings no session is opened and the entry gets a null session.
        if (connection == null) { return null; }
        return await connection.OpenSessionAsync(model, default(CancellationToken), true);
    }

    /// <summary>
    /// Provides an indexer to obtain oblania_device instances from this collection.
    /// </summary>
    /// <param name="dev"></param>
    /// <returns></returns>
    [System.Runtime.CompilerServices.IndexerName("TargetDevice")]
    public oblania_device this[Device dev] { get { return Find(dev); } }

    /// <summary>
    /// Provides an indexer to obtain oblania_device instances from this collection.
    /// </summary>
    /// <param name="net"></param>
    /// <returns></returns>
    [System.Runtime.CompilerServices.IndexerName("TargetDevice")]
    public oblania_device this[AddressRecord net] { get { return Find(net); } }

    /// <summary>
    /// Returns the queued task scheduler used for this object
    /// </summary>
    /// <param name="device"></param>
    /// <returns></returns>
    public TaskScheduler GetScheduler (oblania_device device)
    {
        // The device argument is ignored; every caller shares one queued scheduler with a
        // concurrency of one, created on first use.
        return _taskScheduler ?? (_taskScheduler = new QueuedTaskScheduler(1));
    }

    /// <summary>
    /// Provides an indexer to obtain oblania_device instances from this collection.
    /// </summary>
    /// <param name="group"></param>
    /// <returns></returns>
    [System.Runtime.CompilerServices.IndexerName("TargetDevice")]
    public IEnumerable<oblania_device> this[ItemGroup group] {  get { return FindAll(group); } }

    /// <summary>
    /// Gets a single connection from the collection for a device.
    /// </summary>
    /// <param name="device"></param>
    /// <returns>A oblania_device, or the default device if the collection does not contain the device requested.</returns>
    public oblania_device Find(Device device)
    {
        KeyValuePair<DeviceItem, RegistryEntry> Device = new KeyValuePair<DeviceItem, RegistryEntry>(null, null);
        // A DeviceItem is matched by reference against the keys; any other device is matched
        // through its address's device id.
        if (device is DeviceItem) { Device = entries.FirstOrDefault(d => d.Key == device); }
        else { Device = GetEntryForAddress(device.Address); }
        // FirstOrDefault on the dictionary returns a pair with a null key when nothing matches,
        // which selects the default device.
        if (Device.Key == null) { return DefaultDevice; }
        // A DeviceItem found by reference equals the key and gets the status connection; a device
        // found through its address differs from the key and gets the command connection.
        return  ((device != Device.Key)? Device.Value.PrimaryDevice : Device.Value.SecondaryDevice);
    }

    /// <summary>
    /// Gets a single connection from the collection for a device, using the given access mode.
    /// </summary>
    /// <param name="device"></param>
    /// <param name="mode"></param>
    /// <returns>A oblania_device, or the default device if the collection does not contain the device requested.</returns>
    public virtual oblania_device Find(Device device, AccessModes mode)
    {
        KeyValuePair<DeviceItem, RegistryEntry> Device = new KeyValuePair<DeviceItem, RegistryEntry>(null, null);
        if (device is DeviceItem) { Device = entries.FirstOrDefault(d => d.Key == device); }
        else { Device = GetEntryForAddress(device.Address); }
        if (Device.Key == null) { return DefaultDevice; }
        // Every mode except Secondary returns the command connection.
        return  (mode != AccessModes.Secondary)? Device.Value.PrimaryDevice: Device.Value.SecondaryDevice;
    }

    /// <summary>
    /// Gets the first connection from the collection which has the matching address.
    /// </summary>
    /// <param name="address"></param>
    /// <returns>A oblania_device, or the default device if the collection does not contain the device requested.</returns>
    public oblania_device Find(AddressRecord address)
    {
        var Key = GetEntryForAddress(address);
        if (Key.Key != null) { return Key.Value.PrimaryDevice; }
        return DefaultDevice;
    }

    /// <summary>
    /// Gets the first connection from the collection which has the matching address, using the given access mode.
    /// </summary>
    /// <param name="address"></param>
    /// <param name="mode"></param>
    /// <returns>A oblania_device, or the default device if the collection does not contain the device requested.</returns>
    public oblania_device Find(AddressRecord address, AccessModes mode)
    {
        KeyValuePair<DeviceItem, RegistryEntry> Device = GetEntryForAddress(address);
        if (Device.Key == null) { return DefaultDevice; }
        return (mode != AccessModes.Secondary)?Device.Value.PrimaryDevice:Device.Value.SecondaryDevice;
    }

    private KeyValuePair<DeviceItem, RegistryEntry> GetEntryForAddress(AddressRecord address)
    {
        if (address == null) { return new KeyValuePair<DeviceItem, RegistryEntry>(null, null); }
        // Matches the item id to the address's device id and returns the first match; the
        // dictionary's order decides which one when several items share an id.
        return entries.FirstOrDefault(x => x.Key.Id == address.DeviceId);
    }

    /// <summary>
    /// Returns the connections of devices in a group which are in this device collection.
    /// </summary>
    /// <param name="group"></param>
    /// <returns></returns>
    public IEnumerable<oblania_device> FindAll(ItemGroup group)
    {
        // Keeps items whose address lists at least one device belonging to the group; items
        // without an address are skipped.
        var ValidDevices = entries.Where(d => d.Key.Address != null && d.Key.Address.Devices.Any(g => g.Groups.Contains(group)));
        return ValidDevices.Select(x => x.Value.PrimaryDevice);
    }

    /// <summary>
    /// Gets the device item in the collection with the specified name.
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public DeviceItem FindKeyByName (string name)
    {
        // Returns null when no item has the name, because the default pair has a null key.
        return entries.FirstOrDefault(d => d.Key.Name == name).Key;
    }

    /// <summary>
    /// Enumerates all devices in the collection.
    /// </summary>
    /// <returns></returns>
    public IEnumerator<oblania_device> GetEnumerator()
    {
        // Yields the command connection of each entry, including placeholders.
        return entries.Select(x => x.Value.PrimaryDevice).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        // The non-generic enumerator yields the dictionary's key and entry pairs rather than
        // connections.
        return entries.GetEnumerator();
    }

    /// <summary>
    /// Gets the device items whose status connection is connected.
    /// </summary>
    public IEnumerable<DeviceItem> ActiveKeys2
    {
        get
        {
            // Connectivity is judged by the status connection only, and the query is lazy, so each
            // enumeration reflects the current entries.
            return entries.Where(x => x.Value.SecondaryDevice.IsConnected).Select(x => x.Key);
        }
    }

    /// <summary>
    /// Gets the addresses of all devices in the collection.
    /// </summary>
    public IEnumerable<AddressRecord> EntryAddresses
    {
        get
        {
            // Includes null for items that have no address.
            return entries.Select(x => x.Key.Address);
        }
    }

    /// <summary>
    /// Gets the addresses of connected devices which have an address.
    /// </summary>
    public IEnumerable<AddressRecord> ActiveKeys
    {
        get
        {
            return entries.Where(x => x.Value.SecondaryDevice.IsConnected && x.Key.Address != null).Select(x => x.Key.Address);
        }
    }

    /// <summary>
    /// Gets the addresses of disconnected devices which have an address.
    /// </summary>
    public IEnumerable<AddressRecord> PendingKeys
    {
        get
        {
            return entries.Where(x => !x.Value.SecondaryDevice.IsConnected && x.Key.Address != null).Select(x => x.Key.Address);
        }
    }

    /// <summary>
    /// Gets the device items whose status connection is not connected.
    /// </summary>
    public IEnumerable<DeviceItem> InactiveKeys
    {
        get
        {
            return entries.Where(x => !x.Value.SecondaryDevice.IsConnected).Select(x => x.Key);
        }
    }

    /// <summary>
    /// Runs synchronously; a DeviceItem is matched by reference and any other device through its
    /// address. Returns null when there is no entry or the entry has no session.
    /// </summary>
    public virtual DeliveryResult FetchSessionAsync(Device device)
    {
        if (device is DeviceItem)
        {
            KeyValuePair<DeviceItem, RegistryEntry> Device = entries.FirstOrDefault(x => x.Key == device);
            if (Device.Value != null) { return Device.Value.Session; }
            return null;
        }
        return GetSession(device.Address);
    }

    public DeviceStatusCode.N4StatusCode GetStatus (DeviceItem item)
    {
        // Items with no entry report Unknown.
        if (entries.ContainsKey(item)) { return entries[item].Status; }
        return DeviceStatusCode.N4StatusCode.Unknown;
    }

    /// <summary>
    /// Gets the session of the device with the given address.
    /// </summary>
    /// <param name="address"></param>
    /// <returns></returns>
    public DeliveryResult GetSession(AddressRecord address)
    {
        KeyValuePair<DeviceItem, RegistryEntry> Device = GetEntryForAddress(address);
        if (Device.Key == null) { return null; }
        return  Device.Value.Session;
    }

    public void DisposeEntry(DeviceItem item)
    {
        // Closes the entry's connections but leaves it in the dictionary; RemoveEntry and
        // RemoveAll remove it afterwards.
        if (entries.ContainsKey(item)) { entries[item].Dispose(); }
    }

    public void RemoveEntry(DeviceItem item)
    {
        DisposeEntry(item);
        RegistryEntry Removed = null;
        entries.TryRemove(item, out Removed);
    }

    public void RemoveAll()
    {
        // Only entries whose status connection is not connected are disposed and removed;
        // connected entries stay.
        foreach (DeviceItem Device in InactiveKeys.ToList())
        {
            DisposeEntry(Device);
            RegistryEntry Removed = null;
            entries.TryRemove(Device, out Removed);
        }
    }

    public void Clear()
    {
        // Closes every entry's connections without removing the entries from the dictionary.
        foreach (var device in entries)
        {
            device.Value.Dispose();
        }

        //Dispose of the QueuedTaskScheduler if it was created.
        if (_taskScheduler is QueuedTaskScheduler)
        {
            ((QueuedTaskScheduler)_taskScheduler).Dispose();
            // Reset so a later GetScheduler call creates a new scheduler instead of returning the
            // disposed one.
            _taskScheduler = null;
        }
    }

    public void Dispose()
    {
        // Disposal does the same work as Clear.
        Clear();
    }

    /// <summary>
    /// Groups what the registry stores per item. Dispose closes the primary connection only when it
    /// is a different object from the secondary, and then always closes the secondary.
    /// </summary>
    protected class RegistryEntry : IDisposable
    {
        public oblania_device PrimaryDevice;

        public oblania_device SecondaryDevice;

        public DeliveryResult Session;

        public DeviceStatusCode.N4StatusCode Status;

        public RegistryEntry(oblania_device primary, oblania_device secondary, DeliveryResult session, DeviceStatusCode.N4StatusCode status)
        {
            PrimaryDevice = primary;
            SecondaryDevice = secondary;
            Session = session;
            Status = status;
        }

        public void Dispose()
        {
            // The reference check keeps placeholder entries, which use one object for both
            // connections, from closing that object twice.
            if (!object.ReferenceEquals(PrimaryDevice, SecondaryDevice)) { PrimaryDevice.Close(); }
            SecondaryDevice.Close();
        }
    }
    #endregion
}
