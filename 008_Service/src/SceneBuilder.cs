/*
 * Turns a project and a dependency into batches of device commands held in a BatchCoordinator.
 * Status and channel requests are queued directly per device. The scene builders first fill one
 * set of ChannelKey commands per device, then BuildBatch gathers each device's set into a single
 * batch command queued against that device's HostDevice. Transition scenes take per-group origin
 * and destination Block pairs, which ResolveSourceStatesWithOverrides can reduce to the topmost
 * group of each uniform subtree. Lamp, alias, channel and alarm commands share one set of option
 * flags, and the link-command builders share DefaultFadeMilliseconds.
 */
using LampProtocol = EnumCodec;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

/// <summary>
/// Builds the command batches that bring the devices of a project to the
/// states described by a dependency.
/// </summary>
internal static class SceneBuilder
{
    /// <summary>
    /// Fade time in milliseconds for the five link-command builders; a dependency in Timed mode
    /// replaces it with its own TransitionSeconds.
    /// </summary>
    private static ushort DefaultFadeMilliseconds = 2000;

    /// <summary>
    /// The alias, channel and alarm builders start from this full flag set and clear only
    /// InvalidateFadeRequestAllowed for a locked target. Lamp, shape and transition commands
    /// instead add flags one by one.
    /// </summary>
    private const LampProtocol.SetLampStateOptions AllLampStateOptions =
        LampProtocol.SetLampStateOptions.RebroadcastToQueues
        | LampProtocol.SetLampStateOptions.InvalidateFadeRequestAllowed
        | LampProtocol.SetLampStateOptions.RebroadcastFadeTimeToThirdPartyEquipment
        | LampProtocol.SetLampStateOptions.Immediately;

    /// <summary>
    /// Requests the state of every device in the project that takes part in a scene.
    /// </summary>
    public static BatchCoordinator BuildSceneForDevices(Project project)
    {
        // Devices are picked by type in GetSceneDevices; an empty project yields an empty batch.
        var batch = new BatchCoordinator();
        foreach (Device device in GetSceneDevices(project))
        {
            // The status request names the device itself, but it is queued against the device's
            // HostDevice.
            batch.AddPending(device.HostDevice, ChannelCommandFactory.CreateStatusRequest(DeviceProtocolHelpers.ToDeviceMessage(device)));
        }
        return batch;
    }

    /// <summary>
    /// Requests the channel state of every device that drives channels.
    /// </summary>
    public static BatchCoordinator BuildSceneByChannel(Project project)
    {
        var batch = new BatchCoordinator();
        // The batch stays empty whenever ProjectHasNoV1_6Devices returns false.
        if (!DeviceVersionExtensions.ProjectHasNoV1_6Devices(project))
        {
            return batch;
        }

        // Keeps child devices, device groups and cache contexts that have a LinkedDevice, turning
        // each into a message header. The query is lazy and runs in the loop below.
        IEnumerable<MessageHeader> headers = project.Devices
            .Where(device => device is ChildDevice
                             || device is DeviceGroup
                             || device is CacheContext && (device as CacheContext).LinkedDevice != null)
            .Select(device => DeviceProtocolHelpers.ToDeviceMessage(device));

        foreach (MessageHeader header in headers)
        {
            // First throws if no project device has the header's serial; if several share it, the
            // first in project order wins. Unlike BuildSceneForDevices, the request is queued
            // against this device rather than its host.
            Device owner = project.Devices.First(device => device.Serial == header.Serial);
            batch.AddPending(owner, MessageBuilder.CreateChannelRequest(header));
        }
        return batch;
    }

    /// <summary>
    /// Resolves the block of every group of the project in parallel.
    /// </summary>
    public static ConcurrentDictionary<ItemGroup, Block> ComputeNodeStatesParallel(Dependency dependency)
    {
        // One block per group, written from several threads at once. TryAdd keeps the first block
        // if a group appears twice.
        var results = new ConcurrentDictionary<ItemGroup, Block>();
        Project project = dependency.Project;
        var errors = new ConcurrentQueue<Exception>();

        // dependency.GetBlock is called concurrently for different groups, so it has to tolerate
        // parallel calls.
        Parallel.ForEach(project.Groups, group =>
        {
            try
            {
                Block block = dependency.GetBlock(group);
                results.TryAdd(group, block);
            }
            catch (Exception ex)
            {
                // A failure is collected rather than rethrown, so every other group is still
                // resolved before the error surfaces.
                errors.Enqueue(ex);
            }
        });

        if (errors.Any())
        {
            // All collected failures are rethrown together, and no partial result is returned.
            throw new AggregateException(errors);
        }
        return results;
    }

