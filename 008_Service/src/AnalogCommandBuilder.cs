/*
 * Builds the command batches that configure a satellite's analog I/O ports from its
 * AnalogIoConfigurations, plus the default-intensity commands for a whole location.
 * BuildSatelliteCommands is the main entry. It merges publishers from many private builders in a
 * fixed order, in two groups that each end with FlushQueued. Each builder turns the configurations
 * into channel layouts, channel modes, trigger link tables, trims, confidence values and output
 * polarity. The builders share helpers that map a configuration to fixtures per port, a channel
 * interface, a reset policy and trigger records. Several of those helpers throw on a port count or
 * profile they do not handle, so one bad configuration aborts the whole build.
 */
using StatusCodes = EnumCodec;
using Oblania.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

using AnalogProfile = Oblania.Controller.Controller.AnalogProfile;
using OblaniaAddress = System.Tuple<byte, EnumCodec.TAIOChannelDirection, EnumCodec.TAIOChannelInterface>;
using MessageInterface = ServiceInterface;
using MessageAddress = TargetAddress;
using ActionWrapper = NestedStatePayload;
using ActionDevice = InterfaceRecord;
using AioHardwareType = Oblania.Data.Entities.eAioHardwareConfiguration;
using SinkOrSourceMode = Oblania.Data.Entities.eSinkOrSourceMode;
using OpenClosedMode = Oblania.Data.Entities.eOpenOrClosedMode;

#pragma warning disable 1591
public static partial class AnalogCommandBuilder
{
    private const ushort FADE_LOCKOUT_TIMEOUT = 30;

    private const byte FADE_LOCKOUT_MIN = 0;

    /// <summary>
    /// Runs the builders in a fixed sequence and returns one publisher holding everything they
    /// produced. When the satellite has no AnalogInputMasterGroup, none of the configurations are
    /// used and only a single clear-configuration command is returned.
    /// </summary>
    public static CommandPublisher BuildSatelliteCommands(Satellite satellite, bool isFactory = false, bool isIdentifyDevices = false)
    {
        var commands = new CommandPublisher();
        // A satellite without an analog input master group gets its analog configuration cleared
        // rather than rebuilt. The empty publisher's FlushQueued is never called on this path.
        if (satellite.AnalogInputMasterGroup == null)
        {
            commands.MergeFrom(GetNonAnalogProfileBusCommands(satellite));
            return commands;
        }

        // First group: channel layout and modes, the trigger-action clear, dimmer level targets,
        // the emergency master address and the trigger link table.
        commands.MergeFrom(GetChannelConfigurationCommands(satellite));
        commands.MergeFrom(GetAnalogIoChannelTypeCommand(satellite));
        // The clear is queued after the channel setup and ahead of the dimmer level and link table
        // commands built below, so in queue order it precedes them.
        commands.Queue(satellite, ActionFactory.ClearTriggerActions(DeviceExtensions.SatelliteControlTarget(satellite, false, 65535, 65535)));
        commands.MergeFrom(GetDimmerLevelCommands(satellite));
        commands.MergeFrom(GetEmergencyMasterAddressCommand(satellite, isFactory));
        commands.MergeFrom(GetAnalogIoTriggerLinkTableCommands(satellite, isFactory));
        // Closes the first group before trims, confidence, polarity and calibration are merged in
        // as a second group.
        commands.FlushQueued();

        // Second group: trims, low-confidence handling, contact-closure polarity, emergency reset,
        // dimmer channel pairing and the closing Calibrate command.
        commands.MergeFrom(GetApplyTrimCommands(satellite));
        commands.MergeFrom(GetIgnoreLowConfidenceCommand(satellite));
        commands.MergeFrom(GetCCOutPolarityCommands(satellite));
        commands.MergeFrom(GetResetDimmerOnEmergencyCommands(satellite));
        commands.MergeFrom(GetAnalogIoCommands(satellite));
        commands.MergeFrom(GetInputIntensityLimitsCommands(satellite));
        commands.FlushQueued();
        return commands;
    }

    /// <summary>
    /// Picks the first provisioned satellite that has a MasterBrightnessControl configuration. Its
    /// OnIntensity becomes the default intensity for every lamp, TriacDim output, DMX fixture and
    /// provisioned dimmer in the location. Returns an empty publisher when no such satellite
    /// exists.
    /// </summary>
    public static CommandPublisher BuildLocationCommands(Location location)
    {
        var commands = new CommandPublisher();
        // Only provisioned satellites count. When several qualify, list order decides which one is
        // used.
        var satellite = location.Satellites
            .Where(s => s.IsProvisioned)
            .FirstOrDefault(s => s.AnalogIoConfigurations.Any(c => c.AnalogProfile == AnalogProfile.MasterBrightnessControl));
        if (satellite == null)
        {
            return commands;
        }

        // First cannot fail here, because the satellite was chosen for having at least one such
        // configuration.
        var configuration = satellite.AnalogIoConfigurations.First(c => c.AnalogProfile == AnalogProfile.MasterBrightnessControl);
        // Control targets are collected from four sources in this order: lamps, TriacDim output
        // channels, DMX output fixtures, then dimmers whose device is provisioned.
        var targets = new List<ChannelAddress>();
        targets.AddRange(location.ProvisionedDevices
            .Where(d => d is Lamp)
            .Select(d => DeviceExtensions.LampControlTarget(d as Lamp)));
        targets.AddRange(location.AnalogIoConfigurations
            .Where(c => c.IoDirection == eIoDirection.Output && c.AnalogProfile == AnalogProfile.TriacDim)
            .SelectMany(c => DeviceExtensions.AnalogIoControlTargets(c)));
        targets.AddRange(location.DmxOutFixtures.Select(f => DeviceExtensions.DmxFixtureControlTarget(f)));
        targets.AddRange(location.Dimmers
            .Where(d => d.Device.IsProvisioned)
            .Select(d => DeviceExtensions.DimmerControlTarget(d)));

        foreach (var target in targets)
        {
            // Each command is queued to the provisioned device whose LongAddress matches the
            // target. First throws if a target has no matching provisioned device. OnIntensity is
            // cast to byte, so it must already fit 0 to 255.
            commands.Queue(location.ProvisionedDevices.First(d => d.LongAddress == target.LongAddress),
                CommandFactory.SetDefaultIntensity(target, (byte)configuration.OnIntensity));
        }
        return commands;
    }

    /// <summary>
    /// Rebuilds the master group's target list from scratch: it clears the list, then adds the
    /// Targets of every configuration that passes IsTargetableProfile. It does nothing when the
    /// satellite has no master group.
    /// </summary>
    public static void RefreshMasterGroupTargets(Satellite satellite)
    {
        if (satellite.AnalogInputMasterGroup != null)
        {
            satellite.AnalogInputMasterGroup.ClearTargets();
            foreach (var config in satellite.AnalogIoConfigurations)
            {
                if (IsTargetableProfile(config.IoDirection, config.AnalogProfile))
                {
                    satellite.AnalogInputMasterGroup.AddTargets(config.Targets);
                }
            }
        }
    }

