/*
 * Builds CommandPublisher batches that program a location's devices with scene content, content
 * triggers, time triggers and CPU legacy-control settings. Most builders first gather messages
 * into a dictionary of sets keyed by target device. BuildTargetedMessages then wraps each
 * non-empty set in a parent-table message and queues it to the device's ParentZigBeeDevice. Scene
 * content comes from (previous, new) scene-state pairs per group. The helpers turn a pair into a
 * two-state stored step, or into a single-state step when the previous state is null. The
 * time-trigger builders share one default delay, which Show scenes override with their own init
 * fade time.
 */
using StatusCodes = EnumCodec;
using MessageInterface = ServiceInterface;
using DeviceTypes = Oblania.Controller.Controller.DeviceTypes;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Controller;
using Oblania.Data.Entities;
using Oblania.Data.Entities.Interfaces;

internal static partial class DeviceMessageBuilder
{
    /// <summary>
    /// Delay used by all five time-trigger builders whenever the scene is not a Show. It is a
    /// mutable static field, so changing it changes every one of them at once.
    /// </summary>
    private static ushort DefaultFadeTimeMilliseconds = 2000;
    #region Content Messages

    /// <summary>
    /// For each provisioned Lamp, Satellite, DuetDimmer, LinearFixture or Keypad, this queues a
    /// remove-all-content action aimed at that device's control target. The action is queued to the
    /// device's ParentZigBeeDevice, not to the device itself. With no device of those types, the
    /// publisher comes back empty.
    /// </summary>
    public static CommandPublisher BuildZigBeeMessages(Location loc)
    {
        CommandPublisher toReturn = new CommandPublisher();
        foreach (Device device in getDevicesSendingContent(loc))
        {
            toReturn.Queue(device.ParentZigBeeDevice, ActionFactory.RemoveAllContent(DeviceExtensions.DeviceControlTarget(device)));
        }
        return toReturn;
    }

    public static CommandPublisher BuildLocationMetadataMessages(Location loc)
    {
        CommandPublisher toReturn = new CommandPublisher();

        // Content triggers are set only when every device in the location passes the firmware
        // check. If even one fails, an empty publisher is returned and nothing is sent.
        if (!DeviceRequirementExtensions.LocationAllDevicesSupportCpuEmberAtLeast1_14(loc))
        {
            return toReturn;
        }

        // Lamps and satellites always count; a keypad counts only when its Dimmer is non-null.
        // Each selected device is reduced to its control channel address.
        IEnumerable<ChannelAddress> dasToTriggerContent = from d in loc.ProvisionedDevices where ((d is Lamp) || (d is Satellite) || ((d is Keypad) && (((Keypad)d).Dimmer != null))) select DeviceExtensions.DeviceControlTarget(d);
        foreach (ChannelAddress da in dasToTriggerContent)
        {
            // The queue target is the provisioned device whose LongAddress equals the address's
            // MacAddress. First throws InvalidOperationException when no device matches.
            Device parent = loc.ProvisionedDevices.First(p => p.LongAddress == da.MacAddress);
            toReturn.Queue(parent, ContentTriggerActions.SetContentTrigger((MessageTarget)da));
        }
        return toReturn;
    }

    /// <summary>
    /// The scene dictionary maps each group to its previous state (Item1) and new state (Item2).
    /// Only groups with a non-null new state produce content. All content is group-addressed and
    /// collected per hub.
    /// </summary>
    public static CommandPublisher BuildSceneContentMessages(Scene s, Dictionary<Group, Tuple<SceneState, SceneState>> scene)
    {
        CommandPublisher toReturn = new CommandPublisher();
        // Each provisioned hub starts with an empty set. Hubs whose set stays empty are dropped
        // later in BuildTargetedMessages.
        Dictionary<Device, ISet<DeviceMessage>> hubContainers = s.Location.ProvisionedHubs.ToDictionary(h => (Device)h, h => (ISet<DeviceMessage>)new HashSet<DeviceMessage>());

        Group currentGroup;
        SceneState previousSceneState;
        SceneState newSceneState;
        foreach (KeyValuePair<Group, Tuple<SceneState, SceneState>> kvp in scene)
        {
            currentGroup = kvp.Key;
            previousSceneState = kvp.Value.Item1;
            newSceneState = kvp.Value.Item2;

            if (newSceneState != null)
            {
                // Every hub receives the same messages for a group, since they depend only on the
                // group and its two states. Keying them per hub makes BuildTargetedMessages queue
                // a copy through each hub's parent.
                foreach (SatelliteCloud hub in s.Location.ProvisionedHubs)
                {
                    // Every key group must cast to ContentTarget. When the group has photosensor
                    // intensity control, this value arrives as
                    // disablePhotosensorIntensityRelative, so its messages omit the
                    // PhotosensorIntensityRelative flag.
                    bool usePhotosensorIntensity = ((ContentTarget)currentGroup).HasPhotosensorIntensityControl;
                    // The new state goes first and the previous state second.
                    // CreateContentMessagesForAddresses reads them as the state to store and the
                    // state to fade from.
                    ISet<DeviceMessage> messages = CreateContentMessagesForGroup(newSceneState, previousSceneState, currentGroup, usePhotosensorIntensity);
                    // Merging into the hub's set lets equal messages from several groups collapse
                    // to one entry.
                    hubContainers[hub].UnionWith(messages);
                }
            }
        }
        toReturn.MergeFrom(BuildTargetedMessages(hubContainers));
        return toReturn;
    }