    /// <summary>
    /// Walks the group tree from the root and keeps, for each group, the state
    /// that is set on it once its children have been handled.
    /// </summary>
    public static Dictionary<ItemGroup, Block> ResolveSourceStates(Dependency dependency)
    {
        // Needs a block for the root and for every descendant it reaches; the dictionary indexer
        // throws KeyNotFoundException for a group outside project.Groups.
        ConcurrentDictionary<ItemGroup, Block> resolvedStates = ComputeNodeStatesParallel(dependency);
        var visitedStates = new Dictionary<ItemGroup, Block>();
        // Depth-first stack. Re-pushing a parent beneath its children makes the children resolve
        // first and the parent afterwards.
        var pending = new Stack<ItemGroup>();
        pending.Push(dependency.Project.RootGroup);

        while (pending.Any())
        {
            ItemGroup group = pending.Pop();
            // Blocks are compared by reference below, so two distinct Block objects with equal
            // contents count as different.
            Block expectedState = resolvedStates[group];

            // A group is split into its children only when some child is still unvisited and some
            // descendant holds a different block object. Example: root R with children A and B
            // that all hold R's block records only R. If B's block differs, the stack becomes R,
            // A, B: B and A are recorded, then R is popped again with both children visited and is
            // recorded.
            if (group.Children.Any(child => !visitedStates.ContainsKey(child))
                && group.Descendants.Any(other => !ReferenceEquals(resolvedStates[other], expectedState)))
            {
                pending.Push(group);
                foreach (ItemGroup child in group.Children)
                {
                    pending.Push(child);
                }
            }
            else
            {
                // Reached either when the whole subtree is uniform, so descendants get no entry,
                // or when the children are already done.
                visitedStates.Add(group, expectedState);
            }
        }
        return visitedStates;
    }

    /// <summary>
    /// Same walk as <see cref="ResolveSourceStates"/>, but over origin and destination state pairs.
    /// </summary>
    public static Dictionary<ItemGroup, Tuple<Block, Block>> ResolveSourceStatesWithOverrides(Dependency dependency, Dictionary<ItemGroup, Tuple<Block, Block>> sourceTuples)
    {
        // Same traversal as ResolveSourceStates, but it reads the caller's sourceTuples instead of
        // computing blocks. The root and every descendant examined must be present there.
        var visitedTuples = new Dictionary<ItemGroup, Tuple<Block, Block>>();
        var pending = new Stack<ItemGroup>();
        pending.Push(dependency.Project.RootGroup);

        while (pending.Any())
        {
            ItemGroup group = pending.Pop();
            Tuple<Block, Block> expectedTuple = sourceTuples[group];

            // A descendant differs when either its origin or its destination is a different
            // object. Two null items compare equal.
            if (group.Children.Any(child => !visitedTuples.ContainsKey(child))
                && group.Descendants.Any(other => !ReferenceEquals(sourceTuples[other].Item1, expectedTuple.Item1)
                                                  || !ReferenceEquals(sourceTuples[other].Item2, expectedTuple.Item2)))
            {
                pending.Push(group);
                foreach (ItemGroup child in group.Children)
                {
                    pending.Push(child);
                }
            }
            else
            {
                visitedTuples.Add(group, expectedTuple);
            }
        }
        return visitedTuples;
    }

    /// <summary>
    /// Builds lamp commands for every group with a destination state and sends them to every device item.
    /// </summary>
    public static BatchCoordinator BuildLampSceneFromTuples(Dependency dependency, Dictionary<ItemGroup, Tuple<Block, Block>> states)
    {
        var batch = new BatchCoordinator();
        // One empty command set per device item, keyed as a Device. ToDictionary throws if the
        // same item is listed twice.
        Dictionary<Device, ISet<ChannelKey>> commands = dependency.Project.DeviceItems
            .ToDictionary<DeviceItem, Device, ISet<ChannelKey>>(item => item, item => new HashSet<ChannelKey>());

        foreach (KeyValuePair<ItemGroup, Tuple<Block, Block>> entry in states)
        {
            ItemGroup group = entry.Key;
            Block origin = entry.Value.Item1;
            Block destination = entry.Value.Item2;
            // A group with no destination contributes nothing. With a null origin the commands set
            // an absolute state instead of a transition.
            if (destination != null)
            {
                foreach (DeviceItem item in dependency.Project.DeviceItems)
                {
                    // The group's lock flag is passed as isExcluded, so a locked group's commands
                    // omit InvalidateFadeRequestAllowed.
                    bool isLocked = group.IsLocked;
                    ISet<ChannelKey> groupCommands = CreateGroupCommands(destination, origin, group, isLocked);
                    // Every device item receives the same group-addressed commands. The set union
                    // drops equal commands when a group repeats.
                    commands[item].UnionWith(groupCommands);
                }
            }
        }

        batch.MergeFrom(BuildBatch(commands));
        return batch;
    }

