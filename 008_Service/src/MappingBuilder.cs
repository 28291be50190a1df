/*
 * Builds batches of per-device mapping entries for a project and returns them as BatchCoordinator
 * objects. The entries cover link and identity entries, long-event group mappings, per-address
 * state transitions and restrictions, status and region declarations, and channel commands based
 * on how address memberships nest. Each builder fills its own coordinator through AddPending, and
 * callers combine the results with MergeFrom. BuildProfileMappings runs the full sequence:
 * interface, member, change-target and control mappings, then CommitPending, then entity mappings
 * for enabled items and contexts. Target address 0x400, which the comments call the global null,
 * is filtered out at many of the steps.
 */
using LampProtocol = EnumCodec;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using AnalogProfile = Oblania.Controller.Controller.AnalogProfile;

public static class MappingBuilder
{
    /// <summary>
    /// Generates a forced output.
    /// </summary>
    public static BatchCoordinator BuildSourceMappings(ItemGroup group, ISet<ChildKey> keys)
    {
        // Passing true makes BuildMappings emit long events for each device's channels instead of
        // a one-trigger entry.
        return BuildMappings(group, keys, true);
    }

    /// <summary>
    /// Generates a optimized output.
    /// </summary>
    public static BatchCoordinator BuildAlternateSourceMappings(ItemGroup group, ISet<ChildKey> keys)
    {
        // Passing false selects the CreateOneTrigger branch of BuildMappings.
        return BuildMappings(group, keys, false);
    }

    /// <summary>
    /// Wraps the single group and its keys in a one-entry dictionary so GroupLinksByDevice can
    /// regroup them per device. Each device result maps a channel address to the link messages of
    /// its triggerables.
    /// </summary>
    private static BatchCoordinator BuildMappings(ItemGroup group, ISet<ChildKey> keys, bool longEvents)
    {
        BatchCoordinator ret = new BatchCoordinator();

        // construct triggerable events for input behavior
        var behaviorState = new Dictionary<ItemGroup, ISet<ChildKey>> { { group, keys } };
        foreach (var kvp in DeviceProtocolHelpers.GroupLinksByDevice(behaviorState))
        {
            // first layer is the device, second layer is dictionary of group to triggerable keys
            var baseProfile = kvp.Key;
            // The device key is taken once per device and shared by every channel entry built for
            // that device.
            var kbaseprofile = DeviceProtocolHelpers.ToDeviceKey(baseProfile);

            var channelsTriggerables = new Dictionary<ushort, ISet<MessageHeader>>();
            // Each entry's Key.Address becomes the channel number. Dictionary.Add throws
            // ArgumentException if two entries of one device share an address.
            foreach (var channelNumber in kvp.Value)
            {
                var channel = channelNumber.Key.Address;
                var triggerables = new HashSet<MessageHeader>();
                foreach (var triggerable in channelNumber.Value)
                    triggerables.Add(DeviceProtocolHelpers.ToLinkMessage(triggerable));
                channelsTriggerables.Add(channel, triggerables);
            }

            // The one-trigger branch passes an empty DeviceChannel set, plus a flag from
            // ProjectHasNoV1_10Devices. That flag reads the project through a cast of the group to
            // ControlItem, which throws if the group is not one.
            if (longEvents)
                ret.AddPending(baseProfile, GroupFactory.CreateLongEvents(kbaseprofile, channelsTriggerables));
            else
                ret.AddPending(baseProfile, GroupFactory.CreateOneTrigger(kbaseprofile, channelsTriggerables, new HashSet<DeviceChannel>(), DeviceVersionExtensions.ProjectHasNoV1_10Devices(((ControlItem)group).Project)));
        }

        return ret;
    }


