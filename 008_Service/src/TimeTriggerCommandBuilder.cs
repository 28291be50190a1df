/*
 * Builds the queued commands that program a device's time-trigger runner from a set of schedule
 * entries. BuildTimeTriggerCommands stamps each trigger with the device, stores override steps
 * with ids numbered across all entries, then stores each valid trigger of each runnable entry
 * together with scene messages derived from the triggers before it, and ends with location-wide
 * show filter, mask, value and keypad commands. When the location's runner supports it, that whole
 * batch sits between begin and end update commands. BuildDeviceSetup and its helpers sync the
 * clock and daylight saving and clear stored triggers, overrides and override steps. Every builder
 * returns its own CommandPublisher, which the caller merges in the order shown.
 */
using StatusCodes = EnumCodec;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Oblania.Data.Entities;

internal static partial class TimeTriggerCommandBuilder {
    public static CommandPublisher BuildTimeTriggerCommands(Device device, IEnumerable<TimeTriggerEntry> entries, bool fullRemoval, bool skipKeypadSetup) {
        // Computed once and passed to every removal-message call; the same check is repeated
        // inline further down.
        bool remoteShowCached = DeviceRequirementExtensions.LocationSupportsRemoteShowCached(device.Location);
        HashSet<Guid> photosensorEmitters = device.Location.GetEmittersWithPhotosensors();
        List<TimeTriggerEntry> entryList = entries.ToList();
        foreach (TimeTriggerEntry entry in entryList) {
            foreach (TimeTrigger trigger in entry.TimeTriggers) {
                // Each trigger records this device as its source before any message is built from
                // it.
                trigger.SourceDevice = device;
            }
        }

        // Stays null if the calculation throws, for example on a missing coordinate or unknown
        // time zone, and null is then what FilterEntriesByWindow receives.
        DaylightClampTimes astroTimes = null;
        try {
            Location location = device.Location;
            // Inputs are the location's latitude and longitude, a fixed 90.833, the epoch UTC
            // offset in decimal hours and the zone's DST shift.
            astroTimes = AstroCalculator.Calculate((double)location.Lat, (double)location.Long, 90.833,
                TimeZoneHelper.ToDecimalHours(TimeZoneHelper.GetEpochUtcOffset(location.TimeZone)),
                TimeZoneHelper.GetDstShiftHours(location.TimeZone));
        } catch (Exception) {
        }

        CommandPublisher publisher = new CommandPublisher();
        // One control address is reused for the begin, end and astro-clamp commands.
        ChannelAddress address = DeviceExtensions.DeviceControlTarget(device);
        // When true, the batch is wrapped in begin and end update commands, and astro clamps are
        // sent.
        bool bracketUpdate = DeviceRequirementExtensions.LocationTimeTriggerRunnerControllerAtLeast1_15(device.Location);
        if (bracketUpdate) {
            publisher.Queue(device, CommandFactory.CreateBeginTimeTriggerUpdate(address));
        }

        // StoreOverrideSteps keys this map by an entry's TriggerOverride, while the trigger loop
        // below looks it up by the entry being stored. A stored trigger therefore gets the step
        // ids of every entry that names it as its override.
        Dictionary<TimeTriggerEntry, List<byte>> overrideStepIds = new Dictionary<TimeTriggerEntry, List<byte>>();
        // Shared across all entries so each step gets its own id; a byte in an unchecked context
        // wraps to 0 after 255.
        byte stepIndex = 0;
        foreach (TimeTriggerEntry entry in entries) {
            if (IsRunnable(entry) && entry.TriggerOverride != null) {
                // Example: if entry A yields three segments and entry B two, A's steps get ids 0,
                // 1, 2 and B's get 3, 4.
                CronDate[] steps = ScheduleCodec.BuildScheduleSegments(entry);
                List<Tuple<byte, CronDate>> numberedSteps = new List<Tuple<byte, CronDate>>();
                foreach (CronDate step in steps) {
                    numberedSteps.Add(new Tuple<byte, CronDate>(stepIndex++, step));
                }
                publisher.MergeFrom(StoreOverrideSteps(device, entry, overrideStepIds, numberedSteps));
            }
        }

        // Slot index on the device. It advances for every valid trigger, including those of
        // Disabled entries that queue nothing, so such slots are left unused.
        ushort triggerIndex = 0;
        foreach (TimeTriggerEntry entry in entries) {
            if (!IsRunnable(entry)) {
                continue;
            }
            // Only when ordered is true does a trigger get earlier triggers to compare against;
            // otherwise its transitions carry no previous state.
            bool ordered = false;
            List<TimeTrigger> triggers = entry.TimeTriggers.ToList();
            // Always-mode entries keep their stored order and stay unordered.
            if (entry.TimeTriggerEnableMode != EnableMode.Always) {
                try {
                    // Only InvalidOperationException falls back to the window filter; any other
                    // exception from sorting propagates.
                    triggers = ScheduleCodec.SortEntries(entry.TimeTriggers);
                    ordered = true;
                } catch (InvalidOperationException) {
                    triggers = entry.TimeTriggers.ToList();
                    ordered = false;
                }
                if (!ordered) {
                    try {
                        // Uses the astro times computed above, which may be null; any failure
                        // leaves the stored order and marks the list unordered.
                        triggers = ScheduleCodec.FilterEntriesByWindow(entry.TimeTriggers, astroTimes);
                        ordered = true;
                    } catch (Exception) {
                        ordered = false;
                        triggers = entry.TimeTriggers.ToList();
                    }
                }
            }

            // Incomplete triggers are removed from a copy so the list being iterated is not
            // modified.
            List<TimeTrigger> validTriggers = new List<TimeTrigger>(triggers);
            foreach (TimeTrigger trigger in triggers) {
                if (!IsComplete(trigger)) {
                    validTriggers.Remove(trigger);
                }
            }

            foreach (TimeTrigger trigger in validTriggers) {
                // Scene messages are skipped only when building code is on, the location needs the
                // firmware update and no keypad is linked, which is the case StoreTimeTrigger
                // sends as a firmware building code.
                if (!entry.BuildingCodeEnable || !DeviceRequirementExtensions.LocationUpdateRequiredFirmwareVersions(entry.Location) || entry.BuildingCodeLinkedKeypad != null) {
                    // IndexOf returns the first match, so a trigger listed twice gets the earlier
                    // position.
                    int position = validTriggers.IndexOf(trigger);
                    List<TimeTrigger> previousTriggers = new List<TimeTrigger>();
                    if (ordered) {
                        // The first trigger treats all the others as earlier, wrapping around from
                        // the previous cycle. Example: with [T0, T1, T2], T0 gets [T1, T2] and T2
                        // gets [T0, T1]; both are then searched from the end, so the nearest
                        // predecessor wins.
                        previousTriggers = position == 0 ? validTriggers.GetRange(1, validTriggers.Count - 1) : validTriggers.GetRange(0, position);
                    }
                    // Removal states are passed through MapSceneTransitionsByGroup; content states
                    // below stay keyed as the scene maps them.
                    Dictionary<Group, Tuple<SceneState, SceneState>> removalStates = GetSceneTransitions(trigger, previousTriggers, true);
                    Dictionary<Group, Tuple<SceneState, SceneState>> contentStates = GetSceneTransitions(trigger, previousTriggers, false);
                    publisher.MergeFrom(DeviceMessageBuilder.BuildSceneRemovalMessages(trigger.Scene, removalStates, fullRemoval, remoteShowCached, photosensorEmitters, true));
                    publisher.MergeFrom(DeviceMessageBuilder.BuildSceneContentMessages(trigger.Scene, contentStates));
                }
                // An empty array means the trigger references no override steps.
                byte[] stepIds = new byte[0];
                if (overrideStepIds.ContainsKey(entry)) {
                    stepIds = overrideStepIds[entry].ToArray();
                }
                publisher.MergeFrom(StoreTimeTrigger(device, entry, trigger, trigger.Scene, triggerIndex, stepIds));
                if (bracketUpdate) {
                    // Astro clamps need the bracketed runner, a sunrise or sunset clamp on the
                    // entry and an astronomical trigger. They reuse the trigger's slot index.
                    if (trigger.TimeTriggerEntry.ClampSunriseEnable || trigger.TimeTriggerEntry.ClampSunsetEnable) {
                        if (trigger.TimeTriggerType == TimeTriggerType.Astronomical) {
                            publisher.Queue(device, CommandFactory.CreateSetAstroClamp(address, triggerIndex, trigger.TimeTriggerEntry.AstroClampData));
                        }
                    }
                }
                triggerIndex++;
            }
        }

        // Filter modes are always sent, with the mode chosen inside; masks, value resets and
        // keypad setup need remote show caching.
        publisher.MergeFrom(SetShowFilterModes(device.Location));
        if (DeviceRequirementExtensions.LocationSupportsRemoteShowCached(device.Location)) {
            publisher.MergeFrom(SetShowMasks(device.Location));
        }
        if (DeviceRequirementExtensions.LocationSupportsRemoteShowCached(device.Location)) {
            publisher.MergeFrom(ResetShowValues(device.Location));
        }
        if (!skipKeypadSetup && DeviceRequirementExtensions.LocationSupportsRemoteShowCached(device.Location)) {
            // The HashSet keeps a keypad shared by several trees from being set up twice.
            HashSet<Keypad> keypads = new HashSet<Keypad>();
            foreach (Keypad keypad in device.Location.Keypads.Where(k => ((Device)k).IsProvisioned && k.AutoOffShowControllingMasterGroup())) {
                keypads.Add(keypad);
                keypads.UnionWith(keypad.GetKeypadsInTree());
            }
            if (keypads.Any()) {
                publisher.MergeFrom(PublishingExtensions.CreateKeypadSetupMessages(keypads, false));
            }
        }
        if (bracketUpdate) {
            // Closes the bracket opened at the start, after every other command of the batch.
            publisher.Queue(device, CommandFactory.CreateEndTimeTriggerUpdate(address));
        }
        return publisher;
    }