    /// <summary>
    /// Builds the commands that move every affected target from its origin to its destination state.
    /// </summary>
    public static BatchCoordinator BuildTransitionScene(Dependency dependency, Dictionary<ItemGroup, Tuple<Block, Block>> states, bool isTransition, bool honorLocks, HashSet<Guid> excludedIds, bool limitToCandidates = true)
    {
        var batch = new BatchCoordinator();
        // Only transition scenes are built; false throws NotImplementedException with a message
        // from the resource table.
        if (!isTransition)
        {
            throw new NotImplementedException(ResourceStrings.Get(29706));
        }

        Project project = dependency.Project;
        // Every owner looked up later (channel.Owner, alias.Owner, alarm.Device, a child key's
        // parent) must be one of project.Devices, or the dictionary indexer throws.
        Dictionary<Device, ISet<ChannelKey>> commands = dependency.Project.Devices
            .ToDictionary<Device, Device, ISet<ChannelKey>>(device => device, device => new HashSet<ChannelKey>());
        // Candidate targets. An active group claims its candidates by removing them, and an
        // inactive group may release them, so each target is commanded at most once.
        var targets = new HashSet<ControlTarget>();

        // In Default mode with limitToCandidates, candidates come only from the groups inside the
        // change targets reached by the dependency's query entries and channel links. Otherwise
        // every child key, output channel, control alias and alarm entry of the project is a
        // candidate.
        if (dependency.TransitionMode == Dependency.TransitionKind.Default && limitToCandidates)
        {
            var changeTargets = new HashSet<ChangeTarget>();

            // Null entries and entries without a target are skipped, and duplicates are removed
            // before their targets are collected.
            IEnumerable<CacheEntry> entries = dependency.Queries
                .SelectMany(query => query.Entries)
                .Where(entry => entry != null && entry.Target != null)
                .Distinct();
            changeTargets.UnionWith(entries.Select(entry => entry.Target));

            IEnumerable<Channel> channels = dependency.ChannelLinks
                .Select(link => link.Channel)
                .Where(channel => channel != null && channel.Target != null)
                .Distinct();
            changeTargets.UnionWith(channels.Select(channel => channel.Target));

            // Only ItemGroup members of the change targets count; their own targets become the
            // candidates.
            ItemGroup[] groups = changeTargets.SelectMany(target => target.Members.OfType<ItemGroup>()).ToArray();
            targets.UnionWith(groups.SelectMany(group => group.Targets));
        }
        else
        {
            targets.UnionWith(project.Devices.OfType<ChildDevice>().SelectMany(device => device.Keys));
            targets.UnionWith(project.Channels.Where(channel => channel.Axis == AxisKind.Output));
            targets.UnionWith(project.ControlAliases);
            targets.UnionWith(project.AlarmEntries);
        }

        foreach (KeyValuePair<ItemGroup, Tuple<Block, Block>> entry in states)
        {
            ItemGroup group = entry.Key;
            Block origin = entry.Value.Item1;
            Block destination = entry.Value.Item2;
            if (destination == null)
            {
                continue;
            }

            // Which group commands a target shared by several active groups depends on which of
            // them this loop reaches first, because the first one removes it.
            if (destination.IsActive)
            {
                List<ControlTarget> groupTargets = group.Targets.Intersect(targets).ToList();
                targets.ExceptWith(groupTargets);
                // Child keys are handled together per parent device, so a device can get one
                // group-addressed command instead of one command per key.
                IEnumerable<ChildKey> childKeys = groupTargets.OfType<ChildKey>();
                IEnumerable<ControlTarget> others = groupTargets.Except<ControlTarget>(childKeys);

                // Child keys honor excludedIds but not honorLocks; an excluded key's commands omit
                // InvalidateFadeRequestAllowed.
                foreach (KeyValuePair<Device, HashSet<ChannelKey>> keyCommands in BuildChildKeyCommands(destination, origin, group, excludedIds, childKeys))
                {
                    commands[keyCommands.Key].UnionWith(keyCommands.Value);
                }

                foreach (ControlTarget target in others)
                {
                    // A target's own lock only counts when honorLocks is true. A locked target's
                    // command drops InvalidateFadeRequestAllowed.
                    bool isLocked = target.IsLocked && honorLocks;
                    // A target of any other type is still removed from the candidates, but it gets
                    // no command.
                    if (target is Channel)
                    {
                        var channel = target as Channel;
                        commands[channel.Owner].UnionWith(CreateChannelTransition(destination, origin, channel, isLocked));
                    }
                    else if (target is ControlAlias)
                    {
                        var alias = target as ControlAlias;
                        commands[alias.Owner].Add(CreateAliasTransition(destination, origin, alias, isLocked));
                    }
                    else if (target is AlarmEntry)
                    {
                        var alarm = target as AlarmEntry;
                        commands[alarm.Device].Add(CreateAlarmTransition(destination, origin, alarm, isLocked));
                    }
                }
                continue;
            }

            // For an inactive destination, a candidate is released only when none of its groups
            // has an active block according to a fresh GetBlock call. Example: target T in this
            // group and in G2, whose block is active, stays a candidate so that G2's entry can
            // still command it.
            foreach (ControlTarget target in group.Targets.Intersect(targets).ToList())
            {
                bool release = true;
                foreach (ItemGroup owner in target.Groups)
                {
                    Block block = dependency.GetBlock(owner);
                    if (block != null && block.IsActive)
                    {
                        release = false;
                        break;
                    }
                }
                if (release)
                {
                    targets.Remove(target);
                }
            }
        }

        // Devices whose command set stayed empty are dropped in BuildBatch.
        batch.MergeFrom(BuildBatch(commands));
        return batch;
    }

