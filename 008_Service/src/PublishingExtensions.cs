/*
 * Builds CommandPublisher batches for keypads, satellites, DMX fixtures, dimmers and whole
 * locations by merging the output of separate builders into one publisher. The location path first
 * resyncs master-group targets for satellites, keypads and time triggers. It then turns on a
 * photosensor control cache and merges device, metadata, addressing, emitter, trigger, keypad,
 * scene, satellite, lamp, hub, dimmer and analog messages before turning the cache off. Several
 * methods call FlushQueued between stages, so which merges come before or after those calls is
 * part of the output order. A single satellite falls back to a full location publish when
 * SatelliteAndLampsEmberAtLeast1_12C holds and it has analog input intensity profiles.
 */
using ButtonType = Oblania.Data.Entities.EnumKeypadButtonType;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Oblania.Data;
using Oblania.Data.Entities;

/// <summary>
/// Creates CommandPublisher objects for all kinds of publish-methods and types of objects.
/// </summary>
public static partial class PublishingExtensions
{
    /// <summary>
    /// Publishes setup for the keypad and every keypad in its tree, then republishes each satellite
    /// whose analog IO configuration is linked to one of those keypads. Example: keypad A whose
    /// tree holds B, with one configuration linked to B, yields setup for A and B plus that
    /// configuration's satellite.
    /// </summary>
    public static CommandPublisher CreateKeypadMessages(this Keypad keypad)
    {
        var publisher = new CommandPublisher();
        List<Keypad> keypads = keypad.GetKeypadsInTree().ToList();
        // The keypad itself is appended so configurations linked directly to it are matched by the
        // Contains check below.
        keypads.Add(keypad);
        publisher.MergeFrom(CreateKeypadSetupMessages(keypads, false));

        // A set, so a satellite with several linked configurations is published once.
        var linkedSatellites = new HashSet<Satellite>();
        foreach (AnalogIoConfiguration configuration in keypad.Location.AnalogIoConfigurations)
        {
            if (configuration.ProfileIsLinkedToKeypad && configuration.LinkedKeypad != null && keypads.Contains(configuration.LinkedKeypad))
            {
                linkedSatellites.Add(configuration.Satellite);
            }
        }
        if (linkedSatellites.Any())
        {
            publisher.MergeFrom(CreateSatelliteListMessages(linkedSatellites, true));
        }
        return publisher;
    }

    /// <summary>
    /// Two passes over the sequence: analog commands for every satellite, a FlushQueued, then DMX
    /// and fixture messages for each. A lazily built sequence is therefore enumerated twice.
    /// </summary>
    public static CommandPublisher CreateSatelliteMessages(this IEnumerable<Satellite> satellites, bool publishAll = false, bool publishGroups = false)
    {
        var publisher = new CommandPublisher();
        foreach (Satellite satellite in satellites)
        {
            publisher.MergeFrom(AnalogCommandBuilder.BuildSatelliteCommands(satellite, publishAll, publishGroups));
        }
        publisher.FlushQueued();
        foreach (Satellite satellite in satellites)
        {
            publisher.MergeFrom(SatelliteDmxMessages.BuildSatelliteMessages(satellite, publishAll));
            publisher.MergeFrom(SatelliteOutputMessages.BuildFixtureMessages(satellite));
        }
        return publisher;
    }

    public static CommandPublisher CreateDmxFixtureMessages(this IEnumerable<DmxOutFixture> fixtures)
    {
        var publisher = new CommandPublisher();
        // Distinct keeps a satellite that drives several fixtures from getting its fixture
        // messages more than once.
        IEnumerable<Satellite> satellites = fixtures.Select(fixture => fixture.Satellite).Distinct();
        foreach (Satellite satellite in satellites)
        {
            publisher.MergeFrom(SatelliteOutputMessages.BuildFixtureMessages(satellite));
        }
        return publisher;
    }

    public static CommandPublisher CreateDimmerMessages(this IEnumerable<Dimmer> dimmers)
    {
        var publisher = new CommandPublisher();
        foreach (Dimmer dimmer in dimmers)
        {
            publisher.MergeFrom(DimmerCurveBuilder.BuildCurves(dimmer));
        }
        return publisher;
    }