    public static BatchCoordinator BuildProfileMappings(Project project)
    {
        // Starts from the interface mappings, whose pending entries are already committed inside
        // BuildInterfaceMappings.
        BatchCoordinator ret = BuildInterfaceMappings(project);
        foreach (var par in project.Members)
        {
            // Each member is mapped on its own, using its own address as the channel.
            ret.MergeFrom(BuildGroupMappings(new List<ControlItem>() { (ControlItem)par }, par.Address));
        }

        // Change targets are grouped by address and only the first of each group is kept, so each
        // address is built once. For example, with two change targets at address 5, only the first
        // one's members are mapped.
        foreach (var gvp in project.ChangeTargets.Where(m => m.Address != 0x400).GroupBy(m => m.Address).Select(x => x.First()))
        {
            ret.MergeFrom(BuildGroupMappings(gvp.Members, gvp.Address));
        }
        ret.MergeFrom(BuildControlMappings(project));

        // Commits everything merged so far before the entity mappings are added, so entity entries
        // stay pending in the returned batch.
        ret.CommitPending();

        // Enabled device items plus all contexts viewed as Device, filtered by IsEnabled, become
        // the entities for channel commands.
        var lasa = project.DeviceItems.Concat(project.Contexts.Cast<Device>()).Where(m => m.IsEnabled).ToList();
        ret.MergeFrom(BuildEntityMappings(lasa));

        return ret;
    }

    /// <summary>
    /// Generates all necessary indications to set triggerable profiles.
    /// </summary>
    /// <param name="project">The project.</param>
    /// <returns>A output of indications.</returns>
    public static BatchCoordinator BuildInterfaceMappings(Project project)
    {
        // Entries are added in four passes: lamps and fixtures, device groups, contexts, then
        // device items. All of them are committed at the end.
        BatchCoordinator ret = new BatchCoordinator();

        // Each enabled lamp or fixture gets a link set holding only its own light message.
        foreach (var tut in project.ChildDevices.Where(m => m.IsEnabled && (m.DeviceKind == DeviceKind.Lamp || m.DeviceKind == DeviceKind.Fixture)))
        {
            ret.AddPending(tut, GroupFactory.CreateLinks(new HashSet<MessageHeader>() { DeviceProtocolHelpers.ToLightMessage(tut) }));
        }

        foreach (var threeway in project.DeviceGroups.Where(m => m.IsEnabled))
        {
            // A group gets a link set of its linked devices' light messages only when it has
            // linked devices. Every enabled group still gets an identity entry below.
            if (threeway.LinkedDevices.Any())
            {
                ret.AddPending(threeway, GroupFactory.CreateLinks(new HashSet<MessageHeader>(threeway.LinkedDevices.Select(m => DeviceProtocolHelpers.ToLightMessage(m)))));
            }
            ret.AddPending(threeway, GroupFactory.CreateIdentity(DeviceProtocolHelpers.ToDeviceKey(threeway)));
        }

        foreach (var context in project.Contexts.Where(m => m.IsEnabled))
        {
            ret.AddPending(context, GroupFactory.CreateIdentity(DeviceProtocolHelpers.ToDeviceKey(context)));
        }

        foreach (var laser in project.DeviceItems.Where(m => m.IsEnabled))
        {
            ret.AddPending(laser, GroupFactory.CreateIdentity(DeviceProtocolHelpers.ToDeviceKey(laser)));
        }

        // Commits the pending entries so callers receive them as committed.
        ret.CommitPending();

        return ret;
    }


    /// <summary>
    /// Generates all necessary indications to set triggerable profiles.
    /// </summary>
    /// <param name="items">The control items.</param>
    /// <param name="channel">The channel to use.</param>
    /// <returns>A output of indications.</returns>
    public static BatchCoordinator BuildGroupMappings(IEnumerable<ControlItem> items, ushort channel)
    {
        // First merges the expanded targets of all items per device, then emits one long-event
        // entry per device, all under the same channel.
        BatchCoordinator ret = new BatchCoordinator();

        var sa = new Dictionary<Device, ISet<MessageHeader>>();
        foreach (var parItem in items)
        {
            // Expanded headers are grouped by DeviceKey, and each key is resolved to the first
            // project device with that key. First throws InvalidOperationException when no device
            // matches.
            var childAddrs = DeviceProtocolHelpers.ExpandTargets(parItem).GroupBy(b => b.DeviceKey)
                    .ToDictionary(m => parItem.Project.Devices.First(dev => dev.DeviceKey == m.Key), m => m.ToList());

            foreach (var childAddr in childAddrs)
            {
                var key = childAddr.Key;

                // Headers from several items for the same device are unioned into one set, so
                // duplicates collapse.
                if (!sa.ContainsKey(key))
                    sa[key] = new HashSet<MessageHeader>();
                sa[key].UnionWith(childAddr.Value);
            }

        }

        foreach (var sa_internal in sa)
        {
            // Generic color headers that cover all six slots of a code are collapsed before the
            // set is handed to CreateLongEvents.
            var test = CollapseGenericInterfaces(sa_internal.Value);
            var deterget = new Dictionary<ushort, ISet<MessageHeader>>() { { channel, test } };

            var device = sa_internal.Key;
            ret.AddPending(device, GroupFactory.CreateLongEvents(DeviceProtocolHelpers.ToDeviceKey(device), deterget));
        }
        return ret;

    }

