/*
 * Synchronizes a device's cache entries with a catalog and collects sets of affected Guids.
 * SyncCreateAndUpdate first resolves scope for the device, then gathers child ids for every entry,
 * then sets the logic status and parent link on the first file of each matching folder and loads
 * it. Failures are logged and surface as ServiceSyncException. CollectIdsAsync and
 * CollectNamesAsync fetch one batch per removed or current project dependency from the device's
 * first rule item, flag it, and return the batch ids. ResolveScopeAsync picks between group and
 * slot resolution from version checks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

public partial class AsyncGuidResolver : IStateTracker {
    public async Task<ISet<Guid>> SyncCreateAndUpdate(DeviceItem device, ConfigRecord catalog, IEnumerable<CacheContext> entries) {
        var modifiedIds = new HashSet<Guid>();

        // A null device still gets a label for logging, and ResolveScopeAsync returns at once for
        // it.
        var label = device != null ? device.DisplayName : ResourceStrings.Get(32642);
        LogManager.Current.Info(ResourceStrings.Get(32118) + label);
        try {
            // The entries are materialized once, so the resolve step and both loops below see the
            // same sequence.
            var entryArray = entries.ToArray();
            LogManager.Current.Info(ResourceStrings.Get(32091), label);
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            await ResolveScopeAsync(device, entryArray);
            stopwatch.Stop();
            LogManager.Current.Info(ResourceStrings.Get(31908), label, stopwatch.Elapsed.TotalSeconds);

            // The HashSet drops ids that are returned for more than one entry.
            foreach (var entry in entryArray) {
                var childIds = await ChildrenIdsAsync(catalog, entry);
                foreach (var childId in childIds) {
                    modifiedIds.Add(childId);
                }
            }

            foreach (var entry in entryArray) {
                // The closure carries the current entry into the predicates passed to
                // FirstOrDefault.
                var closure = new PredicateClosure();
                closure.Target = entry;
                var folder = catalog.Folders.FirstOrDefault(closure.MatchesTarget);
                // An entry with no matching folder, or whose folder has no files, is skipped
                // without any status change.
                if (folder == null || folder.Files.FirstOrDefault() == null) continue;

                var file = folder.Files.FirstOrDefault();
                file.LogicStatus = MapLogicStatus(closure.Target.Kind);
                // Only Linked and Child entries that have a Parent get a parent file; every other
                // case clears ParentFile.
                if ((closure.Target.Kind == CacheContext.GroupKind.Linked || closure.Target.Kind == CacheContext.GroupKind.Child) && closure.Target.Parent != null) {
                    var parentFolder = catalog.Folders.FirstOrDefault(closure.MatchesParentTarget);
                    // When the parent folder is missing, LogicStatus has already been set but
                    // LoadAsync is skipped.
                    if (parentFolder == null || parentFolder.Files.FirstOrDefault() == null) continue;
                    file.ParentFile = parentFolder.Files.FirstOrDefault();
                } else {
                    file.ParentFile = null;
                }
                await file.LoadAsync(default(CancellationToken));
            }
        } catch (ServiceSyncException e) {
            // A ServiceSyncException is logged with its messages and rethrown as is, keeping its
            // stack trace.
            LogManager.Current.Info(ResourceStrings.Get(31874), label);
            if (e.Messages != null) {
                foreach (var message in e.Messages) LogManager.Current.Info(message.Message);
            }
            throw;
        } catch (Exception e) {
            // Any other exception is wrapped, with device-specific error info when a device is
            // known and plain text otherwise.
            LogManager.Current.Info(ResourceStrings.Get(31987), label, e.Message);
            if (device != null)
                throw new ServiceSyncException(new ItemErrorInfo<Device>(device, ResourceStrings.Get(31782) + e.Message + ResourceStrings.Get(28044) + e.StackTrace, ""));
            throw new ServiceSyncException(new TextErrorInfo(ResourceStrings.Get(31782) + e.Message + ResourceStrings.Get(28044) + e.StackTrace, ""));
        }
        // This line is only reached when no exception was thrown.
        LogManager.Current.Info(ResourceStrings.Get(31756) + label);
        return modifiedIds;
    }

    public async Task<ISet<Guid>> CollectIdsAsync(DeviceItem device) {
        var ids = new HashSet<Guid>();
        var catalog = FirstRuleItem(device);
        var dependencies = device.Project.GetRemovedDependencies();
        foreach (var dependency in dependencies) {
            var name = dependency.Name;
            var batch = await catalog.GetBatchAsync(name, null, (ushort)dependency.Channel, default(CancellationToken));
            // Removed dependencies are always flagged as removed and not linked.
            batch.IsLinked = false;
            batch.IsRemoved = true;
            batch.OwnerId = dependency.OwnerId;
            ids.Add(batch.Id);
        }
        return ids;
    }

    public async Task<ISet<Guid>> CollectNamesAsync(DeviceItem device) {
        var ids = new HashSet<Guid>();
        // Returns an empty set unless the project has a deleted item or is in the Modified state.
        if (!device.Project.Items.Any(IsDeletedEntry) && device.Project.State != ElementState.Modified) return ids;

        var catalog = FirstRuleItem(device);
        var dependencies = device.Project.GetDependencies();
        foreach (var dependency in dependencies) {
            var name = dependency.Name;
            var batch = await catalog.GetBatchAsync(name, null, (ushort)dependency.Channel, default(CancellationToken));
            // A batch is linked only for Aliased bindings, and takes its alias name from the first
            // alias, if one exists.
            batch.IsLinked = dependency.Binding == Dependency.BindingKind.Aliased;
            batch.IsRemoved = false;
            if (batch.IsLinked) {
                var alias = dependency.Aliases.FirstOrDefault();
                if (alias != null) {
                    batch.AliasName = alias.Name;
                }
                batch.LinkValue = dependency.LinkValue;
            }
            batch.OwnerId = dependency.OwnerId;
            ids.Add(batch.Id);
        }
        return ids;
    }

    async Task ResolveScopeAsync(DeviceItem device, IEnumerable<CacheContext> entries) {
        if (device == null) return;
        // Resolution is skipped when ProjectHasNoV1_12Devices is false or when
        // ProjectSetVersionStrings is true.
        if (!DeviceVersionExtensions.ProjectHasNoV1_12Devices(device.Project) || DeviceVersionExtensions.ProjectSetVersionStrings(device.Project)) return;

        if (DeviceVersionExtensions.KeypadMeetsV1_14C(device)) {
            await ResolveGroupsAsync(device, entries);
        } else {
            await ResolveSlotsAsync(device, entries);
        }
    }
}
