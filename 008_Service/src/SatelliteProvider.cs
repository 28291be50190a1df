/*
 * Builds the command batches that configure a satellite's DMX input and its DMX output fixtures,
 * queuing each message in a CommandPublisher against the device that must receive it. The input
 * path starts with a target message for the satellite. Only when a DMX input master group exists
 * does it add the group assignment, the output-enable flag and the per-trigger setup. Trigger
 * setup takes one of two forms chosen for the whole location: per-device setup messages closed by
 * one stream setup on the satellite, or trigger messages all queued to the satellite. The output
 * path queues a multi-fixture message, then trim and dimmer-level commands found by scanning
 * analog configurations across the location.
 */
using StatusCodes = EnumCodec;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Oblania.Controller.Helpers;
using Oblania.Data;
using Oblania.Data.Entities;
using MessageInterface = ServiceInterface;
using MessageAddress = TargetAddress;

/// <summary>
///     Utility class that builds the messages configuring the DMX input of a satellite.
/// </summary>
public static class SatelliteDmxMessages
{
    /// <summary>
    /// Creates the messages to propagate a link to a given Satellite.
    /// </summary>
    /// <param name="satellite">The satellite.</param>
    /// <param name="isLastSatellite">if set to <c>true</c> [is last satellite].</param>
    /// <returns></returns>
    public static CommandPublisher BuildSatelliteMessages(Satellite satellite, bool isLastSatellite)
    {
        // Blocks are merged in this sequence: the addressing message first, then the group
        // assignment, which is flushed before the output-enable flag and trigger setup are merged.
        var block = new CommandPublisher();

        block.MergeFrom(BuildInitialMessages(satellite));

        // Without a master group nothing else is configured, so the result holds only the initial
        // target message.
        if (null != satellite.DMXInputMasterGroup)
        {
            block.MergeFrom(AssignDmxInputMGroup(satellite));
            block.FlushQueued();
            block.MergeFrom(SetDmxTriggerCount(satellite));
            block.MergeFrom(DmxInputTriggerEntryGroups(satellite));
        }

        return block;
    }

    /// <summary>
    /// Creates the messages addressing the control target of a specified satellite.
    /// </summary>
    /// <param name="satellite">The satellite.</param>
    /// <returns></returns>
    public static CommandPublisher BuildInitialMessages(Satellite satellite)
    {
        var satelliteBlock = new CommandPublisher();

        // All three calls to SatelliteControlTarget in this class pass the same arguments, so
        // every message here addresses the satellite the same way.
        MessageAddress fixtureMessage = DeviceExtensions.SatelliteControlTarget(satellite, false, ushort.MaxValue, ushort.MaxValue);

        satelliteBlock.Queue(satellite, OblaniaMessageFactory.BuildTargetMessage(fixtureMessage));

        return satelliteBlock;
    }

    /// <summary>
    /// Rebuilds the master group's target list from the triggers: the list is cleared, then each
    /// trigger target that is not null is added in trigger order; with no master group the method
    /// does nothing.
    /// </summary>
    public static void SyncDmxTargets(Satellite satellite)
    {
        if (null != satellite.DMXInputMasterGroup)
        {
            satellite.DMXInputMasterGroup.ClearTargets();

            foreach (DmxTrigger trigger in satellite.DMXTriggers)
            {
                if (null != trigger.Target)
                {
                    satellite.DMXInputMasterGroup.AddTarget(trigger.Target);
                }
            }
        }   
    }

    #region DMX

    /// <summary>
    /// Assigns the dmxin master group.
    /// </summary>
    /// <param name="satellite">The satellite.</param>
    /// <returns></returns>
    private static CommandPublisher AssignDmxInputMGroup(Satellite satellite)
    {
        var fixtureGroup = DeviceExtensions.ToDeviceParams(satellite);

        var satelliteBlock = new CommandPublisher();

        // The satellite's own IO channel (0, 0 on the SATELLITE_IO interface) is assigned to the
        // master group's logical address; DMXInputMasterGroup must not be null, which
        // BuildSatelliteMessages checks before calling.
        MessageAddress message1 = new ChannelAddress(fixtureGroup, 0, 0, MessageInterface.OBLANIA_MESSAGE_INTERFACE.SATELLITE_IO);
        MessageAddress message2 = new GroupAddress(satellite.DMXInputMasterGroup.LogicalAddress);
        satelliteBlock.Queue(satellite, OblaniaMessageFactory.BuildFlightGroupAssignment(message1, message2));

        return satelliteBlock;
    }

