/*
 * Builds export batches for a device project. Each method creates a new BatchCoordinator, merges
 * in the batches returned by builder classes or by the other methods here through MergeFrom, and
 * returns it so callers can compose larger batches. BuildProjectExport is the full path. It
 * prepares the project by resetting channels, flags, register targets, node values and shared
 * addresses, brackets its work with ParentChanged and ParentDone, and merges scene, mapping,
 * register, tag, device, variable, alarm and profile batches in a fixed order. CommitPending is
 * called at fixed points, so the order of merges around those calls matters. CollectElement can
 * itself fall back to the full project export for a primary group.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

public static class ExportExtensions {

	/// <summary>
	/// Builds the device batch for the context together with its dependent devices. It then adds
	/// partial element batches for every group of a linked channel whose linked context is in that
	/// set. For example, if context A has dependent B and a channel links to B, that channel's
	/// group is collected.
	/// </summary>
	public static BatchCoordinator CollectDeviceSubtree(this CacheContext context) {
		var batch = new BatchCoordinator();
		// ToList materializes the dependents so Add and Contains can be used; the root context is
		// appended last.
		var contexts = context.DependentDevices().ToList();
		contexts.Add(context);
		batch.MergeFrom(CollectDevices(contexts, false));
		// The HashSet keeps one entry per group when several linked channels share a group.
		var groups = new HashSet<DeviceGroup>();
		foreach (var channel in context.Project.Channels) {
			if (channel.IsLinked && channel.LinkedContext != null && contexts.Contains(channel.LinkedContext)) {
				groups.Add(channel.Group);
			}
		}
		if (groups.Any()) {
			batch.MergeFrom(CollectElements(groups, true));
		}
		return batch;
	}

	/// <summary>
	/// For each context, builds its group commands and logs the elapsed milliseconds with the
	/// context name. After the loop, one timed batch is built for all contexts together, carrying
	/// the partial flag.
	/// </summary>
	public static BatchCoordinator CollectDevices(this IEnumerable<CacheContext> contexts, bool partial = false) {
		var batch = new BatchCoordinator();
		Stopwatch stopwatch;
		foreach (var context in contexts) {
			stopwatch = Stopwatch.StartNew();
			batch.MergeFrom(LampCommandBuilder.BuildGroupCommands(context));
			stopwatch.Stop();
			Console.WriteLine(ResourceStrings.GetString(25872) + stopwatch.ElapsedMilliseconds + ResourceStrings.GetString(25953) + context.Name);
		}
		batch.MergeFrom(LampCommandBuilder.BuildBatchTimed(contexts, partial));
		return batch;
	}

	/// <summary>
	/// Project-wide values are read only from the first dependency's project and then applied to
	/// every dependency. With empty input the loop never runs and the batch stays empty.
	/// </summary>
	public static BatchCoordinator CollectTags(this IEnumerable<Dependency> dependencies, bool partial = false) {
		var batch = new BatchCoordinator();
		var isV1_12 = false;
		var standalone = true;
		var first = dependencies.FirstOrDefault();
		var sceneGuids = new HashSet<Guid>();
		if (first != null) {
			sceneGuids = first.Project.GetSceneGuids();
			var project = first.Project;
			isV1_12 = DeviceVersionExtensions.ProjectCachedV1_12Check(project);
			// Standalone holds only when no device item is closed and the project state is not
			// Shared.
			standalone = !project.DeviceItems.Any(IsClosedItem) && !(project.State == DeviceBase.ElementState.Shared);
		}
		foreach (var dependency in dependencies) {
			var stopwatch = Stopwatch.StartNew();
			// Link dependencies produce a scene only when the project passed the V1_12 check.
			// Kinds other than Link and Scene add nothing but are still timed and logged.
			if (dependency.Kind == Dependency.DependencyKind.Link && isV1_12) {
				batch.MergeFrom(SceneBuilder.BuildLinkedScene(dependency, true));
			} else if (dependency.Kind == Dependency.DependencyKind.Scene) {
				var sourceStates = SceneBuilder.ResolveSourceStates(dependency);
				// Keys are ItemGroups, so a repeated group makes ToDictionary throw. Each value is
				// a tuple with a null first item and the block second.
				var transitions = sourceStates.ToDictionary(SelectKey, ToSourceTuple);
				batch.MergeFrom(SceneBuilder.BuildTransitionScene(dependency, transitions, partial, isV1_12, sceneGuids, standalone));
				var nodeStates = SceneBuilder.ComputeNodeStatesParallel(dependency);
				// Node states with a null block are dropped before the lamp scene is built.
				var lampStates = nodeStates.Where(HasBlock).ToDictionary(SelectStateKey, ToStateTuple);
				batch.MergeFrom(SceneBuilder.BuildLampSceneFromTuples(dependency, lampStates));
			}
			stopwatch.Stop();
			Console.WriteLine(ResourceStrings.GetString(25983) + stopwatch.ElapsedMilliseconds + ResourceStrings.GetString(25953) + dependency.Name + ResourceStrings.GetString(25968) + dependency.SceneId);
		}
		return batch;
	}

	/// <summary>
	/// Adds status commands for each project device that reports status. It then adds device
	/// commands for the non-Internal aliases against the project's bound device. A null project
	/// yields an empty batch, and no bound device skips the alias part.
	/// </summary>
	public static BatchCoordinator CollectTagNodes(this IEnumerable<Alias> aliases, Project project, bool forceUpdate = false, bool includeStatus = false) {
		var batch = new BatchCoordinator();
		if (project != null) {
			var devices = project.Devices;
			foreach (var device in devices.Where(ReportsStatus)) {
				batch.MergeFrom(DeviceCommandBuilder.BuildStatusCommands(device));
			}
		}
		var exported = aliases.Where(IsExportedAlias);
		if (project != null && exported.Any()) {
			var boundDevice = project.FindBoundDevice();
			if (boundDevice != null) {
				batch.MergeFrom(DeviceCommandBuilder.BuildDeviceCommands(boundDevice, exported, forceUpdate, includeStatus));
			}
		}
		return batch;
	}

	/// <summary>
	/// Runs in two passes. Fixture commands for all groups come first, then CommitPending, then
	/// flags and a sync packet for each group. The partial and full flags are passed to
	/// BuildFixtureCommands in that order.
	/// </summary>
	public static BatchCoordinator CollectLeafDevices(this IEnumerable<DeviceGroup> groups, bool partial = false, bool full = false) {
		var batch = new BatchCoordinator();
		foreach (var group in groups) {
			batch.MergeFrom(ProfileCompiler.BuildFixtureCommands(group, partial, full));
		}
		batch.CommitPending();
		foreach (var group in groups) {
			batch.MergeFrom(ComponentFlagExporter.ExportFlags(group, partial));
			batch.MergeFrom(SyncPacketBuilder.BuildSyncPacket(group));
		}
		return batch;
	}

	/// <summary>
	/// Distinct ensures each owning group gets exactly one sync packet even when several aliases
	/// share it.
	/// </summary>
	public static BatchCoordinator CollectOwnerElements(this IEnumerable<ControlAlias> aliases) {
		var batch = new BatchCoordinator();
		var groups = aliases.Select(GroupOfAlias).Distinct();
		foreach (var group in groups) {
			batch.MergeFrom(SyncPacketBuilder.BuildSyncPacket(group));
		}
		return batch;
	}

	public static BatchCoordinator CollectAlarms(this IEnumerable<AlarmEntry> alarms) {
		var batch = new BatchCoordinator();
		foreach (var alarm in alarms) {
			batch.MergeFrom(CommandPlanner.BuildPlan(alarm));
		}
		return batch;
	}

	/// <summary>
	/// Collects, partially, the distinct groups of every channel that the group's operands target;
	/// operands with a null target are skipped. After CommitPending, the group's own flags are
	/// exported non-partially.
	/// </summary>
	public static BatchCoordinator CollectChildElements(this DeviceGroup group) {
		var batch = new BatchCoordinator();
		var operands = group.Operands;
		if (operands.Any()) {
			var channels = operands.Where(TargetsChannel).Select(TargetChannel);
			if (channels.Any()) {
				var groups = channels.Select(GroupOfChannel).Distinct();
				batch.MergeFrom(CollectElements(groups, true));
			}
		}
		batch.CommitPending();
		batch.MergeFrom(ComponentFlagExporter.ExportFlags(group, false));
		return batch;
	}

	public static BatchCoordinator CollectElements(this IEnumerable<DeviceGroup> groups, bool partial = false) {
		var batch = new BatchCoordinator();
		foreach (var group in groups) {
			batch.MergeFrom(CollectElement(group, partial));
		}
		return batch;
	}

	/// <summary>
	/// A non-partial request for a primary group that passes the V1_12E check exports the whole
	/// project instead. Callers that pass partial true, such as CollectDeviceSubtree and
	/// CollectChildElements, therefore always take the fixture branch.
	/// </summary>
	public static BatchCoordinator CollectElement(this DeviceGroup group, bool partial = false) {
		var batch = new BatchCoordinator();
		if (!partial && DeviceVersionExtensions.ZoneMeetsV1_12E(group) && group.IsPrimary) {
			batch.MergeFrom(BuildProjectExport(group.Project));
		} else {
			// Here partial is passed as the third argument to BuildFixtureCommands, whereas
			// CollectLeafDevices passes it as the second.
			batch.MergeFrom(ProfileCompiler.BuildFixtureCommands(group, false, partial));
		}
		return batch;
	}

	public static BatchCoordinator CollectRegister(this ItemGroup group) {
		var batch = new BatchCoordinator();
		// Keys are prepared before grouping is built.
		group.PrepareKeys();
		batch.MergeFrom(GroupingBuilder.BuildGroups(group));
		return batch;
	}

	/// <summary>
	/// For each group, keys are ensured and each key is notified of a parent type change before
	/// CollectRegister prepares and builds them.
	/// </summary>
	public static BatchCoordinator CollectRegisters(this IEnumerable<ItemGroup> groups) {
		var batch = new BatchCoordinator();
		foreach (var group in groups) {
			group.EnsureKeys();
			foreach (var key in group.Keys) {
				key.ParentTypeChanged();
			}
			batch.MergeFrom(CollectRegister(group));
		}
		return batch;
	}

	public static BatchCoordinator CollectRegisterFields(this IEnumerable<ChildKey> keys) {
		var batch = new BatchCoordinator();
		batch.MergeFrom(GroupingBuilder.BuildGroupsFromItems(keys));
		return batch;
	}

	/// <summary>
	/// Does nothing unless at least one ChildDevice is present. The first ChildDevice decides
	/// whether keys are grouped, and keys are added only when grouped and includeKeys is set. The
	/// type-one set is built from all the devices passed, not only the ChildDevices.
	/// </summary>
	public static BatchCoordinator CollectVariables(this IEnumerable<Device> devices, bool includeKeys = true) {
		var batch = new BatchCoordinator();
		if (devices.OfType<ChildDevice>().Any()) {
			var grouped = devices.OfType<ChildDevice>().First().IsGrouped;
			if (grouped) {
				if (includeKeys) {
					var keys = devices.OfType<ChildDevice>().SelectMany(KeysOfChildDevice);
					batch.MergeFrom(CollectRegisterFields(keys));
				}
			}
			batch.MergeFrom(DeviceSetFactory.CreateTypeOneSet(new HashSet<Device>(devices)));
		}
		return batch;
	}

	public static BatchCoordinator CollectValueSources(this IEnumerable<Device> devices) {
		var batch = new BatchCoordinator();
		batch.MergeFrom(DeviceSetFactory.CreateMixedSet(new HashSet<Device>(devices)));
		return batch;
	}

	public static BatchCoordinator CollectDependencies(this IEnumerable<Device> devices) {
		var batch = new BatchCoordinator();
		batch.MergeFrom(DeviceSetFactory.CreateTypeOneAndTwoSet(new HashSet<Device>(devices)));
		return batch;
	}

	public static BatchCoordinator CollectTypedDependencies(this IEnumerable<Device> devices) {
		var batch = new BatchCoordinator();
		// Only DeviceItem instances take part; other devices are filtered out.
		batch.MergeFrom(DeviceSetFactory.CreateFromEntries(new HashSet<DeviceItem>(devices.OfType<DeviceItem>())));
		return batch;
	}

	/// <summary>
	/// Queues, as pending for the device, one link whose only target is the device's own message.
	/// Its only item is a lamp command built from the default white point, 100 percent, level 75
	/// and power on.
	/// </summary>
	public static BatchCoordinator BuildDeviceDefinition(this Device device) {
		var batch = new BatchCoordinator();
		var items = new List<BatchItem>();
		items.Add((BatchItem)MessageInterfaceKind.CreateLampCommand((ushort)30, true, true,
			DeviceProtocolHelpers.CreateFixedPoint(Callback.Defaults.WhitePoint.X, Callback.Defaults.WhitePoint.Y),
			DeviceProtocolHelpers.ToPercentWord(100d),
			DeviceProtocolHelpers.ToLevelPercentWordFromInt(75),
			DeviceProtocolHelpers.CreatePowerState(true)).Payload);
		var links = new List<DependencyLink>();
		var link = new DependencyLink();
		var targets = new HashSet<ChannelValue>();
		targets.Add((ChannelValue)DeviceProtocolHelpers.ToDeviceMessage(device));
		link.Targets = targets;
		link.Items = items;
		links.Add(link);
		batch.AddPending(device, links);
		return batch;
	}

	public static BatchCoordinator BuildNonLeafDefinition(this Device device) {
		var batch = new BatchCoordinator();
		// DeviceItem instances get an empty batch; every other device gets a single reset command
		// queued the same way as BuildDeviceDefinition.
		if (!(device is DeviceItem)) {
			var items = new List<BatchItem>();
			items.Add((BatchItem)MessageInterfaceKind.CreateResetCommand().Payload);
			var links = new List<DependencyLink>();
			var link = new DependencyLink();
			var targets = new HashSet<ChannelValue>();
			targets.Add((ChannelValue)DeviceProtocolHelpers.ToDeviceMessage(device));
			link.Targets = targets;
			link.Items = items;
			links.Add(link);
			batch.AddPending(device, links);
		}
		return batch;
	}

	public static BatchCoordinator BuildDeviceDefinitions(this IEnumerable<Device> devices) {
		var batch = new BatchCoordinator();
		foreach (var device in devices) {
			batch.MergeFrom(BuildDeviceDefinition(device));
		}
		return batch;
	}

	public static BatchCoordinator BuildNonLeafDefinitions(this IEnumerable<Device> devices) {
		var batch = new BatchCoordinator();
		foreach (var device in devices) {
			batch.MergeFrom(BuildNonLeafDefinition(device));
		}
		return batch;
	}

	public static BatchCoordinator BuildRegisterMappings(this IEnumerable<Device> devices, IEnumerable<ItemGroup> groups, bool useSource) {
		var batch = new BatchCoordinator();
		foreach (var device in devices) {
			batch.MergeFrom(BuildRegisterMapping(device, groups, useSource));
		}
		return batch;
	}

	/// <summary>
	/// A DeviceGroup contributes the union of all its child devices' keys, and a ChildDevice its
	/// own keys. Any other device gives an empty key set, but the mapping builder is still called
	/// once per group. useSource selects the source builder, otherwise the alternate one.
	/// </summary>
	public static BatchCoordinator BuildRegisterMapping(this Device device, IEnumerable<ItemGroup> groups, bool useSource) {
		var batch = new BatchCoordinator();
		var keys = new HashSet<ChildKey>();
		if (device is DeviceGroup) {
			keys.UnionWith((device as DeviceGroup).ChildDevices.SelectMany(KeysOfChild));
		} else if (device is ChildDevice) {
			keys.UnionWith((device as ChildDevice).Keys);
		}
		foreach (var group in groups) {
			if (useSource) {
				batch.MergeFrom(MappingBuilder.BuildSourceMappings(group, keys));
			} else {
				batch.MergeFrom(MappingBuilder.BuildAlternateSourceMappings(group, keys));
			}
		}
		return batch;
	}

	public static BatchCoordinator BuildProjectExport(this Project project) {
		LogManager.Current.Info(ResourceStrings.GetString(25950), new object[0]);
		var stopwatch = Stopwatch.StartNew();
		// Preparation runs before any building, and ParentChanged opens a bracket that ParentDone
		// closes after the final commit.
		PrepareProjectForExport(project);
		project.ParentChanged();
		var batch = new BatchCoordinator();
		batch.MergeFrom(SceneBuilder.BuildSceneForDevices(project));
		batch.MergeFrom(SceneBuilder.BuildSceneByChannel(project));
		batch.MergeFrom(MappingBuilder.BuildProfileMappings(project));
		// Scenes and profile mappings are committed before register fields and the remaining
		// stages are merged.
		batch.CommitPending();
		batch.MergeFrom(CollectRegisterFields(project.Items.SelectMany(KeysOfGroup)));
		if (project.FindBoundDevice() != null) {
			var aliases = project.Aliases;
			// Alias tag nodes are built only when a bound device exists, with both forceUpdate and
			// includeStatus set.
			batch.MergeFrom(CollectTagNodes(aliases, project, true, true));
		}
		var contexts = project.Devices.OfType<CacheContext>();
		batch.MergeFrom(CollectDevices(contexts, true));
		// Ignored dependencies are excluded; the rest are collected partially.
		var dependencies = project.Dependencies.Where(IsNotIgnored);
		batch.MergeFrom(CollectTags(dependencies, true));
		var groups = project.Devices.OfType<DeviceGroup>();
		batch.MergeFrom(CollectLeafDevices(groups, true, true));
		var childDevices = project.Devices.OfType<ChildDevice>();
		batch.MergeFrom(CollectVariables(childDevices, false));
		// Value sources for child devices and device items are added only when the project has no
		// V1_12 kinds.
		if (DeviceVersionExtensions.ProjectHasNoV1_12Kinds(project)) {
			batch.MergeFrom(CollectValueSources(childDevices));
			batch.MergeFrom(CollectValueSources(project.DeviceItems));
		}
		// Only alarms whose device is present and Online are planned.
		var alarms = project.Alarms.Where(HasActiveDevice);
		batch.MergeFrom(CollectAlarms(alarms));
		batch.MergeFrom(ProfileCompiler.BuildProjectCommands(project));
		batch.MergeFrom(CollectTypedDependencies(project.DeviceItems));
		batch.CommitPending();
		project.ParentDone();
		// Elapsed time is read while the stopwatch is still running, which still reports the time
		// since it started.
		LogManager.Current.Info(ResourceStrings.GetString(25762) + stopwatch.ElapsedMilliseconds + ResourceStrings.GetString(25757), new object[0]);
		stopwatch.Stop();
		return batch;
	}

	public static BatchCoordinator BuildProjectSummary(this Project project) {
		return MappingBuilder.BuildProfileMappings(project);
	}

	/// <summary>
	/// For each distinct non-Static device in the source, queues register links from the device's
	/// message to the target's address, using the device index and a count. A Panel uses its first
	/// group's Index, or 1 when it has no groups; every other type uses 0. For example, a panel
	/// whose first group has Index 4 gets 4.
	/// </summary>
	public static BatchCoordinator BuildDeviceAddressMap(this AddressRecord source, AddressRecord target) {
		var batch = new BatchCoordinator();
		var devices = new HashSet<Device>(source.Devices.Where(IsAddressable));
		ushort count;
		ItemGroup firstGroup;
		foreach (var device in devices) {
			if (device.DeviceType == Oblania.Controller.Controller.DeviceTypes.Panel) {
				firstGroup = device.Groups.FirstOrDefault();
				if (firstGroup != null) {
					count = firstGroup.Index;
				} else {
					count = 1;
				}
			} else {
				count = 0;
			}
			batch.AddPending(device, PendingQueue.CreateRegisterLinks((ChannelValue)DeviceProtocolHelpers.ToDeviceMessage(device), DeviceProtocolHelpers.ToDeviceAddress(target), device.Index, count, false));
		}
		return batch;
	}

	/// <summary>
	/// Each group's channels are reset and its flags cleared. Device registers, node values and
	/// shared register addresses are then reset, in that order.
	/// </summary>
	public static void PrepareProjectForExport(this Project project) {
		foreach (var group in project.Devices.OfType<DeviceGroup>()) {
			ProfileCompiler.ResetAndLoadChannels(group);
			ComponentFlagExporter.ClearFlags(group);
		}
		ResetDeviceRegisters(project);
		ResetNodeValues(project);
		AssignSharedRegisterAddresses(project);
	}

	internal static void ResetNodeValues(this Project project) {
		foreach (var alias in project.Aliases) {
			// Each alias target is emptied and refilled from the alias's resolved members.
			alias.Target.DetachAll();
			alias.Target.AttachRange(alias.ResolveMembers());
		}
	}

	internal static void ResetDeviceRegisters(this Project project) {
		foreach (var context in project.Devices.OfType<CacheContext>()) {
			context.Target.DetachAll();
			var target = context.Target;
			// Only Scene or Master entries that have a target, a record and non-null padding feed
			// the context target.
			var entries = context.Entries.Where(HasPaddedTarget);
			target.AttachRange(entries.SelectMany(TargetItems));
		}
	}

	/// <summary>
	/// Every change target starts at Index 1024. Each round takes the first pending target as
	/// anchor; if it holds ItemGroup items, it gets a newly allocated address, and every pending
	/// target with the same register set shares it. The anchor is removed each round, so the loop
	/// ends, and anchors without ItemGroups keep 1024. Example: T1{G1,G2}, T2{G2,G1} and T3{G3}
	/// give T1 and T2 one address and T3 another.
	/// </summary>
	internal static void AssignSharedRegisterAddresses(this Project project) {
		var pending = new HashSet<ChangeTarget>(project.ChangeTargets);
		foreach (var target in pending) {
			target.Index = 1024;
		}
		while (pending.Any()) {
			var context = new RemovalContext();
			context.anchor = pending.First();
			context.anchorRegisters = context.anchor.Items.OfType<ItemGroup>().ToArray();
			if (context.anchorRegisters.Any()) {
				context.anchor.Index = project.AllocateAddress();
				var matches = pending.Where(context.HasSameRegisters);
				// ToArray snapshots the matches because removing from the set while enumerating
				// the lazy Where over it would throw.
				foreach (var match in matches.ToArray()) {
					match.Index = context.anchor.Index;
					pending.Remove(match);
				}
			}
			pending.Remove(context.anchor);
		}
	}

	private static bool IsClosedItem(DeviceItem item) {
		return item.IsClosed;
	}

	private static ItemGroup SelectKey(KeyValuePair<ItemGroup, Block> pair) {
		return pair.Key;
	}

	/// <summary>
	/// The first tuple item is always null; only the block is carried.
	/// </summary>
	private static Tuple<Block, Block> ToSourceTuple(KeyValuePair<ItemGroup, Block> pair) {
		return new Tuple<Block, Block>(null, pair.Value);
	}

	private static bool HasBlock(KeyValuePair<ItemGroup, Block> pair) {
		return pair.Value != null;
	}

	private static ItemGroup SelectStateKey(KeyValuePair<ItemGroup, Block> pair) {
		return pair.Key;
	}

	private static Tuple<Block, Block> ToStateTuple(KeyValuePair<ItemGroup, Block> pair) {
		return new Tuple<Block, Block>(null, pair.Value);
	}

	private static bool ReportsStatus(Device device) {
		return device.ReportsStatus;
	}

	/// <summary>
	/// Every alias kind except Internal counts as exported.
	/// </summary>
	private static bool IsExportedAlias(Alias alias) {
		return !(alias.Kind == AliasKind.Internal);
	}

	private static DeviceGroup GroupOfAlias(ControlAlias alias) {
		return alias.Group;
	}

	/// <summary>
	/// Operands with a null target are excluded before the kind is checked.
	/// </summary>
	private static bool TargetsChannel(ControlOperand operand) {
		return operand.Target != null && operand.Target.Kind == ControlKind.Channel;
	}

	private static Channel TargetChannel(ControlOperand operand) {
		return operand.Target as Channel;
	}

	private static DeviceGroup GroupOfChannel(Channel channel) {
		return channel.Group;
	}

	private static IEnumerable<ChildKey> KeysOfChildDevice(ChildDevice child) {
		return child.Keys;
	}

	private static IEnumerable<ChildKey> KeysOfChild(ChildDevice child) {
		return child.Keys;
	}

	private static IEnumerable<ChildKey> KeysOfGroup(ItemGroup group) {
		return group.Keys;
	}

	private static bool IsNotIgnored(Dependency dependency) {
		return !(dependency.Kind == Dependency.DependencyKind.Ignored);
	}

	private static bool HasActiveDevice(AlarmEntry alarm) {
		return alarm.Device != null && alarm.Device.State == Device.DeviceState.Online;
	}

	private static bool IsAddressable(Device device) {
		return !(device.DeviceType == Oblania.Controller.Controller.DeviceTypes.Static);
	}

	/// <summary>
	/// True only for Scene or Master entries with a target, a record and non-null record padding.
	/// </summary>
	private static bool HasPaddedTarget(CacheEntry entry) {
		if (entry.Category == Category.Scene || entry.Category == Category.Master) {
			if (entry.Target != null && entry.Record != null) {
				return entry.Record.Padding != null;
			}
		}
		return false;
	}

	private static IEnumerable<ControlItem> TargetItems(CacheEntry entry) {
		return entry.Target.Items;
	}

	/// <summary>
	/// Holds the current anchor so HasSameRegisters can be passed to Where as a method group.
	/// </summary>
	private sealed class RemovalContext {
		public ChangeTarget anchor;
		public ItemGroup[] anchorRegisters;

		/// <summary>
		/// Tests set equality by Except in both directions, so order and duplicates are ignored.
		/// The anchor itself is excluded by reference.
		/// </summary>
		public bool HasSameRegisters(ChangeTarget candidate) {
			return !ReferenceEquals(candidate, anchor)
				&& !candidate.Items.Except<ControlItem>(anchorRegisters).Any()
				&& !anchorRegisters.Except<ControlItem>(candidate.Items).Any();
		}
	}
}
