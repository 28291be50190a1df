/*
 * Turns lamp cache contexts into batches of device commands, with project and remote version
 * checks choosing between newer and legacy command forms. BuildGroupCommands sends one group
 * configuration command first and then merges in the per-entry lamp state commands from
 * BuildEntryCommands. BuildBatchTimed loops over contexts and merges in what
 * BuildDependencyCommands returns for each. BuildDependencyCommands sorts entry roots into direct
 * and deferred sets and, for online devices, emits a master list, the master commands built by
 * BuildMasterCommands, and a dependency list. Each method builds its own BatchCoordinator, and
 * callers fold these together with MergeFrom.
 */
using LampProtocol = EnumCodec;
internal static class LampCommandBuilder {
    /// <summary>
    /// Equals ushort.MaxValue; used as the lamp address of the broadcast Assign step and as the
    /// master target and broadcast argument of every master command.
    /// </summary>
    private const ushort BroadcastAddress = 65535;

    /// <summary>
    /// Starting set of lamp state flags; callers either narrow it to Transition alone or remove
    /// Color from it.
    /// </summary>
    private const LampProtocol.SetLampStateOptions AllStateOptions =
        LampProtocol.SetLampStateOptions.Brightness | LampProtocol.SetLampStateOptions.Color |
        LampProtocol.SetLampStateOptions.Vibrancy | LampProtocol.SetLampStateOptions.Transition;

    /// <summary>
    /// An empty sequence yields an empty batch; every context must also be a Device, because it is
    /// cast for its name.
    /// </summary>
    public static BatchCoordinator BuildBatchTimed(System.Collections.Generic.IEnumerable<CacheContext> contexts, bool includeAll) {
        BatchCoordinator batch = new BatchCoordinator();
        System.Diagnostics.Stopwatch stopwatch;
        foreach (CacheContext context in contexts) {
            // A new stopwatch per context makes each logged figure the time for that context
            // alone, not a running total.
            stopwatch = System.Diagnostics.Stopwatch.StartNew();
            batch.MergeFrom(BuildDependencyCommands(context, includeAll));
            stopwatch.Stop();
            object[] parts = new object[4];
            parts[0] = ResourceStrings.Get(32701);
            parts[1] = stopwatch.ElapsedMilliseconds;
            parts[2] = ResourceStrings.Get(25953);
            parts[3] = ((Device)context).Name;
            System.Console.WriteLine(string.Concat(parts));
        }
        return batch;
    }

