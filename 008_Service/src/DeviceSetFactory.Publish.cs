using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Oblania.Data.Entities;

/// <summary>
/// Builds and merges publish units (DeviceSet is CommandPublisher). Each builder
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
    /// The whole location's publish (PublishingExtensions.CreateLocationPublisher).
    /// </summary>
    public static DeviceSet Create(Location location)
    {
        return location.CreateLocationPublisher();
    }

    /// <summary>
    /// The whole location's publish (Create).
    /// </summary>
    public static DeviceSet CreateLocationDeviceSet(Location location)
    {
        return Create(location);
    }
}