    /// <summary>
    /// Builds the recall commands for every group that one of the dependency's aliases reaches.
    /// </summary>
    public static BatchCoordinator BuildLinkedScene(Dependency dependency, bool immediate)
    {
        var batch = new BatchCoordinator();
        IEnumerable<Alias> aliases = dependency.Aliases;
        IEnumerable<ItemGroup> groups = dependency.Project.AllGroups;
        // Used as a thread-safe set; only its keys are read.
        var reachableGroups = new ConcurrentDictionary<ItemGroup, byte>();
        var errors = new ConcurrentQueue<Exception>();

        Parallel.ForEach(groups, group =>
        {
            try
            {
                // Every alias is tested against every group, in parallel across groups, so Covers
                // has to tolerate concurrent calls.
                if (aliases.Any(alias => alias.Covers(group)))
                {
                    reachableGroups.TryAdd(group, 0);
                }
            }
            catch (Exception ex)
            {
                errors.Enqueue(ex);
            }
        });

        if (errors.Count > 0)
        {
            // As in ComputeNodeStatesParallel, all failures surface together once every group has
            // been checked.
            throw new AggregateException(errors);
        }

        // Without any alias or any reachable group the batch stays empty, and no all-devices
        // command is sent either.
        if (aliases.Any() && reachableGroups.Any())
        {
            Dictionary<Device, ISet<ChannelKey>> commands = dependency.Project.Devices
                .ToDictionary<Device, Device, ISet<ChannelKey>>(device => device, device => new HashSet<ChannelKey>());

            foreach (ItemGroup group in reachableGroups.Keys)
            {
                foreach (ChildDevice child in group.ChildDevices)
                {
                    // The child device's link command addresses the whole group through its name
                    // filter. The set keeps one copy of equal commands per device.
                    commands[child].Add(CreateDeviceCommand(dependency, group));
                }
                foreach (Channel channel in group.Channels)
                {
                    commands[channel.Owner].UnionWith(CreateChannelCommands(dependency, channel));
                }
                foreach (ControlAlias alias in group.ControlAliases)
                {
                    commands[alias.Owner].Add(CreateFixtureCommand(dependency, alias));
                }
                foreach (AlarmEntry alarm in group.AlarmEntries)
                {
                    commands[alarm.Device].Add(CreateGroupCommand(dependency, alarm));
                }
            }

            // With Multiple topology every device item gets an all-devices command; otherwise only
            // the primary device does.
            if (dependency.Project.Topology == ProjectTopology.Multiple)
            {
                foreach (DeviceItem item in dependency.Project.DeviceItems)
                {
                    commands[item].Add(CreateAllDevicesCommand(dependency, item));
                }
            }
            else
            {
                commands[dependency.Project.GetPrimaryDevice()].Add(CreateAllDevicesCommand(dependency, dependency.Project.GetPrimaryDevice()));
            }

            batch.MergeFrom(BuildBatch(commands));
        }
        return batch;
    }

    public static BatchCoordinator RemapDevices(ChannelEntry entry, Dictionary<Block, Block> blockMap, Dictionary<Block, ChannelKey> keyMap, bool immediate)
    {
        throw new NotImplementedException(ResourceStrings.Get(29768));
    }

    /// <summary>
    /// Builds a scene command for every online device of the set.
    /// </summary>
    public static BatchCoordinator BuildDeviceScenes(ISet<Device> devices, bool includeState)
    {
        var batch = new BatchCoordinator();
        foreach (Device device in devices)
        {
            // Offline devices are skipped. The command is queued against the device itself, not
            // its host.
            if (device.IsOnline)
            {
                DeviceChannel key = DeviceProtocolHelpers.ToDeviceKey(device);
                // The third argument comes from DeviceMeetsV1_7Alt for this device.
                batch.AddPending(device, GroupFactory.CreateDeviceScene(key, includeState, DeviceVersionExtensions.DeviceMeetsV1_7Alt(device)));
            }
        }
        return batch;
    }

    private static ISet<Device> GetSceneDevices(Project project)
    {
        // Keeps devices whose type is one of five controller types. The HashSet removes repeated
        // references.
        return new HashSet<Device>(project.Devices.Where(device =>
            device.DeviceType == Oblania.Controller.Controller.DeviceTypes.Lamp
            || device.DeviceType == Oblania.Controller.Controller.DeviceTypes.Button
            || device.DeviceType == Oblania.Controller.Controller.DeviceTypes.Module
            || device.DeviceType == Oblania.Controller.Controller.DeviceTypes.Bank
            || device.DeviceType == Oblania.Controller.Controller.DeviceTypes.AreaRemote));
    }