    public static BatchCoordinator BuildControlMappings(Project project)
    {

        // Logs a start message; the stopwatch feeds the elapsed time logged at the end.
        LogManager.Instance.Info(ResourceStrings.Get(30281));
        var watch = Stopwatch.StartNew();
        // The master device is the only device that gets a MASTER step, and it uses the
        // all-address list as its status codes.
        var ohmywhatasillypart = project.GetMasterDevice();
        BatchCoordinator ret = new BatchCoordinator();

        // pulse mask
        var maskCombos = project.Members.Select(m => m.Address).Concat(project.ChangeTargets.Select(m => m.Address)).Distinct().ToList();

        // Tracking is suspended on every member while the address index below reads groups and
        // targets, and resumed on each of them afterwards.
        foreach (var par in project.Members)
        {
            ((ControlItem)par).SuspendTracking();
        }

        // Indexes each address to the set of devices that refer to it. For example, a device in
        // groups 3 and 4 with a target at 4 gives distinct addresses [3,4], so the device lands in
        // the sets for 3 and for 4.
        Dictionary<ushort, HashSet<Device>> bleh = new Dictionary<ushort, HashSet<Device>>();
        foreach (var trans in project.Devices)
        {
            var maskIndex = new List<ushort>();
            if ((trans) is DeviceGroup)
            {
                // three-way events have two branches
                maskIndex.AddRange((((trans) as DeviceGroup).BranchGroups).Select(m => m.Address).ToList());
            }
            else
            {
                // The rest just have the one
                maskIndex.AddRange((trans).Groups.Select(m => m.Address).ToList());
            }

            // Target addresses join the group addresses, except 0x400. Distinct then removes
            // repeats so a device is counted once per address.
            maskIndex.AddRange(trans.Targets.Where(m => m.Address != 0x400).Select(m => m.Address)); // global null
            maskIndex = maskIndex.Distinct().ToList();

            foreach (var cracker in maskIndex)
            {
                if (!bleh.ContainsKey(cracker))
                    bleh[cracker] = new HashSet<Device>();
                bleh[cracker].Add(trans);
            }
        }

        foreach (var par in project.Members)
        {
            ((ControlItem)par).ResumeTracking();
        }

        // Only device groups, device items and unlinked contexts get control mappings. By the
        // branches below, whatever is neither an item, the master device nor a context is treated
        // as a DeviceGroup.
        foreach (var lass in project.Devices.Where(m => m is DeviceGroup || m is DeviceItem || (m is CacheContext && !(m as CacheContext).IsLinked)))
        {
            var message = DeviceProtocolHelpers.ToDeviceMessage(lass);
            var deviceKey = DeviceProtocolHelpers.ToDeviceKey(lass);
            var statusCode = new List<ushort>();
            // Items and the master device use the same maskCombos list instance. It is only read
            // afterwards, never changed.
            if ((lass is DeviceItem) || lass == ohmywhatasillypart)
            {
                // ALL ZONE MASK ID for device items and the "master" output
                statusCode = maskCombos;
            }
            else if (lass is CacheContext)
            {
                // status code provides only from above zones
                var conda = (lass as CacheContext);
                // With version strings set, the addresses come from the context's AUX and BIH
                // entries, excluding 0x400, with the context's own target appended if absent.
                // Otherwise only the primary target is used.
                if (DeviceVersionExtensions.ProjectSetVersionStrings(project))
                {
                    statusCode = conda.Entries.Where(m => (m.Category == Category.OBLANIA_KEYPAD_FUNCTION_AUX || m.Category == Category.OBLANIA_KEYPAD_FUNCTION_BIH) && m.Target != null && m.Target.Address != 0x400).Select(m => m.Target.Address).Distinct().ToList();
                    if (!statusCode.Contains(conda.Target.Address))
                        statusCode.Add(conda.Target.Address);
                }
                else
                {
                    statusCode.Add(conda.PrimaryTarget.Address);
                }

            }
            else
            {
                // crazy events like buttons and threeways and friends

                // 1 - associated zone status event
                var conder = (lass as DeviceGroup);
                // The group's status target is added only when at least one of its channels has
                // the Mask axis. Addresses in this branch are not deduplicated, so an address
                // added by two steps yields two transitions.
                if (conder.Channels.Any(m => m.Axis == AxisKind.Mask) && conder.StatusTarget != null && conder.StatusTarget.Address != 0x400)
                    statusCode.Add(conder.StatusTarget.Address);

                // 2 - mask status event
                foreach (var ck1 in conder.Channels.Where(m => m.Axis == AxisKind.Mask && m.Target != null && m.Target.Address != 0x400))
                {
                    // Each mask channel contributes its own target address, except targets at
                    // 0x400.
                    statusCode.Add(ck1.Target.Address);
                }

                // 3 - Crossing threeway business
                foreach (var ck2 in conder.Channels.Where(m => (m.Profile == AnalogProfile.THREEWAY_PRIMARY || m.Profile == AnalogProfile.THREEWAY_SECONDARY) && m.Source != null && m.Source.Target != null && m.Source.Target.Address != 0x400))
                {
                    // Threeway primary and secondary channels contribute the target of their
                    // source.
                    statusCode.Add(ck2.Source.Target.Address);
                }

                // 4 - addressing events
                if (conder.Operands.Any() && conder.AddressTarget != null && conder.AddressTarget.Address != 0x400)
                {
                    // The address target is added when the group has operands. Operand groups are
                    // added as well only when ProjectHasNoV1_2Devices returns false.
                    statusCode.Add(conder.AddressTarget.Address);

                    if (!DeviceVersionExtensions.ProjectHasNoV1_2Devices(project))
                        foreach (var ck3 in conder.Operands)
                        {
                            if (ck3.Operand is ItemGroup)
                                statusCode.Add((ck3.Operand as ItemGroup).Address);
                        }
                }

            }

            // Each status address yields one state transition and one restriction. The steps are
            // built fresh for each address.
            for (int i = 0; i < statusCode.Count; i++)
            {
                var steps = new List<ActionStep>();
                // The master device's MASTER step always comes first in its step list.
                if (ohmywhatasillypart == lass)
                {
                    steps.Add(new ActionStep(LampProtocol.InterfaceType.OBLANIA_MESSAGE_MASTER, 0, 0));
                }
                var targetMask = statusCode.ElementAt(i);
                // Devices indexed under this address, or an empty set when none refer to it.
                var whatsup = bleh.ContainsKey(targetMask) ? bleh[targetMask] : new HashSet<Device>();

                // With empower enabled, a device item gets a GB_SYSTEM step if version strings are
                // set, if any indexed device differs in SelectionId or is linked, or if a change
                // target has this address.
                if (lass is DeviceItem && ((DeviceBase)lass.Project).EmpowerEnabled)
                {
                    if (DeviceVersionExtensions.ProjectSetVersionStrings(project) ||
                        whatsup.Any(m => m.SelectionId != lass.SelectionId || m.IsLinked) ||
                        lass.Project.ChangeTargets.Any(m => m.Address == targetMask))
                    {
                        steps.Add(new ActionStep(LampProtocol.InterfaceType.OBLANIA_GB_SYSTEM, 0, 0));
                    }
                }

                // Because this is an else-if, at most one NULL step is added. Items, and contexts
                // in projects without shared contexts, get it when an indexed device shares their
                // SelectionId. Other non-items get it when an indexed device is neither themselves
                // nor one of their linked devices.
                if ((lass is DeviceItem || (lass is CacheContext && !project.SharesContexts)) && whatsup.Any(m => m.SelectionId == lass.SelectionId))
                {
                    steps.Add(new ActionStep(LampProtocol.InterfaceType.OBLANIA_MESSAGE_NULL, 0, 0));
                }
                else if (!(lass is DeviceItem) && whatsup.Count(m => m != lass && (!(lass is DeviceGroup) || !(lass as DeviceGroup).LinkedDevices.Contains(m))) > 0)
                {
                    steps.Add(new ActionStep(LampProtocol.InterfaceType.OBLANIA_MESSAGE_NULL, 0, 0));
                }

                // The last address always passes true as the final flag. Earlier ones pass true
                // only for devices below V1_12, so three addresses on a V1_12 device give false,
                // false, true.
                if (i == statusCode.Count - 1)
                {
                    ret.AddPending(lass, GroupFactory.CreateStateTransition(deviceKey, statusCode.ElementAt(i), steps, true));
                }
                else
                {
                    ret.AddPending(lass, GroupFactory.CreateStateTransition(deviceKey, statusCode.ElementAt(i), steps, !DeviceVersionExtensions.ExtendedDeviceMeetsV1_12(lass)));
                }

                // Receivers are limited to devices indexed under this address, excluding bulbs and
                // the device itself.
                var codeReceivers = new HashSet<Device>(lass.Routing.Receivers.Where(m =>
                    (!(m is ChildDevice) || (m as ChildDevice).DeviceKind != DeviceKind.Bulb) && // post mask transition bulbs are on their own
                    whatsup.Contains(m) && !(m == lass) // everything else in the list
                    ));


                // The restriction maps this status address to the receivers' addresses, with an
                // empty action map and the device's Repeats setting.
                ret.AddPending(lass, GroupFactory.CreateRestriction(message,
                new Dictionary<ushort, ISet<ushort>>
                {
                    { statusCode.ElementAt(i),
                      new HashSet<ushort>(codeReceivers.Select(m => m.Address)) // masking to profile/sysvar
                    }
                },
                new Dictionary<ushort, ISet<ActionStep>>(), lass.Repeats));
            }

            // crossing mask transition animation
            ret.AddPending(lass, GroupFactory.CreateRestriction(message,
            new Dictionary<ushort, ISet<ushort>>
            {
                { 65535, // mask transition animation
                  new HashSet<ushort>(lass.Routing.Receivers.Where(m => m != lass && (!(m is ChildDevice) || (m as ChildDevice).DeviceKind != DeviceKind.Bulb)).Select(m => m.Address))
                }
            },
            new Dictionary<ushort, ISet<ActionStep>>(), lass.Repeats));


            // Only contexts and device items get status mappings. That keeps BuildStatusMappings'
            // cast to CacheContext valid for its non-item case.
            if (lass is CacheContext || lass is DeviceItem)
            {
                // masking to transmitters, but based on global mask down for mastery
                ret.MergeFrom(BuildStatusMappings(lass));
            }

            // The empower mask lists the instance ids of every other device item whose InstanceId
            // is not Guid.Empty.
            if (lass is DeviceItem && ((DeviceBase)project).EmpowerEnabled)
            {
                // masking post "empower" messages
                var instanceIds = project.Devices.Where(m => m != lass && m is DeviceItem && (m as DeviceItem).InstanceId != Guid.Empty).Select(m => (m as DeviceItem).InstanceId).ToList();

                ret.AddPending(lass, GroupFactory.CreateEmpowerMask(message, instanceIds));
            }

            // Devices meeting V1_10 also get an extended mask entry.
            if (DeviceVersionExtensions.ExtendedDeviceMeetsV1_10(lass))
            {
                ret.AddPending(lass, GroupFactory.CreateExtendedMask(message));
            }


        }
        // Logs the elapsed milliseconds since the start of this method.
        LogManager.Instance.Info(string.Concat(ResourceStrings.Get(30134), watch.ElapsedMilliseconds));
        return ret;
    }