    /// <summary>
    /// Sets whether the satellite has DMX output fixtures.
    /// </summary>
    /// <param name="satellite">The satellite.</param>
    /// <returns></returns>
    private static CommandPublisher SetDmxTriggerCount(Satellite satellite)
    {
        var satelliteBlock = new CommandPublisher();

        // satellite config
        var fixtureGroup = DeviceExtensions.ToDeviceParams(satellite);

        MessageAddress message1 = new ChannelAddress(fixtureGroup, 0, 0, MessageInterface.OBLANIA_MESSAGE_INTERFACE.SATELLITE_IO);
        // Nothing is counted here: the flag is true when the satellite has at least one DMX output
        // fixture and false for an empty list.
        bool message2 = satellite.DMXOutFixtures.Any();

        satelliteBlock.Queue(satellite, OblaniaMessageFactory.BuildDmxOutputEnable(message1, message2));

        return satelliteBlock;
    }

    /// <summary>
    /// Configure the DMX input triggers of the given Satellite.
    /// </summary>
    /// <param name="satellite">The satellite.</param>
    /// <returns></returns>
    private static CommandPublisher DmxInputTriggerEntryGroups(Satellite satellite)
    {
        // One choice of encoding covers every trigger of this satellite, and it depends on the
        // satellite's location as a whole, not on a single trigger.
        bool isStreaming = DeviceRequirementExtensions.LocationAllDevicesSupportFeatureAtLeast1_10A(satellite.Location);
        // A single mapper is shared by all triggers; its Payloads are read only after the loop,
        // for the closing stream setup.
        var fixtureMapper = new DmxFixtureMapper();
        
        CommandPublisher fixtureEntryBlocks = new CommandPublisher();
        MessageAddress satelliteTarget = DeviceExtensions.SatelliteControlTarget(satellite, false, ushort.MaxValue, ushort.MaxValue);

        // Triggers without a target are skipped, and the rest go in ascending StartChannel order,
        // so triggers at channels 10 and 1 are handled as 1, then 10.
        foreach (
            DmxTrigger fixtureContentEntry in satellite.DMXTriggers.Where(entry => !(entry.Target == null)).OrderBy(entry => entry.StartChannel)
            )
        {
            ushort dmxChannel = (ushort)fixtureContentEntry.StartChannel;
            DmxFixtureTypes type = (DmxFixtureTypes)fixtureContentEntry.Profile;

            // Base options come from the profile and the three flags below are OR'ed on top; with
            // both trigger switches set and the version check passing, all three are added to
            // whatever the profile already sets.
            DmxFixtureConfig options = LampDefinitions.GetFixtureConfig(type);
            if (fixtureContentEntry.BrightnessOverrideEnable)
            {
                options.Options |= StatusCodes.DmxOptions.BrightnessOverride;
            }
            if (fixtureContentEntry.AlwaysApplyEnable)
            {
                options.Options |= StatusCodes.DmxOptions.AlwaysApply;
            }
            if (DeviceRequirementExtensions.SatelliteAndLampsEmberAtLeast1_7D(satellite))
            {
                options.Options |= StatusCodes.DmxOptions.SixChannelModeOn;
            }

            // A group target fans out: in streaming mode one setup per descendant emitter,
            // otherwise one trigger to the satellite; its analog and dimmer third-party outputs
            // are then handled below in both modes.
            if (fixtureContentEntry.Target.GroupType == GroupType.Group)
            {
                var groupFlightAddress = new GroupAddress(
                    ((Group) fixtureContentEntry.Target).LogicalAddress);

                if (isStreaming)
                {
                    // The group address is mapped once, and that same mapped part is sent to every
                    // emitter, each addressed through its own control target and queued to its
                    // parent ZigBee device.
                    var acnStreamPart1 = fixtureMapper.MapFixture(options, dmxChannel, groupFlightAddress);
                    foreach (Emitter mbEmitter in ((Group) fixtureContentEntry.Target).DescendantEmitters)
                    {
                        var cloudFixtureGroup = DeviceExtensions.EmitterControlTarget(mbEmitter);

                        fixtureEntryBlocks.Queue(mbEmitter.ParentZigBeeDevice,
                            OblaniaMessageFactory.BuildDmxSetup(cloudFixtureGroup, acnStreamPart1));
                    }
                }
                else
                {
                    fixtureEntryBlocks.Queue(satellite,
                        OblaniaMessageFactory.BuildDmxTrigger(satelliteTarget, groupFlightAddress, options, dmxChannel));
                }

                List<ContentTarget> thirdPartyOutputs = ((Group) fixtureContentEntry.Target).DescendantThirdPartyOutputs;

                foreach (AnalogIoConfiguration analogSet in thirdPartyOutputs.OfType<AnalogIoConfiguration>())
                {
                    // An analog configuration can yield several channel addresses; each gets its
                    // own setup or trigger with the same options and start channel.
                    ISet<ChannelAddress> flightSets = DeviceExtensions.AnalogIoControlTargets(analogSet);
                    foreach (ChannelAddress flightSet in flightSets)
                    {
                        if (isStreaming)
                        {
                            var part1 = fixtureMapper.MapFixture(options, dmxChannel, flightSet);
                            // Streaming setups go to the satellite owning the analog
                            // configuration, which need not be the satellite whose trigger this
                            // is.
                            fixtureEntryBlocks.Queue(
                                analogSet.Satellite,
                                OblaniaMessageFactory.BuildDmxSetup(
                                    flightSet,
                                    part1));
                        }
                        else
                        {
                            fixtureEntryBlocks.Queue(
                                satellite,
                                OblaniaMessageFactory.BuildDmxTrigger(
                                    satelliteTarget,
                                    flightSet,
                                    options,
                                    dmxChannel));
                        }
                    }
                }

                foreach (Dimmer dimmer in thirdPartyOutputs.OfType<Dimmer>())
                {
                    ChannelAddress dimmerAddress = DeviceExtensions.DimmerControlTarget(dimmer);
                    if (isStreaming)
                    {
                        var part1 = fixtureMapper.MapFixture(options, dmxChannel, dimmerAddress);
                        // In streaming mode the dimmer's own device receives the setup; in trigger
                        // mode the satellite is told to drive the dimmer address.
                        fixtureEntryBlocks.Queue(
                            dimmer.Device,
                            OblaniaMessageFactory.BuildDmxSetup(
                                dimmerAddress,
                                part1));
                    }
                    else
                    {
                        fixtureEntryBlocks.Queue(
                            satellite,
                            OblaniaMessageFactory.BuildDmxTrigger(
                                satelliteTarget,
                                dimmerAddress,
                                options,
                                dmxChannel));
                    }
                }
            }
            else if (fixtureContentEntry.Target.GroupType == GroupType.AnalogIoConfiguration)
            {
                ISet<ChannelAddress> flightSets =
                    DeviceExtensions.AnalogIoControlTargets((AnalogIoConfiguration) fixtureContentEntry.Target);
                foreach (ChannelAddress flightSet in flightSets)
                {
                    if (isStreaming)
                    {
                        var part1 = fixtureMapper.MapFixture(options, dmxChannel, flightSet);
                        fixtureEntryBlocks.Queue(
                            ((AnalogIoConfiguration) fixtureContentEntry.Target).Satellite,
                            OblaniaMessageFactory.BuildDmxSetup(
                                flightSet,
                                part1));
                    }
                    else
                    {
                        fixtureEntryBlocks.Queue(
                            satellite,
                            OblaniaMessageFactory.BuildDmxTrigger(
                                satelliteTarget,
                                flightSet,
                                options,
                                dmxChannel));
                    }
                }
            }
            else if (fixtureContentEntry.Target.GroupType == GroupType.Dimmer)
            {
                var logicalAddressFactory = DeviceExtensions.DimmerControlTarget((Dimmer)fixtureContentEntry.Target);

                if (isStreaming)
                {
                    var part1 = fixtureMapper.MapFixture(options, dmxChannel, logicalAddressFactory);
                    fixtureEntryBlocks.Queue(
                        ((Dimmer)fixtureContentEntry.Target).Device,
                        OblaniaMessageFactory.BuildDmxSetup(
                            logicalAddressFactory,
                            part1));
                }
                else
                {
                    fixtureEntryBlocks.Queue(
                        satellite,
                        OblaniaMessageFactory.BuildDmxTrigger(
                            satelliteTarget,
                            logicalAddressFactory,
                            options,
                            dmxChannel));
                }
            }
            else
            {
                // Any other target type aborts the whole build, and the messages queued so far are
                // not returned.
                throw new Exception("Unsupported content target!");
            }
        }

        // do not include this element if we are not in streaming mode

        if (isStreaming)
        {
            // Queued after the loop, so it carries the mapper's Payloads only once every
            // MapFixture call has run; trigger mode sends no such message.
            fixtureEntryBlocks.Queue(satellite,
                OblaniaMessageFactory.BuildDmxStreamSetup(satelliteTarget, fixtureMapper.Payloads));
        }

        return fixtureEntryBlocks;
    }