    public static BatchCoordinator BuildGroupCommands(CacheContext context) {
        BatchCoordinator batch = new BatchCoordinator();
        DeviceChannel channel = DeviceProtocolHelpers.ToDeviceKey(context);
        ushort address;
        bool enabled, active, usesMode, locked;
        // Primary and Standalone groups use their own address, enabled and locked values; every
        // other kind reads them from Parent, so Parent must be set for those kinds.
        if (context.Kind == CacheContext.GroupKind.Primary || context.Kind == CacheContext.GroupKind.Standalone) {
            address = context.Target.Address;
            enabled = context.Enabled;
            locked = context.Locked;
        } else {
            address = context.Parent.Target.Address;
            enabled = context.Parent.Enabled;
            locked = context.Parent.Locked;
        }
        if (DeviceVersionExtensions.ProjectSetVersionStrings(((Device)context).Project)) {
            // A linked context whose entries include a target with any active primary item is
            // reported inactive even when it is not excluded; otherwise active just means the
            // flags are not Excluded.
            if (context.IsLinked() && System.Linq.Enumerable.Any<CacheEntry>(context.Entries, entry => entry.Target != null && System.Linq.Enumerable.Any<ControlItem>(entry.Target.PrimaryItems, item => item.IsActive))) {
                active = false;
            } else {
                active = context.Flags != ChunkFlags.Excluded;
            }
        } else {
            active = context.CheckEnabled();
        }
        bool automatic;
        bool synced = context.Kind == CacheContext.GroupKind.Synced && !(context.Flags == ChunkFlags.Excluded);
        usesMode = context.UsesMode;
        // Without a mode, automatic is forced to true, so Mode is ignored; with a mode, only
        // Automatic gives true.
        if (context.UsesMode) {
            automatic = context.Mode == CacheContext.ModeKind.Automatic;
        } else {
            automatic = true;
        }
        // With v1.12 remotes all flags are sent; with version strings alone, automatic, excluded
        // and synced are sent as false and the last argument as true; otherwise the legacy form
        // drops those fields.
        if (DeviceVersionExtensions.RemoteMeetsV1_12(context)) {
            bool excluded = context.Flags == ChunkFlags.Excluded;
            batch.AddPending(context, CommandFactory.CreateGroupConfig(channel, ResourceStrings.Get(32651), System.Linq.Enumerable.Count<CacheEntry>(context.Entries), address, enabled, active, usesMode, locked, automatic, excluded, synced, DeviceVersionExtensions.ProjectSetVersionStrings(((Device)context).Project)));
        } else if (DeviceVersionExtensions.ProjectSetVersionStrings(((Device)context).Project)) {
            batch.AddPending(context, CommandFactory.CreateGroupConfig(channel, ResourceStrings.Get(32651), System.Linq.Enumerable.Count<CacheEntry>(context.Entries), address, enabled, active, usesMode, locked, false, false, false, true));
        } else {
            batch.AddPending(context, CommandFactory.CreateLegacyGroupConfig(channel, ResourceStrings.Get(32651), System.Linq.Enumerable.Count<CacheEntry>(context.Entries), address, enabled, active, usesMode, locked));
        }
        // Merging after AddPending keeps the group configuration ahead of the entry commands in
        // the batch.
        batch.MergeFrom(BuildEntryCommands(context));
        return batch;
    }

    private static BatchCoordinator BuildEntryCommands(CacheContext context) {
        BatchCoordinator batch = new BatchCoordinator();
        DeviceChannel channel = DeviceProtocolHelpers.ToDeviceKey(context);
        // The same project check decides the Reset here, the per-entry path and the closing
        // broadcast Assign and Commit, so the framing only appears around the newer lamp state
        // commands.
        if (DeviceVersionExtensions.ProjectHasNoV1_12Devices(((Device)context).Project)) {
            batch.AddPending(context, CommandFactory.CreateLogicCommand(new MessageHeader(channel), new ActionStep(), LampProtocol.TLogicAction.Reset, new System.Collections.Generic.List<LinkFlag>()));
        }
        LampProtocol.SetLampStateOptions options;
        ushort address;
        ActionStep step;
        System.Collections.Generic.List<LinkFlag> flags;
        System.Collections.Generic.List<ushort> addresses, primaryValues, secondaryValues;
        foreach (CacheEntry entry in context.Entries) {
            if (DeviceVersionExtensions.ProjectHasNoV1_12Devices(((Device)context).Project)) {
                options = AllStateOptions;
                // An unlinked context narrows the options to Transition only; this choice and the
                // default address can be replaced just below when version strings are set.
                if (!context.IsLinked()) {
                    options = LampProtocol.SetLampStateOptions.Transition;
                }
                address = context.DefaultTarget.Address;
                if (DeviceVersionExtensions.ProjectSetVersionStrings(((Device)context).Project)) {
                    // With version strings, each entry uses its own target address, or the context
                    // target when it has none, and options reset to the full set before the
                    // active-item test.
                    address = entry.Target != null ? entry.Target.Address : context.Target.Address;
                    options = AllStateOptions;
                    if (entry.Target != null) {
                        System.Collections.Generic.IEnumerable<ControlItem> items = System.Linq.Enumerable.Union<ControlItem>(entry.Target.PrimaryItems, (System.Collections.Generic.IEnumerable<ControlItem>)entry.Target.SecondaryItems);
                        // Any active primary or secondary item narrows the options to Transition
                        // only; an entry without a target keeps the full set.
                        if (System.Linq.Enumerable.Any<ControlItem>(items, item => item.IsActive)) {
                            options = LampProtocol.SetLampStateOptions.Transition;
                        }
                    }
                }
                Category category = entry.Root.Category;
                ushort entryAddress = entry.Address;
                ushort entryChannel = entry.Channel;
                int index = entry.Root.Index;
                addresses = new System.Collections.Generic.List<ushort>();
                // The lamp state command gets a list of four copies of the same address.
                addresses.Add(address);
                addresses.Add(address);
                addresses.Add(address);
                addresses.Add(address);
                batch.AddPending(context, CommandFactory.CreateLampState(channel, category, entryAddress, entryChannel, index, addresses, options));
                // The per-entry Assign step, carrying the entry's link flags, is only sent when
                // the project lacks version strings.
                if (!DeviceVersionExtensions.ProjectSetVersionStrings(((Device)context).Project)) {
                    step = new ActionStep(LampProtocol.InterfaceType.Lamp, entry.Address, (ushort)0);
                    flags = entry.GetLinkFlags();
                    batch.AddPending(context, CommandFactory.CreateLogicCommand(new MessageHeader(channel), step, LampProtocol.TLogicAction.Assign, flags));
                }
            } else {
                // Legacy path: the entry supplies its own primary and secondary values and the
                // root's options instead of an address list and computed options.
                primaryValues = entry.GetPrimaryValues();
                secondaryValues = entry.GetSecondaryValues();
                batch.AddPending(context, CommandFactory.CreateLegacyLampState(channel, entry.Root.Category, entry.Address, entry.Channel, entry.Root.Index, entry.Root.Options, primaryValues, secondaryValues));
            }
        }
        if (DeviceVersionExtensions.ProjectHasNoV1_12Devices(((Device)context).Project)) {
            // After all entries, one Assign to the broadcast lamp address carries the context's
            // link flags, and Commit closes the sequence begun by Reset.
            ActionStep broadcastStep = new ActionStep(LampProtocol.InterfaceType.Lamp, BroadcastAddress, (ushort)0);
            batch.AddPending(context, CommandFactory.CreateLogicCommand(new MessageHeader(channel), broadcastStep, LampProtocol.TLogicAction.Assign, context.GetLinkFlags()));
            batch.AddPending(context, CommandFactory.CreateLogicCommand(new MessageHeader(channel), new ActionStep(), LampProtocol.TLogicAction.Commit, new System.Collections.Generic.List<LinkFlag>()));
        }
        return batch;
    }