    /// <summary>
    /// Programs each output member with the content of at most one enabled group of the scene. An
    /// output goes to the first group, in the dictionary's enumeration order, that still finds it
    /// in the pool.
    /// </summary>
    public static CommandPublisher BuildSceneRemovalMessages(Scene s, Dictionary<Group, Tuple<SceneState, SceneState>> scene, bool fromInit,
        bool usePhotosensorIntensity, HashSet<Guid> outputsForFade, bool executionSetup = true)
    {
        CommandPublisher toReturn = new CommandPublisher();
        // Only the full-initialization path is handled. Any call with fromInit false throws before
        // a single message is built.
        if (!fromInit)
        {
            throw new NotImplementedException("Removing content on a per scene basis is not currently supported.");
        }

        Location l = s.Location;
        // Every provisioned device gets an empty set up front. Indexing later by lamp, satellite
        // or dimmer device throws KeyNotFoundException if that device is not provisioned.
        Dictionary<Device, ISet<DeviceMessage>> currentDeviceContainers = s.Location.ProvisionedDevices.ToDictionary(d => d, d => ((ISet<DeviceMessage>)new HashSet<DeviceMessage>()));

        // members is the pool of outputs not yet claimed. Enabled groups below remove what they
        // take, so no output receives content from two groups.
        HashSet<IGroupMember> members = new HashSet<IGroupMember>();
        // For an ExecScene with executionSetup, the pool holds only outputs reachable from the
        // master groups of the scene's keypad buttons and analog IO triggers. In every other case,
        // it holds all lamp emitters, analog outputs, DMX fixtures and dimmers of the location.
        if (s.SceneType == Scene.SceneTypes.ExecScene && executionSetup == true)
        {
            HashSet<MasterGroup> mgs = new HashSet<MasterGroup>();

            //select the keypad buttons from the keypad triggers of the scene
            IEnumerable<KeypadTrigger> keypadTriggers = s.KeypadTriggers;
            // Null buttons and buttons without a master group are skipped. Distinct drops a button
            // that several triggers share.
            IEnumerable<KeypadButton> buttons = keypadTriggers.SelectMany(ktm => ktm.KeypadButtons).Where(cpb => cpb != null && cpb.MasterGroup != null).Distinct();
            mgs.UnionWith(buttons.Select(cpb => cpb.MasterGroup));
            //select the analog io configurations of the analog io triggers of the scene
            IEnumerable<AnalogIoTrigger> analogTriggers = s.AnalogIoTriggers;
            // Triggers with a null configuration, or a configuration lacking a master group, add
            // nothing to the pool.
            IEnumerable<AnalogIoConfiguration> analogConfigs = analogTriggers.Select(cpb => cpb.Configuration).Where(cpb => cpb != null && cpb.MasterGroup != null).Distinct();
            mgs.UnionWith(analogConfigs.Select(cpb => cpb.MasterGroup));
            //use the master group to fetch groups and their members.
            Group[] groups = mgs.SelectMany(m => m.Groups.OfType<Group>()).ToArray();

            members.UnionWith(groups.SelectMany(g => g.DescendantOutputMembers));
        }
        else
        {
            //grab all lamps, analog outputs, dmx fixtures and dimmers of the location
            members.UnionWith(l.ProvisionedDevices.OfType<Lamp>().SelectMany(member => member.Emitters));
            members.UnionWith(l.AnalogIoConfigurations.Where(t => t.IoDirection == eIoDirection.Output));
            members.UnionWith(l.DmxOutFixtures);
            members.UnionWith(l.Dimmers);
        }

        Group currentGroup;
        SceneState previousSceneState;
        SceneState newSceneState;
        foreach (KeyValuePair<Group, Tuple<SceneState, SceneState>> kvp in scene)
        {
            currentGroup = kvp.Key;
            previousSceneState = kvp.Value.Item1;
            newSceneState = kvp.Value.Item2;

            if (newSceneState != null)
            {
                if (newSceneState.IsEnabled)
                {
                    // Claim step: this takes only outputs still in the pool and removes them at
                    // once. Example: groups A then B both contain emitter E; E gets A's content,
                    // and B's intersection no longer includes E.
                    List<IGroupMember> groupMembersForState = currentGroup.DescendantOutputMembers.Intersect(members).ToList();
                    members.ExceptWith(groupMembersForState);
                    IEnumerable<Emitter> emitters = groupMembersForState.OfType<Emitter>();
                    // Everything that is not an emitter: analog IO configurations, DMX fixtures or
                    // dimmers.
                    IEnumerable<IGroupMember> analogOutputConfigurations = groupMembersForState.Except(emitters);
                    // Emitters are handed over together so CreateInitializationMessages can group
                    // them by lamp. It then picks group-addressed or per-emitter messages for each
                    // lamp.
                    foreach (KeyValuePair<Device, HashSet<DeviceMessage>> deviceWithMessages in CreateInitializationMessages(newSceneState, previousSceneState, currentGroup, outputsForFade, emitters))
                    {
                        // Keys returned here are Lamps, and each must be a provisioned device or
                        // the indexer throws.
                        currentDeviceContainers[deviceWithMessages.Key].UnionWith(deviceWithMessages.Value);
                    }

                    foreach (IGroupMember member in analogOutputConfigurations)
                    {
                        //these group members are ioconfigs, dmx fixtures or dimmers
                        bool fade = member.HasPhotosensorIntensityControl && usePhotosensorIntensity;
                        // Each kind is stored on the device that drives it: analog configurations
                        // and DMX fixtures on their Satellite, dimmers on their Device. The analog
                        // helper returns a set with one step per channel; the DMX and dimmer
                        // helpers return one message.
                        if (member is AnalogIoConfiguration)
                        {
                            currentDeviceContainers[((AnalogIoConfiguration)member).Satellite].UnionWith(CreateContentMessagesForAnalogIoConfigurationMember(newSceneState,
                                previousSceneState, ((AnalogIoConfiguration)member), fade));
                        }
                        else if (member is DmxOutFixture)
                        {
                            currentDeviceContainers[((DmxOutFixture)member).Satellite].Add(CreateContentMessagesForDmxFixtureMember(newSceneState, previousSceneState,
                                (DmxOutFixture)member, fade));
                        }
                        else if (member is Dimmer)
                        {
                            currentDeviceContainers[((Dimmer)member).Device].Add(CreateContentMessagesForDimmerMember(newSceneState, previousSceneState, (Dimmer)member,
                                fade));
                        }
                    }
                }
                else
                {
                    //find any member of the inactive group that is a output member and make sure there isn't any parent that has some currently active state
                    //remove those members from the set
                    List<IGroupMember> ioMembers = currentGroup.DescendantOutputMembers.Intersect(members).ToList();
                    foreach (IGroupMember ienp in ioMembers)
                    {
                        IEnumerable<Group> parents = ienp.DirectParentGroups;
                        bool shouldRemoveFromSet = true;

                        foreach (Group g in parents)
                        {
                            // A null mapped state counts the same as a disabled one.
                            SceneState mapped = s.MapSceneState(g);
                            if (mapped != null && mapped.IsEnabled)
                            {
                                shouldRemoveFromSet = false;
                                break;
                            }
                        }

                        if (shouldRemoveFromSet)
                        {
                            members.Remove(ienp);
                        }
                    }
                }
            }
        }
        // Devices whose sets stayed empty are filtered out inside BuildTargetedMessages.
        toReturn.MergeFrom(BuildTargetedMessages(currentDeviceContainers));
        return toReturn;
    }