    /// <summary>
    /// A device's setup before the runner's triggers are stored: its clock and daylight saving, then
    /// its trigger overrides, time triggers and override steps cleared.
    /// </summary>
    public static CommandPublisher BuildDeviceSetup(Device device) {
        CommandPublisher publisher = new CommandPublisher();
        // Clock sync can be empty when the location has no time zone, whereas the reset always
        // queues three clear commands.
        publisher.MergeFrom(BuildClockSync(device));
        publisher.MergeFrom(BuildTimeTriggerReset(device));
        return publisher;
    }

    public static CommandPublisher RefreshTimeTriggers(Device device) {
        CommandPublisher publisher = new CommandPublisher();
        // A single refresh command addressed to the device's control target.
        publisher.Queue(device, CommandFactory.CreateRefreshTimeTriggers(DeviceExtensions.DeviceControlTarget(device)));
        return publisher;
    }

    public static CommandPublisher BuildTimeTriggerReset(Device device) {
        CommandPublisher publisher = new CommandPublisher();
        // Clears overrides first, then time triggers, then override steps.
        publisher.MergeFrom(ClearTriggerOverrides(device));
        publisher.MergeFrom(ClearTimeTriggers(device));
        publisher.MergeFrom(ClearOverrideSteps(device));
        return publisher;
    }

