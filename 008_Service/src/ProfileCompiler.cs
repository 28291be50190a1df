/*
 * Turns a project's device groups and their analog I/O channels into queued protocol messages that
 * configure each controller. BuildFixtureCommands is the main entry point. When a group has an
 * Owner, it merges the output of a fixed series of private builders into one BatchCoordinator, in
 * order: slot layout, interfaces, fixture links, bindings, then limits, presets, inputs, flags,
 * pairing and a status request. Without an Owner it only asks the device for its configuration.
 * The profile predicates (IsSupportedProfile, IsRgbProfile and the others) choose which builder
 * branch handles each channel. Several builders also depend on firmware checks from
 * DeviceVersionExtensions.
 */
using LampProtocol = EnumCodec;
using System;
using System.Collections.Generic;
using System.Linq;

using AnalogProfile = Oblania.Controller.Controller.AnalogProfile;
using DmxFixtureType = LampProtocol.DmxFixtureType;
using InterfaceType = LampProtocol.InterfaceType;
using PowerState = LampProtocol.PowerState;
using SetLampStateOptions = LampProtocol.SetLampStateOptions;
using SetMasterOptions = LampProtocol.SetMasterOptions;
using TAIOChannelDirection = LampProtocol.TAIOChannelDirection;
using TAIOChannelFixture = LampProtocol.TAIOChannelFixture;
using TAIOChannelInterface = LampProtocol.TAIOChannelInterface;
using TAIOResetValue = LampProtocol.TAIOResetValue;
using TEmergencyState = LampProtocol.TEmergencyState;
using TKeypadCommand = LampProtocol.TKeypadCommand;
using MessageInterface = MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE;

/// <summary>
/// Every member is static and stateless, so each call builds fresh message batches from the model
/// it is given.
/// </summary>
public static class ProfileCompiler
{
    /// <summary>
    /// Preset level given to slots with no preset-using channel when the group is not exclusively
    /// owned by its Owner.
    /// </summary>
    private const ushort DefaultPresetLevel = 30;
    /// <summary>
    /// Preset level given to those same uncovered slots when MappingBuilder reports exclusive
    /// ownership.
    /// </summary>
    private const byte OffLevel = 0;

    /// <summary>
    /// Builds the full set of messages for one device group. isRefresh is not read here, and the
    /// isInitial value passed on is not read by the two builders that receive it. Each builder
    /// returns its own BatchCoordinator, which is merged in call order, so changing the order
    /// changes the order the messages are queued in.
    /// </summary>
    public static BatchCoordinator BuildFixtureCommands(DeviceGroup device, bool isInitial = false, bool isRefresh = false)
    {
        BatchCoordinator messageGroups = new BatchCoordinator();

        // A group with no Owner cannot be configured, so only a configuration request is queued
        // for it.
        if (device.Owner != null)
        {
            messageGroups.MergeFrom(BuildChannelConfiguration(device));
            messageGroups.MergeFrom(BuildInterfaceDefinitions(device));
            // Button registration uses ushort.MaxValue for both numeric arguments, the same header
            // that BuildBindings later uses for its bindings.
            messageGroups.AddPending(device, ChannelCommandFactory.CreateButtonRegistration(DeviceProtocolHelpers.ToButtonMessage(device, false, ushort.MaxValue, ushort.MaxValue)));
            messageGroups.MergeFrom(BuildLinkedFixtureCommands(device));
            messageGroups.MergeFrom(BuildTargetAddress(device, isInitial));
            messageGroups.MergeFrom(BuildBindings(device, isInitial));
            // The first CommitPending closes the stage from the slot layout through the bindings.
            // The second, at the end, closes the limits-to-status stage, so each stage is
            // committed by its own call.
            messageGroups.CommitPending();
            messageGroups.MergeFrom(BuildLevelLimits(device));
            messageGroups.MergeFrom(BuildPresetLevels(device));
            messageGroups.MergeFrom(BuildInputAddresses(device));
            messageGroups.MergeFrom(BuildFeatureFlags(device));
            messageGroups.MergeFrom(BuildPairedChannels(device));
            messageGroups.MergeFrom(BuildStatusRequest(device));
            messageGroups.CommitPending();
        }
        else
        {
            // Only the configuration request is queued here, so a group without an Owner gets no
            // channel, binding or limit messages.
            messageGroups.MergeFrom(BuildConfigurationRequest(device));
        }

        return messageGroups;
    }

    /// <summary>
    /// Queues an initial-level message for lights, linear-dimmer inputs, aliases and alarms, all
    /// using the Toggle channel's SecondaryLevel. The toggle controller is the first active group
    /// with a Toggle channel. With no such group, the batch comes back empty.
    /// </summary>
    public static BatchCoordinator BuildProjectCommands(Project project)
    {
        BatchCoordinator messageList = new BatchCoordinator();

        DeviceGroup toggleController = project.DeviceGroups
            .Where(group => group.IsActive)
            .FirstOrDefault(group => group.Channels.Any(channel => channel.Profile == AnalogProfile.Toggle));

        if (toggleController == null) { return messageList; }

        // First cannot throw here, because the group was chosen for having at least one Toggle
        // channel.
        Channel toggleChannel = toggleController.Channels.First(channel => channel.Profile == AnalogProfile.Toggle);

        List<MessageHeader> messages = new List<MessageHeader>();
        // Only ChildDevice items produce light messages. The `as` cast cannot yield null, because
        // the Where clause already filtered on the same type.
        messages.AddRange(project.Devices
            .Where(item => item is ChildDevice)
            .Select(item => DeviceProtocolHelpers.ToLightMessage(item as ChildDevice)));
        // Only input channels with the DimmerLinear profile contribute, and each can expand to
        // several group messages.
        messages.AddRange(project.Channels
            .Where(channel => channel.Kind == AxisKind.Input && channel.Profile == AnalogProfile.DimmerLinear)
            .SelectMany(channel => DeviceProtocolHelpers.ExpandGroupMessages(channel)));
        messages.AddRange(project.Aliases.Select(alias => DeviceProtocolHelpers.ToStatusMessage(alias)));
        // Alarms whose device is inactive are dropped.
        messages.AddRange(project.Alarms
            .Where(alarm => alarm.Device.IsActive)
            .Select(alarm => DeviceProtocolHelpers.ToEventMessage(alarm)));

        foreach (MessageHeader message in messages)
        {
            // Each message is routed to the device with the same DeviceKey. First throws
            // InvalidOperationException if no device in the project has that key.
            Device target = project.Devices.First(item => item.DeviceKey == message.DeviceKey);
            // SecondaryLevel is narrowed to a byte. For example, a level of 40 is sent as 40.
            messageList.AddPending(target, MessageBuilder.InitialLevel(message, (byte)toggleChannel.SecondaryLevel));
        }

        return messageList;
    }

    /// <summary>
    /// Replaces the Owner's channel list. It clears the list first, then loads the groups of each
    /// channel that IsSupportedProfile accepts. Without the clear, repeated calls would add the
    /// same groups again. A group without an Owner is left untouched.
    /// </summary>
    public static void ResetAndLoadChannels(DeviceGroup device)
    {
        if (device.Owner != null)
        {
            device.Owner.ClearChannels();

            foreach (Channel channel in device.Channels)
            {
                if (IsSupportedProfile(channel.Kind, channel.Profile))
                {
                    device.Owner.LoadChannels(channel.Groups);
                }
            }
        }
    }

