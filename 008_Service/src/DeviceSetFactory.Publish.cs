using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Oblania.Data.Entities;

/// <summary>
/// 007's names for building and merging publish units (DeviceSet is CommandPublisher). Each builder
/// is the PublishingExtensions unit of that job.
/// </summary>
internal static partial class DeviceSetFactory
{
    public static void Merge(this DeviceSet set, DeviceSet other)
    {
        set.MergeFrom(other);
    }

    /// <summary>
    /// A group's default state (the lamp control's publish of the selected group).
    /// </summary>
    public static DeviceSet Create(Group group)
    {
        return group.CreateGroupDefaultStateMessages();
    }

    /// <summary>
    /// The devices' restore (power-up) setting: lamps their own, hubs always on.
    /// </summary>
    public static DeviceSet Convert(IEnumerable<Device> devices)
    {
        return devices.CreateHubMessages();
    }

    /// <summary>
    /// The lamps' and satellites' triac dimmer mode.
    /// </summary>
    public static DeviceSet ConvertLamps(IEnumerable<Device> devices)
    {
        return devices.CreateZigbeeDeviceMessages();
    }

    /// <summary>
    /// The lamps' emergency setting, with their emitters' default states when the lamps are
    /// emergency lamps and publishEmitters is set.
    /// </summary>
    public static DeviceSet LightCommand(IEnumerable<Device> devices, bool publishEmitters)
    {
        return devices.CreateLampMessages(publishEmitters);
    }

    /// <summary>
    /// The communication check: each device set to its configuration light state (full brightness
    /// at the default white).
    /// </summary>
    public static DeviceSet FromDevices(IEnumerable<Device> devices)
    {
        return devices.CreateDeviceConfigMessageList();
    }

    /// <summary>
    /// The communication check of the installation's supported lamps (as FromDevices).
    /// </summary>
    public static DeviceSet CreateForPublish(IEnumerable<Device> devices)
    {
        return devices.CreateDeviceConfigMessageList();
    }

    /// <summary>
    /// The devices leaving the installation: each but a hub reset to its defaults.
    /// </summary>
    public static DeviceSet CreateForDeprovision(IEnumerable<Device> devices)
    {
        return devices.CreateNonCloudDeviceMessageList();
    }

    /// <summary>
    /// A device's (a lamp's or a satellite's) emitters joining (added) or leaving the groups, as
    /// the group membership its CPU keeps.
    /// </summary>
    public static DeviceSet ForGroups(Device device, IEnumerable<Group> groups, bool added)
    {
        return device.CreateDeviceGroupLinkMessage(groups, added);
    }

    /// <summary>
    /// The whole location's publish. It stands for PublishingExtensions.CreateLocationPublisher
    /// with all its steps: they run as CreateLocationPublisher runs them (of its preparation, the master
    /// groups' addresses), the satellite steps (ForSatellites) after the scenes.
    /// </summary>
    public static DeviceSet Create(Location location)
    {
        var provisioned = location.ProvisionedDevices;

        AppLog.Instance.Info("Creating Location publisher");
        var sw = Stopwatch.StartNew();
        location.ReassignMasterGroupAddresses();
        location.ActivatePhotosensorControlCache();

        var publisher = new CommandPublisher();
        publisher.MergeFrom(DeviceMessageBuilder.BuildZigBeeMessages(location));
        publisher.MergeFrom(DeviceMessageBuilder.BuildLocationMetadataMessages(location));
        publisher.MergeFrom(LocalAddressPublisher.BuildLocationPublication(location));
        publisher.FlushQueued();

        publisher.MergeFrom(location.Groups.SelectMany(g => g.Emitters).CreateEmitterMessages());
        if (location.GetTimeTriggerRunner() != null)
        {
            publisher.MergeFrom(CreateTimeTriggerDeviceSet(location.TimeTriggerEntries, location, true, true));
        }
        publisher.MergeFrom(CreateKeypadSetupDeviceSet(location.ProvisionedDevices.OfType<Keypad>(), true));
        publisher.MergeFrom(location.Scenes.Where(x => x.SceneType != Scene.SceneTypes.Package).CreateSceneMessages(true));
        publisher.MergeFrom(ForSatellites(location));
        IEnumerable<Lamp> lamps = provisioned.OfType<Lamp>();
        publisher.MergeFrom(lamps.CreateLampMessages(false));
        if (DeviceRequirementExtensions.LocationAllDevicesSupportLampFeature(location))
        {
            publisher.MergeFrom(lamps.CreateHubMessages());
            publisher.MergeFrom(location.ProvisionedHubs.CreateHubMessages());
        }
        publisher.MergeFrom(location.ProvisionedHubs.CreateCloudHubMessages());
        publisher.FlushQueued();
        location.DeactivatePhotoseonsorControlCache();

        AppLog.Instance.Info($"Creating Location publisher done in {sw.ElapsedMilliseconds} ms");
        sw.Stop();
        return publisher;
    }

    /// <summary>
    /// The location publish's satellite steps, as CreateLocationPublisher takes them: each provisioned
    /// satellite's analog input master group and DMX input master group get their targets again
    /// (PrepareLocationForPublish), then each satellite's analog I/O (AnalogCommandBuilder), flushed ahead
    /// of its DMX input and output messages (CreateSatelliteMessages), the installed switch dimmers'
    /// curves (CreateDimmerMessages) and the location's master brightness default
    /// (AnalogCommandBuilder.BuildLocationCommands).
    /// </summary>
    public static DeviceSet ForSatellites(Location location)
    {
        List<Satellite> satellites = location.ProvisionedDevices.OfType<Satellite>().ToList();
        foreach (Satellite satellite in satellites)
        {
            AnalogCommandBuilder.RefreshMasterGroupTargets(satellite);
            SatelliteDmxMessages.SyncDmxTargets(satellite);
        }

        var publisher = new CommandPublisher();
        foreach (Satellite satellite in satellites)
        {
            publisher.MergeFrom(AnalogCommandBuilder.BuildSatelliteCommands(satellite, true, true));
        }
        publisher.FlushQueued();
        foreach (Satellite satellite in satellites)
        {
            publisher.MergeFrom(SatelliteDmxMessages.BuildSatelliteMessages(satellite, true));
            publisher.MergeFrom(SatelliteOutputMessages.BuildFixtureMessages(satellite));
        }
        foreach (Dimmer dimmer in location.Dimmers.Where(x => x.Device != null && x.Device.Status == Device.DeviceStatus.Installed))
        {
            publisher.MergeFrom(DimmerCurveBuilder.BuildCurves(dimmer));
        }
        publisher.MergeFrom(AnalogCommandBuilder.BuildLocationCommands(location));
        return publisher;
    }

    /// <summary>
    /// The whole location's publish (Create).
    /// </summary>
    public static DeviceSet CreateLocationDeviceSet(Location location)
    {
        return Create(location);
    }

    /// <summary>
    /// The whole location's publish (Create).
    /// </summary>
    public static DeviceSet fgofhjucxi(Location location)
    {
        return Create(location);
    }
}
