/*
 * Forwards device lifecycle, state and topology requests to a DeviceRegistry as asynchronous
 * calls. Several resolve methods await a registry call that returns another task, then await that
 * inner task for its Guid set. SetPausedAll starts one SetActive per device and waits for all of
 * them together. The private helpers cast between device types, map group kinds to logic statuses,
 * and RefreshAsync walks a device's configuration backup connections. Only the DeviceRegistry
 * constructor sets the registry, stopwatch and cache; the parameterless one leaves them null.
 */
using LampProtocol = EnumCodec;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

public partial class AsyncGuidResolver : IStateTracker
{
    private readonly DeviceRegistry config;
    private readonly Stopwatch stopwatch;
    private readonly LruCache cache;

    public AsyncGuidResolver()
    {

    }

    public AsyncGuidResolver(DeviceRegistry deviceRegistry)
    {
        config = deviceRegistry;
        stopwatch = new Stopwatch();
        // An empty registry gets a cache of capacity 10, any other registry a cache of capacity
        // 100.
        cache = config.IsEmpty ? new LruCache(10) : new LruCache(100);
    }

    public async Task Reset()
    {
        await config.Start();
    }

    public async Task Track(IEnumerable<DeviceItem> deviceList)
    {
        await Task.Run(() => config.StopServer());
    }

    public string GetLabel(DeviceItem deviceId)
    {
        var version = config.GetName(deviceId);
        return version ?? ResourceStrings.Get(32642);
    }

    internal async Task<ISet<Guid>> ResolveGuidsAsync(DeviceItem deviceId, ConfigRecord connection, DeliveryResult destination, IEnumerable<CacheContext> disconnects)
    {
        // The registry call yields a task whose result is another task, so this first await only
        // obtains the inner task.
        var newTask = await config.CreateAndConnectPipAsync(deviceId, connection, disconnects);

        // Awaiting the inner task returns its set once it finishes; a fault surfaces as the
        // original exception.
        return await newTask;
    }

    internal async Task<ISet<Guid>> ResolveChildrenAsync(DeviceItem deviceId)
    {
        // The same two-step await as ResolveGuidsAsync: the outer await yields the task, the next
        // one yields its set.
        var removedPipTask = await config.RemovePipAsync(deviceId);

        return await removedPipTask;
    }

    internal async Task<ISet<Guid>> ResolveParentsAsync(DeviceItem deviceId)
    {
        // Follows the same two-step await pattern, returning the set produced by the registry's
        // layer swap.
        var swapPipTask = await config.SwapPipLayers(deviceId);

        return await swapPipTask;
    }

    public async Task SetPaused(DeviceItem deviceId, bool rebindRequired)
    {
        var configModeTask = await config.SetConfigModeAsync(deviceId);

        // Awaiting the task waits for it to finish and rethrows its exception, so a failed switch
        // into configuration mode is reported to the caller.
        await configModeTask;
    }

    public async Task SetActive(DeviceItem deviceId, bool forceChange = true)
    {
        await config.SetDeviceStateAsync(deviceId, forceChange);
    }

    public async Task SetPausedAll(IEnumerable<DeviceItem> deviceList, bool forceChange)
    {

        // Every SetActive call is started before any is awaited, so the devices are switched
        // concurrently rather than one after another.
        IList<Task> allTasks = new List<Task>();

        foreach (var deviceId in deviceList)
        {
            allTasks.Add(SetActive(deviceId, forceChange));
        }

        // Completes at once for an empty list; if any call fails, the combined task faults only
        // after all calls have finished.
        await Task.WhenAll(allTasks);
    }

    private async Task<uint> CountAsync(DeviceItem deviceId)
    {
        var task = config.GetDeviceStateAsync(deviceId);

        // With a single task, WhenAny returns that same task once it ends, so reading Result below
        // does not block, though a faulted task still throws there.
        var first = await Task.WhenAny(task);

        return (uint)first.Result.StateMode;
    }

    private async Task DeleteAsync(DeviceItem deviceId)
    {
        var factoryTask = config.ResetToFactoryDefaultsAsync(deviceId);
        // A failed factory reset is rethrown to the caller.
        await factoryTask;
    }

    private ConfigRecord FirstRuleItem(DeviceItem item)
    {
        var ruleSet = GetRuleSet(item);
        // FirstOrDefault gives the default value when the collection has no records.
        return ((DeviceChildCollection)ruleSet).Records.FirstOrDefault();
    }

    private DeliveryResult GetRuleSet(DeviceItem item)
    {
        return config.FetchSessionAsync((Device)item);
    }

    private ChangeTarget GetScopeDescriptor(CacheContext context)
    {
        // Member, Linked and Child contexts take their target from the parent context; Root and
        // None use their own target.
        if (context.Kind != CacheContext.GroupKind.Root && context.Kind != CacheContext.GroupKind.None)
        {
            return context.GetParent().Target;
        }
        return context.Target;
    }

    private void ValidateNoDuplicates(ConfigRecord record, Guid[] ids)
    {
        if (ids != null)
        {
            // Throws if any requested id is already a child of the record; for example, existing
            // ids {A, B} and requested {C, B} throw because of B. A null ids array skips the
            // check.
            var existingIds = record.ChildIds.ToArray();
            var duplicates = ids.Where(id => existingIds.Contains(id));
            if (duplicates.Any())
            {
                throw new Exception(ResourceStrings.Get(32666));
            }
        }
    }