    /// <summary>
    /// Republishes, with groups, the satellites that own the light-group targets of this
    /// satellite's DMX triggers. It then flushes and appends this satellite's own DMX messages
    /// without publishAll.
    /// </summary>
    public static CommandPublisher CreateSatelliteDmxMessages(this Satellite satellite)
    {
        var publisher = new CommandPublisher();
        IEnumerable<DmxTrigger> triggers = satellite.DMXTriggers;
        if (triggers.Any())
        {
            IEnumerable<AnalogIoConfiguration> profiles = triggers.Where(t => t.Target != null && t.Target.GroupType == GroupType.Light)
                                                                  .Select(t => t.Target as AnalogIoConfiguration);
            if (profiles.Any())
            {
                IEnumerable<Satellite> targetSatellites = profiles.Select(p => p.Satellite).Distinct();
                publisher.MergeFrom(CreateSatelliteListMessages(targetSatellites, true));
            }
        }
        // Runs even when there are no triggers, so the satellite's DMX messages always come after
        // a flush.
        publisher.FlushQueued();
        publisher.MergeFrom(SatelliteDmxMessages.BuildSatelliteMessages(satellite, false));
        return publisher;
    }

    public static CommandPublisher CreateSatelliteListMessages(this IEnumerable<Satellite> satellites, bool publishGroups = false)
    {
        var publisher = new CommandPublisher();
        foreach (Satellite satellite in satellites)
        {
            publisher.MergeFrom(CreateSatelliteMessage(satellite, publishGroups));
        }
        return publisher;
    }

    /// <summary>
    /// Chooses between a full location publish and only this satellite's analog commands. The
    /// location path is taken only when groups are not requested, the requirement check passes and
    /// the satellite has analog input intensity profiles.
    /// </summary>
    public static CommandPublisher CreateSatelliteMessage(this Satellite satellite, bool publishGroups = false)
    {
        var publisher = new CommandPublisher();
        if (!publishGroups && DeviceRequirementExtensions.SatelliteAndLampsEmberAtLeast1_12C(satellite) && satellite.HasAnalogInputIntensityProfiles)
        {
            publisher.MergeFrom(CreateLocationPublisher(satellite.Location));
        }
        else
        {
            publisher.MergeFrom(AnalogCommandBuilder.BuildSatelliteCommands(satellite, false, publishGroups));
        }
        return publisher;
    }