    /// <summary>
    /// Sets up time triggers for a scene. Each output of every group touched by any of the scene's
    /// shows gets a trigger, plus one hub-level trigger. fromInit is not read.
    /// </summary>
    public static CommandPublisher BuildTimeTriggerMessages(Scene s, bool fromInit)
    {
        CommandPublisher toReturn = new CommandPublisher();
        IEnumerable<TimeTriggerEntry> shows = s.Shows;
        IEnumerable<Group> groups = s.Location.GroupsWithEndpointMembers;

        // This dictionary serves as a thread-safe set, because groups are checked in parallel; the
        // byte value is ignored.
        ConcurrentDictionary<Group, byte> groupsInTimeTrigger = new ConcurrentDictionary<Group, byte>();
        // Exceptions are caught inside the loop body, so every group is still checked. Afterwards
        // they are rethrown together as one AggregateException.
        ConcurrentQueue<Exception> exceptions = new ConcurrentQueue<Exception>();
        Parallel.ForEach(groups, grp =>
        {
            try
            {
                if (shows.Any(ttEntry => ttEntry.EffectsGroup(grp)))
                {
                    groupsInTimeTrigger.TryAdd(grp, 0);
                }
            }
            catch (Exception ex)
            {
                exceptions.Enqueue(ex);
            }
        });
        if (exceptions.Count > 0)
        {
            throw new AggregateException(exceptions);
        }

        // Nothing is sent when the scene has no shows or no group is touched by any show. In that
        // case, no device sets are even allocated.
        if (!shows.Any() || !groupsInTimeTrigger.Any()) return toReturn;

        Dictionary<Device, ISet<DeviceMessage>> deviceContainers =
            s.Location.ProvisionedDevices.ToDictionary(d => d, d => ((ISet<DeviceMessage>)new HashSet<DeviceMessage>()));

        //content when recalled
        foreach (Group grp in groupsInTimeTrigger.Keys)
        {
            // The lamp trigger is addressed to the group, not the lamp, yet stored in each
            // immediate child lamp's set. A lamp in two touched groups therefore gets two
            // triggers.
            foreach (Lamp lamp in grp.ImmediateChildLamps)
            {
                deviceContainers[lamp].Add(BuildLampTimeTrigger(s, grp));
            }
            foreach (AnalogIoConfiguration ai in grp.AnalogOutputs)
            {
                // An analog output yields one trigger per Oblania channel, all stored on the
                // owning satellite.
                deviceContainers[ai.Satellite].UnionWith(BuildAnalogTimeTriggerMessages(s, ai));
            }
            foreach (DmxOutFixture dm in grp.DMXOutputs)
            {
                deviceContainers[dm.Satellite].Add(BuildDmxTimeTrigger(s, dm));
            }
            foreach (Dimmer dim in grp.Dimmers)
            {
                deviceContainers[dim.Device].Add(BuildDimmerTimeTrigger(s, dim));
            }
        }

        // A Main installation puts the hub trigger on every provisioned hub. Any other
        // installation type puts it only on the device from GetTimeTriggerRunner, which must be
        // provisioned.
        if (s.Location.Type == InstallationTypes.Main)
        {
            foreach (SatelliteCloud satellite in s.Location.ProvisionedHubs)
            {
                deviceContainers[satellite].Add(BuildHubTimeTrigger(s, satellite));
            }
        }
        else
        {
            deviceContainers[s.Location.GetTimeTriggerRunner()].Add(BuildHubTimeTrigger(s, s.Location.GetTimeTriggerRunner()));
        }

        toReturn.MergeFrom(BuildTargetedMessages(deviceContainers));
        return toReturn;
    }

    public static CommandPublisher BuildGenericStepMessages(TimeTrigger tt, Dictionary<SceneState, SceneState> scene, Dictionary<SceneState, DeviceMessage> timeDelays,
        bool usePhotosensorIntensity)
    {
        throw new NotImplementedException("generic step content is currently not supported");
    }

    /// <summary>
    /// Queues one legacy-control message to each device that has a CPU, addressed to that device
    /// itself. Devices without a CPU are skipped, so an empty or CPU-less set gives an empty
    /// publisher. compatibility and the device's 1.7E feature check are both passed through
    /// unchanged.
    /// </summary>
    public static CommandPublisher BuildDeviceCpuMessages(ISet<Device> devices, bool compatibility)
    {
        CommandPublisher toReturn = new CommandPublisher();
        DeviceAddress destination;
        foreach (Device device in devices)
        {
            if (device.HasCPU == false) continue;
            destination = DeviceExtensions.ToDeviceParams(device);
            toReturn.Queue(device, CpuMessageBuilder.EnableOrDisableLegacyControls(destination, compatibility, DeviceRequirementExtensions.DeviceSupportsFeatureAtLeast1_7E(device)));
        }
        return toReturn;
    }

    /// <summary>
    /// Selects the same device types that BuildZigBeeMessages clears. The HashSet collapses
    /// repeated entries.
    /// </summary>
    private static ISet<Device> getDevicesSendingContent(Location loc)
    {
        return new HashSet<Device>(loc.ProvisionedDevices.Where(d => d.DeviceType == DeviceTypes.Lamp || d.DeviceType == DeviceTypes.Satellite
            || d.DeviceType == DeviceTypes.DuetDimmer || d.DeviceType == DeviceTypes.LinearFixture || d.DeviceType == DeviceTypes.Keypad));
    }

    /// <summary>
    /// When the location needs firmware updates, each hub gets its own copy of the message set.
    /// Dictionary.Add throws ArgumentException if a hub already has an entry. When no update is
    /// needed, toReturn is left as it was.
    /// </summary>
    private static void addMessageToContainerWithCheckOnLocationType(ISet<DeviceMessage> message, Location loc, Dictionary<Device, HashSet<DeviceMessage>> toReturn)
    {
        if (DeviceRequirementExtensions.LocationUpdateRequiredFirmwareVersions(loc))
        {
            foreach (SatelliteCloud hub in loc.ProvisionedHubs)
            {
                toReturn.Add(hub, new HashSet<DeviceMessage>(message));
            }
        }
    }