    private static BatchCoordinator BuildStatusMappings(Device device)
    {
        BatchCoordinator ret = new BatchCoordinator();
        var deviceKey = DeviceProtocolHelpers.ToDeviceKey(device);


        List<ushort> statusCode;
        // Non-items use the single status code 0. Device items use the addresses of all enabled
        // contexts in their project.
        if (!(device is DeviceItem))
        {
            statusCode = new List<ushort>(new ushort[] { 0x0 });
        }
        else
        {
            statusCode = device.Project.Contexts.Where(m => m.IsEnabled).Select(m => m.Address).ToList();
        }

        // A device item in a project with no enabled contexts produces an empty batch.
        if (statusCode.Count == 0)
            return ret;

        // Items, and any device in a project with version strings, get status transitions.
        // Contexts in projects without version strings get a region declaration instead.
        if (device is DeviceItem || DeviceVersionExtensions.ProjectSetVersionStrings(device.Project))
        {
            for (var i = 0; i < statusCode.Count; i++)
            {
                // The status code travels in the third argument of the STATUS step.
                var steps = new List<ActionStep>() { new ActionStep(LampProtocol.InterfaceType.OBLANIA_MESSAGE_STATUS, 0, statusCode[i]) };

                // Devices meeting V1_15 get one transition on mask 65535 per status code. It is
                // marked final when the device repeats or the code is the last one.
                if (DeviceVersionExtensions.DeviceMeetsV1_15Unless(device))
                {
                    // 2.0 devices place status code on the x field of the mask
                    var refer = device.Repeats || i == statusCode.Count - 1;
                    ret.AddPending(device, GroupFactory.CreateStateTransition(deviceKey, 65535,
                        steps,
                        refer));
                }
                else
                {
                    // keep all behaviors outputting one of the ctrl addrs
                    foreach (var masking in device.Project.Members.Select(m => m.Address).Union(device.Project.ChangeTargets.Where(m => m.Address != 0x400).Select(m => m.Address)).ToArray())
                    {
                        // Since && binds tighter than ||, the flag is true for devices below
                        // V1_12, or for the last control address paired with the last status code.
                        // With addresses [1,2] and codes [7,9] on a V1_12 device, only the pair
                        // (2,9) is true.
                        bool refer = !DeviceVersionExtensions.ExtendedDeviceMeetsV1_12(device) || masking == device.Project.Members.Select(m => m.Address).Union(device.Project.ChangeTargets.Where(m => m.Address != 0x400).Select(m => m.Address)).ToArray().Last() && i == statusCode.Count - 1;

                        ret.AddPending(device, GroupFactory.CreateStateTransition(deviceKey, masking,
                        steps,
                        refer));
                    }
                }

            }

        }
        else
        {
            // handle region declarations for old schema stuffs
            var context = (device as CacheContext);
            // The context's device key is used both for the incoming message and for the
            // declaration.
            var whatsup = DeviceProtocolHelpers.ToDeviceKey(context);

            var foregoneconclusion = new Dictionary<ushort, ISet<MessageHeader>>();

            var inMessage = new MessageHeader(whatsup, 0, 0, MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.OBLANIA_MESSAGE_IN);

            // Mask and toggle contexts declare their own target address. Every other function
            // declares its partner's target address.
            ushort primaryAddress = context.Function == CacheContext.GroupKind.OBLANIA_KEYPAD_FUNCTION_MASK ||
            context.Function == CacheContext.GroupKind.OBLANIA_KEYPAD_FUNCTION_TOGGLE ? context.Target.Address : context.Partner.Target.Address;
            // Every declared address maps to the same single IN message for this context.
            foregoneconclusion.Add(primaryAddress, new HashSet<MessageHeader> { inMessage });

            // keep all behaviors outputting one of the ctrl addrs
            var upstream = context.GetUpstreamContexts();
            var downstream = context.GetDownstreamContexts();
            // Targets of upstream and downstream contexts are added unless already present, so the
            // primary address keeps the entry it was given first.
            foreach (var ctrlAddress in downstream.Union(upstream).Select(m => m.Target.Address))
            {
                if (!foregoneconclusion.ContainsKey(ctrlAddress))
                    foregoneconclusion.Add(ctrlAddress, new HashSet<MessageHeader> { inMessage });
            }

            // The region declaration is added with its flag set to true.
            ret.AddPending(context, GroupFactory.CreateRegionDeclaration(whatsup, foregoneconclusion, true));
        }


        return ret;
    }