    private static BatchCoordinator BuildDependencyCommands(CacheContext context, bool includeAll) {
        BatchCoordinator batch = new BatchCoordinator();
        System.Collections.Generic.HashSet<CacheEntry> directEntries = new System.Collections.Generic.HashSet<CacheEntry>();
        System.Collections.Generic.HashSet<CacheEntry> deferredEntries = new System.Collections.Generic.HashSet<CacheEntry>();
        CacheEntry root;
        foreach (CacheEntry entry in context.Entries) {
            root = entry.Root;
            // Roots with no query or a None source are skipped, and Direct roots also need a
            // dependency. Because the sets hold roots, entries that share a root add it only once.
            if (root.Query != null && root.Query.Kind != CandidateQuery.SourceKind.None) {
                if (root.Query.Kind == CandidateQuery.SourceKind.Direct && root.Query.Dependency != null) {
                    directEntries.Add(root);
                } else if (root.Query.Kind == CandidateQuery.SourceKind.Cached) {
                    // Cached roots join the direct set when the cached v1.12 check passes and are
                    // deferred otherwise.
                    if (DeviceVersionExtensions.ProjectCachedV1_12Check(((Device)context).Project)) {
                        directEntries.Add(root);
                    } else {
                        deferredEntries.Add(root);
                    }
                }
            }
        }
        System.Collections.Generic.List<System.Tuple<ushort, int>> dependencies;
        System.Collections.Generic.List<ActionStep> steps;
        // An offline device gets an empty batch, so the sorting above has no effect for it.
        if (!((Device)context).IsOffline) {
            steps = new System.Collections.Generic.List<ActionStep>();
            foreach (CacheEntry entry in context.Entries) {
                // Only Lamp and Group entries appear in the master list, each as a lamp step with
                // its own address.
                if (entry.Category == Category.Lamp || entry.Category == Category.Group) {
                    steps.Add(new ActionStep(LampProtocol.InterfaceType.Lamp, entry.Address, (ushort)0));
                }
            }
            batch.AddPending(context, ChannelCommandFactory.CreateMasterList((ChannelValue)DeviceProtocolHelpers.ToSensorMessage(context), steps));
            batch.AddPending(context, BuildMasterCommands(context, context.DefaultTarget, directEntries));
            dependencies = new System.Collections.Generic.List<System.Tuple<ushort, int>>();
            // Only deferred roots with a dependency become (address, dependency Id) pairs, so
            // Cached roots that went into the direct set are left out of this list.
            foreach (CacheEntry entry in System.Linq.Enumerable.Where<CacheEntry>(deferredEntries, candidate => candidate.Query != null && candidate.Query.Dependency != null)) {
                dependencies.Add(new System.Tuple<ushort, int>(entry.Address, entry.Query.Dependency.Id));
            }
            batch.AddPending(context, CommandFactory.CreateDependencyList((ChannelValue)DeviceProtocolHelpers.ToSensorMessage(context), context.DefaultTarget.Address, (System.Collections.Generic.IEnumerable<System.Tuple<ushort, int>>)dependencies));
        }
        return batch;
    }