    private static Dictionary<Device, HashSet<ChannelKey>> BuildChildKeyCommands(Block destination, Block origin, ItemGroup group, HashSet<Guid> excludedIds, IEnumerable<ChildKey> childKeys = null)
    {
        // Without an explicit key list, all of the group's child keys are used.
        if (childKeys == null)
        {
            childKeys = group.ChildKeys;
        }

        var result = new Dictionary<Device, HashSet<ChannelKey>>();
        // An inactive destination yields no commands; BuildTransitionScene only calls this with an
        // active one.
        if (!destination.IsActive)
        {
            return result;
        }

        // Two group-addressed variants that differ only in whether InvalidateFadeRequestAllowed is
        // set.
        ISet<ChannelKey> includedCommands = CreateGroupCommands(destination, origin, group, false);
        ISet<ChannelKey> excludedCommands = CreateGroupCommands(destination, origin, group, true);

        // Keys grouped by parent device, so each device's keys can be judged together.
        var keysByDevice = new Dictionary<ChildDevice, HashSet<ChildKey>>();
        foreach (ChildKey key in childKeys)
        {
            ChildDevice parent = key.Parent;
            if (keysByDevice.ContainsKey(parent))
            {
                keysByDevice[parent].Add(key);
            }
            else
            {
                var keys = new HashSet<ChildKey>();
                keys.Add(key);
                keysByDevice.Add(parent, keys);
            }
        }

        foreach (KeyValuePair<ChildDevice, HashSet<ChildKey>> entry in keysByDevice)
        {
            ChildDevice device = entry.Key;
            // A key is included unless its Id is in excludedIds. excludedKeys is the rest of the
            // device's keys.
            ChildKey[] includedKeys = entry.Value.Where(key => !excludedIds.Contains(key.Id)).Distinct().ToArray();
            ChildKey[] excludedKeys = entry.Value.Where(key => !includedKeys.Contains(key)).Distinct().ToArray();
            var deviceCommands = new HashSet<ChannelKey>();

            // Uniform devices get the group-addressed commands. Example: device D with keys k1 and
            // k2, where only k2's Id is excluded, falls to the third branch and gets one command
            // set for k1 and one for k2, each addressed through its own link message.
            if (includedKeys.Any() && !excludedKeys.Any())
            {
                deviceCommands.UnionWith(includedCommands);
            }
            else if (!includedKeys.Any() && excludedKeys.Any())
            {
                deviceCommands.UnionWith(excludedCommands);
            }
            else if (includedKeys.Any() && excludedKeys.Any())
            {
                deviceCommands.UnionWith(CreateChildKeyCommands(destination, origin, includedKeys, false));
                deviceCommands.UnionWith(CreateChildKeyCommands(destination, origin, excludedKeys, true));
            }

            // Each device here has at least one key, so one of the three branches always applies.
            result.Add(device, deviceCommands);
        }
        return result;
    }

    private static ISet<ChannelKey> CreateLampCommands(Block state, ISet<ChannelValue> targets, bool isExcluded)
    {
        var commands = new HashSet<ChannelKey>();
        // With no connection or a Single shape, a lamp state is set per target; any other shape
        // goes through CreateShapeCommands.
        if (state.Connection == null || state.Connection.Shape == ConnectionKind.Shape.Single)
        {
            // An off state sends zero intensity whatever its stored brightness.
            double brightness = state.IsOn ? state.Brightness : 0d;
            bool isNormal = state.Project.State == DeviceBase.ElementState.Normal;

            // Both rebroadcast flags are set only when the state is on,
            // InvalidateFadeRequestAllowed only when not excluded, and Immediately only when the
            // project is Normal. Example: an on, excluded state in a Normal project gets
            // RebroadcastToQueues, RebroadcastFadeTimeToThirdPartyEquipment and Immediately.
            LampProtocol.SetLampStateOptions options = 0;
            if (state.IsOn)
            {
                options |= LampProtocol.SetLampStateOptions.RebroadcastToQueues;
            }
            if (!isExcluded)
            {
                options |= LampProtocol.SetLampStateOptions.InvalidateFadeRequestAllowed;
            }
            if (state.IsOn)
            {
                options |= LampProtocol.SetLampStateOptions.RebroadcastFadeTimeToThirdPartyEquipment;
            }
            if (isNormal)
            {
                options |= LampProtocol.SetLampStateOptions.Immediately;
            }

            foreach (ChannelValue target in targets)
            {
                ushort priority = (ushort)state.Source.Priority;
                var lampOptions = new LampOptions();
                lampOptions.Chromaticity = DeviceProtocolHelpers.CreateFixedPoint(state.ChromaX, state.ChromaY);
                lampOptions.Intensity = DeviceProtocolHelpers.ToPercentWord(brightness);
                lampOptions.Vibrancy = DeviceProtocolHelpers.ToLevelPercentWord(state.Vibrancy);
                lampOptions.Power = DeviceProtocolHelpers.CreatePowerState(state.IsOn);
                // Null origin options make this an absolute set rather than a transition.
                commands.Add(ChannelCommandFactory.CreateSetLampState(target, priority, lampOptions, options, (LampOptions)null, (MasterTarget)null, DeviceProtocolHelpers.ToMilliseconds(state.FadeTime)));
            }
        }
        else
        {
            commands.UnionWith(CreateShapeCommands(state, targets, isExcluded));
        }
        return commands;
    }

    private static ChannelKey CreateAliasCommand(Block state, ControlAlias alias, bool isLocked)
    {
        ushort priority = (ushort)state.Source.Priority;
        LampProtocol.SetLampStateOptions options = AllLampStateOptions;
        if (isLocked)
        {
            options &= ~LampProtocol.SetLampStateOptions.InvalidateFadeRequestAllowed;
        }
        // The alias state is built from the block's settings with the same options and the alias
        // mask. The null origin state makes it absolute.
        return ChannelCommandFactory.CreateSetAliasState(alias.Index, alias.Owner.NetworkAddress, state.Settings.Mode, priority, state.Settings.BuildState(options, alias.Mask), (ControlState)null, options);
    }