    /// <summary>
    /// Non-generic headers pass through unchanged. For each generic code, only its first header
    /// triggers the HasAllGenericSlots check.
    /// </summary>
    private static HashSet<MessageHeader> CollapseGenericInterfaces(ISet<MessageHeader> headers)
    {
        HashSet<MessageHeader> newSet = new HashSet<MessageHeader>();
        HashSet<ushort> arr = new HashSet<ushort>();
        HashSet<ushort> blocked = new HashSet<ushort>();
        foreach (MessageHeader inter in headers)
        {
            if (inter.Interface != MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.OBLANIA_MESSAGE_COLOR_GENERIC)
            {
                newSet.Add(inter);
                continue;
            }
            else if (arr.Contains(inter.Code))
            {
                // Later headers of a code already seen are kept only when that code was not
                // collapsed.
                if (!blocked.Contains(inter.Code))
                {
                    newSet.Add(inter);
                }
                continue;
            }

            arr.Add(inter.Code);
            // When slots 0 through 5 of the code are all present, one header with Slot 65535
            // replaces them all. For example, code 12 with slots 0–5 becomes a single header,
            // while slots 0–4 alone keep all five.
            if (HasAllGenericSlots(headers, inter.Code))
            {
                blocked.Add(inter.Code);
                // The collapsed header is built from whichever header of that code the enumeration
                // meets first. Only its Slot is then overwritten.
                MessageHeader nonGenericInterface = new MessageHeader(inter);
                nonGenericInterface.Slot = (ushort)65535;
                newSet.Add(nonGenericInterface);
            }
            else
            {
                newSet.Add(inter);
            }

        }
        return newSet;
    }