    /// <summary>
    /// Extension method that is true only for Dim, TriacDim, DimmerControl and
    /// DimmerControlLevName.
    /// </summary>
    public static bool IsStandardInputProfile(this AnalogProfile profile)
    {
        switch (profile)
        {
            case AnalogProfile.Dim:
            case AnalogProfile.TriacDim:
            case AnalogProfile.DimmerControl:
            case AnalogProfile.DimmerControlLevName:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Any output configuration returns false before the profile is looked at. For inputs, the
    /// listed profiles return true and every other profile returns false.
    /// </summary>
    public static bool IsContactInputProfile(eIoDirection ioDir, AnalogProfile profile)
    {
        if (ioDir == eIoDirection.Output) return false;
        switch (profile)
        {
            case AnalogProfile.Dim:
            case AnalogProfile.CCToBinOutC:
            case AnalogProfile.CCToBinOutO:
            case AnalogProfile.CCToBinOutE:
            case AnalogProfile.BinaryInScene:
            case AnalogProfile.CCToBinOutV:
            case AnalogProfile.AreaController:
            case AnalogProfile.DaylightHarvest:
            case AnalogProfile.DaylightHarvestNoSchedule:
            case AnalogProfile.ExternalOLCTTrigger:
            case AnalogProfile.RawInput:
            case AnalogProfile.AnalogSensorInput:
            case AnalogProfile.TriacDimNew:
            case AnalogProfile.ColorchangeDemo:
            case AnalogProfile.TriacDim:
            case AnalogProfile.DimmerControl:
            case AnalogProfile.DimmerControlLevName:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// True only for an input whose profile is AreaController, either DaylightHarvest variant or
    /// ExternalOLCTTrigger, and whose BrightnessOverrideEnable is off.
    /// GetAnalogIoTriggerLinkTableCommands uses this result to choose the master action option.
    /// </summary>
    public static bool IsDimmerWithoutOverride(AnalogIoConfiguration config)
    {
        if (config.IoDirection == eIoDirection.Output)
        {
            return false;
        }

        switch (config.AnalogProfile)
        {
            case AnalogProfile.AreaController:
            case AnalogProfile.DaylightHarvest:
            case AnalogProfile.DaylightHarvestNoSchedule:
            case AnalogProfile.ExternalOLCTTrigger:
                {
                    // With brightness override enabled, the configuration counts as overriding, so
                    // the method returns false.
                    if (config.BrightnessOverrideEnable)
                    {
                        return false;
                    }
                    return true;
                }
            default:
                return false;
        }
    }

    /// <summary>
    /// Location support for analog input is checked first. Without it, no profile counts as
    /// location-level and GetApplyTrimCommands sends no trims for those profiles.
    /// </summary>
    public static bool IsLocationLevelProfile(Location location, AnalogProfile profile)
    {
        if (!DeviceRequirementExtensions.LocationSupportsAICached(location))
        {
            return false;
        }
        switch (profile)
        {
            case AnalogProfile.Dim:
            case AnalogProfile.TriacDim:
            case AnalogProfile.DimmerControl:
            case AnalogProfile.DimmerControlLevName:
            case AnalogProfile.MasterBrightnessControl:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Gathers the channel infos of every configuration into one list and sends it as a single
    /// ConfigureChannels command to channel 0 of the satellite's AnalogIo interface.
    /// </summary>
    private static CommandPublisher GetChannelConfigurationCommands(Satellite satellite)
    {
        // GetChannelInfos throws on an unsupported profile or a wrong port count, so one invalid
        // configuration stops the whole layout command from being built.
        var channels = new List<AnalogChannelInfo>();
        foreach (var config in satellite.AnalogIoConfigurations)
        {
            channels.AddRange(GetChannelInfos(config));
        }

        var commands = new CommandPublisher();
        var address = new ChannelAddress(DeviceExtensions.ToDeviceParams(satellite), 0, 0, MessageInterface.OBLANIA_MESSAGE_INTERFACE.AnalogIo);
        commands.Queue(satellite, CommandFactory.ConfigureChannels(address, channels));
        // The analog input enable command is added only when both the satellite and the lamps meet
        // the 1.12 requirement checked here.
        if (DeviceRequirementExtensions.SatelliteAndLampsEmberAtLeast1_12(satellite))
        {
            commands.MergeFrom(GetAnalogInputEnableCommand(satellite));
        }
        return commands;
    }

    /// <summary>
    /// Used when the satellite has no analog master group. It queues one ClearAnalogConfiguration
    /// to the satellite's AnalogIo interface.
    /// </summary>
    private static CommandPublisher GetNonAnalogProfileBusCommands(Satellite satellite)
    {
        var commands = new CommandPublisher();
        var address = new ChannelAddress(DeviceExtensions.ToDeviceParams(satellite), 0, 0, MessageInterface.OBLANIA_MESSAGE_INTERFACE.AnalogIo);
        commands.Queue(satellite, CommandFactory.ClearAnalogConfiguration(address));
        return commands;
    }

    /// <summary>
    /// For every port of every configuration, this records the zero-based channel, the direction
    /// and the interface. The de-duplicated set goes out as one SetChannelModes command. On new
    /// enough firmware, each port also gets four channel-function commands, and those are queued
    /// before the mode command.
    /// </summary>
    private static CommandPublisher GetAnalogIoChannelTypeCommand(Satellite satellite)
    {
        var retList = new CommandPublisher();
        // A set, so two configurations that produce the same channel, direction and interface
        // yield one mode entry.
        var channelModes = new HashSet<OblaniaAddress>();

        StatusCodes.TAIOChannelInterface channelType;
        StatusCodes.TAIOChannelDirection direction;
        byte channel;

        foreach (var config in satellite.AnalogIoConfigurations)
        {
            // The channel number and interface are worked out per port, because ganged and
            // dimmer-control configurations give their second port a different interface from the
            // first.
            foreach (var channelNumber in config.GetListOfPortNums())
            {
                channelType = GetInputChannelInterface(config, channelNumber);
                direction = GetIODirection(config);
                channel = GetChannelNum(channelNumber);
                channelModes.Add(new OblaniaAddress(channel, direction, channelType));
                // Per-channel function commands are added only when the satellite's Ember and
                // controller firmware meet the 1.12.2 requirement.
                if (DeviceRequirementExtensions.SatelliteEmberAndControllerAtLeast1_12_2(satellite))
                {
                    retList.MergeFrom(GetChannelFunctionCommands(satellite, config, channelNumber, channelType, direction));
                }
            }
        }

        var address = new ChannelAddress(DeviceExtensions.ToDeviceParams(satellite), 0, 0, MessageInterface.OBLANIA_MESSAGE_INTERFACE.AnalogIo);
        retList.Queue(satellite, CommandFactory.SetChannelModes(address, channelModes));
        return retList;
    }

    /// <summary>
    /// Queues SetAnalogInputEnabled(true) on the satellite's AnalogIo interface. It is reached only
    /// from GetChannelConfigurationCommands behind its version check.
    /// </summary>
    private static CommandPublisher GetAnalogInputEnableCommand(Satellite satellite)
    {
        var channels = new CommandPublisher();
        channels.Queue(satellite, CommandFactory.SetAnalogInputEnabled(new ChannelAddress(DeviceExtensions.ToDeviceParams(satellite), 0, 0, MessageInterface.OBLANIA_MESSAGE_INTERFACE.AnalogIo), true));
        return channels;
    }

    /// <summary>
    /// Queues SetDimmerLevelTarget on the given device for one control target. The fixture type
    /// comes from the profile, and GetFixtureType throws for unmapped profiles. The channel is the
    /// first port made zero-based, so FirstPortNumber 3 gives channel 2. The location-wide feature
    /// flag, AlwaysApplyEnable and BrightnessOverrideEnable are passed with them.
    /// </summary>
    public static void AddDimmerLevelCommand(CommandPublisher commands, Satellite satellite, AnalogIoConfiguration config, ChannelAddress target, Device device)
    {
        var fixtureType = GetFixtureType(config.AnalogProfile);
        commands.Queue(device, CommandFactory.SetDimmerLevelTarget(target, fixtureType, GetChannelNum(config.FirstPortNumber),
            DeviceRequirementExtensions.LocationAllDevicesSupportSatelliteFeature(satellite.Location), config.AlwaysApplyEnable, config.BrightnessOverrideEnable));
    }

    /// <summary>
    /// Two cases. A targetable configuration sends a dimmer level target to the parent ZigBee
    /// device of each address in its target groups. An output configuration is searched for among
    /// the configurations of other satellites that target it, and the matching controller's
    /// settings are applied to the output's own satellite.
    /// </summary>
    private static CommandPublisher GetDimmerLevelCommands(Satellite satellite)
    {
        var commands = new CommandPublisher();
        foreach (var config in satellite.AnalogIoConfigurations)
        {
            if (IsTargetableProfile(config.IoDirection, config.AnalogProfile))
            {
                // Targets are cast to Group, so any target that is not a Group throws
                // InvalidCastException here.
                foreach (var target in config.Targets.Cast<Group>())
                {
                    foreach (var address in DeviceExtensions.ToControlTargets(target))
                    {
                        // The command goes to the ParentZigBeeDevice of the provisioned device
                        // that has the same LongAddress. First throws if no provisioned device
                        // matches.
                        AddDimmerLevelCommand(commands, satellite, config, address,
                            target.Location.ProvisionedDevices.First(x => x.LongAddress == address.LongAddress).ParentZigBeeDevice);
                    }
                }
                // A targetable configuration is fully handled above, so the output search below is
                // skipped for it.
                continue;
            }

            if (config.IoDirection == eIoDirection.Output)
            {
                // Only other satellites in the same location are searched. A configuration on this
                // satellite that targets its own output is not found this way.
                var satellites = satellite.Location.Satellites.Where(s => s != satellite);
                foreach (var satellite_ in satellites)
                {
                    foreach (var config_ in satellite_.AnalogIoConfigurations)
                    {
                        // The fixture type, channel and flags come from the other satellite's
                        // controlling configuration, config_. The addresses come from this output.
                        if (IsTargetableProfile(config_.IoDirection, config_.AnalogProfile) && config_.AllDescendantTargets.Contains(config))
                        {
                            var outputConfig = config;
                            var addresses = DeviceExtensions.AnalogIoControlTargets(outputConfig);
                            // The command is queued to the satellite that owns the output, because
                            // that device drives those channels.
                            var device = outputConfig.Satellite;
                            foreach (var address in addresses)
                            {
                                AddDimmerLevelCommand(commands, satellite_, config_, address, device);
                            }
                            // Leaves only the loop over this other satellite's configurations. The
                            // first matching controller per satellite wins, and the next satellite
                            // is still searched.
                            break;
                        }
                    }
                }
            }
        }
        return commands;
    }

    /// <summary>
    /// Sets the emergency master address to the satellite's analog master group. It is skipped when
    /// there is no group or when the group's logical address is 0x400.
    /// </summary>
    private static CommandPublisher GetEmergencyMasterAddressCommand(Satellite satellite, bool isFactory)
    {
        var commands = new CommandPublisher();
        if (satellite.AnalogInputMasterGroup != null && satellite.AnalogInputMasterGroup.LogicalAddress != 0x400)
        {
            var mainAddress = new GroupAddress(satellite.AnalogInputMasterGroup.LogicalAddress);
            var address = new ChannelAddress(DeviceExtensions.ToDeviceParams(satellite), 0, 0, MessageInterface.OBLANIA_MESSAGE_INTERFACE.AnalogIo);
            commands.Queue(satellite, CommandFactory.SetEmergencyMasterAddress(address, mainAddress));
        }
        return commands;
    }

    /// <summary>
    /// Rebuilds the satellite's trigger link table. It queues a ClearLinkTable first, then adds
    /// entries per configuration. The if/else chain picks the first case that matches: dimming
    /// profile, emergency mode trigger, MasterBrightnessControl, master brightness trigger, then
    /// keypad link.
    /// </summary>
    private static CommandPublisher GetAnalogIoTriggerLinkTableCommands(Satellite satellite, bool isFactory)
    {
        var commands = new CommandPublisher();
        var localAddress = DeviceExtensions.SatelliteControlTarget(satellite, false, 65535, 65535);
        // The clear is queued before any entry, so the table ends up holding only the entries
        // built in this call.
        commands.Queue(satellite, CommandFactory.ClearLinkTable(localAddress));
        // Filled in through the ref argument of BuildLampState in the keypad branch. It is
        // declared once outside the loop, so later configurations reuse it.
        var lampStateOptions = default(StatusCodes.SetLampStateOptions);

        foreach (var configuration in satellite.AnalogIoConfigurations)
        {
            // Dimming profiles get one scene entry per trigger that has a scene. The master action
            // option is None when IsDimmerWithoutOverride holds and ApplyLevel otherwise.
            if (IsDimmingProfile(configuration.IoDirection, configuration.AnalogProfile))
            {
                ActionWrapper percentCommand;
                // An area or daylight input without brightness override gets
                // SetMasterOptions.None, so that action does not apply a level. Everything else in
                // this branch gets ApplyLevel.
                if (IsDimmerWithoutOverride(configuration))
                {
                    percentCommand = new ActionWrapper(new LampMasterAction(new Brightness(65535), StatusCodes.SetMasterOptions.None, 0, 0));
                }
                else
                {
                    percentCommand = new ActionWrapper(new LampMasterAction(new Brightness(65535), StatusCodes.SetMasterOptions.ApplyLevel, 0, 0));
                }

                MessageAddress targetMaster;
                // With no master group the scene is broadcast. With a group it goes to the group's
                // logical address.
                if (configuration.MasterGroup == null)
                {
                    targetMaster = new BroadcastAddress();
                }
                else if (configuration.MasterGroup.LogicalAddress == 0x400)
                {
                    // A master group with logical address 0x400 makes this configuration add no
                    // link entries at all.
                    continue;
                }
                else
                {
                    targetMaster = new GroupAddress(configuration.MasterGroup.LogicalAddress);
                }

                // Triggers without a scene are skipped. TriggerNumber picks the trigger state
                // through GetTriggerNumber, and that call throws unless the configuration is a
                // recognised trigger type.
                foreach (var trigger in configuration.Triggers.Where(t => t.Scene != null))
                {
                    var analogTrigger = GetTriggerNumber(configuration, trigger.TriggerNumber);
                    commands.Queue(satellite, ActionFactory.ApplySceneOnTrigger(localAddress, analogTrigger, targetMaster, (ushort)trigger.Scene.LogicalIdentifier, null, 65535, percentCommand, StatusCodes.SetLampStateOptions.All));
                }
            }
            else if (configuration.IsEmergencyModeTrigger)
            {
                // The flag passed is true only when this satellite is the location's
                // ZigbeeEmergencyModeSatellite.
                commands.Queue(satellite, ActionFactory.SetAsEmergencyModeTrigger(localAddress, satellite.Location.ZigbeeEmergencyModeSatellite.Equals(satellite)));
                // Trigger state 0 is tied to the Open emergency state and state 1 to Closed.
                // GetTriggerState may invert these for 4-20 mA hardware that is not in CLOSED
                // mode.
                var openTrigger = GetTriggerNumber(configuration, 0);
                var closedTrigger = GetTriggerNumber(configuration, 1);
                commands.Queue(satellite, ActionFactory.AddEmergencyModeTarget(localAddress, openTrigger, localAddress, StatusCodes.TEmergencyState.Open));
                commands.Queue(satellite, ActionFactory.AddEmergencyModeTarget(localAddress, closedTrigger, localAddress, StatusCodes.TEmergencyState.Closed));
            }
            else if (configuration.AnalogProfile == AnalogProfile.MasterBrightnessControl)
            {
                // Trigger states 0 and 1 are marked as master brightness triggers with the flag
                // false and true respectively, both on the local address.
                var trigger1 = GetTriggerNumber(configuration, 0);
                var trigger2 = GetTriggerNumber(configuration, 1);
                commands.Queue(satellite, ActionFactory.SetAsMasterBrightnessTrigger(localAddress, trigger1, localAddress, false));
                commands.Queue(satellite, ActionFactory.SetAsMasterBrightnessTrigger(localAddress, trigger2, localAddress, true));
            }
            else if (configuration.IsMasterBrightnessTrigger && configuration.MasterGroup.LogicalAddress != 0x400)
            {
                var trigger1 = GetTriggerNumber(configuration, 0);
                var trigger2 = GetTriggerNumber(configuration, 1);
                // Only the CAM variant adds an on transition, on trigger state 1. Every
                // configuration in this branch gets the off transition on state 0 with
                // OffIntensity and OffFadeTime.
                if (configuration.AnalogProfile == AnalogProfile.MasterBrightnessControlCAM)
                {
                    commands.Queue(satellite, ActionFactory.AddDefaultTransition(localAddress, trigger2, new GroupAddress(configuration.MasterGroup.LogicalAddress), configuration.OnIntensity, configuration.OnFadeTime));
                }
                commands.Queue(satellite, ActionFactory.AddDefaultTransition(localAddress, trigger1, new GroupAddress(configuration.MasterGroup.LogicalAddress), configuration.OffIntensity, configuration.OffFadeTime));
            }
            else if (configuration.ProfileIsLinkedToKeypad && configuration.LinkedKeypad != null)
            {
                // When the location supports remote show, the trigger drives the button's master
                // group directly with a lamp state. Otherwise it emulates a configuration button
                // press on the keypad's master group.
                if (DeviceRequirementExtensions.LocationSupportsRemoteShowCached(configuration.Location))
                {
                    // A linked keypad that has a PrimaryKeypad is replaced by it, so the button is
                    // looked up on the primary keypad.
                    var keypad = configuration.LinkedKeypad.PrimaryKeypad != null ? configuration.LinkedKeypad.PrimaryKeypad : configuration.LinkedKeypad;

                    // First throws if no button has the selected button number.
                    var button = keypad.Buttons.Where((b) => { return b.BtnNum == configuration.SelectedKeypadButtonNum; } ).First();
                    // Trigger state 0 applies an Off power state to the button's master group with
                    // a value of 5000 and a default-brightness ApplyLevel master action.
                    commands.Queue(satellite, ActionFactory.ApplyLampStateOnTrigger(localAddress, GetTriggerNumber(configuration, 0),
                                                     new GroupAddress(button.MasterGroup.LogicalAddress),
                                                     MessageInterface.BuildLampState(ref lampStateOptions, null, null, null, new PowerStateRecord(StatusCodes.PowerState.Off)),
                                                     lampStateOptions, 5000,
                                                     new ActionWrapper(new LampMasterAction(new Brightness(), StatusCodes.SetMasterOptions.ApplyLevel, 0, 0)),
                                                     null, false, 0));

                    // The floor-plan variant also binds trigger state 1 to the button's scene, but
                    // only when the button's trigger holds a scene or a scene collection with a
                    // non-null Scene.
                    if (configuration.AnalogProfile == AnalogProfile.EmergencyLightCAMFloorPlan)
                    {
                        // OccOnIntensity is read as a percentage and scaled to ushort brightness
                        // below. For example, 50 gives 65535 * 0.5 = 32767.5, which the cast
                        // truncates to 32767.
                        var floorplanBrightness = configuration.OccOnIntensity;
                        var floorplanButtonKeypad = configuration.LinkedKeypad;
                        if (button.Trigger != null && button.Trigger.ContentType != KeypadTrigger.TriggerContentType.None)
                        {
                            if (button.Trigger.ContentType == KeypadTrigger.TriggerContentType.Scene && button.Trigger.Scene != null)
                            {
                                // A plain scene trigger uses a fixed fade value of 2500 with
                                // ApplyLevelAndFade.
                                commands.Queue(satellite, ActionFactory.ApplySceneOnTrigger(localAddress, GetTriggerNumber(configuration, 1),
                                                         new GroupAddress(button.MasterGroup.LogicalAddress),
                                                         (ushort)button.Trigger.Scene.LogicalIdentifier, null, 65535,
                                                         new ActionWrapper(new LampMasterAction(new Brightness((ushort)(ushort.MaxValue * (floorplanBrightness / 100.0))),
                                                                                                StatusCodes.SetMasterOptions.ApplyLevelAndFade,
                                                                                                2500, 0)),
                                                         StatusCodes.SetLampStateOptions.All));
                            }
                            else if (button.Trigger.ContentType == KeypadTrigger.TriggerContentType.SceneCollection && DeviceRequirementExtensions.LocationSupportsRemoteShowCached(floorplanButtonKeypad.Location)
                                     && button.Trigger.Scene != null)
                            {
                                // A scene collection uses the button trigger's FadeTime times
                                // 1000. For example, 1.5 gives 1500. Convert.ToUInt16 rounds to
                                // the nearest integer and throws OverflowException above 65535.
                                commands.Queue(satellite, ActionFactory.ApplySceneOnTrigger(localAddress, GetTriggerNumber(configuration, 1),
                                                        new GroupAddress(button.MasterGroup.LogicalAddress),
                                                        (ushort)button.Trigger.Scene.LogicalIdentifier, null, 65535,
                                                        new ActionWrapper(new LampMasterAction(new Brightness((ushort)(ushort.MaxValue * (floorplanBrightness / 100.0))),
                                                                                               StatusCodes.SetMasterOptions.ApplyLevelAndFade,
                                                                                               (uint)Convert.ToUInt16(1000 * button.Trigger.FadeTime), 0)),
                                                        StatusCodes.SetLampStateOptions.All));
                            }
                        }
                    }
                }
                else
                {
                    // First throws if the non-primary keypad has no button with the selected
                    // number.
                    var target = configuration.LinkedKeypad.Buttons.Where((b) => { return b.BtnNum == configuration.SelectedKeypadButtonNum; } ).First();

                    // Bits 16 and 17 are set on top of the button id. For example, BtnId 3 gives
                    // 0x30003, which is 196611.
                    int mask = target.BtnId;
                    mask |= 1 << 17;
                    mask |= 1 << 16;

                    commands.Queue(satellite, ActionFactory.ApplyKeypadPressOnTrigger(localAddress, GetTriggerNumber(configuration, 0),
                                                                    new GroupAddress(configuration.LinkedKeypad.MasterGroup.LogicalAddress),
                                                                    StatusCodes.TKeypadCommand.eConfigurationButtonPress, mask));

                    if (configuration.AnalogProfile == AnalogProfile.EmergencyLightCAMFloorPlan)
                    {
                        // The held-press entry on trigger state 1 sends the bare button id,
                        // without bits 16 and 17.
                        var targetHeld = configuration.LinkedKeypad.Buttons.Where((b) => { return b.BtnNum == configuration.SelectedKeypadButtonNum; } ).First();
                        int heldMask = targetHeld.BtnId;
                        commands.Queue(satellite, ActionFactory.ApplyKeypadPressOnTrigger(localAddress, GetTriggerNumber(configuration, 1),
                                                                        new GroupAddress(configuration.LinkedKeypad.MasterGroup.LogicalAddress),
                                                                        StatusCodes.TKeypadCommand.eConfigurationButtonPress, heldMask));
                    }
                }
            }
        }

        return commands;
    }

    /// <summary>
    /// Queues SetTrims commands. For a targetable configuration with a location-level profile,
    /// every control address in its groups gets that group's low and high trims. For an output, the
    /// trims come from the first group of each controlling configuration on another satellite whose
    /// DescendantThirdPartyOutputs contains the output.
    /// </summary>
    private static CommandPublisher GetApplyTrimCommands(Satellite satellite)
    {
        var targetIntensities = new CommandPublisher();

        foreach (var configuration in satellite.AnalogIoConfigurations)
        {
            // Targetable configurations whose profile is not location-level produce no trims. This
            // also covers every profile when the location lacks analog input support.
            if (IsTargetableProfile(configuration.IoDirection, configuration.AnalogProfile))
            {
                // Each command is queued to the provisioned device with the matching LongAddress.
                // First throws if none matches.
                if (IsLocationLevelProfile(satellite.Location, configuration.AnalogProfile))
                {
                    foreach (var group in configuration.Targets.Cast<Group>())
                    {
                        foreach (var address in DeviceExtensions.ToControlTargets(group))
                        {
                            targetIntensities.Queue(group.Location.ProvisionedDevices.First(x => x.LongAddress == address.LongAddress),
                                CommandFactory.SetTrims(address, ToPercentByte(configuration.GetLowTrim(group)), ToPercentByte(configuration.GetHighTrim(group))));
                        }
                    }
                }
            }
            else if (configuration.IoDirection == eIoDirection.Output)
            {
                // Only other satellites are searched, as in GetDimmerLevelCommands. The trims are
                // queued to the satellite that owns the output.
                foreach (var satellite_ in satellite.Location.Satellites.Where(s => s != satellite))
                {
                    foreach (var configuration_ in satellite_.AnalogIoConfigurations)
                    {
                        if (IsTargetableProfile(configuration_.IoDirection, configuration_.AnalogProfile) && configuration_.AllDescendantTargets.Contains(configuration))
                        {
                            foreach (var group in configuration_.Targets.Cast<Group>())
                            {
                                // The group must contain this output among its descendant
                                // third-party outputs. Otherwise the next group of the controller
                                // is tried.
                                if (group.DescendantThirdPartyOutputs.Contains(configuration))
                                {
                                    // GetLowTrim and GetHighTrim are read per group and converted
                                    // with ToPercentByte. For example, 0.1 and 0.9 give 10 and 90.
                                    var trimLow = ToPercentByte(configuration_.GetLowTrim(group));
                                    var trimHigh = ToPercentByte(configuration_.GetHighTrim(group));
                                    foreach (var address in DeviceExtensions.AnalogIoControlTargets(configuration))
                                    {
                                        targetIntensities.Queue(configuration.Satellite, CommandFactory.SetTrims(address, trimLow, trimHigh));
                                    }
                                    // Leaves only the group loop. Another controlling
                                    // configuration, on this satellite or another, can still queue
                                    // its own trims for the same output.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        return targetIntensities;
    }

    /// <summary>
    /// Scales a level by 100 and truncates with the byte cast. For example, 0.5 gives 50 and 0.257
    /// gives 25.
    /// </summary>
    public static byte ToPercentByte(double level)
    {
        return (byte)(level * 100.0);
    }

    /// <summary>
    /// Builds one SetConfidence command with an entry for each of four zero-based channels. A
    /// channel covered by a LevitonDimmingPhotocell configuration gets 300. Every other channel
    /// gets 30, or 0 when the satellite is the only member of its master group.
    /// </summary>
    private static CommandPublisher GetIgnoreLowConfidenceCommand(Satellite satellite)
    {
        var channels = new CommandPublisher();
        ushort confidence;
        // Decided once for the whole satellite, so every non-photocell channel gets the same
        // value.
        var ignoreLowConfidencInTest = LocalAddressPublisher.IsSatelliteOnlyMasterGroup(satellite, satellite.AnalogInputMasterGroup);
        // The three values written: 300 for photocell ports, 30 by default, and 0 when the
        // satellite-only check holds.
        var IO = 300;
        var metroConfidence = 30;
        var dmxConfidence = 0;
        var confidenceArray = new List<Tuple<int, ushort>>();
        // i is the zero-based channel, and it advances either by one or by the number of ports a
        // photocell configuration uses. Example: a photocell whose FirstPortNumber is 2 and that
        // uses port 2 gives (0,30), (1,300), (2,30), (3,30).
        var i = 0;
        while (i < 4)
        {
            // Only a configuration whose first port equals i + 1 is found, so a photocell is
            // noticed only when i lands on its first port.
            var configMetro = satellite.AnalogIoConfigurations.Where(c => (c.FirstPortNumber - 1 == i)).FirstOrDefault();
            if (configMetro != null && configMetro.IsLevitonDimmingPhotocell)
            {
                // Used port numbers are one-based and stored as n - 1. Each entry advances i, so
                // the photocell's later ports are not visited again.
                foreach (int n in configMetro.UsedPortNumbers)
                {
                    confidenceArray.Add(new Tuple<int, ushort>(n - 1, (ushort)IO));
                    i++;
                }
            }
            else
            {
                // Non-photocell channels, including ports with no configuration, take the shared
                // value chosen above.
                confidence = ignoreLowConfidencInTest ? (ushort)dmxConfidence : (ushort)metroConfidence;
                confidenceArray.Add(new Tuple<int, ushort>(i, confidence));
                i++;
            }
        }

        var address = new ChannelAddress(DeviceExtensions.ToDeviceParams(satellite), 0, 0, MessageInterface.OBLANIA_MESSAGE_INTERFACE.AnalogIo);
        channels.Queue(satellite, CommandFactory.SetConfidence(address, confidenceArray));

        return channels;
    }

    /// <summary>
    /// Sets output polarity for contact-closure and ganged outputs. It is active high unless
    /// OpenOrClosedMode is CLOSED. A contact-closure output must use exactly one port and polarity
    /// goes to its first Oblania channel. A ganged output must use exactly two ports and polarity
    /// goes to its second channel.
    /// </summary>
    private static CommandPublisher GetCCOutPolarityCommands(Satellite satellite)
    {
        var cmdCollection = new CommandPublisher();
        foreach (var ioConfig in satellite.AnalogIoConfigurations)
        {
            // Only CLOSED turns active high off. Any other mode keeps it on.
            var activeHigh = true;
            if (ioConfig.OpenOrClosedMode == OpenClosedMode.CLOSED)
            {
                activeHigh = false;
            }

            var address = new ChannelAddress(DeviceExtensions.ToDeviceParams(satellite), 0, 0, MessageInterface.OBLANIA_MESSAGE_INTERFACE.AnalogIo);
            // The contact-closure check comes before the ganged check, so a configuration flagged
            // as both is treated as contact closure.
            if (ioConfig.IsContactClosureOutput)
            {
                // Any other port count throws and aborts the whole satellite build.
                if (ioConfig.NumberOfPorts != 1)
                {
                    throw new Exception("GetCCOutPolarityCommands: Only one port should be used!");
                }
                cmdCollection.Queue(satellite, CommandFactory.SetOutputPolarity(address, (uint)ioConfig.OblaniaChannels[0], activeHigh));
            }
            else if (ioConfig.IsAGangedOutput)
            {
                if (ioConfig.NumberOfPorts != 2)
                {
                    throw new Exception("GetCCOutPolarityCommands: Two ports should be used!");
                }
                // Index 1 is used because a ganged output must have exactly two ports, so
                // OblaniaChannels is expected to hold a second entry.
                cmdCollection.Queue(satellite, CommandFactory.SetOutputPolarity(address, (uint)ioConfig.OblaniaChannels[1], activeHigh));
            }
        }
        return cmdCollection;
    }

    /// <summary>
    /// Queues one Calibrate command on the satellite's AnalogIo interface. It is the last builder
    /// merged in BuildSatelliteCommands.
    /// </summary>
    private static CommandPublisher GetInputIntensityLimitsCommands(Satellite satellite)
    {
        var retVal = new CommandPublisher();
        var address = new ChannelAddress(DeviceExtensions.ToDeviceParams(satellite), 0, 0, MessageInterface.OBLANIA_MESSAGE_INTERFACE.AnalogIo);
        retVal.Queue(satellite, CommandFactory.Calibrate(address));
        return retVal;
    }

    /// <summary>
    /// Queues SetResetDimmerOnEmergency(false), only when the satellite and lamps meet the 1.7C
    /// requirement. Otherwise it returns an empty publisher.
    /// </summary>
    private static CommandPublisher GetResetDimmerOnEmergencyCommands(Satellite satellite)
    {
        var retList = new CommandPublisher();
        if (DeviceRequirementExtensions.SatelliteAndLampsEmberAtLeast1_7C(satellite))
        {
            var address = new ChannelAddress(DeviceExtensions.ToDeviceParams(satellite), 0, 0, MessageInterface.OBLANIA_MESSAGE_INTERFACE.AnalogIo);
            retList.Queue(satellite, CommandFactory.SetResetDimmerOnEmergency(address, false));
        }
        return retList;
    }

    /// <summary>
    /// Pairs the two ports of each dimmer-control configuration with SetChannelConfiguration. On
    /// controllers at 1.15.1 or later, it also sets one configuration value for the whole
    /// satellite.
    /// </summary>
    private static CommandPublisher GetAnalogIoCommands(Satellite satellite)
    {
        var retList = new CommandPublisher();

        foreach (var config in satellite.AnalogIoConfigurations)
        {
            if (config.AnalogProfile == AnalogProfile.DimmerControl || config.AnalogProfile == AnalogProfile.DimmerControlLevName)
            {
                ushort firstChannel = GetChannelNum(config.FirstPortNumber);
                // The second port is FirstPortNumber + 1 made zero-based. For example,
                // FirstPortNumber 3 gives first channel 2 in the address and second channel 3 as
                // the value.
                uint secondChannel = GetChannelNum(config.FirstPortNumber + 1);
                var channel = new ChannelAddress(DeviceExtensions.ToDeviceParams(satellite), firstChannel, 0, MessageInterface.OBLANIA_MESSAGE_INTERFACE.AnalogIo);
                retList.Queue(satellite, CommandFactory.SetChannelConfiguration(channel, secondChannel));
            }
        }

        if (DeviceRequirementExtensions.SatelliteControllerAtLeast1_15_1(satellite))
        {
            // The value is 30000 when the satellite is dimmer-only, otherwise 0.
            uint configurationValue = IsDimmerOnlySatellite(satellite) ? 30000u : 0u;
            var address = new ChannelAddress(DeviceExtensions.ToDeviceParams(satellite));
            retList.Queue(satellite, CommandFactory.SetConfigurationValue(address, configurationValue));
        }

        return retList;
    }

    /// <summary>
    /// True when at least one configuration is DimmerControl or DimmerControlLevName and no other
    /// configuration passes IsTargetableProfile. An empty configuration list gives false.
    /// </summary>
    private static bool IsDimmerOnlySatellite(Satellite satellite)
    {
        var anyDimmer = satellite.AnalogIoConfigurations.Any(x => IsDimmerControlProfile(x));
        var anyOtherTarget = satellite.AnalogIoConfigurations.Any(x => !IsDimmerControlProfile(x) && IsTargetableProfile(x.IoDirection, x.AnalogProfile));

        return anyDimmer && !anyOtherTarget;
    }

    /// <summary>
    /// Groups the two dimmer-control profiles that several helpers treat alike.
    /// </summary>
    private static bool IsDimmerControlProfile(AnalogIoConfiguration config)
    {
        return config.AnalogProfile == AnalogProfile.DimmerControl || config.AnalogProfile == AnalogProfile.DimmerControlLevName;
    }

    /// <summary>
    /// Writes all seven channel fields into the caller's info through ref, so GetChannelInfos can
    /// fill a fresh AnalogChannelInfo in one call.
    /// </summary>
    private static void SetChannelInfo(byte port, byte label, StatusCodes.TAIOChannelInterface channelInterface, StatusCodes.TAIOChannelDirection direction,
        StatusCodes.TAIOChannelFixture fixture, ChannelResetPolicy resetPolicy, VoltageRange voltageRange, ref AnalogChannelInfo info)
    {
        info.Port = port;
        info.Label = label;
        info.Interface = channelInterface;
        info.Direction = direction;
        info.Fixture = fixture;
        info.ResetPolicy = resetPolicy;
        info.VoltageRange = voltageRange;
    }

    /// <summary>
    /// Returns one channel info per fixture entry of the configuration, in port order from
    /// FirstPortNumber. Example: Dim at port 3 yields a single info with Port 2, fixture Dim and a
    /// reset policy from GetResetPolicy. A DimmerControl configuration gives one info, because only
    /// its first port gets a fixture.
    /// </summary>
    private static List<AnalogChannelInfo> GetChannelInfos(AnalogIoConfiguration config)
    {
        var direction = GetIODirection(config);
        var fixtures = GetChannelFixtures(config);
        var label = GetLabeledAddress(config);
        var infos = new List<AnalogChannelInfo>();
        // portNumber walks the same consecutive keys that GetChannelFixtures adds, starting at
        // FirstPortNumber. The foreach only controls the count, and fixtures[portNumber] fetches
        // the matching entry.
        var portNumber = config.FirstPortNumber;
        foreach (var entry in fixtures)
        {
            var channelInterface = GetInputChannelInterface(config, portNumber);
            var voltageRange = GetGangedDriverInformation(config, channelInterface);
            var info = new AnalogChannelInfo();
            // The port is made zero-based for the device. The label from GetLabeledAddress stays
            // one-based, or 0 for non-targetable profiles.
            SetChannelInfo(GetChannelNum(portNumber), label, channelInterface, direction, fixtures[portNumber], GetResetPolicy(config, portNumber), voltageRange, ref info);
            infos.Add(info);
            portNumber++;
        }
        return infos;
    }

    /// <summary>
    /// Maps each used one-based port to a fixture. Outputs get Unconfigured on the first port and
    /// on the second when ganged. Inputs are handled per profile, each with a required port count,
    /// and a mismatch throws. Profiles not listed throw NotSupportedException.
    /// </summary>
    private static Dictionary<uint, StatusCodes.TAIOChannelFixture> GetChannelFixtures(AnalogIoConfiguration config)
    {
        var fixtures = new Dictionary<uint, StatusCodes.TAIOChannelFixture>();
        if (config.IsOutput)
        {
            fixtures.Add(config.FirstPortNumber, StatusCodes.TAIOChannelFixture.eAIO_Unconfigured);
            if (config.IsAGangedOutput)
            {
                fixtures.Add(config.FirstPortNumber + 1, StatusCodes.TAIOChannelFixture.eAIO_Unconfigured);
            }
        }
        else
        {
            // Example: CCToBinOutO with FirstPortNumber 1 and four ports gives 1 → Channel1, 2 →
            // Channel2, 3 → Channel3, 4 → Trigger.
            switch (config.AnalogProfile)
            {
                // An input linked to a keypad's button is a one-port trigger, as the triac dim input.
                case AnalogProfile.KeypadLightLinked:
                case AnalogProfile.ButtonLEDFeedbackLogicTrigger:
                case AnalogProfile.TriacDim:
                    if (config.NumberOfPorts != 1)
                    {
                        throw new Exception("Invalid number of port groups for profile");
                    }
                    fixtures.Add(config.FirstPortNumber, StatusCodes.TAIOChannelFixture.eAIO_Trigger);
                    break;
                case AnalogProfile.Dim:
                    if (config.NumberOfPorts != 1)
                    {
                        throw new Exception("Invalid number of port groups for profile");
                    }
                    fixtures.Add(config.FirstPortNumber, StatusCodes.TAIOChannelFixture.eAIO_Dim);
                    break;
                case AnalogProfile.CCToBinOutC:
                    if (config.NumberOfPorts != 3)
                    {
                        throw new Exception("Invalid number of port groups for profile");
                    }
                    fixtures.Add(config.FirstPortNumber, StatusCodes.TAIOChannelFixture.eAIO_Channel1);
                    fixtures.Add(config.FirstPortNumber + 1, StatusCodes.TAIOChannelFixture.eAIO_Channel2);
                    fixtures.Add(config.FirstPortNumber + 2, StatusCodes.TAIOChannelFixture.eAIO_Channel3);
                    break;
                case AnalogProfile.CCToBinOutO:
                    if (config.NumberOfPorts != 4)
                    {
                        throw new Exception("Invalid number of port groups for profile");
                    }
                    fixtures.Add(config.FirstPortNumber, StatusCodes.TAIOChannelFixture.eAIO_Channel1);
                    fixtures.Add(config.FirstPortNumber + 1, StatusCodes.TAIOChannelFixture.eAIO_Channel2);
                    fixtures.Add(config.FirstPortNumber + 2, StatusCodes.TAIOChannelFixture.eAIO_Channel3);
                    fixtures.Add(config.FirstPortNumber + 3, StatusCodes.TAIOChannelFixture.eAIO_Trigger);
                    break;
                case AnalogProfile.CCToBinOutE:
                    if (config.NumberOfPorts != 4)
                    {
                        throw new Exception("Invalid number of port groups for profile");
                    }
                    fixtures.Add(config.FirstPortNumber, StatusCodes.TAIOChannelFixture.eAIO_Channel1);
                    fixtures.Add(config.FirstPortNumber + 1, StatusCodes.TAIOChannelFixture.eAIO_Channel2);
                    fixtures.Add(config.FirstPortNumber + 2, StatusCodes.TAIOChannelFixture.eAIO_Channel3);
                    fixtures.Add(config.FirstPortNumber + 3, StatusCodes.TAIOChannelFixture.eAIO_Channel4);
                    break;
                case AnalogProfile.BinaryInSwitch:
                    if (config.NumberOfPorts != 1)
                    {
                        throw new Exception("Invalid number of port groups for profile");
                    }
                    fixtures.Add(config.FirstPortNumber, StatusCodes.TAIOChannelFixture.eAIO_Switch);
                    break;
                case AnalogProfile.BinaryInScene:
                    if (config.NumberOfPorts != 2)
                    {
                        throw new Exception("Invalid number of port groups for profile");
                    }
                    fixtures.Add(config.FirstPortNumber, StatusCodes.TAIOChannelFixture.eAIO_Switch);
                    fixtures.Add(config.FirstPortNumber + 1, StatusCodes.TAIOChannelFixture.eAIO_Trigger);
                    break;
                case AnalogProfile.CCToBinOutV:
                    if (config.NumberOfPorts != 3)
                    {
                        throw new Exception("Invalid number of port groups for profile");
                    }
                    fixtures.Add(config.FirstPortNumber, StatusCodes.TAIOChannelFixture.eAIO_Switch);
                    fixtures.Add(config.FirstPortNumber + 1, StatusCodes.TAIOChannelFixture.eAIO_Scene);
                    fixtures.Add(config.FirstPortNumber + 2, StatusCodes.TAIOChannelFixture.eAIO_Trigger);
                    break;
                case AnalogProfile.EmergencyLight:
                    if (config.NumberOfPorts != 1)
                    {
                        throw new Exception("Invalid number of port groups for profile");
                    }
                    fixtures.Add(config.FirstPortNumber, StatusCodes.TAIOChannelFixture.eAIO_Emergency);
                    break;
                // Both dimmer-control profiles need two ports, but only the first port gets a
                // fixture. The second port is paired later by GetAnalogIoCommands.
                case AnalogProfile.DimmerControl:
                case AnalogProfile.DimmerControlLevName:
                    if (config.NumberOfPorts != 2)
                    {
                        throw new Exception("Invalid number of port groups for profile");
                    }
                    fixtures.Add(config.FirstPortNumber, StatusCodes.TAIOChannelFixture.eAIO_Trigger);
                    break;
                case AnalogProfile.LevitonDimmingPhotocell:
                case AnalogProfile.DimmingPhotocell:
                case AnalogProfile.AreaController:
                case AnalogProfile.DaylightHarvest:
                case AnalogProfile.DaylightHarvestNoSchedule:
                case AnalogProfile.ExternalOLCTTrigger:
                case AnalogProfile.ThreeEightyToTwelveVolt:
                case AnalogProfile.MasterBrightnessControlCAM:
                case AnalogProfile.AnalogPowerStatus:
                case AnalogProfile.EmergencyModeMonitor:
                case AnalogProfile.EmergencyLightCAMFloorPlan:
                case AnalogProfile.MasterBrightnessControl:
                    // Level-type profiles are delegated. The result replaces the empty dictionary
                    // rather than being merged into it.
                    fixtures = GetLevelChannelFixtures(config);
                    break;
                default:
                    throw new NotSupportedException();
            }
        }
        return fixtures;
    }

    /// <summary>
    /// Gives every port of a level-type profile the same fixture: Photocell for the two photocell
    /// profiles and Level for the rest. The configured port count must equal the count expected for
    /// the profile.
    /// </summary>
    private static Dictionary<uint, StatusCodes.TAIOChannelFixture> GetLevelChannelFixtures(AnalogIoConfiguration config)
    {
        var fixtures = new Dictionary<uint, StatusCodes.TAIOChannelFixture>();
        int numberOfPorts;
        var fixture = StatusCodes.TAIOChannelFixture.eAIO_Level;
        // Expected port counts: one for most profiles, two for DaylightHarvest, three for
        // DaylightHarvestNoSchedule and four for ExternalOLCTTrigger.
        switch (config.AnalogProfile)
        {
            case AnalogProfile.AreaController:
            case AnalogProfile.ThreeEightyToTwelveVolt:
            case AnalogProfile.MasterBrightnessControlCAM:
            case AnalogProfile.AnalogPowerStatus:
            case AnalogProfile.EmergencyModeMonitor:
            case AnalogProfile.EmergencyLightCAMFloorPlan:
            case AnalogProfile.MasterBrightnessControl:
                numberOfPorts = 1;
                break;
            case AnalogProfile.LevitonDimmingPhotocell:
            case AnalogProfile.DimmingPhotocell:
                fixture = StatusCodes.TAIOChannelFixture.eAIO_Photocell;
                numberOfPorts = 1;
                break;
            case AnalogProfile.DaylightHarvest:
                numberOfPorts = 2;
                break;
            case AnalogProfile.DaylightHarvestNoSchedule:
                numberOfPorts = 3;
                break;
            case AnalogProfile.ExternalOLCTTrigger:
                numberOfPorts = 4;
                break;
            // An unlisted profile expects zero ports. It throws unless NumberOfPorts is also 0, in
            // which case an empty dictionary is returned.
            default:
                numberOfPorts = 0;
                break;
        }

        if (numberOfPorts != config.NumberOfPorts)
        {
            throw new Exception("Invalid number of port groups for profile");
        }

        // Keys run from FirstPortNumber upward. For example, DaylightHarvest at port 2 gives ports
        // 2 and 3, both Level.
        for (uint i = 0; i < config.NumberOfPorts; i++)
        {
            fixtures.Add(config.FirstPortNumber + i, fixture);
        }
        return fixtures;
    }

    /// <summary>
    /// Chooses the mode, enable, source and level function values for one port from its direction
    /// and interface. It then queues four commands in that order, addressed to the satellite's
    /// AnalogIo interface with the zero-based channel. An interface not handled for the direction
    /// throws NotSupportedException.
    /// </summary>
    private static CommandPublisher GetChannelFunctionCommands(Satellite satellite, AnalogIoConfiguration config, uint portNumber,
        StatusCodes.TAIOChannelInterface channelInterface, StatusCodes.TAIOChannelDirection direction)
    {
        var commands = new CommandPublisher();
        uint channel = GetChannelNum(portNumber);
        // Values not set by a case stay 0. For example, an output Trigger port sends source 0 and
        // level value 0.
        uint modeFunction = 0;
        uint enableFunction = 0;
        uint sourceFunction = 0;
        uint levelFunction = 0;
        uint levelValue = 0;

        // Outputs accept only Source, Sink, DALI and Trigger. Inputs accept Source, Sink,
        // ContactClosure and Trigger.
        if (direction == StatusCodes.TAIOChannelDirection.eAIO_Output)
        {
            switch (channelInterface)
            {
                case StatusCodes.TAIOChannelInterface.eAIO_Source:
                case StatusCodes.TAIOChannelInterface.eAIO_Sink:
                case StatusCodes.TAIOChannelInterface.eAIO_DALI:
                    modeFunction = 0;
                    enableFunction = 1;
                    sourceFunction = 1;
                    levelFunction = 1;
                    levelValue = 0;
                    break;
                case StatusCodes.TAIOChannelInterface.eAIO_Trigger:
                    modeFunction = 0;
                    enableFunction = 0;
                    levelFunction = 0;
                    break;
                default:
                    throw new NotSupportedException();
            }
        }
        else
        {
            switch (channelInterface)
            {
                // An input Source port has source function 0 unless its configuration is a
                // dimmer-control profile, which sets it to 1. Its level value is 30037.
                case StatusCodes.TAIOChannelInterface.eAIO_Source:
                    modeFunction = 0;
                    enableFunction = 1;
                    sourceFunction = 0;
                    levelFunction = 1;
                    levelValue = 30037;
                    // This is the only place in the method where the configuration itself, not
                    // just the interface, changes a value.
                    if (IsDimmerControlProfile(config))
                    {
                        sourceFunction = 1;
                    }
                    break;
                case StatusCodes.TAIOChannelInterface.eAIO_Sink:
                    modeFunction = 0;
                    enableFunction = 0;
                    levelFunction = 1;
                    levelValue = 30037;
                    break;
                case StatusCodes.TAIOChannelInterface.eAIO_ContactClosure:
                    modeFunction = 0;
                    enableFunction = 0;
                    levelFunction = 0;
                    break;
                case StatusCodes.TAIOChannelInterface.eAIO_Trigger:
                    modeFunction = 0;
                    enableFunction = 1;
                    sourceFunction = 1;
                    levelFunction = 1;
                    levelValue = 27306;
                    break;
                default:
                    throw new NotSupportedException();
            }
        }

        // The channel is passed as an argument, so all four commands use channel 0 of the
        // satellite address.
        var address = new ChannelAddress(DeviceExtensions.ToDeviceParams(satellite), 0, 0, MessageInterface.OBLANIA_MESSAGE_INTERFACE.AnalogIo);
        commands.Queue(satellite, CommandFactory.SetChannelModeFunction(address, channel, modeFunction));
        commands.Queue(satellite, CommandFactory.SetChannelEnableFunction(address, channel, enableFunction));
        commands.Queue(satellite, CommandFactory.SetChannelSourceFunction(address, channel, sourceFunction));
        commands.Queue(satellite, CommandFactory.SetChannelLevelFunction(address, channel, levelFunction, levelValue));
        return commands;
    }

    /// <summary>
    /// Picks the interface from the hardware configuration: DALI for a 4-20 mA driver running the
    /// Dali profile and Trigger for other 4-20 mA use, Sink or Source for a 0-10 V driver, and
    /// ContactClosure otherwise. Two per-port overrides follow.
    /// </summary>
    private static StatusCodes.TAIOChannelInterface GetOutputChannelInterface(AnalogIoConfiguration aio, uint channel)
    {
        StatusCodes.TAIOChannelInterface result;

        // Any hardware value not named here falls to ContactClosure through the default label.
        switch (aio.AIOHardwareConfiguration)
        {
            case AioHardwareType.FourToTwentyMillampDriver:
                if (aio.AnalogProfile == AnalogProfile.Dali)
                {
                    result = StatusCodes.TAIOChannelInterface.eAIO_DALI;
                }
                else
                {
                    result = StatusCodes.TAIOChannelInterface.eAIO_Trigger;
                }
                break;
            case AioHardwareType.ZeroToTenDriver:
                {
                    if (aio.SinkOrSourceMode == SinkOrSourceMode.SINK)
                    {
                        result = StatusCodes.TAIOChannelInterface.eAIO_Sink;
                    }
                    else
                    {
                        result = StatusCodes.TAIOChannelInterface.eAIO_Source;
                    }
                }
                break;
            case AioHardwareType.ContactClosureDriver:
            default:
                result = StatusCodes.TAIOChannelInterface.eAIO_ContactClosure;
                break;
        }

        // Check exceptions
        if ((aio.AnalogProfile == AnalogProfile.DimmerControl
             || aio.AnalogProfile == AnalogProfile.DimmerControlLevName)
            && channel != aio.FirstPortNumber)
        {
            // channel here is a one-based port compared with FirstPortNumber. The second port of a
            // dimmer-control configuration is always Trigger, whatever the hardware.
            result = StatusCodes.TAIOChannelInterface.eAIO_Trigger;
        }
        else if (aio.IsAGangedOutput && channel != aio.FirstPortNumber)
        {
            // The second port of a ganged output is DALI for TriacDimGangedDALI and Trigger
            // otherwise.
            if (aio.AnalogProfile == AnalogProfile.TriacDimGangedDALI)
            {
                result = StatusCodes.TAIOChannelInterface.eAIO_DALI;
            }
            else
            {
                result = StatusCodes.TAIOChannelInterface.eAIO_Trigger;
            }
        }

        return result;
    }

    /// <summary>
    /// Trigger-style configurations get Trigger, which includes dimming profiles, 380-to-12 V,
    /// master brightness triggers, the floor-plan light and the emergency mode monitor. Targetable
    /// configurations get ContactClosure for EmergencyLight, Source for MasterBrightnessControl,
    /// and otherwise the hardware-based output interface. All remaining configurations use the
    /// output interface too.
    /// </summary>
    private static StatusCodes.TAIOChannelInterface GetInputChannelInterface(AnalogIoConfiguration aio, uint channel)
    {
        StatusCodes.TAIOChannelInterface retVal;
        // The trigger test runs first, so a configuration matching both tests is treated as a
        // trigger.
        if (IsDimmingProfile(aio.IoDirection, aio.AnalogProfile)
                || aio.AnalogProfile == AnalogProfile.ThreeEightyToTwelveVolt
                || aio.IsMasterBrightnessTrigger
                || aio.AnalogProfile == AnalogProfile.EmergencyLightCAMFloorPlan
                || aio.AnalogProfile == AnalogProfile.EmergencyModeMonitor)
        {
            retVal = StatusCodes.TAIOChannelInterface.eAIO_Trigger;
        }
        else if (IsTargetableProfile(aio.IoDirection, aio.AnalogProfile))
        {
            switch (aio.AnalogProfile)
            {
                case AnalogProfile.EmergencyLight:
                    retVal = StatusCodes.TAIOChannelInterface.eAIO_ContactClosure;
                    break;
                case AnalogProfile.MasterBrightnessControl:
                    retVal = StatusCodes.TAIOChannelInterface.eAIO_Source;
                    break;
                default:
                    retVal = GetOutputChannelInterface(aio, channel);
                    break;
            }
        }
        else
        {
            // Non-targetable, non-trigger configurations, outputs included, go through the
            // hardware mapping in GetOutputChannelInterface.
            retVal = GetOutputChannelInterface(aio, channel);
        }

        return retVal;
    }

    /// <summary>
    /// Only Trigger and DALI ports carry a ganged voltage range. On a ganged output, voltages are
    /// scaled from 0–10 into ushort, so 5.0 gives 32767.5 and truncates to 32767, and the first
    /// argument is 1. A non-ganged output gets 0 with zero voltages. Every other interface gets
    /// NoVoltageRange.
    /// </summary>
    private static VoltageRange GetGangedDriverInformation(AnalogIoConfiguration aio, StatusCodes.TAIOChannelInterface channelInterface)
    {
        switch (channelInterface)
        {
            case StatusCodes.TAIOChannelInterface.eAIO_Trigger:
            case StatusCodes.TAIOChannelInterface.eAIO_DALI:
                if (aio.IsAGangedOutput)
                {
                    // The on and off values are passed to GangedVoltageRange in on, off order,
                    // although they are computed off first.
                    var gangedOffVoltage = (ushort)(aio.GangedOutputOffVoltage / 10.0 * ushort.MaxValue);
                    var gangedOnVoltage = (ushort)(aio.GangedOutputOnVoltage / 10.0 * ushort.MaxValue);
                    return new GangedVoltageRange(1, gangedOnVoltage, gangedOffVoltage);
                }
                return new GangedVoltageRange(0, 0, 0);
            default:
                return new NoVoltageRange();
        }
    }

    /// <summary>
    /// The label is the one-based first port for targetable configurations and 0 for all others.
    /// </summary>
    private static byte GetLabeledAddress(AnalogIoConfiguration config)
    {
        if (IsTargetableProfile(config.IoDirection, config.AnalogProfile))
        {
            return (byte)(config.FirstPortNumber);
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Only Input maps to the input direction. Any other IoDirection is sent as output.
    /// </summary>
    private static StatusCodes.TAIOChannelDirection GetIODirection(AnalogIoConfiguration config)
    {
        if (config.IoDirection == eIoDirection.Input)
        {
            return StatusCodes.TAIOChannelDirection.eAIO_Input;
        }
        else
        {
            return StatusCodes.TAIOChannelDirection.eAIO_Output;
        }
    }

    /// <summary>
    /// Pairs the configuration's first Oblania channel with this port's distance from the first
    /// port. For example, FirstPortNumber 3 and port 4 give offset 1. Both values are cast to byte.
    /// </summary>
    private static PortOffsetPolicy GetPortOffsetPolicy(AnalogIoConfiguration config, uint port)
    {
        var firstChannel = (byte)GetFirstChannel(config);
        var offset = (byte)(port - config.FirstPortNumber);
        return new PortOffsetPolicy(firstChannel, offset);
    }

    /// <summary>
    /// Outputs get NoResetPolicy. Trigger-style inputs get a delayed reset after WaitTimeSec for
    /// photocells and a port-offset policy otherwise. Targetable inputs get a timed reset for
    /// EmergencyLight and none otherwise. Anything else throws, which aborts GetChannelInfos.
    /// </summary>
    private static ChannelResetPolicy GetResetPolicy(AnalogIoConfiguration config, uint port)
    {
        if (config.IsOutput)
        {
            return new NoResetPolicy();
        }

        // This is the same set of trigger categories that GetTriggerNumber accepts, plus emergency
        // mode triggers.
        if (IsDimmingProfile(config.IoDirection, config.AnalogProfile) || config.IsEmergencyModeTrigger || config.IsMasterBrightnessTrigger || config.ProfileIsLinkedToKeypad || config.AnalogProfile == AnalogProfile.MasterBrightnessControl)
        {
            switch (config.AnalogProfile)
            {
                case AnalogProfile.LevitonDimmingPhotocell:
                case AnalogProfile.DimmingPhotocell:
                    // Seconds are turned into milliseconds. For example, WaitTimeSec 5 gives 5000.
                    var defaultTransitionTimeMs = config.WaitTimeSec * 1000;
                    return new DelayedResetPolicy(defaultTransitionTimeMs, StatusCodes.TAIOResetValue.SequenceValue);
                default:
                    return GetPortOffsetPolicy(config, port);
            }
        }
        else if (IsTargetableProfile(config.IoDirection, config.AnalogProfile))
        {
            // Only EmergencyLight among targetable profiles gets a timed reset, also with
            // WaitTimeSec converted to milliseconds.
            if (config.AnalogProfile == AnalogProfile.EmergencyLight)
            {
                var waitTime = config.WaitTimeSec * 1000;
                return new TimedResetPolicy(waitTime);
            }
            return new NoResetPolicy();
        }
        else
        {
            throw new Exception("Invalid AnalogIOConfiguration type!");
        }
    }

    /// <summary>
    /// Converts a one-based port to the zero-based channel the device uses. For example, port 1
    /// gives 0 and port 4 gives 3.
    /// </summary>
    private static byte GetChannelNum(uint channelNum)
    {
        return (byte)((channelNum - 1));
    }

    /// <summary>
    /// Builds the trigger record for trigger index n. Port is the first Oblania channel, Interface
    /// is AnalogIo and Channel is the state from GetTriggerState.
    /// </summary>
    private static ActionDevice GetTriggerNumber(AnalogIoConfiguration config, int n)
    {
        // Only dimming profiles, 380-to-12 V, master brightness triggers, keypad-linked profiles
        // and MasterBrightnessControl are accepted. Any other configuration throws.
        if (!IsDimmingProfile(config.IoDirection, config.AnalogProfile) && config.AnalogProfile != AnalogProfile.ThreeEightyToTwelveVolt && !config.IsMasterBrightnessTrigger && !config.ProfileIsLinkedToKeypad && config.AnalogProfile != AnalogProfile.MasterBrightnessControl)
        {
            throw new Exception("this configuration should be an AnalogInputTrigger");
        }

        var port = GetFirstChannel(config);
        var ts = GetTriggerState(config, n);

        var trigger = new ActionDevice();
        trigger.Port = port;
        trigger.Interface = StatusCodes.InterfaceType.AnalogIo;
        trigger.Channel = ts;
        return trigger;
    }

    /// <summary>
    /// Returns n unchanged, unless the configuration is a 4-20 mA driver not in CLOSED mode. In
    /// that case n is bit-inverted and masked to the port bits.
    /// </summary>
    private static ushort GetTriggerState(AnalogIoConfiguration config, int n)
    {
        ushort ts;
        if (config.OpenOrClosedMode != OpenClosedMode.CLOSED && config.AIOHardwareConfiguration == AioHardwareType.FourToTwentyMillampDriver)
        {
            var mask = GetPortMask(config);
            // Example with two ports: the mask is 3, so n 0 gives ~0 & 3 = 3 and n 1 gives ~1 & 3
            // = 2.
            ts = (ushort)(~n & mask);
        }
        else
        {
            ts = (ushort)n;
        }
        return ts;
    }

    /// <summary>
    /// Returns one low bit per port: 1, 3 and 7 for one to three ports. Any other count, including
    /// 0 or more than 4, gives 15.
    /// </summary>
    private static ushort GetPortMask(AnalogIoConfiguration config)
    {
        switch (config.NumberOfPorts)
        {
            case 1:
                return 1;
            case 2:
                return 3;
            case 3:
                return 7;
            default:
                return 15;
        }
    }

    private static ushort GetFirstChannel(AnalogIoConfiguration config)
    {
        // Takes the first entry of OblaniaChannels, which must hold at least one element.
        return config.OblaniaChannels[0];
    }

    /// <summary>
    /// Maps an input profile to the fixture type used in SetDimmerLevelTarget. The two
    /// dimmer-control profiles share types with TriacDim and Dim. Any unmapped profile, such as
    /// MasterBrightnessControl, throws, so AddDimmerLevelCommand must only see mapped profiles.
    /// </summary>
    private static StatusCodes.DmxFixtureType GetFixtureType(AnalogProfile profile)
    {
        switch (profile)
        {
            case AnalogProfile.TriacDim:
                return StatusCodes.DmxFixtureType.FLUORESCENT_DRIVER;
            case AnalogProfile.Dim:
                return StatusCodes.DmxFixtureType.ECOSYSTEM_DRIVER;
            case AnalogProfile.CCToBinOutC:
                return StatusCodes.DmxFixtureType.ZERO_TO_TEN_DRIVER;
            case AnalogProfile.CCToBinOutO:
                return StatusCodes.DmxFixtureType.FOUR_TO_TWENTY_MILLAMP_DRIVER;
            case AnalogProfile.CCToBinOutE:
                return StatusCodes.DmxFixtureType.CONT_CLOSURE_DRIVER;
            case AnalogProfile.BinaryInSwitch:
                return StatusCodes.DmxFixtureType.METAL_HALIDE_DRIVER;
            case AnalogProfile.BinaryInScene:
                return StatusCodes.DmxFixtureType.CCT_DAMP_RH_DRIVER;
            case AnalogProfile.CCToBinOutV:
                return StatusCodes.DmxFixtureType.HALOGEN_DRIVER;
            case AnalogProfile.EmergencyLight:
                return StatusCodes.DmxFixtureType.EXT_OLCT_RLY_DRIVER;
            case AnalogProfile.McohmEmulatorCCTRH:
                return StatusCodes.DmxFixtureType.POT_MASTER_CONTROL;
            case AnalogProfile.RawInput:
                return StatusCodes.DmxFixtureType.POT_4_20MA_DRIVER;
            case AnalogProfile.McohmEmulatorExternalOLCT:
                return StatusCodes.DmxFixtureType.POT_FLUORESCENT_DRIVER;
            case AnalogProfile.AnalogSensorInput:
                return StatusCodes.DmxFixtureType.POT_0_10V_ECOSYSTEM_DRIVER;
            case AnalogProfile.TriacDimNew:
                return StatusCodes.DmxFixtureType.POT_METAL_HALIDE_DRIVER;
            case AnalogProfile.ColorchangeDemo:
                return StatusCodes.DmxFixtureType.POT_HALOGEN_DRIVER;
            // DimmerControl reuses the TriacDim type and DimmerControlLevName reuses the Dim type.
            case AnalogProfile.DimmerControl:
                return StatusCodes.DmxFixtureType.FLUORESCENT_DRIVER;
            case AnalogProfile.DimmerControlLevName:
                return StatusCodes.DmxFixtureType.ECOSYSTEM_DRIVER;
            default:
                throw new Exception("Unsupported input profile type!!!");
        }
    }
}
#pragma warning restore 1591