    /// <summary>
    /// Maps each lamp owning one of the given emitters to the content messages it should store for
    /// this group. The messages are either shared group-addressed ones or per-emitter ones,
    /// depending on which emitters are listed in outputsForFade.
    /// </summary>
    private static Dictionary<Device, HashSet<DeviceMessage>> CreateInitializationMessages(SceneState newSceneState, SceneState previousSceneState, Group u, HashSet<Guid> outputsForFade, IEnumerable<Emitter> GPOutputs = null)
    {
        // A null emitter list means every descendant emitter of the group gets programmed.
        if (GPOutputs == null)
        {
            GPOutputs = u.DescendantEmitters;
        }
        Dictionary<Device, HashSet<DeviceMessage>> toReturn = new Dictionary<Device, HashSet<DeviceMessage>>();

        // A disabled state yields an empty map, so the caller adds nothing for this group.
        if (newSceneState.IsEnabled == false)
        {
            return toReturn;
        }
        //calculate the content messages that will exist for all lamps once
        ISet<DeviceMessage> offContentMessages = CreateContentMessagesForGroup(newSceneState, previousSceneState, u, false);
        ISet<DeviceMessage> initContentMessages = CreateContentMessagesForGroup(newSceneState, previousSceneState, u, true);
        //initialize the map.  and then loop through emitters and its association with lamps.
        Dictionary<Lamp, HashSet<Emitter>> lampToEmitterMap = new Dictionary<Lamp, HashSet<Emitter>>();
        // Groups emitters by lamp. Each lamp entry starts with one emitter, so no entry is ever
        // empty and exactly one branch below always applies.
        foreach (Emitter emitter in GPOutputs)
        {
            Lamp lamp = emitter.Lamp;
            if (lampToEmitterMap.ContainsKey(lamp))
            {
                lampToEmitterMap[lamp].Add(emitter);
            }
            else
            {
                lampToEmitterMap.Add(lamp, new HashSet<Emitter> { emitter });
            }
        }

        foreach (KeyValuePair<Lamp, HashSet<Emitter>> kvp in lampToEmitterMap)
        {
            Lamp key = kvp.Key;

            // Splits a lamp's emitters by whether their Id is in outputsForFade. filteredEmitters
            // are the unlisted ones; filteredFadedEmitters are the listed ones.
            Emitter[] filteredEmitters = kvp.Value.Where(t => outputsForFade.Contains(t.Id) == false).Distinct().ToArray();
            Emitter[] filteredFadedEmitters = kvp.Value.Where(t => filteredEmitters.Contains(t) == false).Distinct().ToArray();
            HashSet<DeviceMessage> content = new HashSet<DeviceMessage>();
            // Example: lamp L has emitters A and B, and only B's Id is listed. That is the mixed
            // case, so A gets an emitter-addressed message with the relative flag and B one
            // without it. If neither were listed, L would get the shared off set instead.
            if (filteredEmitters.Any() && filteredFadedEmitters.Any() == false)
            {
                content.UnionWith(offContentMessages);
            }
            else if (filteredEmitters.Any() == false && filteredFadedEmitters.Any())
            {
                content.UnionWith(initContentMessages);
            }
            else if (filteredEmitters.Any() && filteredFadedEmitters.Any())
            {
                content.UnionWith(CreateContentMessagesForEmitters(newSceneState, previousSceneState, filteredEmitters, false));
                content.UnionWith(CreateContentMessagesForEmitters(newSceneState, previousSceneState, filteredFadedEmitters, true));
            }

            // An entry is added for every lamp. It can still be empty when the group-level content
            // came back empty, as with an unmatched dimming curve.
            toReturn.Add(key, content);
        }
        return toReturn;
    }

    /// <summary>
    /// Builds single-state steps, with no source state to fade from, for each address. Plain lamp
    /// steps are used for missing or RGBWCustom content; any other content type becomes a
    /// dimming-curve step.
    /// </summary>
    private static ISet<DeviceMessage> CreateGenericStepContent(SceneState ss, ISet<MessageTarget> postHandlerDstAddresses, bool usePhotosensorIntensity)
    {
        HashSet<DeviceMessage> toReturn = new HashSet<DeviceMessage>();
        if (ss.Content == null || ss.Content.ContentType == LightContent.ContentTypes.RGBWCustom)
        {
            // An off state stores intensity 0, while colour and white level still come from the
            // state.
            double intensity = ss.IsOn ? ss.Intensity : 0;

            bool fadeOn = ss.Location.CompatibilityType == LocationMetaData.CompatibilityTypes.DisableLightsOnWhenSceneChanges;
            // Each of the four choices ORs one flag into the options. Example: state on,
            // usePhotosensorIntensity false, ordinary compatibility type. The result is
            // OnOffValid, PhotosensorIntensityRelative and IntensityPercentageAbsolute, plus
            // NoChangeState for the crossover part.
            StatusCodes.SetLampStateOptions opt = 0;
            // first the is on part
            opt |= ss.IsOn ? StatusCodes.SetLampStateOptions.OnOffValid : StatusCodes.SetLampStateOptions.NoChangeState;
            //then the fade part
            opt |= usePhotosensorIntensity ? StatusCodes.SetLampStateOptions.NoChangeState : StatusCodes.SetLampStateOptions.PhotosensorIntensityRelative;
            //then the relative intensity part
            opt |= ss.IsOn ? StatusCodes.SetLampStateOptions.IntensityPercentageAbsolute : StatusCodes.SetLampStateOptions.NoChangeState;
            //then the crossover part
            opt |= fadeOn ? StatusCodes.SetLampStateOptions.DisableLampsWhenTurnedOn : StatusCodes.SetLampStateOptions.NoChangeState;

            foreach (MessageTarget dstAddr in postHandlerDstAddresses)
            {
                // The source command and extra brightness are null, so the step holds only the
                // target state. Its fade time is ss.FadeRate converted to milliseconds.
                toReturn.Add(ActionFactory.StoreSceneLampStep(dstAddr, (ushort)ss.Scene.LogicalIdentifier,
                    new LampStateCommand
                    {
                        Chromaticity = DeviceExtensions.CreateChromaticity(ss.ChromaticityX, ss.ChromaticityY),
                        Brightness = DeviceExtensions.ToIntensity(intensity),
                        WhiteLevel = DeviceExtensions.ToWhiteSpectrum(ss.WhiteSpectrum),
                        Power = DeviceExtensions.CreatePowerState(ss.IsOn)
                    }, opt, (LampStateCommand)null, (Brightness)null, DeviceExtensions.ToMilliseconds(ss.FadeRate)));
            }
        }
        else
        {
            toReturn.UnionWith(CreateGenericDimmingCurveContent(ss, postHandlerDstAddresses, usePhotosensorIntensity));
        }
        return toReturn;
    }