    /// <summary>
    /// Determines if there is enough information in a given SysVar code in order to send the Message without IDs.
    /// </summary>
    /// <param name="headers">The messages to examine.</param>
    /// <param name="code">The SysVar code.</param>
    /// <returns>Success indication.</returns>
    private static bool HasAllGenericSlots(ISet<MessageHeader> headers, ushort code)
    {
        // True only when generic headers for the code exist in every slot from 0 to 5. Slots
        // beyond 5 do not affect the result.
        return headers.Any(m => m.Interface == MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.OBLANIA_MESSAGE_COLOR_GENERIC && m.Code == code && m.Slot == 0x0000) &&
            headers.Any(m => m.Interface == MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.OBLANIA_MESSAGE_COLOR_GENERIC && m.Code == code && m.Slot == 0x0001) &&
            headers.Any(m => m.Interface == MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.OBLANIA_MESSAGE_COLOR_GENERIC && m.Code == code && m.Slot == 0x0002) &&
            headers.Any(m => m.Interface == MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.OBLANIA_MESSAGE_COLOR_GENERIC && m.Code == code && m.Slot == 0x0003) &&
            headers.Any(m => m.Interface == MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.OBLANIA_MESSAGE_COLOR_GENERIC && m.Code == code && m.Slot == 0x0004) &&
            headers.Any(m => m.Interface == MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.OBLANIA_MESSAGE_COLOR_GENERIC && m.Code == code && m.Slot == 0x0005);
    }