    private static HashSet<ChannelKey> CreateChannelStateCommands(Block state, Channel channel, bool isLocked)
    {
        ushort priority = (ushort)state.Source.Priority;
        LampProtocol.SetLampStateOptions options = AllLampStateOptions;
        if (isLocked)
        {
            options &= ~LampProtocol.SetLampStateOptions.InvalidateFadeRequestAllowed;
        }

        var commands = new HashSet<ChannelKey>();
        // An inactive state yields no channel commands.
        if (!state.IsActive)
        {
            return commands;
        }

        // One command per channel index, each addressed to the owner's device key with the value
        // the block holds for this channel.
        foreach (ushort index in channel.Indexes)
        {
            commands.Add(ChannelCommandFactory.CreateSetChannelState(DeviceProtocolHelpers.ToDeviceKey(channel.Owner), index, priority, state.ChannelState.GetValue(channel), state.ChannelState.Flags, options, (LampOptions)null));
        }
        return commands;
    }

    private static ChannelKey CreateAlarmCommand(Block state, AlarmEntry alarm, bool isLocked)
    {
        Device device = alarm.Device;
        ushort priority = (ushort)state.Source.Priority;
        LampProtocol.SetLampStateOptions options = AllLampStateOptions;
        if (isLocked)
        {
            options &= ~LampProtocol.SetLampStateOptions.InvalidateFadeRequestAllowed;
        }
        return ChannelCommandFactory.CreateSetAlarmState(DeviceProtocolHelpers.ToDeviceKey(device), alarm.Index, priority, state.ToLampOptions(), DeviceProtocolHelpers.ToMilliseconds(state.FadeTime), options, (LampOptions)null);
    }

    private static ISet<ChannelKey> CreateShapeCommands(Block state, ISet<ChannelValue> targets, bool isExcluded)
    {
        // The project must hold a ConnectionSlot whose ConnectionId matches the connection. With
        // none, slot is null and reading its indexes throws.
        ConnectionSlot slot = FindConnectionSlot(state.Connection, state.Project);
        var secondIndex = slot.SecondIndex;
        var firstIndex = slot.FirstIndex;
        bool isNormal = state.Project.State == DeviceBase.ElementState.Normal;

        // Unlike CreateLampCommands, both rebroadcast flags are set here whether or not the state
        // is on.
        LampProtocol.SetLampStateOptions options = 0;
        options |= LampProtocol.SetLampStateOptions.RebroadcastToQueues;
        if (!isExcluded)
        {
            options |= LampProtocol.SetLampStateOptions.InvalidateFadeRequestAllowed;
        }
        options |= LampProtocol.SetLampStateOptions.RebroadcastFadeTimeToThirdPartyEquipment;
        if (isNormal)
        {
            options |= LampProtocol.SetLampStateOptions.Immediately;
        }

        double brightness;
        if (state.IsOn)
        {
            brightness = state.Brightness;
        }
        else
        {
            brightness = 0d;
        }

        var commands = new HashSet<ChannelKey>();
        foreach (ChannelValue target in targets)
        {
            // Each target can yield several commands, so their sets are merged.
            commands.UnionWith(ChannelCommandFactory.CreateSetShapeState(
                target,
                (ushort)state.Source.Priority,
                state.Connection.GetFirstAxis(),
                (ushort)firstIndex,
                state.Connection.GetSecondAxis(),
                (ushort)secondIndex,
                DeviceProtocolHelpers.ToPercentWord(brightness),
                DeviceProtocolHelpers.ToLevelPercentWord(state.Vibrancy),
                options,
                DeviceProtocolHelpers.ToMilliseconds(state.FadeTime)));
        }
        return commands;
    }

    private static ISet<ChannelKey> CreateGroupCommands(Block destination, Block origin, ItemGroup group, bool isExcluded)
    {
        var targets = new HashSet<ChannelValue>();
        // A single target that addresses every member of the group through its name filter.
        targets.Add(DeviceProtocolHelpers.CreateNameFilter(group));
        return CreateTransitionCommands(destination, origin, targets, isExcluded);
    }

    private static ISet<ChannelKey> CreateChildKeyCommands(Block destination, Block origin, IEnumerable<ChildKey> keys, bool isExcluded)
    {
        var targets = new HashSet<ChannelValue>();
        foreach (ChildKey key in keys)
        {
            // One link-message target per key, so each key is addressed on its own.
            targets.Add(DeviceProtocolHelpers.ToLinkMessage(key));
        }
        return CreateTransitionCommands(destination, origin, targets, isExcluded);
    }