    /// <summary>
    /// Single-state DMX step for one fixture, sent to the fixture's satellite by its logical
    /// address and Oblania channel.
    /// </summary>
    private static DeviceMessage CreateContentMessagesForDmxFixtureMember(SceneState ss, DmxOutFixture m, bool disablePhotosensorIntensityRelative)
    {
        Device d = m.Satellite;
        ushort cid = (ushort)ss.Scene.LogicalIdentifier;
        // All four flags are on by default, including DisableLampsWhenTurnedOn, whatever the
        // location's compatibility type.
        StatusCodes.SetLampStateOptions opts = StatusCodes.SetLampStateOptions.OnOffValid | StatusCodes.SetLampStateOptions.PhotosensorIntensityRelative |
            StatusCodes.SetLampStateOptions.IntensityPercentageAbsolute | StatusCodes.SetLampStateOptions.DisableLampsWhenTurnedOn;
        if (disablePhotosensorIntensityRelative)
        {
            opts &= ~StatusCodes.SetLampStateOptions.PhotosensorIntensityRelative;
        }
        // The source DMX scene is null, because there is no previous state to fade from.
        return ActionFactory.StoreSceneDmxStep(m.OblaniaChannel, d.LogicalAddress, ss.DMXValues.FadeRateSeconds, cid, ss.DMXValues.GetGeneratedDMXScene(opts, m.Profile),
            (DmxSceneData)null, opts);
    }

    /// <summary>
    /// Single-state analog steps for one IO configuration, one per channel.
    /// </summary>
    private static HashSet<DeviceMessage> CreateContentMessagesForAnalogIoConfigurationMember(SceneState ss, AnalogIoConfiguration m,
        bool disablePhotosensorIntensityRelative)
    {
        ushort cid = (ushort)ss.Scene.LogicalIdentifier;
        StatusCodes.SetLampStateOptions opts = StatusCodes.SetLampStateOptions.OnOffValid | StatusCodes.SetLampStateOptions.PhotosensorIntensityRelative |
            StatusCodes.SetLampStateOptions.IntensityPercentageAbsolute | StatusCodes.SetLampStateOptions.DisableLampsWhenTurnedOn;
        if (disablePhotosensorIntensityRelative)
        {
            opts &= ~StatusCodes.SetLampStateOptions.PhotosensorIntensityRelative;
        }
        HashSet<DeviceMessage> toReturn = new HashSet<DeviceMessage>();
        // A disabled state returns an empty set, even though the options were already computed
        // above.
        if (ss.IsEnabled == false)
        {
            return toReturn;
        }

        // Every channel becomes its own step on the configuration's satellite, with the same lamp
        // state and fade time.
        foreach (ushort da in m.OblaniaChannels)
        {
            toReturn.Add(ActionFactory.StoreSceneAnalogStep(DeviceExtensions.ToDeviceParams(m.Satellite), da, cid, ss.AnalogOutputValue.GetSceneLampState(m), ss.AnalogOutputValue.FadeTimeSeconds,
            opts, (LampStateCommand)null));
        }

        return toReturn;
    }

    /// <summary>
    /// Single-state dimmer step for one port of the dimmer's device. The source lamp state is null.
    /// </summary>
    private static DeviceMessage CreateContentMessagesForDimmerMember(SceneState ss, Dimmer m, bool disablePhotosensorIntensityRelative)
    {
        Device d = m.Device;
        ushort cid = (ushort)ss.Scene.LogicalIdentifier;

        StatusCodes.SetLampStateOptions lampOptions = StatusCodes.SetLampStateOptions.OnOffValid | StatusCodes.SetLampStateOptions.PhotosensorIntensityRelative |
            StatusCodes.SetLampStateOptions.IntensityPercentageAbsolute | StatusCodes.SetLampStateOptions.DisableLampsWhenTurnedOn;
        if (disablePhotosensorIntensityRelative)
        {
            lampOptions &= ~StatusCodes.SetLampStateOptions.PhotosensorIntensityRelative;
        }

        return ActionFactory.StoreSceneDimmerStep(DeviceExtensions.ToDeviceParams(d), m.PortNumber, cid, ss.GetSceneLampStateFromDimmer(), (uint)ss.FadeRate, lampOptions, (LampStateCommand)null);
    }

    /// <summary>
    /// Stores curve-based content: the dimming and white curves of the state's content together
    /// with the target intensity and white level.
    /// </summary>
    private static ISet<DeviceMessage> CreateGenericDimmingCurveContent(SceneState ss, ISet<MessageTarget> postHandlerDstAddresses, bool usePhotosensorIntensity)
    {
        // The curve is the first one whose default content id matches. If none matches, curve is
        // null and no messages are built for these addresses.
        DimmingCurve curve = CurrentOperatingCurve(ss.Content, ss.Location);
        if (curve == null)
        {
            return new HashSet<DeviceMessage>();
        }

        // The curve ids are cast to ushort before they go into each step.
        ushort dtwCurveID = (ushort)curve.DtwId;
        ushort dimCurveID = (ushort)curve.DimId;
        bool fadeOn = ss.Location.CompatibilityType == LocationMetaData.CompatibilityTypes.DisableLightsOnWhenSceneChanges;
        StatusCodes.SetLampStateOptions opt = 0;
        // first the is on part
        //always on
        opt |= StatusCodes.SetLampStateOptions.OnOffValid;
        //then the fade part
        opt |= usePhotosensorIntensity ? StatusCodes.SetLampStateOptions.NoChangeState : StatusCodes.SetLampStateOptions.PhotosensorIntensityRelative;
        //then the intensity part
        opt |= StatusCodes.SetLampStateOptions.IntensityPercentageAbsolute;
        //then the crossover part
        opt |= fadeOn ? StatusCodes.SetLampStateOptions.DisableLampsWhenTurnedOn : StatusCodes.SetLampStateOptions.NoChangeState;

        double intensity;
        // An off state is stored as intensity 0 with on/off still marked valid.
        if (ss.IsOn)
        {
            intensity = ss.Intensity;
        }
        else
        {
            intensity = 0.0;
        }
        HashSet<DeviceMessage> toReturn = new HashSet<DeviceMessage>();
        foreach (MessageTarget dstAddr in postHandlerDstAddresses)
        {
            // StoreSceneCurveStep returns several messages per address, merged into the result.
            // Duplicates collapse by DeviceMessage equality.
            toReturn.UnionWith(ActionFactory.StoreSceneCurveStep(dstAddr, (ushort)ss.Scene.LogicalIdentifier, ss.Content.DimCurveContent(), dimCurveID, ss.Content.DtwCurveContent(),
                dtwCurveID, DeviceExtensions.ToIntensity(intensity), DeviceExtensions.ToWhiteSpectrum(ss.WhiteSpectrum), opt, DeviceExtensions.ToMilliseconds(ss.FadeRate)));
        }
        return toReturn;
    }