    public static BatchCoordinator BuildEntityMappings(List<Device> entities)
    {

        BatchCoordinator ret = new BatchCoordinator();
        // An empty entity list returns an empty batch, before First is called on it.
        if (!entities.Any())
            return ret;


        // The project is taken from the first entity. All entities are used with that one
        // project's addresses.
        var first_pass = entities.First().Project;

        var statusCode = new Dictionary<Device, List<ushort>>();

        var list_of_everything_plisss = new List<ushort>();

        // Member addresses plus distinct change-target addresses other than 0x400. This list
        // instance is shared by every device item below.
        list_of_everything_plisss.AddRange(first_pass.Members.Select(m => m.Address));
        list_of_everything_plisss.AddRange(first_pass.ChangeTargets.Where(m => m.Address != 0x400).Select(m => m.Address).Distinct()); // global null = broadcast, its special

        foreach (var par in entities)
        {
            // Items get every address. Contexts get the target addresses of their entries, which
            // may repeat. Any other device type is left out of the status map.
            if (par is DeviceItem)
            {
                statusCode.Add(par, list_of_everything_plisss);
            }
            else if (par is CacheContext)
            {
                statusCode.Add(par, ((par as CacheContext).Entries).Where(m => m.Target != null && m.Target.Address != 0x400).Select(m => m.Target.Address).ToList());
            }
        }

        // All command building happens in BuildChannelCommands.
        return BuildChannelCommands(statusCode);
    }