    #endregion
}


/// <summary>
///     Utility class that builds the messages configuring the DMX output fixtures of a satellite.
/// </summary>
public static class SatelliteOutputMessages
{
    /// <summary>
    ///     Builds the output fixture messages of the satellite.
    /// </summary>
    /// <param name="satellite">The satellite.</param>
    /// <returns></returns>
    public static CommandPublisher BuildFixtureMessages(Satellite satellite)
    {
        // The multi-fixture action list is queued for the satellite, the app-level trim and dimmer
        // commands are merged after it, and the block is then flushed.
        var satelliteBlock = new CommandPublisher();

        satelliteBlock.Queue(satellite, Adjust3rdPartySatelliteFlight(satellite));
        satelliteBlock.MergeFrom(Adjust3rdPartySatelliteForApp(satellite));
        satelliteBlock.FlushQueued();

        return satelliteBlock;
    }

    /// <summary>
    ///     Creates the multi-fixture message for the DMX output fixtures of the satellite.
    /// </summary>
    /// <param name="satellite">The satellite.</param>
    /// <returns></returns>
    private static List<ActionItem> Adjust3rdPartySatelliteFlight(Satellite satellite)
    {
        // configure lamps to go to 3rd party
        HashSet<Tuple<ushort, FixtureKey>> channelList =
            new HashSet<Tuple<ushort, FixtureKey>>();
        // Each output fixture adds one pair: its channel and a key built from two masks of its
        // profile offsets. Fixtures whose profile yields no offsets are left out, and the HashSet
        // stores an equal pair only once.
        foreach (DmxOutFixture item in satellite.DMXOutFixtures)
        {
            ushort dmxSlot = item.DMXSlot;
            DmxFixtureTypes profile = item.Profile;
            ushort kansProt = item.OblaniaChannel;

            // dmxSlot is passed by ref, so the lookup may change this local copy; only the two
            // masks of the result are used afterwards.
            var options = LampDefinitions.GetCommandOffsets(profile, ref dmxSlot,
                StatusCodes.SetLampStateOptions.All);

            if (null != options)
            {
                var val = new FixtureKey(options.DriverConfigMask, options.MsbTrimMask);
                var tuple = new Tuple<ushort, FixtureKey>(kansProt, val);
                channelList.Add(tuple);
            }
        }

        // With no output fixtures the set is empty and is still passed to BuildMultiFixture.
        return MessageSetBuilder.BuildMultiFixture(
            DeviceExtensions.SatelliteControlTarget(satellite, false, ushort.MaxValue, ushort.MaxValue), channelList);
    }