    /// <summary>
    /// Builds links for each entry that has a query dependency, in the order of the entries, and
    /// concatenates them into one list; entries without a dependency add nothing.
    /// </summary>
    private static System.Collections.Generic.List<DependencyLink> BuildMasterCommands(CacheContext context, ChangeTarget target, System.Collections.Generic.IEnumerable<CacheEntry> entries) {
        ChannelValue sensor = DeviceProtocolHelpers.ToSensorMessage(context);
        System.Collections.Generic.List<DependencyLink> links = new System.Collections.Generic.List<DependencyLink>();
        Dependency dependency;
        MasterMessage message;
        LampProtocol.SetLampStateOptions options;
        foreach (CacheEntry entry in System.Linq.Enumerable.Where<CacheEntry>(entries, candidate => candidate.Query != null && candidate.Query.Dependency != null)) {
            dependency = entry.Query.Dependency;
            // Dependencies with a long block get a Fade master command with the value 2500; all
            // others get Instant with 0.
            if (HasLongBlock(dependency)) {
                message = new MasterMessage(new MasterCommand(new MasterTarget(BroadcastAddress), LampProtocol.SetMasterOptions.Fade, 2500u, (byte)0));
            } else {
                message = new MasterMessage(new MasterCommand(new MasterTarget(BroadcastAddress), LampProtocol.SetMasterOptions.Instant, 0u, (byte)0));
            }
            options = AllStateOptions;
            // LimitsState removes Color unless the cached v1.12 check passes, leaving Brightness,
            // Vibrancy and Transition.
            if (context.LimitsState && !DeviceVersionExtensions.ProjectCachedV1_12Check(((Device)context).Project)) {
                options &= ~LampProtocol.SetLampStateOptions.Color;
            }
            if (DeviceVersionExtensions.ProjectSetVersionStrings(((Device)context).Project) && entry.Target != null) {
                // The parameter is overwritten, so the replacement carries into later iterations
                // and a following entry without its own target uses the last target assigned.
                target = entry.Target;
            }
            // Convert.ToUInt16 throws OverflowException when the dependency number is outside the
            // ushort range.
            links.AddRange((System.Collections.Generic.IEnumerable<DependencyLink>)ChannelCommandFactory.CreateMasterCommands(sensor, new ActionStep(LampProtocol.InterfaceType.Lamp, entry.Address, (ushort)0), (ChannelValue)new AddressValue(target.Address), System.Convert.ToUInt16(dependency.Number), (MasterPayload)null, BroadcastAddress, message, options));
        }
        return links;
    }

    /// <summary>
    /// Returns at the first block whose duration exceeds 5; a duration of exactly 5, or an empty
    /// block list, gives false.
    /// </summary>
    private static bool HasLongBlock(Dependency dependency) {
        foreach (Block block in dependency.Blocks) {
            if (block.Duration > 5f) {
                return true;
            }
        }
        return false;
    }
}