    /// <summary>
    /// Creates the content messages for a group.
    /// </summary>
    /// <param name="ss">The scene state for content that will apply to the destination group.</param>
    /// <param name="ss2">The scene state for the content that will apply to the source group.</param>
    /// <param name="u">The group.</param>
    /// <param name="disablePhotosensorIntensityRelative">if set to <c>true</c> [disable photosensor intensity relative].</param>
    /// <returns></returns>
    private static ISet<DeviceMessage> CreateContentMessagesForGroup(SceneState ss, SceneState ss2, Group u, bool disablePhotosensorIntensityRelative)
    {
        // ss stays first and ss2 second when passed on. The receiving method stores ss and fades
        // from ss2 when it is non-null.
        SceneState oldStateSlot = ss;
        SceneState newStateSlot = ss2;
        HashSet<MessageTarget> groupAddresses = new HashSet<MessageTarget>();
        // A single group address yields one step, or one curve batch, covering the whole group.
        groupAddresses.Add((MessageTarget)DeviceExtensions.CreateGroupAddress(u));
        return CreateContentMessagesForAddresses(oldStateSlot, newStateSlot, groupAddresses, disablePhotosensorIntensityRelative);
    }

    /// <summary>
    /// Creates the content messages for emitters.
    /// </summary>
    /// <param name="ss">The scene state for content that will apply to the destination emitters.</param>
    /// <param name="ss2">The scene state for the content that would apply to the source emitters.</param>
    /// <param name="emitters">The emitters.</param>
    /// <param name="disablePhotosensorIntensityRelative">if set to <c>true</c> [disable photosensor intensity relative].</param>
    /// <returns></returns>
    private static ISet<DeviceMessage> CreateContentMessagesForEmitters(SceneState ss, SceneState ss2, IEnumerable<Emitter> emitters, bool disablePhotosensorIntensityRelative)
    {
        // One address per emitter: three emitters produce three separate steps with identical
        // state.
        HashSet<MessageTarget> outputAddresses = new HashSet<MessageTarget>();
        foreach (Emitter emitter in emitters)
        {
            outputAddresses.Add((MessageTarget)DeviceExtensions.EmitterControlTarget(emitter));
        }
        return CreateContentMessagesForAddresses(ss, ss2, outputAddresses, disablePhotosensorIntensityRelative);
    }

    /// <summary>
    /// Creates the content messages for a set of destination addresses.
    /// </summary>
    /// <param name="ss">[Current State]Scene state to create content for.</param>
    /// <param name="newState">[Next State]Scene state of source if we choose to fade the scene state to create content for.</param>
    /// <param name="outputAddresses">Destination addresses of the messages.</param>
    /// <param name="disablePhotosensorIntensityRelative">if set to <c>true</c> [disable photosensor intensity relative].</param>
    /// <returns>Set of messages that include the device address in the destination.</returns>
    private static ISet<DeviceMessage> CreateContentMessagesForAddresses(SceneState ss, SceneState newState, ISet<MessageTarget> outputAddresses, bool disablePhotosensorIntensityRelative)
    {
        // Without a second state, this falls back to single-state generic content. That content is
        // plain or curve-based, depending on ss.Content.
        if (newState == null)
        {
            return CreateGenericStepContent(ss, outputAddresses, disablePhotosensorIntensityRelative);
        }
        else
        {
            HashSet<DeviceMessage> messages = new HashSet<DeviceMessage>();
            // Off states are stored at intensity 0. Example: ss on at 0.8 and newState off at 0.6
            // give intensity 0.8 and intensity2 0.
            double intensity = ss.Intensity;
            double intensity2 = newState.Intensity;
            if (ss.IsOn == false)
            {
                intensity = 0;
            }
            if (newState.IsOn == false)
            {
                intensity2 = 0;
            }

            bool fadeOn = ss.Location.CompatibilityType == LocationMetaData.CompatibilityTypes.DisableLightsOnWhenSceneChanges;

            // OnOffValid and IntensityPercentageAbsolute are always set here. Only the photosensor
            // and crossover parts vary.
            StatusCodes.SetLampStateOptions opt = 0;
            // first the is on part
            opt |= StatusCodes.SetLampStateOptions.OnOffValid;
            //then the fade part
            opt |= disablePhotosensorIntensityRelative ? StatusCodes.SetLampStateOptions.NoChangeState : StatusCodes.SetLampStateOptions.PhotosensorIntensityRelative;
            //then the relative intensity part
            opt |= StatusCodes.SetLampStateOptions.IntensityPercentageAbsolute;
            //then the crossover part
            opt |= fadeOn ? StatusCodes.SetLampStateOptions.DisableLampsWhenTurnedOn : StatusCodes.SetLampStateOptions.NoChangeState;
            foreach (MessageTarget dstAddr in outputAddresses)
            {
                // The first command describes ss and the second describes newState. The fade time
                // comes from ss.FadeRate.
                messages.Add(ActionFactory.StoreSceneLampStep(dstAddr, (ushort)ss.Scene.LogicalIdentifier,
                    new LampStateCommand
                    {
                        Chromaticity = DeviceExtensions.CreateChromaticity(ss.ChromaticityX, ss.ChromaticityY),
                        Brightness = DeviceExtensions.ToIntensity(intensity),
                        WhiteLevel = DeviceExtensions.ToWhiteSpectrum(ss.WhiteSpectrum),
                        Power = DeviceExtensions.CreatePowerState(ss.IsOn)
                    },
                    opt,
                    new LampStateCommand
                    {
                        Chromaticity = DeviceExtensions.CreateChromaticity(newState.ChromaticityX, newState.ChromaticityY),
                        Brightness = DeviceExtensions.ToIntensity(intensity2),
                        WhiteLevel = DeviceExtensions.ToWhiteSpectrum(newState.WhiteSpectrum),
                        Power = DeviceExtensions.CreatePowerState(newState.IsOn)
                    },
                    (Brightness)null, DeviceExtensions.ToMilliseconds(ss.FadeRate)));
            }

            return messages;
        }
    }

