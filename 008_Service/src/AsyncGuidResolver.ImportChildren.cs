/*
 * Imports a target device's children into a config record and returns the ids of every entity it
 * creates or touches. The method first applies the first matching folder rule, then creates a
 * remote record for the device and prepares its root. Each child is then turned into an entry on
 * that root, chosen by the child definition's category. Linked children need a batch, which is
 * reused from the config when one matches and created otherwise. All ids go into one set, so an id
 * seen twice is returned once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

public partial class AsyncGuidResolver : IStateTracker {
    public async Task<IEnumerable<Guid>> ImportChildrenAsync(ConfigRecord config, ScopedDevice target) {
        var context = new ImportContext();
        context.Target = target;
        var updatedIds = new HashSet<Guid>();
        var project = ((Device)context.Target).Project;

        // Only the first folder whose kind matches the context is used, and its rule is awaited
        // before any record is created.
        var folder = config.Folders.FirstOrDefault(context.MatchesKind);
        if (folder != null) {
            await this.ApplyRuleAsync(config, folder);
        }

        // Entries are keyed by their ushort id. A duplicate key makes ToDictionary throw, and
        // every later indexer lookup throws KeyNotFoundException if the address is absent.
        var entriesByKey = config.CacheEntries.ToDictionary<CacheEntry2, ushort, CacheEntry2>(GetValueId, Identity);

        // The key is prefix, area label, then the name. The prefix goes before the name only when
        // the name lacks it, so a name that already starts with the prefix is not given a second
        // copy.
        var recordKey = ResourceStrings.Get(29117) + context.Target.Area.Label;
        recordKey = recordKey + (((Device)context.Target).Name.StartsWith(ResourceStrings.Get(29117))
            ? ((Device)context.Target).Name
            : ResourceStrings.Get(29117) + ((Device)context.Target).Name);

        var record = await config.CreateRemoteRecordAsync(recordKey, ((Device)context.Target).SerialNumber, (int)((Device)context.Target).Address);
        record.OwnerId = ((AccountInfo)context.Target).AccountId;
        updatedIds.Add(record.Id);

        var root = record.Root;
        // Only projects passing this version check get the root source from the entry at the
        // controller's address.
        if (DeviceVersionExtensions.ProjectSetVersionStrings(((Device)context.Target).Project)) {
            ((File)root).Source = entriesByKey[context.Target.Controller.Address];
        }
        updatedIds.Add(root.Id);
        root.IsModified = true;
        // The root's existing children are loaded before new entries are added to it.
        await ((ChildLoader)root).LoadChildrenAsync();

        foreach (var child in context.Target.Children) {
            var scope = new ItemScope();
            scope.Key = null;

            // On projects passing the check, the key comes from the child's controller, then the
            // target's controller, then null. On other projects it always comes from the scope
            // descriptor's address.
            if (DeviceVersionExtensions.ProjectSetVersionStrings(project)) {
                scope.Key = child.Controller != null
                    ? entriesByKey[child.Controller.Address]
                    : context.Target.Controller != null
                        ? entriesByKey[context.Target.Controller.Address]
                        : null;
            }
            else {
                scope.Key = entriesByKey[this.GetScopeDescriptor(context.Target).Address];
            }

            Lookup lookup = null;
            var definition = child.Definition;

            if (definition.Category == Category.Linked) {
                var filter = new CandidateFilter();
                filter.KeyCapture = scope;
                filter.KindCapture = context;
                filter.Options = definition.Source;

                // A linked child with no source options or no key is skipped and adds no id.
                if (filter.Options == null || scope.Key == null) {
                    continue;
                }

                Batch batch = null;
                // These two flags never both hold. A typed source whose project passes the cached
                // check is treated as direct, and a kind that is neither typed nor direct falls to
                // the else branch.
                bool isTyped = filter.Options.Kind == CandidateQuery.SourceKind.Typed
                    && !DeviceVersionExtensions.ProjectCachedV1_12Check(((TypedSourceNode)filter.Options).Project);
                bool isDirect = filter.Options.Kind == CandidateQuery.SourceKind.Direct
                    || (filter.Options.Kind == CandidateQuery.SourceKind.Typed
                        && DeviceVersionExtensions.ProjectCachedV1_12Check(((TypedSourceNode)filter.Options).Project));

                if (isTyped) {
                    var batchScope = new BatchScope();
                    batchScope.FilterCapture = filter;
                    batchScope.KeyCapture = scope;
                    batchScope.KindCapture = context;

                    // Lengths of the eligible payloads form the second expected signature, which
                    // is compared against existing batches.
                    var lengths = project.Entries
                        .Select<CacheEntry, CacheEntry>(GetPayload)
                        .Where(filter.IsEligibleCandidate)
                        .Select<CacheEntry, int>(GetLength);

                    batchScope.ExpectedFirst = CommandFactory.ParseSignature(filter.Options.Dependency.Signature);
                    batchScope.ExpectedSecond = CommandFactory.BuildSignature(lengths);

                    // An existing batch matching both signatures is reused, and a new entity
                    // record is created only when none matches. In either case the owner is
                    // overwritten.
                    batch = config.Batches.FirstOrDefault(batchScope.MatchesByteSignature);
                    if (batch == null) {
                        batch = await config.CreateEntityRecordAsync(
                            ResourceStrings.Get(31673) + scope.Key + ResourceStrings.Get(31627) + filter.Options.Dependency.Signature,
                            scope.Key,
                            batchScope.ExpectedFirst,
                            batchScope.ExpectedSecond);
                    }
                    batch.OwnerId = ((AccountInfo)filter.Options).AccountId;
                }
                else if (isDirect) {
                    var exclusion = new ExclusionFilter();
                    exclusion.FilterCapture = filter;
                    exclusion.KeyCapture = scope;
                    exclusion.KindCapture = context;

                    // A direct source without a dependency is skipped.
                    if (filter.Options.Dependency == null) {
                        continue;
                    }

                    exclusion.ExpectedId = filter.Options.Dependency.Id;
                    var batchName = filter.Options.Dependency.Name;
                    // Projects failing the version check get a generated batch name built from the
                    // key and expected id, not the dependency's name.
                    if (!DeviceVersionExtensions.ProjectSetVersionStrings(((Device)context.Target).Project)) {
                        batchName = ResourceStrings.Get(31624) + scope.Key + ResourceStrings.Get(24934) + exclusion.ExpectedId;
                    }

                    // The first batch the exclusion filter does not reject is reused. Sharing,
                    // alias, signature and owner are set only on a newly created batch.
                    batch = config.Batches.FirstOrDefault(b => !exclusion.IsUnmatchedEntry(b));
                    if (batch == null) {
                        batch = await config.CreateBatchAsync(batchName, scope.Key, (ushort)exclusion.ExpectedId);
                        batch.IsShared = filter.Options.Dependency.Mode == Dependency.ShareMode.Shared;
                        batch.IsLocked = false;

                        if (batch.IsShared) {
                            var alias = filter.Options.Dependency.Aliases.FirstOrDefault();
                            if (alias != null) {
                                batch.AliasName = alias.Name;
                            }
                            batch.Signature = filter.Options.Dependency.Signature;
                        }
                        batch.OwnerId = filter.Options.SourceAccountId;
                    }
                }
                else {
                    // A source of kind None is silently skipped. Any other unmatched kind throws.
                    if (filter.Options.Kind == CandidateQuery.SourceKind.None) {
                        continue;
                    }
                    throw new Exception(ResourceStrings.Get(31645));
                }

                updatedIds.Add(batch.Id);
                lookup = await record.Root.AddLinkAsync(definition.Name, child.Start, child.Length, batch);
            }
            else if (definition.Category == Category.Level) {
                lookup = await root.AddLevelAsync((int)child.Start, (int)child.Length, definition.Value);
            }
            else if (definition.Category == Category.Toggle) {
                lookup = await root.AddToggleAsync((int)child.Start, (int)child.Length, definition.Value);
            }
            else if (definition.Category == Category.Trigger) {
                lookup = await root.AddTriggerAsync((int)child.Start, (int)child.Length);
            }
            else if (definition.Category == Category.Dimmer) {
                // Dimmer children are added as levels, the same way as Level children.
                lookup = await root.AddLevelAsync((int)child.Start, (int)child.Length, definition.Value);
            }
            else if (definition.Category == Category.Group) {
                // Each group child gets a freshly created batch with id ushort.MaxValue. No
                // existing batch is looked up.
                var groupBatch = await config.CreateBatchAsync(
                    ResourceStrings.Get(31713) + ((Device)context.Target).Address + ResourceStrings.Get(31729),
                    entriesByKey[this.GetScopeDescriptor(context.Target).Address],
                    ushort.MaxValue);
                updatedIds.Add(groupBatch.Id);

                lookup = await root.AddLinkAsync(
                    ResourceStrings.Get(31690) + ((Device)context.Target).Address + ResourceStrings.Get(31707),
                    child.Start,
                    child.Length,
                    groupBatch);
            }

            // Categories with no branch leave lookup null, so such children add nothing. ParentId
            // falls back to Guid.Empty when no key was found.
            if (lookup != null) {
                lookup.ParentId = scope.Key != null ? scope.Key.Id : Guid.Empty;
                lookup.OwnerId = ((AccountInfo)definition).AccountId;
                updatedIds.Add(lookup.Id);

                // Ids of the entry's own links are collected too, so callers see every entity the
                // entry touched.
                foreach (var link in ((EntityContainer)lookup).Links) {
                    updatedIds.Add(link.Id);
                }
            }
        }

        return updatedIds;
    }

    private sealed partial class ExcludedIdFilter {
        public Guid[] Ids;
    }
}
