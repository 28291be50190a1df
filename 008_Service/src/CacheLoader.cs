/*
 * Part of a publisher service that drives devices, device groups, nodes and cached records through
 * asynchronous operations. Most methods here are thin async entry points. Each copies its
 * arguments, and for instance methods this object, into a state-machine struct, marks it not
 * started with -1, starts it through an AsyncTaskMethodBuilder and returns the builder's task, so
 * the real work and every await happen in that struct's MoveNext. The other members are
 * synchronous helpers: a per-record polling launcher keyed in the shared cancellations map,
 * property copying between devices, level-to-mask conversion, alarm reporting on descriptors, an
 * assembly probe, and small predicates and selectors.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

internal partial class CacheLoader : IPublisherService
{
    /// <summary>
    /// Captures the expected hash, the device and the timestamp into TryImportState, which produces
    /// the bool result; storeTimestamp is optional, so callers may pass only the hash and the
    /// device.
    /// </summary>
    [System.Runtime.CompilerServices.AsyncStateMachine(typeof(CacheLoader.TryImportState))]
    [System.Diagnostics.DebuggerStepThrough]
    private System.Threading.Tasks.Task<bool> TryImportAsync(string expectedHash, Device item, string storeTimestamp = "")
    {
        // default(...) gives a zeroed struct, so every field the machine reads must be set below
        // before Start, because Start runs the first part of MoveNext at once.
        CacheLoader.TryImportState stateMachine = default(CacheLoader.TryImportState);
        // Owner gives the machine access to this instance's fields once it resumes outside this
        // method's frame.
        stateMachine.owner = this;
        stateMachine.expectedHash = expectedHash;
        stateMachine.item = item;
        stateMachine.storeTimestamp = storeTimestamp;
        stateMachine.builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder<bool>.Create();
        // -1 is the not-yet-started state; MoveNext uses it to begin at the top of the body rather
        // than resume after an await.
        stateMachine.state = -1;
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder<bool> asyncTaskMethodBuilder = stateMachine.builder;
        // Start runs MoveNext on the calling thread until the first await that is not already
        // complete, so any work before that point happens before this method returns; exceptions
        // are stored on the task rather than thrown here.
        asyncTaskMethodBuilder.Start<CacheLoader.TryImportState>(ref stateMachine);
        // The task is read after Start, so it is the task the machine completes, whether it has
        // already finished or is still pending.
        return stateMachine.builder.Task;
    }

    /// <summary>
    /// Public removal of a device group: the group becomes the machine's root item, and the
    /// returned Task completes when CollectDependenciesStateMachine finishes.
    /// </summary>
    [System.Runtime.CompilerServices.AsyncStateMachine(typeof(CacheLoader.CollectDependenciesStateMachine))]
    [System.Diagnostics.DebuggerStepThrough]
    public System.Threading.Tasks.Task Remove(DeviceGroup group)
    {
        CacheLoader.CollectDependenciesStateMachine stateMachine = default(CacheLoader.CollectDependenciesStateMachine);
        stateMachine.owner = this;
        stateMachine.rootItem = group;
        stateMachine.builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder.Create();
        stateMachine.state = -1;
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder asyncTaskMethodBuilder = stateMachine.builder;
        asyncTaskMethodBuilder.Start<CacheLoader.CollectDependenciesStateMachine>(ref stateMachine);
        return stateMachine.builder.Task;
    }

    /// <summary>
    /// Starts a background polling loop for the record unless one is already registered. The
    /// closure holds the record, this instance and a new CancellationTokenSource. Adding that
    /// source to cancellations, keyed by the record, is the check that keeps this method from
    /// starting a second loop for the same record.
    /// </summary>
    private void BeginTrackedOperation(AddressRecord record)
    {
        CacheLoader.PollingClosure closure = new CacheLoader.PollingClosure();
        closure.session = record;
        closure.owner = this;
        closure.cancellationSource = new System.Threading.CancellationTokenSource();
        // TryAdd fails when the record is already a key, for example on a second call with the
        // same record; the method then returns without starting anything, so this method starts at
        // most one loop per registered record.
        if (!cancellations.TryAdd(closure.session, closure.cancellationSource))
        {
            return;
        }
        // StartNew with a Func<Task> yields a Task<Task>. The outer task finishes once
        // RunPollingAsync returns its own task at its first pending await, not when polling ends.
        // Neither task is kept, so this method returns at once and does not wait on the loop.
        System.Threading.Tasks.Task.Factory.StartNew<System.Threading.Tasks.Task>(new System.Func<System.Threading.Tasks.Task>(closure.RunPollingAsync));
    }

    /// <summary>
    /// Copies settings from source onto target. Only the properties listed below change; everything
    /// else on target keeps its own value.
    /// </summary>
    private void CopyResourceProperties(Device source, Device target)
    {
        // A name equal to the source's default counts as not customised. Example: a source with
        // Name and DefaultName both "A" gives the target its own DefaultName "B", not a copy of
        // "A". A source named "Kitchen" passes "Kitchen" on.
        if (source.Name != source.DefaultName)
        {
            target.Name = source.Name;
        }
        else
        {
            target.Name = target.DefaultName;
        }
        // These are plain copies with no checks here, so MinimumLevel, MaximumLevel and the other
        // values arrive exactly as the source holds them.
        target.Description = source.Description;
        target.MinimumLevel = source.MinimumLevel;
        target.MaximumLevel = source.MaximumLevel;
        target.DisplayOrder = source.DisplayOrder;
        target.Color = source.Color;
        target.Icon = source.Icon;
        target.Zone = source.Zone;
        target.SerialNumber = source.SerialNumber;
        target.Room = source.Room;
    }

    /// <summary>
    /// Runs ConnectDeviceState for the device; the returned Task carries only completion and any
    /// exception, not a value.
    /// </summary>
    [System.Runtime.CompilerServices.AsyncStateMachine(typeof(CacheLoader.ConnectDeviceState))]
    [System.Diagnostics.DebuggerStepThrough]
    private System.Threading.Tasks.Task DisposeResourceAsync(Device device)
    {
        CacheLoader.ConnectDeviceState stateMachine = default(CacheLoader.ConnectDeviceState);
        stateMachine.owner = this;
        stateMachine.device = device;
        stateMachine.builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder.Create();
        stateMachine.state = -1;
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder asyncTaskMethodBuilder = stateMachine.builder;
        asyncTaskMethodBuilder.Start<CacheLoader.ConnectDeviceState>(ref stateMachine);
        return stateMachine.builder.Task;
    }

    /// <summary>
    /// Public query that yields a CommandResponse for the record through FetchOutcomeState;
    /// forceRefresh defaults to false and is handed to the machine unchanged.
    /// </summary>
    [System.Runtime.CompilerServices.AsyncStateMachine(typeof(CacheLoader.FetchOutcomeState))]
    [System.Diagnostics.DebuggerStepThrough]
    public System.Threading.Tasks.Task<CommandResponse> GetProfile(AddressRecord record, bool forceRefresh = false)
    {
        CacheLoader.FetchOutcomeState stateMachine = default(CacheLoader.FetchOutcomeState);
        stateMachine.owner = this;
        stateMachine.device = record;
        stateMachine.forceRefresh = forceRefresh;
        stateMachine.builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder<CommandResponse>.Create();
        stateMachine.state = -1;
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder<CommandResponse> asyncTaskMethodBuilder = stateMachine.builder;
        asyncTaskMethodBuilder.Start<CacheLoader.FetchOutcomeState>(ref stateMachine);
        return stateMachine.builder.Task;
    }

    /// <summary>
    /// Looks up the device in contentGroup whose controller matches the record, but only when
    /// module is a DeviceRegistry; with any other module it returns null.
    /// </summary>
    private DeviceItem FindRootFolder(AddressRecord record)
    {
        System.Func<Device, bool> predicate = null;
        // The matcher closure carries the record, so MatchesController can test each device
        // against it.
        CacheLoader.ControllerMatcher matcher = new CacheLoader.ControllerMatcher();
        matcher.device = record;
        if (this.module is DeviceRegistry)
        {
            System.Collections.Generic.HashSet<Device> devices = this.contentGroup.Devices;
            // predicate starts as null in this method, so the delegate is built again on each
            // call.
            if (object.ReferenceEquals(predicate, null))
            {
                predicate = new System.Func<Device, bool>(matcher.MatchesController);
            }
            // First throws InvalidOperationException when no device matches, so a missing device
            // surfaces as an exception, not null. A match that is not a DeviceItem still gives
            // null through the as cast. HashSet order is unspecified, so with several matches the
            // one returned is not fixed.
            return System.Linq.Enumerable.First<Device>(devices, predicate) as DeviceItem;
        }
        return null;
    }

    /// <summary>
    /// Static, so no instance is captured: the machine works only with the given CommandClient and
    /// yields a DeviceStatusHandle.
    /// </summary>
    [System.Runtime.CompilerServices.AsyncStateMachine(typeof(CacheLoader.BuildSnapshotState))]
    [System.Diagnostics.DebuggerStepThrough]
    private static System.Threading.Tasks.Task<DeviceStatusHandle> BuildSnapshotAsync(CommandClient commandSender)
    {
        CacheLoader.BuildSnapshotState stateMachine = default(CacheLoader.BuildSnapshotState);
        stateMachine.commandSender = commandSender;
        stateMachine.builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder<DeviceStatusHandle>.Create();
        stateMachine.step = -1;
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder<DeviceStatusHandle> asyncTaskMethodBuilder = stateMachine.builder;
        asyncTaskMethodBuilder.Start<CacheLoader.BuildSnapshotState>(ref stateMachine);
        return stateMachine.builder.Task;
    }

    /// <summary>
    /// Captures the record, the useMaxLevel flag and channel into RetryOutcomeState; channel is
    /// optional and is 2 when omitted.
    /// </summary>
    [System.Runtime.CompilerServices.AsyncStateMachine(typeof(CacheLoader.RetryOutcomeState))]
    [System.Diagnostics.DebuggerStepThrough]
    private System.Threading.Tasks.Task<CommandResponse> RetryOutcomeAsync(AddressRecord record, bool useMaxLevel, int channel = 2)
    {
        CacheLoader.RetryOutcomeState stateMachine = default(CacheLoader.RetryOutcomeState);
        stateMachine.owner = this;
        stateMachine.record = record;
        stateMachine.useMaxLevel = useMaxLevel;
        stateMachine.channel = channel;
        stateMachine.builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder<CommandResponse>.Create();
        stateMachine.step = -1;
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder<CommandResponse> asyncTaskMethodBuilder = stateMachine.builder;
        asyncTaskMethodBuilder.Start<CacheLoader.RetryOutcomeState>(ref stateMachine);
        return stateMachine.builder.Task;
    }

    /// <summary>
    /// Hands the record and the target device to ApplyResourceState, which reaches this instance
    /// through Owner.
    /// </summary>
    [System.Runtime.CompilerServices.AsyncStateMachine(typeof(CacheLoader.ApplyResourceState))]
    [System.Diagnostics.DebuggerStepThrough]
    private System.Threading.Tasks.Task ApplyResourceAsync(AddressRecord record, Device target)
    {
        CacheLoader.ApplyResourceState stateMachine = default(CacheLoader.ApplyResourceState);
        stateMachine.owner = this;
        stateMachine.device = record;
        stateMachine.target = target;
        stateMachine.builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder.Create();
        stateMachine.step = -1;
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder asyncTaskMethodBuilder = stateMachine.builder;
        asyncTaskMethodBuilder.Start<CacheLoader.ApplyResourceState>(ref stateMachine);
        return stateMachine.builder.Task;
    }

    /// <summary>
    /// Runs CheckStatusState for one device; the returned Task carries that machine's completion
    /// and any exception.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.CompilerServices.AsyncStateMachine(typeof(CacheLoader.CheckStatusState))]
    private System.Threading.Tasks.Task SyncResourceAsync(Device device)
    {
        CacheLoader.CheckStatusState stateMachine = default(CacheLoader.CheckStatusState);
        stateMachine.owner = this;
        stateMachine.device = device;
        stateMachine.builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder.Create();
        stateMachine.step = -1;
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder asyncTaskMethodBuilder = stateMachine.builder;
        asyncTaskMethodBuilder.Start<CacheLoader.CheckStatusState>(ref stateMachine);
        return stateMachine.builder.Task;
    }

    /// <summary>
    /// The folder is stored in the machine's Lamp field, the field ResolveGroupStateMachine takes
    /// as its input.
    /// </summary>
    [System.Runtime.CompilerServices.AsyncStateMachine(typeof(CacheLoader.ResolveGroupStateMachine))]
    [System.Diagnostics.DebuggerStepThrough]
    private System.Threading.Tasks.Task SyncFolderAsync(DeviceItem folder)
    {
        CacheLoader.ResolveGroupStateMachine stateMachine = default(CacheLoader.ResolveGroupStateMachine);
        stateMachine.Owner = this;
        stateMachine.Lamp = folder;
        stateMachine.Builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder.Create();
        stateMachine.State = -1;
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder asyncTaskMethodBuilder = stateMachine.Builder;
        asyncTaskMethodBuilder.Start<CacheLoader.ResolveGroupStateMachine>(ref stateMachine);
        return stateMachine.Builder.Task;
    }

    /// <summary>
    /// Runs RefreshResourceState on the device stored in Lamp and completes when that machine
    /// finishes.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.CompilerServices.AsyncStateMachine(typeof(CacheLoader.RefreshResourceState))]
    private System.Threading.Tasks.Task RefreshResourceAsync(Device device)
    {
        CacheLoader.RefreshResourceState stateMachine = default(CacheLoader.RefreshResourceState);
        stateMachine.Owner = this;
        stateMachine.Lamp = device;
        stateMachine.Builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder.Create();
        stateMachine.State = -1;
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder asyncTaskMethodBuilder = stateMachine.Builder;
        asyncTaskMethodBuilder.Start<CacheLoader.RefreshResourceState>(ref stateMachine);
        return stateMachine.Builder.Task;
    }

    /// <summary>
    /// Runs ClearNodeState on the node stored in Lamp; no value is returned.
    /// </summary>
    [System.Runtime.CompilerServices.AsyncStateMachine(typeof(CacheLoader.ClearNodeState))]
    [System.Diagnostics.DebuggerStepThrough]
    private System.Threading.Tasks.Task ClearNodeAsync(ChildDevice node)
    {
        CacheLoader.ClearNodeState stateMachine = default(CacheLoader.ClearNodeState);
        stateMachine.Owner = this;
        stateMachine.Lamp = node;
        stateMachine.Builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder.Create();
        stateMachine.State = -1;
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder asyncTaskMethodBuilder = stateMachine.Builder;
        asyncTaskMethodBuilder.Start<CacheLoader.ClearNodeState>(ref stateMachine);
        return stateMachine.Builder.Task;
    }

    /// <summary>
    /// Captures the node and the requested Level, stored as Mode, into LampUpdateStateMachine.
    /// </summary>
    [System.Runtime.CompilerServices.AsyncStateMachine(typeof(CacheLoader.LampUpdateStateMachine))]
    [System.Diagnostics.DebuggerStepThrough]
    private System.Threading.Tasks.Task SetNodeLevelAsync(ChildDevice node, Level level)
    {
        CacheLoader.LampUpdateStateMachine stateMachine = default(CacheLoader.LampUpdateStateMachine);
        stateMachine.Owner = this;
        stateMachine.Lamp = node;
        stateMachine.Mode = level;
        stateMachine.Builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder.Create();
        stateMachine.State = -1;
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder asyncTaskMethodBuilder = stateMachine.Builder;
        asyncTaskMethodBuilder.Start<CacheLoader.LampUpdateStateMachine>(ref stateMachine);
        return stateMachine.Builder.Task;
    }

    /// <summary>
    /// Maps each Level to a fixed 32-bit mask. None and Off share the mask 0, so the result alone
    /// cannot tell them apart. Low, Medium and High each have their own distinct non-zero constant.
    /// Any other value, such as an integer cast to Level outside these members, throws a plain
    /// Exception whose message comes from ResourceStrings.
    /// </summary>
    private uint LevelToMask(Level level)
    {
        switch (level)
        {
            // Falling through from None to Off makes both return 0.
            case Level.None:
            case Level.Off:
                return 0U;
            case Level.Low:
                return 4026531840U;
            case Level.Medium:
                return 3758096384U;
            case Level.High:
                return 3489660928U;
            // An unlisted level gets an exception, not a default mask, so each new Level member
            // needs its own case here.
            default:
                throw new System.Exception(ResourceStrings.Get(31408));
        }
    }

    /// <summary>
    /// The node and the group sequence are captured as they are. If groups is a deferred LINQ
    /// query, it is enumerated only when the machine reads it, so it sees the data as of that
    /// moment, not as of this call.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.CompilerServices.AsyncStateMachine(typeof(CacheLoader.ApplyNodeAttributesState))]
    private System.Threading.Tasks.Task ApplyNodeAttributesAsync(ChildDevice node, System.Collections.Generic.IEnumerable<ItemGroup> groups)
    {
        CacheLoader.ApplyNodeAttributesState stateMachine = default(CacheLoader.ApplyNodeAttributesState);
        stateMachine.Owner = this;
        stateMachine.Lamp = node;
        stateMachine.Groups = groups;
        stateMachine.Builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder.Create();
        stateMachine.State = -1;
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder asyncTaskMethodBuilder = stateMachine.Builder;
        asyncTaskMethodBuilder.Start<CacheLoader.ApplyNodeAttributesState>(ref stateMachine);
        return stateMachine.Builder.Task;
    }

    /// <summary>
    /// Captures the source group and the item groups into ApplyDeviceAttributesState; the same
    /// deferred-enumeration rule applies to groups.
    /// </summary>
    [System.Runtime.CompilerServices.AsyncStateMachine(typeof(CacheLoader.ApplyDeviceAttributesState))]
    [System.Diagnostics.DebuggerStepThrough]
    private System.Threading.Tasks.Task ApplyDeviceAttributesAsync(DeviceGroup source, System.Collections.Generic.IEnumerable<ItemGroup> groups)
    {
        CacheLoader.ApplyDeviceAttributesState stateMachine = default(CacheLoader.ApplyDeviceAttributesState);
        stateMachine.Owner = this;
        stateMachine.Source = source;
        stateMachine.Groups = groups;
        stateMachine.Builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder.Create();
        stateMachine.State = -1;
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder asyncTaskMethodBuilder = stateMachine.Builder;
        asyncTaskMethodBuilder.Start<CacheLoader.ApplyDeviceAttributesState>(ref stateMachine);
        return stateMachine.Builder.Task;
    }

    /// <summary>
    /// Runs AddNodeAttributesState with the node in Lamp and the item groups in Groups.
    /// </summary>
    [System.Runtime.CompilerServices.AsyncStateMachine(typeof(CacheLoader.AddNodeAttributesState))]
    [System.Diagnostics.DebuggerStepThrough]
    private System.Threading.Tasks.Task AddNodeAttributesAsync(ChildDevice node, System.Collections.Generic.IEnumerable<ItemGroup> groups)
    {
        CacheLoader.AddNodeAttributesState stateMachine = default(CacheLoader.AddNodeAttributesState);
        stateMachine.Owner = this;
        stateMachine.Lamp = node;
        stateMachine.Groups = groups;
        stateMachine.Builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder.Create();
        stateMachine.State = -1;
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder asyncTaskMethodBuilder = stateMachine.Builder;
        asyncTaskMethodBuilder.Start<CacheLoader.AddNodeAttributesState>(ref stateMachine);
        return stateMachine.Builder.Task;
    }

    /// <summary>
    /// Pairs one descriptor with one item group in AttachGroupAttributeState; neither is checked
    /// for null here.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.CompilerServices.AsyncStateMachine(typeof(CacheLoader.AttachGroupAttributeState))]
    private System.Threading.Tasks.Task AttachGroupAttributeAsync(ChunkDescriptor descriptor, ItemGroup entry)
    {
        CacheLoader.AttachGroupAttributeState stateMachine = default(CacheLoader.AttachGroupAttributeState);
        stateMachine.Owner = this;
        stateMachine.Descriptor = descriptor;
        stateMachine.Entry = entry;
        stateMachine.Builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder.Create();
        stateMachine.State = -1;
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder asyncTaskMethodBuilder = stateMachine.Builder;
        asyncTaskMethodBuilder.Start<CacheLoader.AttachGroupAttributeState>(ref stateMachine);
        return stateMachine.Builder.Task;
    }

    /// <summary>
    /// Records a problem on a tracked descriptor. Without an alarm, a warning is built from the
    /// descriptor's serial number and a resource-string prefix joined to its name, with code 0. It
    /// is added to the descriptor and, when a group is given, to the group as well. With an alarm,
    /// only the descriptor receives it and any group argument is ignored.
    /// </summary>
    private void ReportGroupError(ChunkDescriptor descriptor, ItemGroup group = null, AlarmEntry alarm = null)
    {
        // Descriptors with IsTracked false return here, so neither the descriptor nor the group
        // gets an alarm.
        if (!descriptor.IsTracked)
        {
            return;
        }
        if (alarm == null)
        {
            // Example: a descriptor named "D7" gets the prefix text followed directly by "D7"; no
            // separator is added here.
            string message = ResourceStrings.Get(31386) + descriptor.Name;
            AlarmEntry entry = new AlarmEntry(descriptor.SerialNumber, message, (ushort)0);
            // The flag is set before AddAlarm, so the descriptor and the group both receive the
            // entry already marked as a warning.
            entry.Flag = ItemFlag.Warning;
            descriptor.AddAlarm(entry);
            if (group != null)
            {
                // The group gets the same AlarmEntry object as the descriptor, so later changes to
                // it show in both places.
                group.AddAlarm(entry);
                return;
            }
        }
        else
        {
            // A supplied alarm goes to the descriptor only.
            descriptor.AddAlarm(alarm);
        }
    }

    /// <summary>
    /// Captures the cache context and the item group into RunPipelineAsyncState; the returned Task
    /// completes when that machine finishes.
    /// </summary>
    [System.Runtime.CompilerServices.AsyncStateMachine(typeof(CacheLoader.RunPipelineAsyncState))]
    [System.Diagnostics.DebuggerStepThrough]
    private System.Threading.Tasks.Task UpdateRecordAsync(CacheContext source, ItemGroup entry)
    {
        CacheLoader.RunPipelineAsyncState stateMachine = default(CacheLoader.RunPipelineAsyncState);
        stateMachine.Owner = this;
        stateMachine.Source = source;
        stateMachine.Entry = entry;
        stateMachine.Builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder.Create();
        stateMachine.State = -1;
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder asyncTaskMethodBuilder = stateMachine.Builder;
        asyncTaskMethodBuilder.Start<CacheLoader.RunPipelineAsyncState>(ref stateMachine);
        return stateMachine.Builder.Task;
    }

    /// <summary>
    /// The folder is stored as Request for CloseFolderState.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.CompilerServices.AsyncStateMachine(typeof(CacheLoader.CloseFolderState))]
    private System.Threading.Tasks.Task CloseFolderAsync(DeviceItem folder)
    {
        CacheLoader.CloseFolderState stateMachine = default(CacheLoader.CloseFolderState);
        stateMachine.Owner = this;
        stateMachine.Request = folder;
        stateMachine.Builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder.Create();
        stateMachine.State = -1;
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder asyncTaskMethodBuilder = stateMachine.Builder;
        asyncTaskMethodBuilder.Start<CacheLoader.CloseFolderState>(ref stateMachine);
        return stateMachine.Builder.Task;
    }

    /// <summary>
    /// Captures the container and the entry sequence into AssignDeviceAttributesState; entries are
    /// read only when the machine iterates them.
    /// </summary>
    [System.Runtime.CompilerServices.AsyncStateMachine(typeof(CacheLoader.AssignDeviceAttributesState))]
    [System.Diagnostics.DebuggerStepThrough]
    private System.Threading.Tasks.Task AssignDeviceAttributesAsync(DeviceGroup container, System.Collections.Generic.IEnumerable<ItemGroup> entries)
    {
        CacheLoader.AssignDeviceAttributesState stateMachine = default(CacheLoader.AssignDeviceAttributesState);
        stateMachine.Owner = this;
        stateMachine.Container = container;
        stateMachine.Entries = entries;
        stateMachine.Builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder.Create();
        stateMachine.State = -1;
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder asyncTaskMethodBuilder = stateMachine.Builder;
        asyncTaskMethodBuilder.Start<CacheLoader.AssignDeviceAttributesState>(ref stateMachine);
        return stateMachine.Builder.Task;
    }

    /// <summary>
    /// Runs AssignItemsAsyncState for the container; only completion and any exception come back.
    /// </summary>
    [System.Runtime.CompilerServices.AsyncStateMachine(typeof(CacheLoader.AssignItemsAsyncState))]
    [System.Diagnostics.DebuggerStepThrough]
    private System.Threading.Tasks.Task ResetDeviceAsync(DeviceGroup container)
    {
        CacheLoader.AssignItemsAsyncState stateMachine = default(CacheLoader.AssignItemsAsyncState);
        stateMachine.Owner = this;
        stateMachine.Container = container;
        stateMachine.Builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder.Create();
        stateMachine.State = -1;
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder asyncTaskMethodBuilder = stateMachine.Builder;
        asyncTaskMethodBuilder.Start<CacheLoader.AssignItemsAsyncState>(ref stateMachine);
        return stateMachine.Builder.Task;
    }

    /// <summary>
    /// Yields the ChunkResult produced by QueryDeviceReportState for the container.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.CompilerServices.AsyncStateMachine(typeof(CacheLoader.QueryDeviceReportState))]
    private System.Threading.Tasks.Task<ChunkResult> QueryDeviceReportAsync(DeviceGroup container)
    {
        CacheLoader.QueryDeviceReportState stateMachine = default(CacheLoader.QueryDeviceReportState);
        stateMachine.Owner = this;
        stateMachine.Container = container;
        stateMachine.Builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder<ChunkResult>.Create();
        stateMachine.State = -1;
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder<ChunkResult> asyncTaskMethodBuilder = stateMachine.Builder;
        asyncTaskMethodBuilder.Start<CacheLoader.QueryDeviceReportState>(ref stateMachine);
        return stateMachine.Builder.Task;
    }

    /// <summary>
    /// existingItem and entry are optional and default to null; both are passed to
    /// ChunkBuildAsyncState as given, alongside the cache context.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.CompilerServices.AsyncStateMachine(typeof(CacheLoader.ChunkBuildAsyncState))]
    private System.Threading.Tasks.Task NotifyRecordAsync(CacheContext source, AlarmEntry existingItem = null, ItemGroup entry = null)
    {
        CacheLoader.ChunkBuildAsyncState stateMachine = default(CacheLoader.ChunkBuildAsyncState);
        stateMachine.Owner = this;
        stateMachine.Source = source;
        stateMachine.ExistingItem = existingItem;
        stateMachine.Entry = entry;
        stateMachine.Builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder.Create();
        stateMachine.State = -1;
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder asyncTaskMethodBuilder = stateMachine.Builder;
        asyncTaskMethodBuilder.Start<CacheLoader.ChunkBuildAsyncState>(ref stateMachine);
        return stateMachine.Builder.Task;
    }

    /// <summary>
    /// Public check whose bool comes from ExistsStateMachine, run with the record as its key.
    /// </summary>
    [System.Runtime.CompilerServices.AsyncStateMachine(typeof(CacheLoader.ExistsStateMachine))]
    [System.Diagnostics.DebuggerStepThrough]
    public System.Threading.Tasks.Task<bool> IsPublished(AddressRecord key)
    {
        CacheLoader.ExistsStateMachine stateMachine = default(CacheLoader.ExistsStateMachine);
        stateMachine.Owner = this;
        stateMachine.Key = key;
        stateMachine.Builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder<bool>.Create();
        stateMachine.State = -1;
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder<bool> asyncTaskMethodBuilder = stateMachine.Builder;
        asyncTaskMethodBuilder.Start<CacheLoader.ExistsStateMachine>(ref stateMachine);
        return stateMachine.Builder.Task;
    }

    /// <summary>
    /// Public check whose bool comes from CanReleaseState for the same kind of record key.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.CompilerServices.AsyncStateMachine(typeof(CacheLoader.CanReleaseState))]
    public System.Threading.Tasks.Task<bool> IsSubscribed(AddressRecord key)
    {
        CacheLoader.CanReleaseState stateMachine = default(CacheLoader.CanReleaseState);
        stateMachine.Owner = this;
        stateMachine.Key = key;
        stateMachine.Builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder<bool>.Create();
        stateMachine.State = -1;
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder<bool> asyncTaskMethodBuilder = stateMachine.Builder;
        asyncTaskMethodBuilder.Start<CacheLoader.CanReleaseState>(ref stateMachine);
        return stateMachine.Builder.Task;
    }

    /// <summary>
    /// Static, so it depends only on the client and the key it is given; the bool comes from
    /// CheckContextState.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.CompilerServices.AsyncStateMachine(typeof(CacheLoader.CheckContextState))]
    private static System.Threading.Tasks.Task<bool> CheckContextAsync(CommandClient client, AddressRecord key)
    {
        CacheLoader.CheckContextState stateMachine = default(CacheLoader.CheckContextState);
        stateMachine.Client = client;
        stateMachine.Key = key;
        stateMachine.Builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder<bool>.Create();
        stateMachine.State = -1;
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder<bool> asyncTaskMethodBuilder = stateMachine.Builder;
        asyncTaskMethodBuilder.Start<CacheLoader.CheckContextState>(ref stateMachine);
        return stateMachine.Builder.Task;
    }

    /// <summary>
    /// Probes the assemblies loaded into the current AppDomain for one whose name matches a prefix
    /// read from ResourceStrings. Only assemblies loaded at the time of the call count, so the
    /// answer can change from false to true once such an assembly loads.
    /// </summary>
    private bool HasAssemblyLoaded()
    {
        bool result;
        CacheLoader.AssemblyCheckClosure check = new CacheLoader.AssemblyCheckClosure();
        check.NamePrefix = ResourceStrings.Get(31471);
        // Any stops at the first assembly that MatchesPrefix accepts; with no match every loaded
        // assembly is checked and the result is false.
        result = System.Linq.Enumerable.Any<System.Reflection.Assembly>(System.AppDomain.CurrentDomain.GetAssemblies(), new System.Func<System.Reflection.Assembly, bool>(check.MatchesPrefix));
        return result;
    }

    private static bool IsResourceEnabled(Device device)
    {
        return device.IsEnabled;
    }

    /// <summary>
    /// True for every state except Active, Closed included.
    /// </summary>
    private static bool IsNotPendingState(Device device)
    {
        return !(device.State == Device.DeviceState.Active);
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.CompilerServices.AsyncStateMachine(typeof(CacheLoader.ListResourcesState))]
    private System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<Device>> ListResourcesAsync(AddressRecord record)
    {
        CacheLoader.ListResourcesState stateMachine = default(CacheLoader.ListResourcesState);
        stateMachine.Owner = this;
        stateMachine.Record = record;
        stateMachine.Builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder<System.Collections.Generic.IEnumerable<Device>>.Create();
        stateMachine.State = -1;
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder<System.Collections.Generic.IEnumerable<Device>> asyncTaskMethodBuilder = stateMachine.Builder;
        asyncTaskMethodBuilder.Start<CacheLoader.ListResourcesState>(ref stateMachine);
        return stateMachine.Builder.Task;
    }

    /// <summary>
    /// After this, IsNodeEnabled, IsNodeRunning and IsNodeOnline all return false for the node,
    /// because each tests for Active.
    /// </summary>
    private static void MarkNodeClosed(ChildDevice node)
    {
        node.State = Device.DeviceState.Closed;
    }

    /// <summary>
    /// Returns the job's Task as it is; a null Task stays null.
    /// </summary>
    private static System.Threading.Tasks.Task GetJobTask(BackgroundJob job)
    {
        return job.Task;
    }

    /// <summary>
    /// Same selection as GetJobTask: both return job.Task.
    /// </summary>
    private static System.Threading.Tasks.Task GetJobCompletion(BackgroundJob job)
    {
        return job.Task;
    }

    /// <summary>
    /// Returns IsRequestActiveAsync's task directly, without awaiting, so its result and any
    /// exception reach whoever awaits this one unchanged.
    /// </summary>
    private System.Threading.Tasks.Task<bool> TryGetResourceAsync(AddressRecord record)
    {
        return this.IsRequestActiveAsync(record);
    }

    private static bool Negate(bool value)
    {
        return !value;
    }

    private static ushort GetDescriptorCode(CacheEntry entry)
    {
        return entry.Code;
    }

    /// <summary>
    /// Converts a device to its DeviceChannel key through DeviceProtocolHelpers.ToDeviceKey;
    /// ToResourceDescriptor gives the same value.
    /// </summary>
    private static DeviceChannel ConvertResource(Device device)
    {
        return DeviceProtocolHelpers.ToDeviceKey(device);
    }

    /// <summary>
    /// True for any non-null reference; ReferenceEquals ignores any overloaded == on
    /// ChildDeviceReference.
    /// </summary>
    private static bool HasOwner(ChildDeviceReference reference)
    {
        return !object.ReferenceEquals(reference, null);
    }

    /// <summary>
    /// Same test as HasOwner: non-null means true.
    /// </summary>
    private static bool HasParent(ChildDeviceReference reference)
    {
        return !object.ReferenceEquals(reference, null);
    }

    /// <summary>
    /// Only Active passes, the same test that IsNodeRunning and IsNodeOnline use.
    /// </summary>
    private static bool IsNodeEnabled(ChildDevice node)
    {
        return node.State == Device.DeviceState.Active;
    }

    private static bool IsNodeRunning(ChildDevice node)
    {
        return node.State == Device.DeviceState.Active;
    }

    private static bool IsNodeOnline(ChildDevice node)
    {
        return node.State == Device.DeviceState.Active;
    }

    /// <summary>
    /// A reference check, so an overloaded equality on the handle's type cannot change it; true
    /// only when the entry has no handle.
    /// </summary>
    private static bool HasNoHandle(CacheEntry entry)
    {
        return object.ReferenceEquals(entry.Handle, null);
    }

    private static DeviceChannel ToResourceDescriptor(Device device)
    {
        return DeviceProtocolHelpers.ToDeviceKey(device);
    }

    /// <summary>
    /// Matches entries whose Code is exactly 3.
    /// </summary>
    private static bool IsDescriptorCodeThree(CacheEntry entry)
    {
        return entry.Code == 3;
    }

    private partial struct DiscoverDevicesStateMachine : System.Runtime.CompilerServices.IAsyncStateMachine
    {
        /// <summary>
        /// Current step of the discovery machine; -1 before it starts.
        /// </summary>
        public int State;
        /// <summary>
        /// Builder whose task yields the discovered DeviceItem sequence.
        /// </summary>
        public System.Runtime.CompilerServices.AsyncTaskMethodBuilder<System.Collections.Generic.IEnumerable<DeviceItem>> Builder;
        /// <summary>
        /// Instance the machine works on after it resumes.
        /// </summary>
        public CacheLoader Owner;
        /// <summary>
        /// Devices collected so far, held here so they survive across awaits.
        /// </summary>
        public System.Collections.Generic.List<DeviceItem> Devices;
        public DeviceRegistry Store;
        /// <summary>
        /// Awaiter for a pending load of DeviceModel values, kept as a field so MoveNext can read
        /// its result when it resumes.
        /// </summary>
        private System.Runtime.CompilerServices.TaskAwaiter<System.Collections.Generic.IEnumerable<DeviceModel>> LoadAwaiter;
        private object pendingResult;
        /// <summary>
        /// Awaiter for an await with no result, kept so MoveNext can call GetResult on it when it
        /// resumes.
        /// </summary>
        private System.Runtime.CompilerServices.TaskAwaiter SaveAwaiter;
    }
}