    private DeviceStatusCode.LogicStatus MapLogicStatus(CacheContext.GroupKind kind)
    {
        switch (kind)
        {
            case CacheContext.GroupKind.None:
                return DeviceStatusCode.LogicStatus.None;
            case CacheContext.GroupKind.Root:
                return DeviceStatusCode.LogicStatus.Root;
            case CacheContext.GroupKind.Member:
                return DeviceStatusCode.LogicStatus.Member;
            // Linked and Child both map to the Linked status; any kind not listed raises
            // ArgumentOutOfRangeException.
            case CacheContext.GroupKind.Linked:
            case CacheContext.GroupKind.Child:
                return DeviceStatusCode.LogicStatus.Linked;
            default:
                throw new ArgumentOutOfRangeException("kind");
        }
    }

    #region ConcurrentTask cancellation helpers

    private IEnumerable<ErrorInfo> SelectTaskResults(IEnumerable<Task> taskResults)
    {
        // Only tasks that ran to completion and carry an AsyncState are kept; faulted, canceled or
        // unfinished tasks are ignored.
        var agregatedTaskResults = taskResults.Where(task =>
            ((task.Status == TaskStatus.RanToCompletion) && task.AsyncState != null));


        // Each kept state is cast to ErrorInfo and the results are flattened into one sequence.
        return agregatedTaskResults.SelectMany(completedTaskToReview =>
            ((ErrorInfo)completedTaskToReview.AsyncState).Yield());
    }

    #endregion

    private KeyValuePair<AddressRecord, DeliveryResult> BuildPair(AddressRecord deviceId)
    {
        return new KeyValuePair<AddressRecord, DeliveryResult>(deviceId, config.GetSession(deviceId));
    }

    private static async Task MarkPairAsync(KeyValuePair<AddressRecord, DeliveryResult> ketradevice)
    {
        // Connections are closed first, then the logic service is stopped with its timeout, then
        // the heartbeat.
        await ketradevice.Value.CloseAllDeviceConnectionsAsync();
        ketradevice.Value.StopDeviceLogicService(Device.StopLogicTimeout);
        ketradevice.Value.StopHeartbeat();
    }

    private Task<ConnectionTarget> RunPairAsync(DeviceItem deviceId)
    {
        return Task.Run(() => config.InitializeDevice(deviceId));
    }

    private static bool IsResourceActive(CacheContext context)
    {
        return ((Device)context).State == Device.DeviceState.Active;
    }

    private static Task GetTask(IInitializeResult externalDeviceResult)
    {
        return ((InitializeResult)externalDeviceResult).InitializeResultTask;
    }

    private static bool HasPendingStatus(KeyValuePair<DeviceItem, IInitializeResult> externalDeviceResult)
    {
        // True whenever the initialize status is anything other than Success.
        return ((InitializeResult)externalDeviceResult.Value).Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.Success;
    }

    private static Envelope<Device> ToEnvelope(KeyValuePair<DeviceItem, IInitializeResult> externalDeviceResult)
    {
        return new Envelope<Device>((Device)externalDeviceResult.Key, "");
    }

    private static bool IsDeletedEntry(DeviceItem deviceId)
    {
        return deviceId.IsBuiltIn;
    }

    private static Tuple<ActionStep, LampProtocol.TLogicAction, List<LinkFlag>> BuildLogicNode(CacheContext context)
    {
        return new Tuple<ActionStep, LampProtocol.TLogicAction, List<LinkFlag>>(
            new ActionStep(LampProtocol.InterfaceType.Logic, (ushort)65535, ((Device)context).Address),
            LampProtocol.TLogicAction.Trigger,
            new List<LinkFlag>());
    }

    private static ushort GetValueId(CacheEntry2 entry)
    {
        return (ushort)entry.ValueId;
    }

    private async Task RefreshAsync(DeviceItem externalDeviceId)
    {
        var hub = config.GetDevice(externalDeviceId);
        var existingTemplate = hub.ConfigurationBackup;

        // A device without a configuration backup has nothing to refresh.
        if (existingTemplate == null)
        {
            return;
        }

        var allTasks = new List<Task>();

        var connections = existingTemplate.Connections;
        foreach (var conn in connections)
        {
            // Connections that point at the local device are skipped.
            if (conn.ConfigurationDeviceID == DeviceItem.LocalGuid)
            {
                continue;
            }

            // The default id or any non-built-in id is fetched; other built-in ids are skipped.
            if(conn.ConfigurationDeviceID.Equals(DeviceItem.DefaultGuid) 
               || !conn.ConfigurationDeviceID.IsBuiltIn)
            {                

                // The device id is rebuilt with the TCP or UDP flag taken from the connection's
                // protocol type.
                var connectedDeviceId= DeviceItem.Create(conn.ConfigurationDeviceID, conn.ProtocolType.IsTcpOrUdp());

                allTasks.Add(FetchRecordAsync(connectedDeviceId));
            }
        }

        // All fetches run concurrently; the method finishes once every fetch has ended and faults
        // if any of them failed.
        await Task.WhenAll(allTasks);
    }
}