    private static BatchCoordinator BuildChannelCommands(Dictionary<Device, List<ushort>> statusCodes)
    {
        var watch = Stopwatch.StartNew();
        BatchCoordinator ret = new BatchCoordinator();

        if (!statusCodes.Any())
            return ret;


        // The project comes from the first device in the dictionary.
        var project = statusCodes.First().Key.Project;

        // Maps each address to the set of its lamp keys and controls. A change target at an
        // address already present overwrites that entry.
        var membership = new Dictionary<ushort, HashSet<object>>();

        foreach (var par in project.Members)
        {
            membership[par.Address] = new HashSet<object>(par.LampKeys);
            membership[par.Address].UnionWith(par.Controls);
        }

        foreach (var ross in project.ChangeTargets.Where(m => m.Address != 0x400))
        {
            membership[ross.Address] = new HashSet<object>(ross.LampKeys);
            membership[ross.Address].UnionWith(ross.Controls);
        }

        var channelKeys = new Dictionary<ushort, ChannelKey>();

        foreach (var par in project.Members.Select(m => m.Address))
        {
            // Each address's key records the addresses whose memberships are proper subsets or
            // supersets of its own. For A={x} and B={x,y}, B gets proper subsets [A], and A gets
            // supersets [A,B], since a set is a superset of itself.
            channelKeys[par] = ChannelCommandFactory.CreateKey(par,
                FindProperSubsets(par, membership), FindSupersets(par, membership));
        }


        foreach (var par in project.ChangeTargets.Where(m => m.Address != 0x400).Select(m => m.Address).Distinct())
        {
            channelKeys[par] = ChannelCommandFactory.CreateKey(par,
                FindProperSubsets(par, membership),
                FindSupersets(par, membership));
        }



        // Logs the elapsed time after the keys are built.
        Console.WriteLine(ResourceStrings.Get(30198) + watch.ElapsedMilliseconds);
        foreach (var y in statusCodes)
        {

            // Adds one command per device and status address, keyed by that address's channel key.
            // The indexer throws KeyNotFoundException for an address that has no key.
            foreach (var parX in y.Value)
            {
                ret.AddPending(y.Key, ChannelCommandFactory.CreateCommands(DeviceProtocolHelpers.ToDeviceKey(y.Key),
                new Dictionary<ChannelKey, ISet<ChannelValue>>() {
                    {channelKeys[parX],
                        new HashSet<ChannelValue>() {
                            new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(y.Key))
                        }
                    }
                }, true));
            }
        }


        // Logs the total elapsed time for this method.
        Console.WriteLine(ResourceStrings.Get(30172) + watch.ElapsedMilliseconds);
        return ret;
    }

    private static List<ushort> FindProperSubsets(ushort address, Dictionary<ushort, HashSet<object>> membership)
    {
        var firstItem = membership[address];

        // Sets equal to the given one are excluded, so the address itself never appears in the
        // result.
        return membership.Where(m => m.Value.IsProperSubsetOf(firstItem)).Select(m => m.Key).ToList();
    }

    private static List<ushort> FindSupersets(ushort address, Dictionary<ushort, HashSet<object>> membership)
    {
        var firstItem = membership[address];

        // IsSupersetOf holds for equal sets, so the address itself and any address with identical
        // membership are included.
        return membership.Where(m => m.Value.IsSupersetOf(firstItem)).Select(m => m.Key).ToList();

    }

    public static bool IsExclusivelyOwnedBy(DeviceGroup owner, ChangeTarget target)
    {
        // Starts true, so a target with no members counts as exclusively owned.
        bool result = true;
        foreach (ControlItem item in target.Members)
        {
            if (item.Kind == ControlKind.Group)
            {
                var group = item as ItemGroup;
                foreach (ChildKey key in group.LampKeys)
                {
                    // A lamp key fails unless it is a bulb whose owner is the given device. The
                    // break leaves only this inner loop.
                    if (key.Lamp.DeviceKind != DeviceKind.Bulb || ((Device)key.Lamp).Owner != owner)
                    {
                        result = false;
                        break;
                    }
                }

                // Controls are checked once for the group after its lamp keys, so a group with
                // no lamp keys is checked too.
                var controls = group.Controls;
                // Any alarm entry among the group's controls makes the target not exclusively
                // owned.
                if (controls.OfType<AlarmEntry>().Any())
                    result = false;

                foreach (var channel in controls.OfType<Channel>())
                {
                    if (channel.OwnerDevice != owner)
                        result = false;
                }

                foreach (var alias in controls.OfType<ControlAlias>())
                {
                    if (alias.OwnerDevice != owner)
                        result = false;
                }
            }
            else if (item.Kind == ControlKind.Alarm)
            {
                // An alarm member alone makes the target not exclusively owned.
                result = false;
            }
            else
            {
                Device itemOwner;
                // Only channel and alias members have an owner to compare. Any other kind throws
                // NotSupportedException.
                if (item.Kind == ControlKind.Channel)
                    itemOwner = (item as Channel).OwnerDevice;
                else if (item.Kind == ControlKind.Alias)
                    itemOwner = (item as ControlAlias).OwnerDevice;
                else
                    throw new NotSupportedException();

                if (itemOwner != owner)
                    result = false;
            }

            // Stops at the first member that fails, so later members are not checked.
            if (!result)
                break;
        }
        return result;
    }
}
