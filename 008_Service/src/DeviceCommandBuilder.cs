/*
 * Builds the protocol messages a device controller is sent to configure it, read its state, set
 * its clock or reset it. BuildDeviceCommands is the main path. It first emits rule commands for
 * each usable alias that has a parent, recording which rule indexes belong to which parent alias.
 * It then emits scene and channel commands for each valid channel entry, reusing those indexes,
 * followed by project-wide show-filter, capability-mask, flag and sensor commands. Each builder
 * returns a BatchCoordinator, and results are combined with MergeFrom in build order, wrapped in
 * begin and end batch messages when the project passes the V1_15 check.
 */
using LampProtocol = EnumCodec;
using Oblania.Controller;
using NodaTime;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

internal static class DeviceCommandBuilder
{
    /// <summary>
    /// forceUpdate is only handed on to BuildTransitionScene. skipSensors suppresses the sensor
    /// section even when the project passes the V1_12 check. The aliases sequence is enumerated
    /// three times, so it must yield the same aliases on each pass.
    /// </summary>
    public static BatchCoordinator BuildDeviceCommands(Device device, IEnumerable<Alias> aliases, bool forceUpdate, bool skipSensors)
    {
        bool cachedV1_12 = DeviceVersionExtensions.ProjectCachedV1_12Check(device.Project);
        HashSet<Guid> deviceIds = device.Project.GetDeviceIds();
        List<Alias> aliasList = aliases.ToList<Alias>();
        // Every channel entry of every alias has its Parent set to this device before any command
        // is built.
        foreach (Alias alias in aliasList)
        {
            foreach (ChannelEntry channel in alias.ClusterDescriptors)
            {
                channel.Parent = device;
            }
        }
        RuleEntry[] endpoints;
        List<Tuple<byte, RuleEntry>> endpointPairs;
        bool social;
        List<ChannelEntry> clusters, filtered;
        int position;
        List<ChannelEntry> previousEntries;
        Dictionary<ItemGroup, Tuple<Block, Block>> resolvedStates, rawStates;
        byte[] ruleIndexes;
        // Stays null if the daylight window cannot be computed, and is then passed to
        // FilterEntriesByWindow as null.
        TimeWindow deviceToLC = null;
        // Any exception from the time zone or solar calculation is swallowed, so a bad location or
        // zone never stops the build.
        try
        {
            Project project = device.Project;
            deviceToLC = SolarCalculator.GetDaylightWindow((double)project.Latitude, (double)project.Longitude, 90.833, TimeZoneHelper.ToDecimalHours(TimeZoneHelper.GetStandardOffset(project.TimeZone)), TimeZoneHelper.GetDstShiftHours(project.TimeZone));
        }
        catch (Exception)
        {
        }
        {
            BatchCoordinator result = new BatchCoordinator();
            MessageHeader header = DeviceProtocolHelpers.ToDeviceMessage(device);
            bool batched = DeviceVersionExtensions.ProjectFirstDeviceAtLeastV1_15(device.Project);
            // With batching, every message from here on sits between the BeginBatch added below
            // and the EndBatch added last.
            if (batched)
            {
                result.AddPending(device, MessageFactory.BeginBatch(header));
            }
            // Keyed by parent alias, because BuildRuleCommands stores indexes under
            // alias.ParentAlias. The channel loop looks each alias up by itself, so an alias gets
            // rule indexes only when it is the ParentAlias of some alias handled in this first
            // loop.
            Dictionary<Alias, List<byte>> uniqueAttributeReportEndpointForDevice = new Dictionary<Alias, List<byte>>();
            // Shared across all aliases, so rule indexes are unique on the device. For example,
            // aliases with 3 and 2 segments get 0,1,2 and then 3,4. Being a byte, it wraps to 0
            // after 255.
            byte getEndpointsCounter = 0;
            foreach (Alias alias in aliases)
            {
                // Aliases without a parent produce no rules, but they can still produce channel
                // commands in the second loop.
                if (!IsAliasUsable(alias) || null == alias.ParentAlias)
                {
                    continue;
                }
                endpoints = ScheduleCodec.BuildScheduleSegments(alias);
                endpointPairs = new List<Tuple<byte, RuleEntry>>();
                foreach (RuleEntry segment in endpoints)
                {
                    endpointPairs.Add(new Tuple<byte, RuleEntry>(getEndpointsCounter++, segment));
                }
                result.MergeFrom(BuildRuleCommands(device, alias, uniqueAttributeReportEndpointForDevice, endpointPairs));
            }
            // Slot number for channel commands, counted across all aliases and advanced once per
            // valid entry. Slots therefore run 0,1,2… device-wide, and the batched LinkChannel
            // message reuses the same slot.
            ushort sequencer = 0;
            foreach (Alias alias in aliases)
            {
                if (!IsAliasUsable(alias))
                {
                    continue;
                }
                social = false;
                clusters = alias.ClusterDescriptors.ToList<ChannelEntry>();
                // social marks the list as ordered, which is what makes earlier entries meaningful
                // as previous states. Sorting is tried first. If it throws
                // InvalidOperationException, window filtering is tried. If that fails as well, the
                // unordered list is used and social stays false.
                if (alias.Mode != ChannelMode.Static)
                {
                    try
                    {
                        clusters = ScheduleCodec.SortEntries(alias.ClusterDescriptors);
                        social = true;
                    }
                    catch (InvalidOperationException)
                    {
                        clusters = alias.ClusterDescriptors.ToList<ChannelEntry>();
                        social = false;
                    }
                    if (!social)
                    {
                        try
                        {
                            clusters = ScheduleCodec.FilterEntriesByWindow(alias.ClusterDescriptors, deviceToLC);
                            social = true;
                        }
                        catch (Exception)
                        {
                            social = false;
                            clusters = alias.ClusterDescriptors.ToList<ChannelEntry>();
                        }
                    }
                }
                // Invalid entries are removed from a copy while the original list is enumerated,
                // so the enumerated collection is never modified.
                filtered = new List<ChannelEntry>(clusters);
                foreach (ChannelEntry cluster in clusters)
                {
                    if (!IsEntryValid(cluster))
                    {
                        filtered.Remove(cluster);
                    }
                }
                foreach (ChannelEntry channel in filtered)
                {
                    // Scenes are skipped only for a grouped alias with no linked group in a
                    // project that passes the version-strings check. The channel command below is
                    // still built in that case.
                    if (!alias.IsGrouped || !DeviceVersionExtensions.ProjectSetVersionStrings(alias.Project) || null != alias.LinkedGroup)
                    {
                        position = filtered.IndexOf(channel);
                        previousEntries = new List<ChannelEntry>();
                        if (social)
                        {
                            // With entries A,B,C, entry B gets [A] and C gets [A,B]. The first
                            // entry A gets all the others, [B,C], so with the reverse walk in
                            // ResolveChannelStates its nearest predecessor is C, wrapping around
                            // the cycle. Unordered lists get no previous entries. IndexOf returns
                            // the first match, so a duplicate entry takes the earlier position.
                            previousEntries = position == 0 ? filtered.GetRange(1, filtered.Count - 1) : filtered.GetRange(0, position);
                        }
                        // The same channel is resolved twice: once with overrides applied for the
                        // transition scene, and once as raw previous/default pairs for the lamp
                        // scene.
                        resolvedStates = ResolveChannelStates(channel, previousEntries, true);
                        rawStates = ResolveChannelStates(channel, previousEntries, false);
                        result.MergeFrom(SceneBuilder.BuildTransitionScene(channel.Dependency, resolvedStates, forceUpdate, cachedV1_12, deviceIds, true));
                        result.MergeFrom(SceneBuilder.BuildLampSceneFromTuples(channel.Dependency, rawStates));
                    }
                    // Aliases with no recorded rule indexes send an empty index list rather than
                    // null.
                    ruleIndexes = new byte[0];
                    if (uniqueAttributeReportEndpointForDevice.ContainsKey(alias))
                    {
                        ruleIndexes = uniqueAttributeReportEndpointForDevice[alias].ToArray();
                    }
                    result.MergeFrom(BuildChannelCommands(device, alias, channel, channel.Dependency, sequencer, ruleIndexes));
                    if (batched)
                    {
                        // LinkChannel is sent only in batched mode, and only for light or relay
                        // owners of Linked entries.
                        if (channel.Owner.IsLight || channel.Owner.IsRelay)
                        {
                            if (channel.Kind == ConditionKind.Linked)
                            {
                                result.AddPending(device, MessageFactory.LinkChannel(header, sequencer, channel.Owner.ExactEndpointIndex));
                            }
                        }
                    }
                    sequencer++;
                }
            }
            // These project-wide builders address other devices by their BaseID, not only the
            // device passed in.
            result.MergeFrom(BuildShowFilterCommands(device.Project));
            if (DeviceVersionExtensions.ProjectCachedV1_12Check(device.Project))
            {
                result.MergeFrom(BuildCapabilityMaskCommands(device.Project));
            }
            if (DeviceVersionExtensions.ProjectCachedV1_12Check(device.Project))
            {
                result.MergeFrom(BuildFlagCommands(device.Project));
            }
            if (!skipSensors && DeviceVersionExtensions.ProjectCachedV1_12Check(device.Project))
            {
                // A set, so a context reached both as a sensor and as a linked context of another
                // sensor is exported once.
                HashSet<CacheContext> lightsProtocols = new HashSet<CacheContext>();
                IEnumerable<CacheContext> sensorLights = device.Project.Sensors;
                // Every element of Sensors is cast to Device, so an element that is not a Device
                // throws InvalidCastException.
                foreach (CacheContext sensor in sensorLights.Where<CacheContext>(s => ((Device)s).IsSensor && s.IsActive()))
                {
                    lightsProtocols.Add(sensor);
                    lightsProtocols.UnionWith(sensor.GetLinkedContexts());
                }
                if (lightsProtocols.Any())
                {
                    result.MergeFrom(ExportExtensions.CollectDevices(lightsProtocols, false));
                }
            }
            if (batched)
            {
                result.AddPending(device, MessageFactory.EndBatch(header));
            }
            return result;
        }
    }
    /// <summary>
    /// Produces a single reset message for the device.
    /// </summary>
    public static BatchCoordinator BuildResetCommands(Device device)
    {
        BatchCoordinator result = new BatchCoordinator();
        result.AddPending(device, MessageFactory.Reset(DeviceProtocolHelpers.ToDeviceMessage(device)));
        return result;
    }
    /// <summary>
    /// Queues the version request, then the status request, then the configuration request.
    /// </summary>
    public static BatchCoordinator BuildStatusCommands(Device device)
    {
        BatchCoordinator result = new BatchCoordinator();
        result.MergeFrom(BuildVersionRequest(device));
        result.MergeFrom(BuildStatusRequest(device));
        result.MergeFrom(BuildConfigurationRequest(device));
        return result;
    }
    /// <summary>
    /// Without a time zone, no clock or daylight saving message is produced and the result is
    /// empty.
    /// </summary>
    public static BatchCoordinator BuildTimeCommands(Device device)
    {
        BatchCoordinator result = new BatchCoordinator();
        if (!string.IsNullOrEmpty(device.Project.TimeZone))
        {
            result.MergeFrom(BuildClockCommands(device));
            result.MergeFrom(BuildDaylightSavingCommands(device));
        }
        return result;
    }
    /// <summary>
    /// An alias needs a non-empty name and at least one channel descriptor. A null name counts as
    /// empty.
    /// </summary>
    private static bool IsAliasUsable(Alias alias)
    {
        if (string.IsNullOrEmpty(alias.Name))
        {
            return false;
        }
        if (alias.ClusterDescriptors.Count<ChannelEntry>() == 0)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Every entry needs a dependency. Direct entries also need a source, Linked entries a target,
    /// and Numbered entries a non-zero number. Other kinds need only the dependency.
    /// </summary>
    private static bool IsEntryValid(ChannelEntry channel)
    {
        if (null == channel.Dependency)
        {
            return false;
        }
        if (channel.Kind == ConditionKind.Direct)
        {
            if (null == channel.Source)
            {
                return false;
            }
        }
        else if (channel.Kind == ConditionKind.Linked)
        {
            if (null == channel.Target)
            {
                return false;
            }
        }
        else if (channel.Kind == ConditionKind.Numbered)
        {
            if (channel.Number == 0)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Returns, for each item group in the channel's dependency, a pair of the state left by the
    /// nearest previous entry (Item1) and the channel's own state (Item2). It returns an empty map
    /// when the channel has no dependency.
    /// </summary>
    private static Dictionary<ItemGroup, Tuple<Block, Block>> ResolveChannelStates(ChannelEntry channel, IList<ChannelEntry> previousEntries, bool resolveOverrides = true)
    {
        Dictionary<ItemGroup, Tuple<Block, Block>> holder = new Dictionary<ItemGroup, Tuple<Block, Block>>();
        Dependency rawCluster = channel.Dependency;
        if (null != rawCluster)
        {
            ConcurrentDictionary<ItemGroup, Block> rawCCP = SceneBuilder.ComputeNodeStatesParallel(rawCluster);
            ConcurrentDictionary<ItemGroup, Block> holderDefaults = rawCCP;
            // Only groups enabled in this channel look for an earlier state, so disabled or null
            // groups always end with a null Item1.
            IEnumerable<KeyValuePair<ItemGroup, Block>> activeDefaults = holderDefaults.Where(pair => null != pair.Value && pair.Value.IsEnabled);
            HashSet<ItemGroup> pendingGroups = new HashSet<ItemGroup>(activeDefaults.Select<KeyValuePair<ItemGroup, Block>, ItemGroup>(pair => pair.Key));
            Dictionary<ItemGroup, Block> holderReset = new Dictionary<ItemGroup, Block>();
            ConcurrentDictionary<ItemGroup, Block> previousStates;
            // Walks previous entries nearest first. The first enabled state found for a group
            // wins, and the group leaves pendingGroups, which also prevents a duplicate Add into
            // holderReset. The search stops once every group is matched, checked only after
            // entries that have a dependency.
            foreach (ChannelEntry ep in previousEntries.Reverse<ChannelEntry>())
            {
                if (null != ep.Dependency)
                {
                    previousStates = SceneBuilder.ComputeNodeStatesParallel(ep.Dependency);
                    foreach (KeyValuePair<ItemGroup, Block> entry in previousStates.Where(pair => null != pair.Value && pair.Value.IsEnabled))
                    {
                        if (pendingGroups.Contains(entry.Key))
                        {
                            holderReset.Add(entry.Key, entry.Value);
                            pendingGroups.Remove(entry.Key);
                        }
                    }
                    if (!pendingGroups.Any())
                    {
                        break;
                    }
                }
            }
            ItemGroup clusterId;
            Block defaultCCP, modifiedCCP;
            {
                Dictionary<ItemGroup, Tuple<Block, Block>> peers = new Dictionary<ItemGroup, Tuple<Block, Block>>();
                foreach (KeyValuePair<ItemGroup, Block> pair in rawCCP)
                {
                    clusterId = pair.Key;
                    defaultCCP = pair.Value;
                    modifiedCCP = null;
                    // Groups with no matching earlier state get null as Item1.
                    if (holderReset.ContainsKey(clusterId))
                    {
                        modifiedCCP = holderReset[clusterId];
                    }
                    peers.Add(pair.Key, new Tuple<Block, Block>(modifiedCCP, defaultCCP));
                }
                // Raw pairs are returned for the lamp scene. Otherwise they are passed to
                // ResolveSourceStatesWithOverrides, whose result replaces them.
                if (!resolveOverrides)
                {
                    return peers;
                }
                holder = SceneBuilder.ResolveSourceStatesWithOverrides(rawCluster, peers);
            }
        }
        return holder;
    }
    private static BatchCoordinator BuildStatusRequest(Device device)
    {
        BatchCoordinator result = new BatchCoordinator();
        result.AddPending(device, MessageFactory.RequestStatus(DeviceProtocolHelpers.ToDeviceMessage(device)));
        return result;
    }
    /// <summary>
    /// The record form is chosen in priority order. A grouped alias with no linked group in a V1_12
    /// project becomes a group record. Otherwise Static becomes a static record and Indexed gets an
    /// absolute index with relative cleared. Disabled returns no message.
    /// </summary>
    private static BatchCoordinator BuildChannelCommands(Device device, Alias alias, ChannelEntry channel, Dependency dependency, ushort sequencer, byte[] ruleIndexes)
    {
        BatchCoordinator holder = new BatchCoordinator();
        bool relative = true;
        ScheduleRecord record = ScheduleCodec.BuildScheduleRecord(channel, ruleIndexes);
        bool groupedLegacy = alias.IsGrouped && DeviceVersionExtensions.ProjectCachedV1_12Check(alias.Project) && null == alias.LinkedGroup;
        bool linked = alias.IsGrouped && null != alias.LinkedGroup;
        bool groupedVersioned = alias.IsGrouped && DeviceVersionExtensions.ProjectSetVersionStrings(alias.Project) && null == alias.LinkedGroup;
        if (groupedLegacy)
        {
            record = MessageFactory.ToGroupRecord(record);
        }
        else if (alias.Mode == ChannelMode.Static)
        {
            record = MessageFactory.ToStaticRecord(record);
        }
        else if (alias.Mode == ChannelMode.Indexed)
        {
            try
            {
                relative = false;
                MessageFactory.SetRecordIndex(record, (byte)alias.Dependency.Index);
            }
            catch (InvalidOperationException ex)
            {
                throw new ProtocolException(ResourceStrings.Get(17026) + ex.Message);
            }
        }
        else if (alias.Mode == ChannelMode.Disabled)
        {
            return holder;
        }
        int groupFlags = 0;
        ChannelValue address;
        if (linked)
        {
            IEnumerable<CacheEntry> groupEntries = alias.LinkedGroup.Entries;
            // Takes the value of the first type-4 entry of the linked group, where First throws
            // InvalidOperationException if there is none. It then sets bits 0x10000 and 0x20000
            // above that 16-bit value, so a value of 0x0005 becomes 0x30005.
            groupFlags = groupEntries.Where<CacheEntry>(e => e.Type == 4).Select<CacheEntry, ushort>(e => e.Value).First<ushort>();
            groupFlags |= 0x20000;
            groupFlags |= 0x10000;
            // Linked aliases are addressed by their linked group's address instead of their own.
            address = new AddressValue(alias.LinkedGroup.Address.Value);
        }
        else
        {
            address = new AddressValue(alias.Address.Value);
        }
        int dependencyId = dependency.Id;
        // The legacy flag is sent only for legacy aliases in projects that fail the V1_12 check.
        bool legacy = alias.IsLegacy && !DeviceVersionExtensions.ProjectCachedV1_12Check(alias.Project);
        holder.AddPending(device, MessageFactory.SetChannel(DeviceProtocolHelpers.ToDeviceMessage(device), sequencer, record, ScheduleCodec.EncodeStart(alias), ScheduleCodec.EncodeEnd(alias), address, (ushort)dependencyId, relative, alias.IsExclusive, legacy, linked, groupFlags, groupedVersioned));
        return holder;
    }
    private static BatchCoordinator BuildVersionRequest(Device device)
    {
        BatchCoordinator result = new BatchCoordinator();
        result.AddPending(device, MessageFactory.RequestVersion(DeviceProtocolHelpers.ToDeviceMessage(device)));
        return result;
    }
    /// <summary>
    /// Indexes are stored under alias.ParentAlias, and one SetRule message is queued per pair with
    /// its index. An empty pair list creates no map entry.
    /// </summary>
    private static BatchCoordinator BuildRuleCommands(Device device, Alias alias, Dictionary<Alias, List<byte>> ruleIndexesByAlias, IEnumerable<Tuple<byte, RuleEntry>> endpointPairs)
    {
        BatchCoordinator holder = new BatchCoordinator();
        foreach (Tuple<byte, RuleEntry> pair in endpointPairs)
        {
            if (!ruleIndexesByAlias.ContainsKey(alias.ParentAlias))
            {
                ruleIndexesByAlias[alias.ParentAlias] = new List<byte>();
            }
            ruleIndexesByAlias[alias.ParentAlias].Add(pair.Item1);
            holder.AddPending(device, MessageFactory.SetRule(DeviceProtocolHelpers.ToDeviceMessage(device), pair.Item1, pair.Item2));
        }
        return holder;
    }
    private static BatchCoordinator BuildConfigurationRequest(Device device)
    {
        BatchCoordinator result = new BatchCoordinator();
        result.AddPending(device, MessageFactory.RequestConfiguration(DeviceProtocolHelpers.ToDeviceMessage(device)));
        return result;
    }
    /// <summary>
    /// Sends local wall time, computed as UTC now plus the zone's current offset including daylight
    /// saving. For example, 12:00 UTC with a current offset of +2 h is packed as 14:00. The
    /// standard offset goes as a separate argument.
    /// </summary>
    private static BatchCoordinator BuildClockCommands(Device device)
    {
        BatchCoordinator result = new BatchCoordinator();
        DateTime date = DateTime.Now.ToUniversalTime();
        TimeSpan baseOffset = TimeZoneHelper.GetStandardOffset(device.Project.TimeZone);
        TimeSpan dstOffset = TimeZoneHelper.GetCurrentOffset(device.Project.TimeZone);
        DateTime newTimezone = date + dstOffset;
        result.AddPending(device, MessageFactory.SetTime(DeviceProtocolHelpers.ToDeviceMessage(device), DeviceProtocolHelpers.ToPackedTimestamp(newTimezone), TimeZoneHelper.ToDecimalHours(baseOffset), (double)device.Project.Latitude, (double)device.Project.Longitude));
        return result;
    }
    /// <summary>
    /// When the zone has transitions this year, the daylight saving schedule and shift are sent.
    /// Otherwise the device's daylight saving setting is cleared.
    /// </summary>
    private static BatchCoordinator BuildDaylightSavingCommands(Device device)
    {
        BatchCoordinator holder = new BatchCoordinator();
        if (TimeZoneHelper.HasTransitionsThisYear(device.Project.TimeZone))
        {
            holder.AddPending(device, MessageFactory.SetDaylightSaving(DeviceProtocolHelpers.ToDeviceMessage(device), TimeZoneHelper.CreateScheduleLast(), TimeZoneHelper.CreateScheduleFirst(), TimeZoneHelper.GetDstShiftHours(device.Project.TimeZone)));
        }
        else
        {
            holder.AddPending(device, MessageFactory.ClearDaylightSaving(DeviceProtocolHelpers.ToDeviceMessage(device)));
        }
        return holder;
    }
    /// <summary>
    /// The mode stays at the enum default unless the project passes the V1_12 check, in which case
    /// it follows the project's WiO state. Type-4 devices are skipped, type-3 devices are included
    /// only when configured, and only devices meeting V1_12G get the message.
    /// </summary>
    private static BatchCoordinator BuildShowFilterCommands(Project project)
    {
        BatchCoordinator result = new BatchCoordinator();
        LampProtocol.TShowFilterMode showFilteringMode = default(LampProtocol.TShowFilterMode);
        if (DeviceVersionExtensions.ProjectCachedV1_12Check(project))
        {
            showFilteringMode = ((DeviceBase)project).State == DeviceBase.ElementState.WiO ? LampProtocol.TShowFilterMode.WiO : LampProtocol.TShowFilterMode.Add_Devices;
        }
        HashSet<Device> devices = project.Devices;
        foreach (Device target in devices.Where<Device>(d => d.DeviceType != (Controller.DeviceTypes)4 && (d.DeviceType != (Controller.DeviceTypes)3 || (d as CacheContext).IsConfigured)))
        {
            if (DeviceVersionExtensions.DeviceMeetsV1_12G(target))
            {
                result.AddPending(target.BaseID, MessageFactory.SetShowFilter(DeviceProtocolHelpers.ToDeviceMessage(target), showFilteringMode));
            }
        }
        return result;
    }
    /// <summary>
    /// The same fixed 128-bit mask, with only the top two bits of the last word set, goes to every
    /// device except type 4.
    /// </summary>
    private static BatchCoordinator BuildCapabilityMaskCommands(Project project)
    {
        BatchCoordinator holder = new BatchCoordinator();
        uint[] ACLABitmaskArray = { 0x00000000, 0x00000000, 0x00000000, 0xC0000000 };
        BitMask bitmask_ACLA = new BitMask(ACLABitmaskArray);
        HashSet<Device> devices = project.Devices;
        foreach (Device target in devices.Where<Device>(d => d.DeviceType != (Controller.DeviceTypes)4))
        {
            holder.AddPending(target.BaseID, MessageFactory.SetCapabilityMask(DeviceProtocolHelpers.ToDeviceMessage(target), bitmask_ACLA));
        }
        return holder;
    }
    /// <summary>
    /// Every type-1 device gets its flags set to zero.
    /// </summary>
    private static BatchCoordinator BuildFlagCommands(Project project)
    {
        BatchCoordinator holder = new BatchCoordinator();
        HashSet<Device> devices = project.Devices;
        foreach (Device target in devices.Where<Device>(d => d.DeviceType == (Controller.DeviceTypes)1))
        {
            holder.AddPending(target.BaseID, MessageFactory.SetFlags(DeviceProtocolHelpers.ToDeviceMessage(target), 0u));
        }
        return holder;
    }
}