    /// <summary>
    ///     Adjust 3rd party content linked to the satellite with an app call controlling 3rd party.
    /// </summary>
    /// <param name="satellite">The satellite.</param>
    /// <returns></returns>
    private static CommandPublisher Adjust3rdPartySatelliteForApp(Satellite satellite)
    {
        CommandPublisher s1block = new CommandPublisher();
        {
            // For every output fixture, every satellite in the location, this one included, is
            // scanned for analog configurations whose profile is targetable and whose descendant
            // targets include the fixture.
            foreach (DmxOutFixture item in satellite.DMXOutFixtures)
            {
                foreach (var loc2Satellite in satellite.Location.Satellites)
                {
                    foreach (AnalogIoConfiguration outputCfg in loc2Satellite.AnalogIoConfigurations)
                    {
                        if (!AnalogCommandBuilder.IsTargetableProfile(outputCfg.IoDirection, outputCfg.AnalogProfile))
                            continue;
                        if (!outputCfg.AllDescendantTargets.Contains(item))
                            continue;
                        
                        // The trim below is addressed to the fixture's channel and queued to the
                        // fixture's own satellite, while the configuration's satellite is passed
                        // to the dimmer-level call.
                        var tptsChan = DeviceExtensions.DmxFixtureControlTarget(item);
                        var s2tc = item.Satellite;
                        AnalogCommandBuilder.AddDimmerLevelCommand(s1block, loc2Satellite, outputCfg, tptsChan, s2tc);
                        
                        // Every target of the configuration is cast to Group, so a target of
                        // another type makes Cast throw; the first group holding the fixture
                        // supplies the trims.
                        foreach (var group in outputCfg.Targets.Cast<Group>())
                        {
                            if (group.DescendantThirdPartyOutputs.Contains(item))
                            {
                                // Both trims for that group are converted to percent bytes before
                                // the trim message is built.
                                byte lowTr = AnalogCommandBuilder.ToPercentByte(outputCfg.GetLowTrim(group));
                                byte highTr = AnalogCommandBuilder.ToPercentByte(outputCfg.GetHighTrim(group));
                                s1block.Queue(s2tc, TrimMessageFactory.BuildTrim(tptsChan, lowTr, highTr));
                                break;
                            }
                        }

                        // Leaves the configuration loop after the first match, so each satellite
                        // makes at most one dimmer-level call and one trim per fixture; the
                        // remaining satellites are still scanned.
                        break;
                    }
                }
            }
        }
        return s1block;
    }
}