    public static CommandPublisher CreateLocationPublisher(this Location location)
    {
        AppLog.Instance.Write("Creating Location publisher", new object[0]);
        var sw = Stopwatch.StartNew();

        // Targets must be resynced before any builder runs, since the messages read master groups
        // and addresses.
        PrepareLocationForPublish(location);
        // The cache stays active until the deactivate call near the end, covering every builder
        // merged in between.
        location.ActivatePhotosensorControlCache();

        var publisher = new CommandPublisher();
        publisher.MergeFrom(DeviceMessageBuilder.BuildZigBeeMessages(location));
        publisher.MergeFrom(DeviceMessageBuilder.BuildLocationMetadataMessages(location));
        publisher.MergeFrom(LocalAddressPublisher.BuildLocationPublication(location));
        publisher.FlushQueued();

        // publish all emitters
        publisher.MergeFrom(CreateEmitterMessages(location.Groups.SelectMany(g => g.Emitters)));
        if (location.GetTimeTriggerRunner() != null)
        {
            IEnumerable<TimeTriggerEntry> entries = location.TimeTriggerEntries;

            publisher.MergeFrom(CreateTimeTriggerMessages(entries, location, true, true));
        }
        publisher.MergeFrom(CreateKeypadSetupMessages(location.ProvisionedDevices.OfType<Keypad>(), true));
        // Package scenes are left out of the location publish.
        IEnumerable<Scene> scenes = location.Scenes.Where(x => x.SceneType != Scene.SceneTypes.Package);
        publisher.MergeFrom(CreateSceneMessages(scenes, true));

        IEnumerable<Satellite> satellites = location.ProvisionedDevices.OfType<Satellite>();
        publisher.MergeFrom(CreateSatelliteMessages(satellites, true, true));
        IEnumerable<Lamp> zigbeedevices = location.ProvisionedDevices.OfType<Lamp>();
        publisher.MergeFrom(CreateLampMessages(zigbeedevices, false));
        // Hub messages, for lamps and for provisioned hubs, are added only when every device
        // supports the lamp feature.
        if (DeviceRequirementExtensions.LocationAllDevicesSupportLampFeature(location))
        {
            publisher.MergeFrom(CreateHubMessages(zigbeedevices));
            publisher.MergeFrom(CreateHubMessages(location.ProvisionedHubs));
        }
        // publish all switch targets
        IEnumerable<Dimmer> dimmers = location.Dimmers.Where(x => x.Device != null && x.Device.Status == Device.DeviceStatus.Installed);
        publisher.MergeFrom(CreateDimmerMessages(dimmers));

        // Location-wide analog commands and cloud hub messages come after all per-device messages
        // and before the final flush.
        publisher.MergeFrom(AnalogCommandBuilder.BuildLocationCommands(location));
        publisher.MergeFrom(CreateCloudHubMessages(location.ProvisionedHubs));
        publisher.FlushQueued();
        location.DeactivatePhotoseonsorControlCache();

        // Elapsed time is read before Stop, which does not change the logged value.
        AppLog.Instance.Write($"Creating Location publisher done in {sw.ElapsedMilliseconds} ms", new object[0]);
        sw.Stop();

        return publisher;
    }

    public static CommandPublisher CreateLocationMessages(this Location location)
    {
        // Returns only the local address publication, without the preparation step or any device
        // messages.
        return LocalAddressPublisher.BuildLocationPublication(location);
    }

    /// <summary>
    /// Satellites are refreshed first, then keypad and time-trigger master groups are rebuilt.
    /// Master group addresses are reassigned last, so they cover the targets as they stand after
    /// the resync.
    /// </summary>
    public static void PrepareLocationForPublish(this Location location)
    {
        foreach (Satellite satellite in location.ProvisionedDevices.OfType<Satellite>())
        {
            AnalogCommandBuilder.RefreshMasterGroupTargets(satellite);
            SatelliteDmxMessages.SyncDmxTargets(satellite);
        }

        ResyncKeypadTargets(location);
        ResyncTimeTriggerTargets(location);
        ReassignMasterGroupAddresses(location);
    }

    /// <summary>
    /// Each entry's master group is cleared before refilling from GetAllTargets, so targets no
    /// longer in the entry do not remain.
    /// </summary>
    internal static void ResyncTimeTriggerTargets(this Location location)
    {
        foreach (TimeTriggerEntry ttEntry in location.TimeTriggerEntries)
        {
            ttEntry.MasterGroup.ClearTargets();
            ttEntry.MasterGroup.AddTargets(ttEntry.GetAllTargets());
        }
    }

    /// <summary>
    /// A keypad's master group becomes the groups of its Style and StyleToggle buttons that have a
    /// master group and a trigger with a scene. Example: a Style button with a scene and groups G1
    /// and G2, plus a StyleToggle button without a trigger, gives G1 and G2. SelectMany keeps
    /// repeats, so a group shared by two buttons is passed twice.
    /// </summary>
    internal static void ResyncKeypadTargets(this Location location)
    {
        foreach (Keypad keypad in location.ProvisionedDevices.OfType<Keypad>())
        {
            keypad.MasterGroup.ClearTargets();
            IEnumerable<ContentTarget> allGroups = keypad.Buttons.Where(button => (button.ButtonType == ButtonType.Style || button.ButtonType == ButtonType.StyleToggle) &&
                                                                                  button.MasterGroup != null &&
                                                                                  button.Trigger != null &&
                                                                                  button.Trigger.Scene != null)
                                                                 .SelectMany(button => button.MasterGroup.Groups);
            keypad.MasterGroup.AddTargets(allGroups);
        }
    }
}