    /// <summary>
    /// Creates the content messages for dmx fixture member.
    /// </summary>
    /// <param name="ss">Scene state for content that applies to the DMX fixture specified.</param>
    /// <param name="ss2">Source scene state to fade from.</param>
    /// <param name="m">DMX fixture to generate the content for.</param>
    /// <param name="disablePhotosensorIntensityRelative">if set to <c>true</c> [disable photosensor intensity relative].</param>
    /// <returns></returns>
    private static DeviceMessage CreateContentMessagesForDmxFixtureMember(SceneState ss, SceneState ss2, DmxOutFixture m, bool disablePhotosensorIntensityRelative)
    {
        // A null source state delegates to the single-state overload.
        if (ss2 == null)
        {
            return CreateContentMessagesForDmxFixtureMember(ss, m, disablePhotosensorIntensityRelative);
        }

        Device d = m.Satellite;
        ushort cid = (ushort)ss.Scene.LogicalIdentifier;
        StatusCodes.SetLampStateOptions opts = StatusCodes.SetLampStateOptions.OnOffValid | StatusCodes.SetLampStateOptions.PhotosensorIntensityRelative |
            StatusCodes.SetLampStateOptions.IntensityPercentageAbsolute | StatusCodes.SetLampStateOptions.DisableLampsWhenTurnedOn;
        if (disablePhotosensorIntensityRelative)
        {
            opts &= ~StatusCodes.SetLampStateOptions.PhotosensorIntensityRelative;
        }
        // The fade rate comes from ss. Both generated DMX scenes use the same option flags and
        // fixture profile.
        return ActionFactory.StoreSceneDmxStep(m.OblaniaChannel, d.LogicalAddress, ss.DMXValues.FadeRateSeconds, cid, ss.DMXValues.GetGeneratedDMXScene(opts, m.Profile),
            ss2.DMXValues.GetGeneratedDMXScene(opts, m.Profile), opts);
    }

    /// <summary>
    /// Creates the content messages for analog io configuration member.
    /// </summary>
    /// <param name="ss">Destination scene state to generate content messages for.</param>
    /// <param name="ss2">Source scene state to generate content messages for.</param>
    /// <param name="m">The IO point to create messages for.</param>
    /// <param name="disablePhotosensorIntensityRelative">if set to <c>true</c> [disable photosensor intensity relative].</param>
    /// <returns></returns>
    private static HashSet<DeviceMessage> CreateContentMessagesForAnalogIoConfigurationMember(SceneState ss, SceneState ss2, AnalogIoConfiguration m,
        bool disablePhotosensorIntensityRelative)
    {
        // A null source state delegates to the single-state overload. That overload also returns
        // an empty set for a disabled state.
        if (ss2 == null)
        {
            return CreateContentMessagesForAnalogIoConfigurationMember(ss, m, disablePhotosensorIntensityRelative);
        }
        HashSet<DeviceMessage> toReturn = new HashSet<DeviceMessage>();
        // A disabled target state returns an empty set before any options are built.
        if (ss.IsEnabled == false)
        {
            return toReturn;
        }

        Device d = m.Satellite;
        ushort cid = (ushort)ss.Scene.LogicalIdentifier;

        StatusCodes.SetLampStateOptions opts = StatusCodes.SetLampStateOptions.OnOffValid | StatusCodes.SetLampStateOptions.PhotosensorIntensityRelative |
            StatusCodes.SetLampStateOptions.IntensityPercentageAbsolute | StatusCodes.SetLampStateOptions.DisableLampsWhenTurnedOn;
        if (disablePhotosensorIntensityRelative)
        {
            opts &= ~StatusCodes.SetLampStateOptions.PhotosensorIntensityRelative;
        }
        foreach (ushort da in m.OblaniaChannels)
        {
            // Each channel step carries the target lamp state from ss and the source lamp state
            // from ss2.
            toReturn.Add(ActionFactory.StoreSceneAnalogStep(DeviceExtensions.ToDeviceParams(d), da, cid, ss.AnalogOutputValue.GetSceneLampState(m), ss.AnalogOutputValue.FadeTimeSeconds,
            opts, ss2.AnalogOutputValue.GetSceneLampState(m)));
        }

        return toReturn;
    }

    /// <summary>
    /// Create the content messages for dimmer member.
    /// </summary>
    /// <param name="ss">The scene state to generate content for.</param>
    /// <param name="ss2">Source scene state to fade from.</param>
    /// <param name="m">The dimmer.</param>
    /// <param name="disablePhotosensorIntensityRelative">if set to <c>true</c> [disable photosensor intensity relative].</param>
    /// <returns></returns>
    private static DeviceMessage CreateContentMessagesForDimmerMember(SceneState ss, SceneState ss2, Dimmer m, bool disablePhotosensorIntensityRelative)
    {
        // A null source state delegates to the single-state overload.
        if (ss2 == null)
        {
            return CreateContentMessagesForDimmerMember(ss, m, disablePhotosensorIntensityRelative);
        }

        Device d = m.Device;
        ushort cid = (ushort)ss.Scene.LogicalIdentifier;

        StatusCodes.SetLampStateOptions lampOptions = StatusCodes.SetLampStateOptions.OnOffValid | StatusCodes.SetLampStateOptions.PhotosensorIntensityRelative |
            StatusCodes.SetLampStateOptions.IntensityPercentageAbsolute | StatusCodes.SetLampStateOptions.DisableLampsWhenTurnedOn;
        if (disablePhotosensorIntensityRelative)
        {
            lampOptions &= ~StatusCodes.SetLampStateOptions.PhotosensorIntensityRelative;
        }

        // The fade rate comes from ss, and the source lamp state comes from ss2.
        return ActionFactory.StoreSceneDimmerStep(DeviceExtensions.ToDeviceParams(d), m.PortNumber, cid, ss.GetSceneLampStateFromDimmer(), (uint)ss.FadeRate, lampOptions, ss2.GetSceneLampStateFromDimmer());
    }

    /// <summary>
    /// Stores a time trigger for the scene on the whole group address. The trigger carries the
    /// scene's logical id, its time-trigger group number and a delay.
    /// </summary>
    public static DeviceMessage BuildLampTimeTrigger(Scene sourceScene, Group destinationGroup)
    {
        // Example: a Show with ShowInitFadeTime 1.5 gives 1500 ms; any other scene type keeps
        // 2000. Convert.ToUInt16 rounds to the nearest integer and throws OverflowException
        // outside the ushort range.
        ushort delayMS = DefaultFadeTimeMilliseconds;

        if (sourceScene.SceneType == Scene.SceneTypes.Show)
        {
            delayMS = Convert.ToUInt16(sourceScene.ShowInitFadeTime * 1000d);
        }

        DeviceMessage toReturn = ActionFactory.StoreSceneTrigger((MessageTarget)DeviceExtensions.CreateGroupAddress(destinationGroup), (ushort)sourceScene.LogicalIdentifier,
            (byte)sourceScene.TimeTriggerGroupNum, delayMS);
        return toReturn;
    }