    /// <summary>
    /// Extension method that is true only for the two dimmer profiles and the two paired-dimmer
    /// profiles.
    /// </summary>
    public static bool IsDimmableProfile(this AnalogProfile profile)
    {
        switch (profile)
        {
            case AnalogProfile.Dimmer:
            case AnalogProfile.DimmerLinear:
            case AnalogProfile.PairedDim:
            case AnalogProfile.PairedDimCurve:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Input channels are never accepted. The timed-switch, master, scene, level, keypad and Toggle
    /// profiles are rejected. Every other profile is accepted, including ones that GetFixtures and
    /// GetDmxFixtureType do not handle.
    /// </summary>
    public static bool IsSupportedProfile(AxisKind kind, AnalogProfile profile)
    {
        // The Kind check comes first, so an input channel is rejected whatever its profile.
        if (kind == AxisKind.Input)
        {
            return false;
        }

        switch (profile)
        {
            case AnalogProfile.TimedSwitch:
            case AnalogProfile.TimedSwitchAlternate:
            case AnalogProfile.MasterSingle:
            case AnalogProfile.MasterDual:
            case AnalogProfile.MasterTriple:
            case AnalogProfile.MasterQuad:
            case AnalogProfile.SceneStep:
            case AnalogProfile.LevelPair:
            case AnalogProfile.LevelSingle:
            case AnalogProfile.KeypadScene:
            case AnalogProfile.KeypadOccupancy:
            case AnalogProfile.Toggle:
                return false;
            default:
                return true;
        }
    }

    /// <summary>
    /// True for non-input channels whose profile is in the listed dimmer, colour, master or DMX
    /// fixture set. All other profiles return false.
    /// </summary>
    public static bool IsPwmProfile(AxisKind kind, AnalogProfile profile)
    {
        if (kind == AxisKind.Input)
        {
            return false;
        }

        switch (profile)
        {
            case AnalogProfile.Dimmer:
            case AnalogProfile.Rgb:
            case AnalogProfile.RgbDim:
            case AnalogProfile.Rgbw:
            case AnalogProfile.CctDim:
            case AnalogProfile.CctTintDim:
            case AnalogProfile.MasterSingle:
            case AnalogProfile.MasterDual:
            case AnalogProfile.MasterTriple:
            case AnalogProfile.MasterQuad:
            case AnalogProfile.DmxFixture2:
            case AnalogProfile.DmxFixture4:
            case AnalogProfile.DmxFixture5:
            case AnalogProfile.DmxFixture6:
            case AnalogProfile.DimmerLinear:
            case AnalogProfile.PairedDim:
            case AnalogProfile.PairedDimCurve:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Despite its name, this matches only the timed-switch and master profiles on non-input
    /// channels. Several builders use it to pick the scene-recall binding path and the Analog
    /// interface.
    /// </summary>
    public static bool IsRgbProfile(AxisKind kind, AnalogProfile profile)
    {
        if (kind == AxisKind.Input)
        {
            return false;
        }

        switch (profile)
        {
            case AnalogProfile.TimedSwitch:
            case AnalogProfile.TimedSwitchAlternate:
            case AnalogProfile.MasterSingle:
            case AnalogProfile.MasterDual:
            case AnalogProfile.MasterTriple:
            case AnalogProfile.MasterQuad:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// True only for master-profile output channels that are not standalone. BuildBindings uses it
    /// to choose SetMasterOptions.None instead of Persist.
    /// </summary>
    public static bool IsSwitchableChannel(Channel channel)
    {
        if (channel.Kind == AxisKind.Input)
        {
            return false;
        }

        switch (channel.Profile)
        {
            case AnalogProfile.MasterSingle:
            case AnalogProfile.MasterDual:
            case AnalogProfile.MasterTriple:
            case AnalogProfile.MasterQuad:
                if (channel.IsStandalone)
                {
                    return false;
                }
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Grouped handling needs the project-wide V1_9 check to pass. If it fails, no profile counts
    /// as grouped, and BuildLevelLimits then sends no limits for supported output channels.
    /// </summary>
    public static bool IsGroupedProfile(Project project, AnalogProfile profile)
    {
        if (!DeviceVersionExtensions.ProjectCachedV1_9Check(project))
        {
            return false;
        }

        switch (profile)
        {
            case AnalogProfile.Dimmer:
            case AnalogProfile.DimmerLinear:
            case AnalogProfile.PairedDim:
            case AnalogProfile.PairedDimCurve:
            case AnalogProfile.Toggle:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Collects one ChannelInfo per fixture slot across all the group's channels and sends them in
    /// a single message. The extended configuration message is added only when the zone meets the
    /// V1_12B check.
    /// </summary>
    private static BatchCoordinator BuildChannelConfiguration(DeviceGroup device)
    {
        List<ChannelInfo> channelConfiguration = new List<ChannelInfo>();

        foreach (Channel channel in device.Channels)
        {
            channelConfiguration.AddRange(BuildChannelInfos(channel));
        }

        BatchCoordinator messageList = new BatchCoordinator();
        // The slot and the following numeric field are both 0 here, so the message is addressed to
        // the device as a whole rather than to one slot.
        MessageHeader header = new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(device), 0, 0, MessageInterface.AnalogIo);
        messageList.AddPending(device, MessageBuilder.ChannelConfiguration(header, channelConfiguration));

        if (DeviceVersionExtensions.ZoneMeetsV1_12B(device))
        {
            messageList.MergeFrom(BuildExtendedConfiguration(device));
        }

        return messageList;
    }

    /// <summary>
    /// Used when the group has no Owner. The header has the same shape as the one used for the full
    /// configuration.
    /// </summary>
    private static BatchCoordinator BuildConfigurationRequest(DeviceGroup device)
    {
        BatchCoordinator messageList = new BatchCoordinator();
        MessageHeader header = new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(device), 0, 0, MessageInterface.AnalogIo);
        messageList.AddPending(device, MessageBuilder.ChannelConfigurationRequest(header));
        return messageList;
    }

    /// <summary>
    /// Sends one InterfaceDefinitions message describing the interface and direction of every slot
    /// used by the group's channels. On zones that meet V1_12_2, per-slot electrical settings are
    /// also queued before that message.
    /// </summary>
    private static BatchCoordinator BuildInterfaceDefinitions(DeviceGroup device)
    {
        BatchCoordinator messageList = new BatchCoordinator();

        // unique by slot, direction and interface
        HashSet<Tuple<byte, TAIOChannelDirection, TAIOChannelInterface>> interfaces = new HashSet<Tuple<byte, TAIOChannelDirection, TAIOChannelInterface>>();

        foreach (Channel channel in device.Channels)
        {
            foreach (uint slot in channel.GetSlots())
            {
                // The interface is worked out per slot. For example, the second slot of a
                // paired-dimmer channel is forced to Analog even when the first slot is digital.
                TAIOChannelInterface channelInterface = GetChannelInterface(channel, slot);
                TAIOChannelDirection direction = GetDirection(channel);
                byte slotIndex = ToSlotIndex(slot);
                var tuple = new Tuple<byte, TAIOChannelDirection, TAIOChannelInterface>(
                    slotIndex,
                    direction,
                    channelInterface
                    );

                // The HashSet drops a repeat of the same triple, for example when two channels
                // report the same slot.
                interfaces.Add(tuple);

                if (DeviceVersionExtensions.ZoneMeetsV1_12_2(device))
                {
                    // Slot settings are built for every slot visited, not only for new triples. A
                    // repeated slot therefore queues its four settings messages again.
                    messageList.MergeFrom(BuildSlotSettings(device, channel, slot, channelInterface, direction));
                }
            }
        }

        MessageHeader header = new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(device), 0, 0, MessageInterface.AnalogIo);
        messageList.AddPending(device, MessageBuilder.InterfaceDefinitions(header, interfaces));

        return messageList;
    }

    private static BatchCoordinator BuildExtendedConfiguration(DeviceGroup device)
    {
        BatchCoordinator messageList = new BatchCoordinator();
        messageList.AddPending(device, MessageBuilder.ExtendedConfiguration(new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(device), 0, 0, MessageInterface.AnalogIo), true));

        return messageList;
    }

    /// <summary>
    /// Queues a FixtureDefinition for one target, built from the channel's profile, 0-based start
    /// slot, DMX address and standalone flag. It also carries whether the project has no V1_14
    /// devices. GetDmxFixtureType throws for profiles it does not map.
    /// </summary>
    public static void AppendFixtureCommand(BatchCoordinator batch, DeviceGroup device, Channel channel, MessageHeader message, Device target)
    {
        DmxFixtureType dmxFixtureType = GetDmxFixtureType(channel.Profile);
        batch.AddPending(target, MessageBuilder.FixtureDefinition(message, dmxFixtureType, (int)ToSlotIndex(channel.StartSlot), DeviceVersionExtensions.ProjectHasNoV1_14Devices(device.Project), channel.DmxAddress, channel.IsStandalone));
    }

    /// <summary>
    /// Two cases get fixture definitions. Supported output channels get one per expanded target of
    /// each of their groups. Input channels that another group's supported channel links to are the
    /// second case. Channels that fit neither case contribute nothing.
    /// </summary>
    private static BatchCoordinator BuildLinkedFixtureCommands(DeviceGroup device)
    {
        BatchCoordinator messageList = new BatchCoordinator();

        foreach (Channel channel in device.Channels)
        {
            if (IsSupportedProfile(channel.Kind, channel.Profile))
            {
                foreach (ItemGroup group in channel.Groups.Cast<ItemGroup>())
                {
                    foreach (MessageHeader message in DeviceProtocolHelpers.ExpandTargets(group))
                    {
                        // The message is queued on the HostDevice of the matched device, not on
                        // the matched device itself.
                        Device target = group.Project.Devices.First(item => item.DeviceKey == message.DeviceKey).HostDevice;
                        AppendFixtureCommand(messageList, device, channel, message, target);
                    }
                }

                // continue skips the input-channel search. This is safe because IsSupportedProfile
                // already returned false for every input channel.
                continue;
            }

            if (channel.Kind == AxisKind.Input)
            {
                // Only other groups are scanned, because a channel linked from its own group is
                // already covered by that group's supported-channel case.
                foreach (DeviceGroup otherDevice in device.Project.DeviceGroups.Where(group => group != device))
                {
                    foreach (Channel sourceChannel in otherDevice.Channels)
                    {
                        if (IsSupportedProfile(sourceChannel.Kind, sourceChannel.Profile) && sourceChannel.LinkedItems.Contains(channel))
                        {
                            ISet<MessageHeader> groupMessages = DeviceProtocolHelpers.ExpandGroupMessages(channel);
                            DeviceGroup parentGroup = channel.ParentGroup;

                            foreach (MessageHeader message in groupMessages)
                            {
                                // The definition uses the source channel's profile, slot and DMX
                                // address but is queued on the input channel's ParentGroup.
                                AppendFixtureCommand(messageList, otherDevice, sourceChannel, message, parentGroup);
                            }

                            // break stops after the first linking channel within this other group.
                            // Matching channels in later groups are still processed.
                            break;
                        }
                    }
                }
            }
        }

        return messageList;
    }

    /// <summary>
    /// Sends the Owner's address as the target address. Owner address 1024 is skipped and produces
    /// no message. The isInitial parameter is not read.
    /// </summary>
    private static BatchCoordinator BuildTargetAddress(DeviceGroup device, bool isInitial)
    {
        BatchCoordinator messageList = new BatchCoordinator();

        if (device.Owner != null && device.Owner.Address != 1024)
        {
            ChannelValue target = new AddressValue(device.Owner.Address);
            MessageHeader header = new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(device), 0, 0, MessageInterface.AnalogIo);

            messageList.AddPending(device, MessageBuilder.TargetAddress(header, target));
        }

        return messageList;
    }

    /// <summary>
    /// Rebuilds the group's bindings. It queues ClearBindings first, so later bindings replace the
    /// old set instead of adding to it. Each channel then takes the first matching branch:
    /// master/timed scene recalls, emergency, Toggle, occupancy levels, or keypad links.
    /// </summary>
    private static BatchCoordinator BuildBindings(DeviceGroup device, bool isInitial)
    {
        BatchCoordinator messageList = new BatchCoordinator();
        MessageHeader header = DeviceProtocolHelpers.ToButtonMessage(device, false, ushort.MaxValue, ushort.MaxValue);
        messageList.AddPending(device, MessageBuilder.ClearBindings(header));

        // Declared outside the loop and filled by reference in the keypad branch, so it keeps the
        // last value BuildLampOptions wrote.
        SetLampStateOptions lampStateOptions = default(SetLampStateOptions);

        foreach (Channel channel in device.Channels)
        {
            if (IsRgbProfile(channel.Kind, channel.Profile))
            {
                MasterMessage master;

                if (IsSwitchableChannel(channel))
                {
                    // Switchable masters, meaning non-standalone master channels, use option None.
                    // All others in this branch use Persist. The target argument is
                    // ushort.MaxValue in both cases.
                    master = new MasterMessage(new MasterCommand(new MasterTarget(ushort.MaxValue), SetMasterOptions.None, 0u, 0));
                }
                else
                {
                    master = new MasterMessage(new MasterCommand(new MasterTarget(ushort.MaxValue), SetMasterOptions.Persist, 0u, 0));
                }

                ChannelValue target;

                // With no Target, the recall goes through an empty filter instead of an address.
                if (channel.Target == null)
                {
                    target = new EmptyMessageFilter();
                }
                else
                {
                    // A target at address 1024 skips the whole channel, so none of its scene links
                    // are bound.
                    if (channel.Target.Address == 1024)
                    {
                        continue;
                    }

                    target = new AddressValue(channel.Target.Address);
                }

                // Only links that reference a scene produce a recall. Each link's Index becomes
                // the slot passed to CreateActionStep, which determines the channel mask.
                foreach (ChannelLink link in channel.Links.Where(item => item.Scene != null))
                {
                    ActionStep step = CreateActionStep(channel, link.Index);
                    messageList.AddPending(device, ChannelCommandFactory.CreateSceneRecall(header, step, target, (ushort)link.Scene.Number, null, ushort.MaxValue, master, SetLampStateOptions.All));
                }
            }
            else if (channel.IsEmergency)
            {
                // Tells the device whether this group is the project's PrimaryController before
                // its emergency bindings are added.
                messageList.AddPending(device, ChannelCommandFactory.CreatePrimaryFlag(header, device.Project.PrimaryController.Equals(device)));

                // Step 0 drives EmergencyOn and step 1 drives EmergencyOff.
                ActionStep activeStep = CreateActionStep(channel, 0);
                ActionStep clearedStep = CreateActionStep(channel, 1);

                messageList.AddPending(device, ChannelCommandFactory.CreateEmergencyBinding(header, activeStep, header, TEmergencyState.EmergencyOn));
                messageList.AddPending(device, ChannelCommandFactory.CreateEmergencyBinding(header, clearedStep, header, TEmergencyState.EmergencyOff));
            }
            else if (channel.Profile == AnalogProfile.Toggle)
            {
                // Step 0 binds toggle state false and step 1 binds true.
                ActionStep offStep = CreateActionStep(channel, 0);
                ActionStep onStep = CreateActionStep(channel, 1);

                messageList.AddPending(device, ChannelCommandFactory.CreateToggleBinding(header, offStep, header, false));
                messageList.AddPending(device, ChannelCommandFactory.CreateToggleBinding(header, onStep, header, true));
            }
            else if (channel.IsOccupancy && channel.Target != null && channel.Target.Address != 1024)
            {
                ActionStep primaryStep = CreateActionStep(channel, 0);
                ActionStep secondaryStep = CreateActionStep(channel, 1);

                // Only LevelPair adds the secondary binding on step 1. Every occupancy channel
                // gets the primary binding on step 0.
                if (channel.Profile == AnalogProfile.LevelPair)
                {
                    messageList.AddPending(device, ChannelCommandFactory.CreateLevelBinding(header, secondaryStep, new AddressValue(channel.Target.Address), channel.SecondaryLevel, channel.SecondaryFade));
                }

                messageList.AddPending(device, ChannelCommandFactory.CreateLevelBinding(header, primaryStep, new AddressValue(channel.Target.Address), channel.PrimaryLevel, channel.PrimaryFade));
            }
            else if (channel.IsKeypadLinked && channel.Context != null)
            {
                // Newer projects bind the keypad through lamp-state and scene-recall messages.
                // Projects that fail the V1_12 check use the raw button-mask command instead.
                if (DeviceVersionExtensions.ProjectCachedV1_12Check(channel.Project))
                {
                    // Entries are read from the parent context when one exists, so a child keypad
                    // shares its parent's button table.
                    CacheContext context = channel.Context.Parent != null ? channel.Context.Parent : channel.Context;
                    // First throws InvalidOperationException if no entry has this channel's button
                    // number.
                    CacheEntry entry = context.Entries.Where(item => item.ButtonNumber == channel.ButtonNumber).First();

                    // C# evaluates arguments left to right. The BuildLampOptions call fills
                    // lampStateOptions by reference before the next argument reads it.
                    messageList.AddPending(device, ChannelCommandFactory.CreateLampStateBinding(
                        header,
                        CreateActionStep(channel, 0),
                        new AddressValue(entry.Target.Address),
                        MessageInterfaceKind.BuildLampOptions(ref lampStateOptions, null, null, null, new CompletionCallback(PowerState.None)),
                        lampStateOptions,
                        5000u,
                        new MasterMessage(new MasterCommand(new MasterTarget(), SetMasterOptions.Persist, 0u, 0)),
                        null,
                        false,
                        0));

                    if (channel.Profile == AnalogProfile.KeypadOccupancy)
                    {
                        ushort occupiedLevel = channel.OccupiedLevel;
                        CacheContext keypadContext = channel.Context;

                        // No scene recall is added when the entry has no query, or when its source
                        // is None.
                        if (entry.Query != null && entry.Query.Source != CandidateQuery.SourceKind.None)
                        {
                            if (entry.Query.Source == CandidateQuery.SourceKind.Scene && entry.Query.Scene != null)
                            {
                                // occupiedLevel is a percentage scaled to 16 bits. For example, 50
                                // gives 65535 × 0.5 = 32767.5, truncated to 32767. This recall
                                // uses a fixed 2500u.
                                messageList.AddPending(device, ChannelCommandFactory.CreateSceneRecall(header, CreateActionStep(channel, 1), new AddressValue(entry.Target.Address), (ushort)entry.Query.Scene.Number, null, ushort.MaxValue, new MasterMessage(new MasterCommand(new MasterTarget((ushort)(65535d * (occupiedLevel / 100d))), SetMasterOptions.PersistLevel, 2500u, 0)), SetLampStateOptions.All));
                            }
                            else if (entry.Query.Source == CandidateQuery.SourceKind.FadedScene && DeviceVersionExtensions.ProjectCachedV1_12Check(keypadContext.Project) && entry.Query.Scene != null)
                            {
                                // The fade is in milliseconds. For example, 1.5 s gives 1500.
                                // Convert.ToUInt16 rounds the value and throws OverflowException
                                // above 65535, which means fades longer than about 65.5 s.
                                messageList.AddPending(device, ChannelCommandFactory.CreateSceneRecall(header, CreateActionStep(channel, 1), new AddressValue(entry.Target.Address), (ushort)entry.Query.Scene.Number, null, ushort.MaxValue, new MasterMessage(new MasterCommand(new MasterTarget((ushort)(65535d * (occupiedLevel / 100d))), SetMasterOptions.PersistLevel, (uint)Convert.ToUInt16(1000d * entry.Query.FadeSeconds), 0)), SetLampStateOptions.All));
                            }
                        }
                    }
                }
                else
                {
                    // Reads the mask of button 4. First throws if no entry has that number. Two
                    // fixed bits, 131072 and 65536, are then ORed in.
                    int buttonMask = channel.Context.Entries.Where(item => item.ButtonNumber == 4).Select(item => item.ButtonMask).First();
                    buttonMask |= 131072;
                    buttonMask |= 65536;

                    messageList.AddPending(device, ChannelCommandFactory.CreateKeypadBinding(header, CreateActionStep(channel, 0), new AddressValue(channel.Context.Target.Address), TKeypadCommand.SetButtonMask, buttonMask));

                    if (channel.Profile == AnalogProfile.KeypadOccupancy)
                    {
                        // The secondary step re-reads button 4's mask without the two extra bits.
                        int secondaryMask = channel.Context.Entries.Where(item => item.ButtonNumber == 4).Select(item => item.ButtonMask).First();

                        messageList.AddPending(device, ChannelCommandFactory.CreateKeypadBinding(header, CreateActionStep(channel, 1), new AddressValue(channel.Context.Target.Address), TKeypadCommand.SetButtonMask, secondaryMask));
                    }
                }
            }
        }

        return messageList;
    }

    /// <summary>
    /// Sends minimum and maximum levels. Supported output channels with a grouped profile send them
    /// to each expanded target of each group. Input channels linked from another group's supported
    /// channel take the limits of the first of that source's groups that contains them.
    /// </summary>
    private static BatchCoordinator BuildLevelLimits(DeviceGroup device)
    {
        BatchCoordinator messageList = new BatchCoordinator();

        foreach (Channel channel in device.Channels)
        {
            if (IsSupportedProfile(channel.Kind, channel.Profile))
            {
                if (IsGroupedProfile(device.Project, channel.Profile))
                {
                    foreach (ItemGroup group in channel.Groups.Cast<ItemGroup>())
                    {
                        foreach (MessageHeader message in DeviceProtocolHelpers.ExpandTargets(group))
                        {
                            Device target = group.Project.Devices.First(item => item.DeviceKey == message.DeviceKey);
                            // Limits are read per group and scaled with ToByteScale. For example,
                            // 0.1 and 0.9 become 10 and 90.
                            messageList.AddPending(target, MessageBuilder.LevelLimits(message, ToByteScale(channel.GetMinimumLevel(group)), ToByteScale(channel.GetMaximumLevel(group))));
                        }
                    }
                }
            }
            else if (channel.Kind == AxisKind.Input)
            {
                foreach (DeviceGroup otherDevice in device.Project.DeviceGroups.Where(group => group != device))
                {
                    foreach (Channel sourceChannel in otherDevice.Channels)
                    {
                        // Unlike the output case, this path does not check IsGroupedProfile. Every
                        // supported source channel that links this input adds its own set of
                        // limits.
                        if (IsSupportedProfile(sourceChannel.Kind, sourceChannel.Profile) && sourceChannel.LinkedItems.Contains(channel))
                        {
                            foreach (ItemGroup group in sourceChannel.Groups.Cast<ItemGroup>())
                            {
                                if (group.Members.Contains(channel))
                                {
                                    byte minimumLevel = ToByteScale(sourceChannel.GetMinimumLevel(group));
                                    byte maximumLevel = ToByteScale(sourceChannel.GetMaximumLevel(group));

                                    foreach (MessageHeader message in DeviceProtocolHelpers.ExpandGroupMessages(channel))
                                    {
                                        // The limits are queued on the input channel's
                                        // ParentGroup, not on the device being built.
                                        messageList.AddPending(channel.ParentGroup, MessageBuilder.LevelLimits(message, minimumLevel, maximumLevel));
                                    }

                                    // Stops at the first group of this source that contains the
                                    // channel.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        return messageList;
    }

    /// <summary>
    /// Multiplies by 100 and truncates to a byte. For example, 0.25 gives 25, 1.0 gives 100, and
    /// 0.499 gives 49.
    /// </summary>
    public static byte ToByteScale(double value)
    {
        return (byte)(value * 100d);
    }

    /// <summary>
    /// Builds preset levels for the four slots of a group. Slots covered by a preset-using channel
    /// get presetLevel. The remaining slots get OffLevel when the group is exclusively owned, and
    /// DefaultPresetLevel otherwise. All entries go out in one message.
    /// </summary>
    private static BatchCoordinator BuildPresetLevels(DeviceGroup device)
    {
        BatchCoordinator foregroundPresets = new BatchCoordinator();

        bool isExclusive = MappingBuilder.IsExclusivelyOwnedBy(device, device.Owner);
        // Level given to each preset slot a channel lists. It is a local value, separate from the
        // two constants.
        ushort presetLevel = 300;
        ushort defaultPresetValue = DefaultPresetLevel;
        ushort exclusivePresetValue = OffLevel;

        List<Tuple<int, ushort>> presetLevels = new List<Tuple<int, ushort>>();

        int slotIndex = 0;
        while (slotIndex < 4)
        {
            // Finds the channel whose 1-based StartSlot matches this 0-based index. For example,
            // StartSlot 1 matches index 0.
            Channel channel = device.Channels.Where(item => item.StartSlot - 1u == slotIndex).FirstOrDefault();

            if (channel != null && channel.UsesPresetLevels)
            {
                foreach (int presetSlot in channel.PresetSlots)
                {
                    // The entry uses the channel's listed preset slot converted to 0-based, not
                    // slotIndex. Example: a channel at StartSlot 1 listing slots 1 and 2, in a
                    // group that is not exclusive, gives (0,300), (1,300), (2,30), (3,30).
                    presetLevels.Add(new Tuple<int, ushort>(presetSlot - 1, presetLevel));
                    // Advances once per preset slot, so the slots a channel covers are not given a
                    // default level as well.
                    slotIndex++;
                }

                // A channel listing no preset slots still moves on to the next slot.
                if (!channel.PresetSlots.Any())
                {
                    slotIndex++;
                }
            }
            else
            {
                // Uncovered slot: its own index and the fallback level chosen by ownership.
                ushort level = isExclusive ? exclusivePresetValue : defaultPresetValue;
                presetLevels.Add(new Tuple<int, ushort>(slotIndex, level));
                slotIndex++;
            }
        }

        MessageHeader header = new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(device), 0, 0, MessageInterface.AnalogIo);
        foregroundPresets.AddPending(device, MessageBuilder.PresetLevels(header, presetLevels));
        return foregroundPresets;
    }

    /// <summary>
    /// Sends one InputAddress per single- or dual-input channel, marked disabled when the channel's
    /// Flag is Disabled. Other channels send nothing. A channel whose slot count does not match its
    /// input type throws.
    /// </summary>
    private static BatchCoordinator BuildInputAddresses(DeviceGroup device)
    {
        BatchCoordinator messageList = new BatchCoordinator();

        foreach (Channel channel in device.Channels)
        {
            bool isEnabled = true;

            if (channel.Flag == ChannelFlag.Disabled)
            {
                isEnabled = false;
            }

            MessageHeader header = new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(device), 0, 0, MessageInterface.AnalogIo);

            if (channel.IsSingleInput)
            {
                if (channel.SlotCount != 1u)
                {
                    throw new Exception(ResourceStrings.Get(30009));
                }

                // Single inputs send their first address.
                messageList.AddPending(device, MessageBuilder.InputAddress(header, (uint)channel.Addresses[0], isEnabled));
            }
            else if (channel.IsDualInput)
            {
                if (channel.SlotCount != 2u)
                {
                    throw new Exception(ResourceStrings.Get(30049));
                }

                // Dual inputs send their second address rather than the first.
                messageList.AddPending(device, MessageBuilder.InputAddress(header, (uint)channel.Addresses[1], isEnabled));
            }
        }

        return messageList;
    }

    /// <summary>
    /// Queued last, after all settings, in BuildFixtureCommands' second stage.
    /// </summary>
    private static BatchCoordinator BuildStatusRequest(DeviceGroup device)
    {
        BatchCoordinator messageList = new BatchCoordinator();

        MessageHeader header = new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(device), 0, 0, MessageInterface.AnalogIo);

        messageList.AddPending(device, MessageBuilder.StatusRequest(header));

        return messageList;
    }

    /// <summary>
    /// Only zones meeting the V1_7B check receive the flag. It is always sent as false.
    /// </summary>
    private static BatchCoordinator BuildFeatureFlags(DeviceGroup device)
    {
        BatchCoordinator messageList = new BatchCoordinator();

        if (DeviceVersionExtensions.ZoneMeetsV1_7B(device))
        {
            MessageHeader header = new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(device), 0, 0, MessageInterface.AnalogIo);

            messageList.AddPending(device, MessageBuilder.FeatureFlag(header, false));
        }

        return messageList;
    }

    /// <summary>
    /// Each paired-dimmer channel links its start slot to the next slot. For example, StartSlot 1
    /// gives a header slot of 0 and a paired slot of 1. On zones meeting V1_15_1, one
    /// PowerThreshold follows.
    /// </summary>
    private static BatchCoordinator BuildPairedChannels(DeviceGroup device)
    {
        BatchCoordinator messageList = new BatchCoordinator();

        foreach (Channel channel in device.Channels)
        {
            if (channel.Profile == AnalogProfile.PairedDim || channel.Profile == AnalogProfile.PairedDimCurve)
            {
                ushort slotIndex = ToSlotIndex(channel.StartSlot);
                uint pairedSlotIndex = ToSlotIndex(channel.StartSlot + 1u);

                MessageHeader header = new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(device), slotIndex, 0, MessageInterface.AnalogIo);

                messageList.AddPending(device, MessageBuilder.PairedChannel(header, pairedSlotIndex));
            }
        }

        if (DeviceVersionExtensions.ZoneMeetsV1_15_1(device))
        {
            // The threshold is 30000 only when the group's supported channels are all paired
            // dimmers, and 0 otherwise.
            uint threshold = (uint)(HasOnlyPairedProfiles(device) ? 30000 : 0);

            // Uses the key-only header constructor, unlike the other AnalogIo headers in this
            // file.
            MessageHeader header = new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(device));

            messageList.AddPending(device, MessageBuilder.PowerThreshold(header, threshold));
        }

        return messageList;
    }

    /// <summary>
    /// True when there is at least one paired-dimmer channel and no other supported channel.
    /// Inputs, masters and other unsupported channels do not count against it.
    /// </summary>
    private static bool HasOnlyPairedProfiles(DeviceGroup device)
    {
        bool hasPaired = device.Channels.Any(channel => IsPairedProfile(channel));
        bool hasOtherSupported = device.Channels.Any(channel => !IsPairedProfile(channel) && IsSupportedProfile(channel.Kind, channel.Profile));

        return hasPaired && !hasOtherSupported;
    }

    /// <summary>
    /// Matches PairedDim and PairedDimCurve by profile alone, whatever the channel Kind.
    /// </summary>
    private static bool IsPairedProfile(Channel channel)
    {
        return channel.Profile == AnalogProfile.PairedDim || channel.Profile == AnalogProfile.PairedDimCurve;
    }

    /// <summary>
    /// Copies the values into info. It is passed by ref so the writes reach the caller's variable
    /// even if ChannelInfo is a value type.
    /// </summary>
    private static void FillChannelInfo(byte index, byte filter, TAIOChannelInterface channelInterface, TAIOChannelDirection direction, TAIOChannelFixture fixture, ResetSetting reset, FadeSetting fade, ref ChannelInfo info)
    {
        info.Index = index;
        info.Filter = filter;
        info.Interface = channelInterface;
        info.Direction = direction;
        info.Fixture = fixture;
        info.Reset = reset;
        info.Fade = fade;
    }

    /// <summary>
    /// Builds one ChannelInfo per fixture slot. Direction and filter are shared by all slots, while
    /// interface, fade and reset are worked out per slot.
    /// </summary>
    private static List<ChannelInfo> BuildChannelInfos(Channel channel)
    {
        TAIOChannelDirection direction = GetDirection(channel);
        Dictionary<uint, TAIOChannelFixture> fixtures = GetFixtures(channel);
        byte filter = GetFilterSlot(channel);

        List<ChannelInfo> list = new List<ChannelInfo>();
        // GetFixtures keys its entries by consecutive slots starting at StartSlot. Counting slot
        // up from StartSlot once per entry therefore makes fixtures[slot] find each key. A
        // paired-dimmer channel has one entry, so only its start slot gets a ChannelInfo.
        uint slot = channel.StartSlot;
        foreach (KeyValuePair<uint, TAIOChannelFixture> fixture in fixtures)
        {
            TAIOChannelInterface channelInterface = GetChannelInterface(channel, slot);
            FadeSetting fade = GetFadeSetting(channel, channelInterface);

            ChannelInfo info = new ChannelInfo();
            FillChannelInfo(ToSlotIndex(slot), filter, channelInterface, direction, fixtures[slot], GetResetSetting(channel, slot), fade, ref info);
            list.Add(info);
            slot++;
        }

        return list;
    }

    /// <summary>
    /// Maps each slot of a channel to a fixture role and checks the slot count each profile
    /// requires. A wrong count throws a resource-string exception, and a profile not handled here
    /// throws NotSupportedException.
    /// </summary>
    private static Dictionary<uint, TAIOChannelFixture> GetFixtures(Channel channel)
    {
        Dictionary<uint, TAIOChannelFixture> fixtures = new Dictionary<uint, TAIOChannelFixture>();
        // Passthrough channels skip the profile switch. They get Generic on the start slot, plus
        // the next slot when the channel is dual input.
        if (channel.IsPassthrough)
        {
            fixtures.Add(channel.StartSlot, TAIOChannelFixture.Generic);
            if (channel.IsDualInput)
            {
                fixtures.Add(channel.StartSlot + 1u, TAIOChannelFixture.Generic);
            }
        }
        else
        {
            switch (channel.Profile)
            {
                case AnalogProfile.DimmerLinear:
                    if (channel.SlotCount != 1u)
                    {
                        throw new Exception(ResourceStrings.Get(29869));
                    }

                    fixtures.Add(channel.StartSlot, TAIOChannelFixture.Dim);
                    break;

                case AnalogProfile.Dimmer:
                    if (channel.SlotCount != 1u)
                    {
                        throw new Exception(ResourceStrings.Get(29869));
                    }

                    fixtures.Add(channel.StartSlot, TAIOChannelFixture.DimCurve);
                    break;

                // Three slots in order: red, green, blue. For example, StartSlot 2 maps slot 2 to
                // Red, 3 to Green and 4 to Blue.
                case AnalogProfile.Rgb:
                    if (channel.SlotCount != 3u)
                    {
                        throw new Exception(ResourceStrings.Get(29869));
                    }

                    fixtures.Add(channel.StartSlot, TAIOChannelFixture.Red);
                    fixtures.Add(channel.StartSlot + 1u, TAIOChannelFixture.Green);
                    fixtures.Add(channel.StartSlot + 2u, TAIOChannelFixture.Blue);
                    break;

                case AnalogProfile.RgbDim:
                    if (channel.SlotCount != 4u)
                    {
                        throw new Exception(ResourceStrings.Get(29869));
                    }

                    fixtures.Add(channel.StartSlot, TAIOChannelFixture.Red);
                    fixtures.Add(channel.StartSlot + 1u, TAIOChannelFixture.Green);
                    fixtures.Add(channel.StartSlot + 2u, TAIOChannelFixture.Blue);
                    fixtures.Add(channel.StartSlot + 3u, TAIOChannelFixture.Dim);
                    break;

                case AnalogProfile.Rgbw:
                    if (channel.SlotCount != 4u)
                    {
                        throw new Exception(ResourceStrings.Get(29869));
                    }

                    fixtures.Add(channel.StartSlot, TAIOChannelFixture.Red);
                    fixtures.Add(channel.StartSlot + 1u, TAIOChannelFixture.Green);
                    fixtures.Add(channel.StartSlot + 2u, TAIOChannelFixture.Blue);
                    fixtures.Add(channel.StartSlot + 3u, TAIOChannelFixture.White);
                    break;

                case AnalogProfile.Cct:
                    if (channel.SlotCount != 1u)
                    {
                        throw new Exception(ResourceStrings.Get(29869));
                    }

                    fixtures.Add(channel.StartSlot, TAIOChannelFixture.Cct);
                    break;

                case AnalogProfile.CctDim:
                    if (channel.SlotCount != 2u)
                    {
                        throw new Exception(ResourceStrings.Get(29869));
                    }

                    fixtures.Add(channel.StartSlot, TAIOChannelFixture.Cct);
                    fixtures.Add(channel.StartSlot + 1u, TAIOChannelFixture.Dim);
                    break;

                case AnalogProfile.CctTintDim:
                    if (channel.SlotCount != 3u)
                    {
                        throw new Exception(ResourceStrings.Get(29869));
                    }

                    fixtures.Add(channel.StartSlot, TAIOChannelFixture.Cct);
                    fixtures.Add(channel.StartSlot + 1u, TAIOChannelFixture.Tint);
                    fixtures.Add(channel.StartSlot + 2u, TAIOChannelFixture.Dim);
                    break;

                case AnalogProfile.Relay:
                    if (channel.SlotCount != 1u)
                    {
                        throw new Exception(ResourceStrings.Get(29869));
                    }

                    fixtures.Add(channel.StartSlot, TAIOChannelFixture.Relay);
                    break;

                case AnalogProfile.PairedDim:
                case AnalogProfile.PairedDimCurve:
                    // two slots, one dim fixture
                    if (channel.SlotCount != 2u)
                    {
                        throw new Exception(ResourceStrings.Get(29869));
                    }

                    // Only the start slot is mapped. The second slot still gets an interface in
                    // BuildInterfaceDefinitions and is linked in BuildPairedChannels.
                    fixtures.Add(channel.StartSlot, TAIOChannelFixture.Dim);
                    break;

                case AnalogProfile.TimedSwitch:
                case AnalogProfile.TimedSwitchAlternate:
                case AnalogProfile.MasterSingle:
                case AnalogProfile.MasterDual:
                case AnalogProfile.MasterTriple:
                case AnalogProfile.MasterQuad:
                case AnalogProfile.SceneStep:
                case AnalogProfile.LevelPair:
                case AnalogProfile.LevelSingle:
                case AnalogProfile.KeypadScene:
                case AnalogProfile.KeypadOccupancy:
                case AnalogProfile.Toggle:
                    // The master family replaces the dictionary with the one from
                    // GetMasterFixtures, which checks its own slot counts.
                    fixtures = GetMasterFixtures(channel);
                    break;
                default:
                    throw new NotSupportedException();
            }
        }
        return fixtures;
    }

    /// <summary>
    /// Maps every slot of a master-family channel to Master, or to TimedMaster for the timed
    /// switches. The slot count must equal 1 for the single-slot profiles, and 2, 3 or 4 for Dual,
    /// Triple and Quad.
    /// </summary>
    private static Dictionary<uint, TAIOChannelFixture> GetMasterFixtures(Channel channel)
    {
        Dictionary<uint, TAIOChannelFixture> fixtures = new Dictionary<uint, TAIOChannelFixture>();
        int expectedSlotCount;
        TAIOChannelFixture fixture = TAIOChannelFixture.Master;
        switch (channel.Profile)
        {
            case AnalogProfile.MasterSingle:
            case AnalogProfile.SceneStep:
            case AnalogProfile.LevelPair:
            case AnalogProfile.LevelSingle:
            case AnalogProfile.KeypadScene:
            case AnalogProfile.KeypadOccupancy:
            case AnalogProfile.Toggle:
                expectedSlotCount = 1;
                break;
            case AnalogProfile.TimedSwitch:
            case AnalogProfile.TimedSwitchAlternate:
                fixture = TAIOChannelFixture.TimedMaster;
                expectedSlotCount = 1;
                break;
            case AnalogProfile.MasterDual:
                expectedSlotCount = 2;
                break;
            case AnalogProfile.MasterTriple:
                expectedSlotCount = 3;
                break;
            case AnalogProfile.MasterQuad:
                expectedSlotCount = 4;
                break;
            default:
                // An unlisted profile expects zero slots, so it passes only when the channel has
                // no slots, and then returns an empty map.
                expectedSlotCount = 0;
                break;
        }

        if (expectedSlotCount != channel.SlotCount)
        {
            throw new Exception(ResourceStrings.Get(29869));
        }

        for (uint i = 0u; i < channel.SlotCount; i++)
        {
            fixtures.Add(channel.StartSlot + i, fixture);
        }

        return fixtures;
    }

    /// <summary>
    /// Queues four settings for one slot: polarity, pull-up, latch and threshold. Their values
    /// depend on direction and interface. Polarity is 0 in every branch. An interface not listed
    /// for the direction throws NotSupportedException.
    /// </summary>
    private static BatchCoordinator BuildSlotSettings(DeviceGroup device, Channel channel, uint slot, TAIOChannelInterface channelInterface, TAIOChannelDirection direction)
    {
        BatchCoordinator messageList = new BatchCoordinator();
        uint slotIndex = ToSlotIndex(slot);
        uint polarity = 0u;
        uint pullUp = 0u;
        uint latch = 0u;
        uint thresholdEnabled = 0u;
        uint threshold = 0u;

        if (direction == TAIOChannelDirection.Input)
        {
            switch (channelInterface)
            {
                case TAIOChannelInterface.DigitalHigh:
                case TAIOChannelInterface.DigitalLow:
                case TAIOChannelInterface.AnalogExtended:
                    polarity = 0u;
                    pullUp = 1u;
                    latch = 1u;
                    thresholdEnabled = 1u;
                    threshold = 0u;
                    break;
                // Analog inputs leave latch and threshold at their initial 0.
                case TAIOChannelInterface.Analog:
                    polarity = 0u;
                    pullUp = 0u;
                    thresholdEnabled = 0u;
                    break;
                default:
                    throw new NotSupportedException();
            }
        }
        else
        {
            switch (channelInterface)
            {
                case TAIOChannelInterface.DigitalHigh:
                    polarity = 0u;
                    pullUp = 1u;
                    latch = 0u;
                    thresholdEnabled = 1u;
                    threshold = 30037u;
                    // Paired-dimmer outputs on a DigitalHigh slot also enable latch. Other
                    // DigitalHigh outputs do not.
                    if (channel.Profile == AnalogProfile.PairedDim || channel.Profile == AnalogProfile.PairedDimCurve)
                    {
                        latch = 1u;
                    }
                    break;
                case TAIOChannelInterface.DigitalLow:
                    polarity = 0u;
                    pullUp = 0u;
                    thresholdEnabled = 1u;
                    threshold = 30037u;
                    break;
                // Relay outputs leave every setting at 0.
                case TAIOChannelInterface.Relay:
                    polarity = 0u;
                    pullUp = 0u;
                    thresholdEnabled = 0u;
                    break;
                case TAIOChannelInterface.Analog:
                    polarity = 0u;
                    pullUp = 1u;
                    latch = 1u;
                    thresholdEnabled = 1u;
                    threshold = 27306u;
                    break;
                default:
                    throw new NotSupportedException();
            }
        }

        MessageHeader header = new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(device), 0, 0, MessageInterface.AnalogIo);
        messageList.AddPending(device, MessageBuilder.ChannelPolarity(header, slotIndex, polarity));
        messageList.AddPending(device, MessageBuilder.ChannelPullUp(header, slotIndex, pullUp));
        messageList.AddPending(device, MessageBuilder.ChannelLatch(header, slotIndex, latch));
        messageList.AddPending(device, MessageBuilder.ChannelThreshold(header, slotIndex, thresholdEnabled, threshold));
        return messageList;
    }

    /// <summary>
    /// Picks an interface from the channel's port kind. Analog ports give AnalogExtended for
    /// AnalogAlternate and Analog otherwise. Digital ports give DigitalLow when the channel is
    /// active low, and DigitalHigh otherwise. Relay and any other port kind give Relay. Secondary
    /// slots are then overridden.
    /// </summary>
    private static TAIOChannelInterface GetPortInterface(Channel channel, uint slot)
    {
        TAIOChannelInterface channelInterface;

        switch (channel.PortKind)
        {
            case ChannelPortKind.Analog:
                if (channel.Profile == AnalogProfile.AnalogAlternate)
                {
                    channelInterface = TAIOChannelInterface.AnalogExtended;
                }
                else
                {
                    channelInterface = TAIOChannelInterface.Analog;
                }
                break;
            case ChannelPortKind.Digital:
                if (channel.State == ChannelState.ActiveLow)
                {
                    channelInterface = TAIOChannelInterface.DigitalLow;
                }
                else
                {
                    channelInterface = TAIOChannelInterface.DigitalHigh;
                }
                break;
            case ChannelPortKind.Relay:
            default:
                channelInterface = TAIOChannelInterface.Relay;
                break;
        }

        // Every slot after the start slot of a paired-dimmer channel is Analog, whatever the port
        // kind.
        if ((channel.Profile == AnalogProfile.PairedDim || channel.Profile == AnalogProfile.PairedDimCurve) && slot != channel.StartSlot)
        {
            channelInterface = TAIOChannelInterface.Analog;
        }
        else if (channel.IsDualInput && slot != channel.StartSlot)
        {
            // Secondary slots of dual-input channels are AnalogExtended for AnalogDualAlternate
            // and Analog otherwise.
            if (channel.Profile == AnalogProfile.AnalogDualAlternate)
            {
                channelInterface = TAIOChannelInterface.AnalogExtended;
            }
            else
            {
                channelInterface = TAIOChannelInterface.Analog;
            }
        }

        return channelInterface;
    }

    /// <summary>
    /// Master/timed, SceneStep, occupancy and keypad channels are always Analog. A supported Relay
    /// profile is always Relay. Every other channel falls back to GetPortInterface.
    /// </summary>
    private static TAIOChannelInterface GetChannelInterface(Channel channel, uint slot)
    {
        if (IsRgbProfile(channel.Kind, channel.Profile)
         || channel.Profile == AnalogProfile.SceneStep
         || channel.IsOccupancy
         || channel.Profile == AnalogProfile.KeypadOccupancy
         || channel.Profile == AnalogProfile.KeypadScene
        )
        {
            return TAIOChannelInterface.Analog;
        }

        if (IsSupportedProfile(channel.Kind, channel.Profile))
        {
            switch (channel.Profile)
            {
                case AnalogProfile.Relay: return TAIOChannelInterface.Relay;
                case AnalogProfile.Toggle: return TAIOChannelInterface.DigitalHigh;
                default: return GetPortInterface(channel, slot);
            }
        }

        return GetPortInterface(channel, slot);
    }

    /// <summary>
    /// Only Analog and AnalogExtended slots get a FadeRange. Dual-input channels scale their fade
    /// times so that 10 s equals 65535. For example, 2.5 s gives 16383. The down fade is passed
    /// before the up fade. Other analog slots get an all-zero range, and other interfaces get
    /// NoFade.
    /// </summary>
    private static FadeSetting GetFadeSetting(Channel channel, TAIOChannelInterface channelInterface)
    {
        switch (channelInterface)
        {
            case TAIOChannelInterface.Analog:
            case TAIOChannelInterface.AnalogExtended:
                if (channel.IsDualInput)
                {
                    ushort fadeUp = (ushort)(channel.FadeUpSeconds / 10d * 65535d);
                    ushort fadeDown = (ushort)(channel.FadeDownSeconds / 10d * 65535d);
                    return new FadeRange(1, fadeDown, fadeUp);
                }

                return new FadeRange(0, 0, 0);
            default:
                return new NoFade();
        }
    }

    /// <summary>
    /// Supported channels use their raw 1-based StartSlot, without ToSlotIndex. All other channels
    /// get 0.
    /// </summary>
    private static byte GetFilterSlot(Channel channel)
    {
        if (IsSupportedProfile(channel.Kind, channel.Profile))
        {
            return (byte)channel.StartSlot;
        }

        return 0;
    }

    /// <summary>
    /// Any Kind other than Output, including Input, is treated as Input.
    /// </summary>
    private static TAIOChannelDirection GetDirection(Channel channel)
    {
        if (channel.Kind == AxisKind.Output)
        {
            return TAIOChannelDirection.Output;
        }

        return TAIOChannelDirection.Input;
    }

    /// <summary>
    /// The address is the channel's first address narrowed to a byte. The offset is the slot's
    /// distance from StartSlot: for example, StartSlot 3 and slot 4 give offset 1.
    /// </summary>
    private static ChannelAddress GetChannelAddress(Channel channel, uint slot)
    {
        byte address = (byte)GetPrimaryAddress(channel);
        byte offset = (byte)(slot - channel.StartSlot);

        return new ChannelAddress(address, offset);
    }

    /// <summary>
    /// Passthrough channels never reset. Master/timed, emergency, occupancy, keypad and Toggle
    /// channels reset through a timed Off or their channel address. Other supported channels reset
    /// only when they are relays. Anything else throws.
    /// </summary>
    private static ResetSetting GetResetSetting(Channel channel, uint slot)
    {
        if (channel.IsPassthrough)
        {
            return new NoReset();
        }

        if (IsRgbProfile(channel.Kind, channel.Profile)
            || channel.IsEmergency
            || channel.IsOccupancy
            || channel.IsKeypadLinked
            || channel.Profile == AnalogProfile.Toggle)
        {
            switch (channel.Profile)
            {
                case AnalogProfile.TimedSwitch:
                case AnalogProfile.TimedSwitchAlternate:
                    // The delay is in milliseconds. For example, 5 s gives 5000.
                    uint resetDelay = channel.ResetDelaySeconds * 1000u;
                    return new TimedReset(resetDelay, TAIOResetValue.Off);
                default:
                    return GetChannelAddress(channel, slot);
            }
        }

        if (IsSupportedProfile(channel.Kind, channel.Profile))
        {
            if (channel.Profile == AnalogProfile.Relay)
            {
                // Relays reset after their configured delay, converted the same way from seconds
                // to milliseconds.
                uint resetDelay = channel.ResetDelaySeconds * 1000u;
                return new DelayedReset(resetDelay);
            }

            return new NoReset();
        }

        throw new Exception(ResourceStrings.Get(29827));
    }

    /// <summary>
    /// Converts a 1-based slot to a 0-based index: slot 1 gives 0.
    /// </summary>
    private static byte ToSlotIndex(uint slot)
    {
        return (byte)(slot - 1u);
    }

    /// <summary>
    /// Builds the trigger step used by BuildBindings. It uses the channel's first address and
    /// AnalogIo, with the mask from GetSlotMask. Channels outside the master/timed, SceneStep,
    /// occupancy, keypad and Toggle set throw.
    /// </summary>
    private static ActionStep CreateActionStep(Channel channel, int slot)
    {
        if (!IsRgbProfile(channel.Kind, channel.Profile)
            && channel.Profile != AnalogProfile.SceneStep
            && !channel.IsOccupancy
            && !channel.IsKeypadLinked
            && channel.Profile != AnalogProfile.Toggle)
        {
            throw new Exception(ResourceStrings.Get(29951));
        }

        ushort address = GetPrimaryAddress(channel);
        ushort mask = GetSlotMask(channel, slot);

        ActionStep result = new ActionStep();
        result.DeviceAddress = address;
        result.InterfaceType = InterfaceType.AnalogIo;
        result.ChannelMask = mask;

        return result;
    }

    /// <summary>
    /// Enabled analog channels invert slot within the channel's full mask; otherwise slot is used
    /// as is. For SlotCount 1: slot 0 gives 1 and slot 1 gives 0. For SlotCount 2: slot 0 gives 3
    /// and slot 1 gives 2.
    /// </summary>
    private static ushort GetSlotMask(Channel channel, int slot)
    {
        ushort mask;

        if (channel.Flag != ChannelFlag.Disabled && channel.PortKind == ChannelPortKind.Analog)
        {
            ushort fullMask = GetFullMask(channel);
            mask = (ushort)(~slot & fullMask);
        }
        else
        {
            mask = (ushort)slot;
        }

        return mask;
    }

    /// <summary>
    /// Sets one bit per slot: 1 slot gives 1, 2 give 3, 3 give 7. Any other count, including 0,
    /// gives 15.
    /// </summary>
    private static ushort GetFullMask(Channel channel)
    {
        switch (channel.SlotCount)
        {
            case 1: return 1;
            case 2: return 3;
            case 3: return 7;
            default: return 15;
        }
    }

    /// <summary>
    /// Throws if Addresses is empty.
    /// </summary>
    private static ushort GetPrimaryAddress(Channel channel)
    {
        return channel.Addresses[0];
    }

    /// <summary>
    /// Maps each fixture profile to its DMX type. The paired dimmers share the single-slot dimmer
    /// types. Master, timed, keypad and other unmapped profiles throw a resource-string exception.
    /// </summary>
    private static DmxFixtureType GetDmxFixtureType(AnalogProfile profile)
    {
        switch (profile)
        {
            case AnalogProfile.DimmerLinear: return DmxFixtureType.Dim;
            case AnalogProfile.Dimmer: return DmxFixtureType.DimCurve;
            case AnalogProfile.Rgb: return DmxFixtureType.Rgb;
            case AnalogProfile.RgbDim: return DmxFixtureType.RgbDim;
            case AnalogProfile.Rgbw: return DmxFixtureType.Rgbw;
            case AnalogProfile.Cct: return DmxFixtureType.Cct;
            case AnalogProfile.CctDim: return DmxFixtureType.CctDim;
            case AnalogProfile.CctTintDim: return DmxFixtureType.CctTintDim;
            case AnalogProfile.Relay: return DmxFixtureType.Relay;
            case AnalogProfile.DmxFixture1: return DmxFixtureType.Fixture1;
            case AnalogProfile.DmxFixture2: return DmxFixtureType.Fixture2;
            case AnalogProfile.DmxFixture3: return DmxFixtureType.Fixture3;
            case AnalogProfile.DmxFixture4: return DmxFixtureType.Fixture4;
            case AnalogProfile.DmxFixture5: return DmxFixtureType.Fixture5;
            case AnalogProfile.DmxFixture6: return DmxFixtureType.Fixture6;
            case AnalogProfile.PairedDim: return DmxFixtureType.Dim;
            case AnalogProfile.PairedDimCurve: return DmxFixtureType.DimCurve;
            default:
                throw new Exception(ResourceStrings.Get(29740));
        }
    }
}