    private static ISet<ChannelKey> CreateTransitionCommands(Block destination, Block origin, ISet<ChannelValue> targets, bool isExcluded)
    {
        // Without an origin the result is an absolute lamp or shape state; with one, the
        // connection shape is not consulted.
        if (origin == null)
        {
            return CreateLampCommands(destination, targets, isExcluded);
        }

        var commands = new HashSet<ChannelKey>();
        double destinationBrightness = destination.Brightness;
        double originBrightness = origin.Brightness;
        // Each side whose power is off counts as zero brightness. Example: a destination that is
        // off with Brightness 0.8 fades to zero intensity.
        if (!destination.IsOn)
        {
            destinationBrightness = 0d;
        }
        if (!origin.IsOn)
        {
            originBrightness = 0d;
        }

        bool isNormal = destination.Project.State == DeviceBase.ElementState.Normal;
        LampProtocol.SetLampStateOptions options = 0;
        options |= LampProtocol.SetLampStateOptions.RebroadcastToQueues;
        if (!isExcluded)
        {
            options |= LampProtocol.SetLampStateOptions.InvalidateFadeRequestAllowed;
        }
        options |= LampProtocol.SetLampStateOptions.RebroadcastFadeTimeToThirdPartyEquipment;
        if (isNormal)
        {
            options |= LampProtocol.SetLampStateOptions.Immediately;
        }

        foreach (ChannelValue target in targets)
        {
            // Priority and fade time both come from the destination, never from the origin.
            ushort priority = (ushort)destination.Source.Priority;

            var destinationOptions = new LampOptions();
            destinationOptions.Chromaticity = DeviceProtocolHelpers.CreateFixedPoint(destination.ChromaX, destination.ChromaY);
            destinationOptions.Intensity = DeviceProtocolHelpers.ToPercentWord(destinationBrightness);
            destinationOptions.Vibrancy = DeviceProtocolHelpers.ToLevelPercentWord(destination.Vibrancy);
            destinationOptions.Power = DeviceProtocolHelpers.CreatePowerState(destination.IsOn);

            uint fadeTime = DeviceProtocolHelpers.ToMilliseconds(destination.FadeTime);

            var originOptions = new LampOptions();
            originOptions.Chromaticity = DeviceProtocolHelpers.CreateFixedPoint(origin.ChromaX, origin.ChromaY);
            originOptions.Intensity = DeviceProtocolHelpers.ToPercentWord(originBrightness);
            originOptions.Vibrancy = DeviceProtocolHelpers.ToLevelPercentWord(origin.Vibrancy);
            originOptions.Power = DeviceProtocolHelpers.CreatePowerState(origin.IsOn);

            // Passing originOptions makes the device fade from the origin state to the destination
            // state.
            commands.Add(ChannelCommandFactory.CreateSetLampState(target, priority, destinationOptions, options, originOptions, (MasterTarget)null, fadeTime));
        }
        return commands;
    }

    private static ChannelKey CreateAliasTransition(Block destination, Block origin, ControlAlias alias, bool isLocked)
    {
        if (origin == null)
        {
            return CreateAliasCommand(destination, alias, isLocked);
        }

        ushort priority = (ushort)destination.Source.Priority;
        LampProtocol.SetLampStateOptions options = AllLampStateOptions;
        if (isLocked)
        {
            options &= ~LampProtocol.SetLampStateOptions.InvalidateFadeRequestAllowed;
        }
        // Origin and destination alias states are built with the same options and mask.
        return ChannelCommandFactory.CreateSetAliasState(alias.Index, alias.Owner.NetworkAddress, destination.Settings.Mode, priority, destination.Settings.BuildState(options, alias.Mask), origin.Settings.BuildState(options, alias.Mask), options);
    }

    private static HashSet<ChannelKey> CreateChannelTransition(Block destination, Block origin, Channel channel, bool isLocked)
    {
        if (origin == null)
        {
            return CreateChannelStateCommands(destination, channel, isLocked);
        }

        var commands = new HashSet<ChannelKey>();
        // An inactive destination yields nothing, even though an origin exists.
        if (!destination.IsActive)
        {
            return commands;
        }

        Device owner = channel.Owner;
        ushort priority = (ushort)destination.Source.Priority;
        LampProtocol.SetLampStateOptions options = AllLampStateOptions;
        if (isLocked)
        {
            options &= ~LampProtocol.SetLampStateOptions.InvalidateFadeRequestAllowed;
        }

        foreach (ushort index in channel.Indexes)
        {
            // The origin value for the same channel is passed as the start of each index's
            // transition.
            commands.Add(ChannelCommandFactory.CreateSetChannelState(DeviceProtocolHelpers.ToDeviceKey(owner), index, priority, destination.ChannelState.GetValue(channel), destination.ChannelState.Flags, options, origin.ChannelState.GetValue(channel)));
        }
        return commands;
    }

    private static ChannelKey CreateAlarmTransition(Block destination, Block origin, AlarmEntry alarm, bool isLocked)
    {
        if (origin == null)
        {
            return CreateAlarmCommand(destination, alarm, isLocked);
        }

        Device device = alarm.Device;
        ushort priority = (ushort)destination.Source.Priority;
        LampProtocol.SetLampStateOptions options = AllLampStateOptions;
        if (isLocked)
        {
            options &= ~LampProtocol.SetLampStateOptions.InvalidateFadeRequestAllowed;
        }
        // Fade time and priority come from the destination; the origin's lamp options are the
        // starting point.
        return ChannelCommandFactory.CreateSetAlarmState(DeviceProtocolHelpers.ToDeviceKey(device), alarm.Index, priority, destination.ToLampOptions(), DeviceProtocolHelpers.ToMilliseconds(destination.FadeTime), options, origin.ToLampOptions());
    }

    public static ChannelKey CreateDeviceCommand(Dependency dependency, ItemGroup group)
    {
        // Convert.ToUInt16 rounds to the nearest integer and throws OverflowException outside
        // 0..65535. Example: 1.5 s gives 1500 ms, while 70 s gives 70000 and throws.
        ushort fadeTime = DefaultFadeMilliseconds;
        if (dependency.TransitionMode == Dependency.TransitionKind.Timed)
        {
            fadeTime = Convert.ToUInt16(dependency.TransitionSeconds * 1000d);
        }
        // Addresses every member of the group through its name filter, with the dependency's
        // priority and layer.
        ChannelKey command = ChannelCommandFactory.CreateLinkCommand(DeviceProtocolHelpers.CreateNameFilter(group), (ushort)dependency.Priority, (byte)dependency.Layer, fadeTime);
        return command;
    }