    /// <summary>
    /// Builds one trigger per Oblania channel of the configuration. Each is addressed on the
    /// satellite's SatelliteIOAddress interface with sub-channel 0.
    /// </summary>
    public static HashSet<DeviceMessage> BuildAnalogTimeTriggerMessages(Scene sourceScene, AnalogIoConfiguration destinationConfiguration)
    {
        ushort delayMS = DefaultFadeTimeMilliseconds;
        if (sourceScene.SceneType == Scene.SceneTypes.Show)
        {
            delayMS = Convert.ToUInt16(sourceScene.ShowInitFadeTime * 1000d);
        }

        HashSet<DeviceMessage> messages = new HashSet<DeviceMessage>();
        Device d = destinationConfiguration.Satellite;
        MessageTarget address;
        foreach (ushort channelNumber in destinationConfiguration.OblaniaChannels)
        {
            address = new ChannelAddress(DeviceExtensions.ToDeviceParams(d), channelNumber, (ushort)0, MessageInterface.OBLANIA_MESSAGE_INTERFACE.SatelliteIOAddress);
            messages.Add(ActionFactory.StoreSceneTrigger(address, (ushort)sourceScene.LogicalIdentifier, (byte)sourceScene.TimeTriggerGroupNum, delayMS));
        }
        return messages;
    }

    /// <summary>
    /// Builds a single trigger for the fixture's Oblania channel on the satellite's DMX-out
    /// endpoint, with sub-channel 0.
    /// </summary>
    public static DeviceMessage BuildDmxTimeTrigger(Scene sourceScene, DmxOutFixture destinationFixture)
    {
        ushort delayMS = DefaultFadeTimeMilliseconds;
        if (sourceScene.SceneType == Scene.SceneTypes.Show)
        {
            delayMS = Convert.ToUInt16(sourceScene.ShowInitFadeTime * 1000d);
        }
        Device d = destinationFixture.Satellite;
        MessageTarget address = new ChannelAddress(DeviceExtensions.ToDeviceParams(d), destinationFixture.OblaniaChannel, (ushort)0, MessageInterface.OBLANIA_MESSAGE_INTERFACE.SatDmxOutEndpoint);
        return ActionFactory.StoreSceneTrigger(address, (ushort)sourceScene.LogicalIdentifier, (byte)sourceScene.TimeTriggerGroupNum, delayMS);
    }

    /// <summary>
    /// Builds a single trigger using the dimmer's port number as the channel, on the
    /// DuetDimmerChannel interface of its device.
    /// </summary>
    public static DeviceMessage BuildDimmerTimeTrigger(Scene sourceScene, Dimmer destinationDimmer)
    {
        ushort delayMS = DefaultFadeTimeMilliseconds;
        if (sourceScene.SceneType == Scene.SceneTypes.Show)
        {
            delayMS = Convert.ToUInt16(sourceScene.ShowInitFadeTime * 1000d);
        }
        Device d = destinationDimmer.Device;
        MessageTarget address = new ChannelAddress(DeviceExtensions.ToDeviceParams(d), destinationDimmer.PortNumber, (ushort)0, MessageInterface.OBLANIA_MESSAGE_INTERFACE.DuetDimmerChannel);
        return ActionFactory.StoreSceneTrigger(address, (ushort)sourceScene.LogicalIdentifier, (byte)sourceScene.TimeTriggerGroupNum, delayMS);
    }

    /// <summary>
    /// Addresses the destination device with both channel fields set to 0xFFFF and NoInterface, not
    /// a numbered channel as the output triggers use.
    /// </summary>
    public static DeviceMessage BuildHubTimeTrigger(Scene sourceScene, Device destinationEndpoint)
    {
        ushort delayMS = DefaultFadeTimeMilliseconds;
        if (sourceScene.SceneType == Scene.SceneTypes.Show)
        {
            delayMS = Convert.ToUInt16(sourceScene.ShowInitFadeTime * 1000d);
        }
        MessageTarget address = new ChannelAddress(DeviceExtensions.ToDeviceParams(destinationEndpoint), (ushort)0xFFFF, (ushort)0xFFFF, MessageInterface.OBLANIA_MESSAGE_INTERFACE.NoInterface);
        return ActionFactory.StoreSceneTrigger(address, (ushort)sourceScene.LogicalIdentifier, (byte)sourceScene.TimeTriggerGroupNum, delayMS);
    }

    /// <summary>
    /// content must be non-null. CreateGenericDimmingCurveContent reaches this call only when the
    /// state's Content is set.
    /// </summary>
    private static DimmingCurve CurrentOperatingCurve(LightContent content, Location loc)
    {
        return loc.DimmingCurves.FirstOrDefault(curve => curve.DefaultLightContentId == content.Id);
    }

    /// <summary>
    /// Bundles the messages of each device by its parent ZigBee device.
    /// </summary>
    /// <param name="deviceContainers">Messages to send, keyed by their target device.</param>
    /// <returns></returns>
    private static CommandPublisher BuildTargetedMessages(Dictionary<Device, ISet<DeviceMessage>> deviceContainers)
    {
        // Each device with at least one message gets a map from every one of its messages to a
        // target set. That set holds only the device's own control channel.
        Dictionary<Device, Dictionary<DeviceMessage, ISet<MessageTarget>>> deviceCurveMap = new Dictionary<Device, Dictionary<DeviceMessage, ISet<MessageTarget>>>();
        foreach (KeyValuePair<Device, ISet<DeviceMessage>> kvp in deviceContainers.Where(k => k.Value.Any()))
        {
            Device device = kvp.Key;
            ChannelAddress channelTarget = DeviceExtensions.DeviceControlTarget(device);
            Dictionary<DeviceMessage, ISet<MessageTarget>> targets = kvp.Value.ToDictionary(message => message,
                message => (ISet<MessageTarget>)new HashSet<MessageTarget> { (MessageTarget)channelTarget });
            if (deviceCurveMap.ContainsKey(device))
            {
                // If the device already has an entry, its messages are added one at a time.
                // Dictionary.Add throws on a message that is already present.
                targets.ToList().ForEach(entry => deviceCurveMap[device].Add(entry.Key, entry.Value));
            }
            else
            {
                deviceCurveMap.Add(device, targets);
            }
        }

        CommandPublisher toReturn = new CommandPublisher();
        foreach (KeyValuePair<Device, Dictionary<DeviceMessage, ISet<MessageTarget>>> entry in deviceCurveMap)
        {
            // Each device's table is queued to its ParentZigBeeDevice, addressed to the parent.
            // Devices sharing a parent each add their own queued message. The parent's ZigBee
            // parent-feature support is passed along.
            Device parent = entry.Key.ParentZigBeeDevice;
            DeviceAddress parentAddress = DeviceExtensions.ToDeviceParams(parent);
            toReturn.Queue(parent, ActionFactory.ZigBeeParentTable(parentAddress, entry.Value, DeviceRequirementExtensions.DeviceSupportsZigBeeParentFeature(parent)));
        }
        return toReturn;
    }
    #endregion
}