    public static CommandPublisher BuildClockSync(Device device) {
        CommandPublisher publisher = new CommandPublisher();
        // Without a time zone neither the clock nor daylight saving is sent.
        if (!string.IsNullOrEmpty(device.Location.TimeZone)) {
            publisher.MergeFrom(SetClockAndLocation(device));
            publisher.MergeFrom(SetDaylightSaving(device));
        }
        return publisher;
    }

    /// <summary>
    /// An entry runs only if it has a non-empty RunTime and at least one trigger.
    /// </summary>
    private static bool IsRunnable(TimeTriggerEntry entry) {
        if (entry.RunTime == null || entry.RunTime == "") {
            return false;
        }
        if (entry.TimeTriggers.Count() == 0) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Every trigger needs a scene. Manual triggers also need ManualTime, astronomical ones an
    /// offset, and loop triggers a non-zero LoopTime; any other type passes.
    /// </summary>
    private static bool IsComplete(TimeTrigger trigger) {
        if (trigger.Scene == null) {
            return false;
        }
        if (trigger.TimeTriggerType == TimeTriggerType.Manual) {
            if (trigger.ManualTime == null) {
                return false;
            }
        } else if (trigger.TimeTriggerType == TimeTriggerType.Astronomical) {
            if (trigger.AstronomicalOffset == null) {
                return false;
            }
        } else if (trigger.TimeTriggerType == TimeTriggerType.Loops && trigger.LoopTime == 0) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Pairs each group in the trigger's scene with its previous and current state. The previous
    /// state comes from the nearest earlier trigger whose scene has that group enabled. With
    /// mapByGroup false the raw pairs are returned; otherwise MapSceneTransitionsByGroup reshapes
    /// them. A null scene yields an empty dictionary.
    /// </summary>
    private static Dictionary<Group, Tuple<SceneState, SceneState>> GetSceneTransitions(TimeTrigger trigger, IList<TimeTrigger> previousTriggers, bool mapByGroup = true) {
        Dictionary<Group, Tuple<SceneState, SceneState>> result = new Dictionary<Group, Tuple<SceneState, SceneState>>();
        Scene scene = trigger.Scene;
        if (scene != null) {
            ConcurrentDictionary<Group, SceneState> states = DeviceMessageBuilder.MapSceneStatesConcurrently(scene);
            // Only groups enabled in the current scene are searched for a previous state; the rest
            // keep a null previous.
            HashSet<Group> pendingGroups = new HashSet<Group>(states.Where(s => s.Value != null && s.Value.IsEnabled).Select(s => s.Key));
            Dictionary<Group, SceneState> previousStates = new Dictionary<Group, SceneState>();
            // Walks from the nearest predecessor backwards and stops once every pending group has
            // been found.
            foreach (TimeTrigger previous in Enumerable.Reverse(previousTriggers)) {
                if (previous.Scene != null) {
                    ConcurrentDictionary<Group, SceneState> previousSceneStates = DeviceMessageBuilder.MapSceneStatesConcurrently(previous.Scene);
                    foreach (KeyValuePair<Group, SceneState> pair in previousSceneStates.Where(s => s.Value != null && s.Value.IsEnabled)) {
                        if (pendingGroups.Contains(pair.Key)) {
                            // A group leaves pendingGroups on its first match, so Add never sees a
                            // duplicate key and the nearest match is kept.
                            previousStates.Add(pair.Key, pair.Value);
                            pendingGroups.Remove(pair.Key);
                        }
                    }
                    if (!pendingGroups.Any()) {
                        break;
                    }
                }
            }

            Dictionary<Group, Tuple<SceneState, SceneState>> transitions = new Dictionary<Group, Tuple<SceneState, SceneState>>();
            foreach (KeyValuePair<Group, SceneState> pair in states) {
                Group group = pair.Key;
                SceneState currentState = pair.Value;
                SceneState previousState = null;
                if (previousStates.ContainsKey(group)) {
                    previousState = previousStates[group];
                }
                // The previous state is null when no earlier trigger enables the group, for
                // example for the first trigger of an unordered list.
                transitions.Add(pair.Key, new Tuple<SceneState, SceneState>(previousState, currentState));
            }
            if (!mapByGroup) {
                return transitions;
            }
            result = DeviceMessageBuilder.MapSceneTransitionsByGroup(scene, transitions);
        }
        return result;
    }

    private static CommandPublisher ClearTimeTriggers(Device device) {
        CommandPublisher publisher = new CommandPublisher();
        publisher.Queue(device, CommandFactory.CreateClearTimeTriggers(DeviceExtensions.DeviceControlTarget(device)));
        return publisher;
    }

    /// <summary>
    /// Queues one store command for a trigger slot, or nothing for a Disabled entry. The payload
    /// change is chosen by priority: cached building code first, then Always, then GroupControlled.
    /// </summary>
    private static CommandPublisher StoreTimeTrigger(Device device, TimeTriggerEntry entry, TimeTrigger trigger, Scene scene, ushort index, byte[] overrideStepIds) {
        CommandPublisher publisher = new CommandPublisher();
        bool enabled = true;
        CronGroupEntry payload = ScheduleCodec.BuildScheduleRecord(trigger, overrideStepIds);
        // The cached and firmware building-code variants both require no linked keypad, while the
        // keypad variant requires one.
        bool cachedBuildingCode = entry.BuildingCodeEnable && DeviceRequirementExtensions.LocationSupportsRemoteShowCached(entry.Location) && entry.BuildingCodeLinkedKeypad == null;
        bool keypadBuildingCode = entry.BuildingCodeEnable && entry.BuildingCodeLinkedKeypad != null;
        bool firmwareBuildingCode = entry.BuildingCodeEnable && DeviceRequirementExtensions.LocationUpdateRequiredFirmwareVersions(entry.Location) && entry.BuildingCodeLinkedKeypad == null;
        if (cachedBuildingCode) {
            payload = CommandFactory.ApplyBuildingCode(payload);
        } else if (entry.TimeTriggerEnableMode == EnableMode.Always) {
            payload = CommandFactory.ApplyAlwaysEnabled(payload);
        } else if (entry.TimeTriggerEnableMode == EnableMode.GroupControlled) {
            try {
                // Group-controlled triggers are stored disabled and tied to the scene's
                // time-trigger group number, cast to a byte.
                enabled = false;
                CommandFactory.ApplyTriggerGroup(payload, (byte)entry.Scene.TimeTriggerGroupNum);
            } catch (InvalidOperationException ex) {
                // Rethrown as a ProvisioningException carrying the original message.
                throw new ProvisioningException("Exception while storing time trigger: " + ex.Message);
            }
        } else if (entry.TimeTriggerEnableMode == EnableMode.Disabled) {
            return publisher;
        }

        int buttonFlags = 0;
        TargetAddress targetAddress;
        if (keypadBuildingCode) {
            // Takes the id of the linked keypad's button number 4 and ORs in two fixed flags.
            // First throws if there is no such button. Example: BtnId 5 gives 5 + 131072 + 65536 =
            // 196613.
            buttonFlags = entry.BuildingCodeLinkedKeypad.Buttons.Where(b => b.BtnNum == 4).Select(b => b.BtnId).First();
            buttonFlags |= 131072;
            buttonFlags |= 65536;
            // The command targets the linked keypad's master group instead of the entry's own
            // master group.
            targetAddress = new GroupAddress(entry.BuildingCodeLinkedKeypad.MasterGroup.LogicalAddress);
        } else {
            targetAddress = new GroupAddress(entry.MasterGroup.LogicalAddress);
        }
        int sceneId = scene.LogicalIdentifier;
        // The photosensor flag is sent only for locations without remote show caching.
        bool photosensorControlled = entry.PhotosensorControlled && !DeviceRequirementExtensions.LocationSupportsRemoteShowCached(entry.Location);
        publisher.Queue(device, CommandFactory.CreateStoreTimeTrigger(DeviceExtensions.DeviceControlTarget(device), index, payload, ScheduleCodec.StructCurrentDateFromTimeTrigger(entry), ScheduleCodec.StructNextDateFromTimeTrigger(entry), targetAddress, (ushort)sceneId, enabled, entry.EnableMBOverride, photosensorControlled, keypadBuildingCode, buttonFlags, firmwareBuildingCode));
        return publisher;
    }

    private static CommandPublisher ClearTriggerOverrides(Device device) {
        CommandPublisher publisher = new CommandPublisher();
        publisher.Queue(device, CommandFactory.CreateClearTriggerOverrides(DeviceExtensions.DeviceControlTarget(device)));
        return publisher;
    }

    private static CommandPublisher StoreOverrideSteps(Device device, TimeTriggerEntry entry, Dictionary<TimeTriggerEntry, List<byte>> overrideStepIds, IEnumerable<Tuple<byte, CronDate>> steps) {
        CommandPublisher publisher = new CommandPublisher();
        foreach (Tuple<byte, CronDate> step in steps) {
            // Step ids accumulate under the override entry, so several entries sharing one
            // override add to the same list.
            if (!overrideStepIds.ContainsKey(entry.TriggerOverride)) {
                overrideStepIds[entry.TriggerOverride] = new List<byte>();
            }
            overrideStepIds[entry.TriggerOverride].Add(step.Item1);
            publisher.Queue(device, CommandFactory.CreateStoreOverrideStep(DeviceExtensions.DeviceControlTarget(device), step.Item1, step.Item2));
        }
        return publisher;
    }

    private static CommandPublisher ClearOverrideSteps(Device device) {
        CommandPublisher publisher = new CommandPublisher();
        publisher.Queue(device, CommandFactory.CreateClearOverrideSteps(DeviceExtensions.DeviceControlTarget(device)));
        return publisher;
    }

    private static CommandPublisher SetClockAndLocation(Device device) {
        CommandPublisher publisher = new CommandPublisher();
        // The host clock is converted to UTC, then shifted by the zone's current offset to give
        // the local time sent to the device.
        DateTime utcNow = DateTime.Now.ToUniversalTime();
        TimeSpan epochOffset = TimeZoneHelper.GetEpochUtcOffset(device.Location.TimeZone);
        TimeSpan currentOffset = TimeZoneHelper.GetCurrentUtcOffset(device.Location.TimeZone);
        DateTime localNow = utcNow + currentOffset;
        // The clock carries the current offset while the zone field carries the epoch offset.
        // Example: with epoch +1 h and current +2 h, 10:00 UTC is sent as 12:00 with zone 1.0.
        publisher.Queue(device, CommandFactory.CreateSetClock(DeviceExtensions.DeviceControlTarget(device), DeviceExtensions.ToTimeStamp(localNow), TimeZoneHelper.ToDecimalHours(epochOffset), (double)device.Location.Lat, (double)device.Location.Long));
        return publisher;
    }

    private static CommandPublisher SetDaylightSaving(Device device) {
        CommandPublisher publisher = new CommandPublisher();
        // Daylight-saving definitions are sent only if the zone has DST this year; otherwise any
        // stored rule is cleared.
        if (TimeZoneHelper.HasDstThisYear(device.Location.TimeZone)) {
            publisher.Queue(device, CommandFactory.CreateSetDaylightSaving(DeviceExtensions.DeviceControlTarget(device), TimeZoneHelper.BuildPrimaryDefinition(), TimeZoneHelper.BuildSecondaryDefinition(), TimeZoneHelper.GetDstShiftHours(device.Location.TimeZone)));
        } else {
            publisher.Queue(device, CommandFactory.CreateClearDaylightSaving(DeviceExtensions.DeviceControlTarget(device)));
        }
        return publisher;
    }

    private static CommandPublisher SetShowFilterModes(Location location) {
        CommandPublisher publisher = new CommandPublisher();
        StatusCodes.TShowFilterMode filterMode = StatusCodes.TShowFilterMode.Off;
        if (DeviceRequirementExtensions.LocationSupportsRemoteShowCached(location)) {
            // The mode stays Off unless the location supports remote show caching. Then Classic
            // compatibility selects Legacy and anything else Standard.
            filterMode = ((LocationMetaData)location).CompatibilityType == LocationMetaData.CompatibilityTypes.Classic ? StatusCodes.TShowFilterMode.Legacy : StatusCodes.TShowFilterMode.Standard;
        }
        // Hubs are excluded, and keypads are included only if they are X2.
        IEnumerable<Device> devices = location.ProvisionedDevices.Where(d => d.DeviceType != Oblania.Controller.Controller.DeviceTypes.Hub && (d.DeviceType != Oblania.Controller.Controller.DeviceTypes.Keypad || (d as Keypad).IsX2));
        foreach (Device device in devices) {
            if (DeviceRequirementExtensions.DeviceSupportsFeatureAtLeast1_12(device)) {
                // The command is queued through the parent ZigBee device but addressed to the
                // device's own control target.
                publisher.Queue(device.ParentZigBeeDevice, CommandFactory.CreateSetShowFilterMode(DeviceExtensions.DeviceControlTarget(device), filterMode));
            }
        }
        return publisher;
    }

    private static CommandPublisher SetShowMasks(Location location) {
        CommandPublisher publisher = new CommandPublisher();
        // Every provisioned non-hub device gets this same fixed 128-bit mask.
        BitMask128 mask = new BitMask128(new uint[] { 0u, 0u, 0u, 3221225472u });
        foreach (Device device in location.ProvisionedDevices.Where(d => !(d.DeviceType == Oblania.Controller.Controller.DeviceTypes.Hub))) {
            publisher.Queue(device.ParentZigBeeDevice, CommandFactory.CreateSetShowMask(DeviceExtensions.DeviceControlTarget(device), mask));
        }
        return publisher;
    }

    private static CommandPublisher ResetShowValues(Location location) {
        CommandPublisher publisher = new CommandPublisher();
        // Only lamps have their show value reset to 0.
        foreach (Device device in location.ProvisionedDevices.Where(d => d.DeviceType == Oblania.Controller.Controller.DeviceTypes.Lamp)) {
            publisher.Queue(device.ParentZigBeeDevice, CommandFactory.CreateSetShowValue(DeviceExtensions.DeviceControlTarget(device), 0u));
        }
        return publisher;
    }
}