    public static HashSet<ChannelKey> CreateChannelCommands(Dependency dependency, Channel channel)
    {
        ushort fadeTime = DefaultFadeMilliseconds;
        if (dependency.TransitionMode == Dependency.TransitionKind.Timed)
        {
            fadeTime = Convert.ToUInt16(dependency.TransitionSeconds * 1000d);
        }

        var commands = new HashSet<ChannelKey>();
        Device owner = channel.Owner;
        // One link command per channel index, each with a CHANNEL header on the owner's device
        // key.
        foreach (ushort index in channel.Indexes)
        {
            ChannelValue header = new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(owner), index, 0, MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.CHANNEL);
            commands.Add(ChannelCommandFactory.CreateLinkCommand(header, (ushort)dependency.Priority, (byte)dependency.Layer, fadeTime));
        }
        return commands;
    }

    public static ChannelKey CreateFixtureCommand(Dependency dependency, ControlAlias alias)
    {
        ushort fadeTime = DefaultFadeMilliseconds;
        if (dependency.TransitionMode == Dependency.TransitionKind.Timed)
        {
            fadeTime = Convert.ToUInt16(dependency.TransitionSeconds * 1000d);
        }

        Device owner = alias.Owner;
        // Same fade rule as CreateDeviceCommand, but with an ALIAS header for the alias index.
        ChannelValue header = new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(owner), alias.Index, 0, MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.ALIAS);
        return ChannelCommandFactory.CreateLinkCommand(header, (ushort)dependency.Priority, (byte)dependency.Layer, fadeTime);
    }

    public static ChannelKey CreateGroupCommand(Dependency dependency, AlarmEntry alarm)
    {
        ushort fadeTime = DefaultFadeMilliseconds;
        if (dependency.TransitionMode == Dependency.TransitionKind.Timed)
        {
            fadeTime = Convert.ToUInt16(dependency.TransitionSeconds * 1000d);
        }

        Device device = alarm.Device;
        // Same fade rule, but with an ALARM header for the alarm's index on its device.
        ChannelValue header = new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(device), alarm.Index, 0, MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.ALARM);
        return ChannelCommandFactory.CreateLinkCommand(header, (ushort)dependency.Priority, (byte)dependency.Layer, fadeTime);
    }

    public static ChannelKey CreateAllDevicesCommand(Dependency dependency, Device device)
    {
        ushort fadeTime = DefaultFadeMilliseconds;
        if (dependency.TransitionMode == Dependency.TransitionKind.Timed)
        {
            fadeTime = Convert.ToUInt16(dependency.TransitionSeconds * 1000d);
        }

        // Uses an ALL header with both index fields set to 0xFFFF.
        ChannelValue header = new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(device), 0xFFFF, 0xFFFF, MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.ALL);
        return ChannelCommandFactory.CreateLinkCommand(header, (ushort)dependency.Priority, (byte)dependency.Layer, fadeTime);
    }

    private static ConnectionSlot FindConnectionSlot(ConnectionKind connection, Project project)
    {
        // Returns the first matching slot, or null when none matches.
        ConnectionSlot slot = project.ConnectionSlots.FirstOrDefault(candidate => candidate.ConnectionId == connection.Id);
        return slot;
    }

    /// <summary>
    /// Groups the commands per device and hands them to the device's host as one batch.
    /// </summary>
    private static BatchCoordinator BuildBatch(Dictionary<Device, ISet<ChannelKey>> commands)
    {
        var commandsByDevice = new Dictionary<Device, Dictionary<ChannelKey, ISet<ChannelValue>>>();

        // Devices with an empty command set produce no batch.
        foreach (KeyValuePair<Device, ISet<ChannelKey>> entry in commands.Where(pair => pair.Value.Any()))
        {
            Device currentDevice = entry.Key;
            MessageHeader deviceRef = DeviceProtocolHelpers.ToDeviceMessage(currentDevice);
            // Each command maps to a set that holds only this device's own message header.
            Dictionary<ChannelKey, ISet<ChannelValue>> sources = entry.Value
                .ToDictionary<ChannelKey, ChannelKey, ISet<ChannelValue>>(command => command, command => new HashSet<ChannelValue> { deviceRef });

            if (commandsByDevice.ContainsKey(currentDevice))
            {
                sources.ToList().ForEach(pair => commandsByDevice[currentDevice].Add(pair.Key, pair.Value));
            }
            else
            {
                commandsByDevice.Add(currentDevice, sources);
            }
        }

        var batch = new BatchCoordinator();
        foreach (KeyValuePair<Device, Dictionary<ChannelKey, ISet<ChannelValue>>> entry in commandsByDevice)
        {
            // The batch goes to the device's host, keyed by the host's device key, with the V1_2
            // flag taken from the host. Devices that share a host each add a separate pending
            // batch for it.
            Device host = entry.Key.HostDevice;
            DeviceChannel key = DeviceProtocolHelpers.ToDeviceKey(host);
            batch.AddPending(host, ChannelCommandFactory.CreateBatch(key, entry.Value, DeviceVersionExtensions.DeviceMeetsV1_2Kind(host)));
        }
        return batch;
    }
}
