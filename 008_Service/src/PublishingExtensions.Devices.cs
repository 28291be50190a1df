using System.Collections.Generic;
using System.Linq;
using Oblania.Data.Entities;
using MessageInterface = ServiceInterface;

/// <summary>
/// PublishingExtensions' publish units of groups, emitters and devices' own settings: they rest on
/// EmitterGroupPlanner and DeviceActionPlanner alone.
/// </summary>
public static partial class PublishingExtensions
{
    public static CommandPublisher CreateGroupDefaultStateMessages(this Group group)
    {
        var publisher = new CommandPublisher();
        // The group is prepared before planning, because the planner reads the group's default
        // state.
        group.PrepareForDefaultStatePublish();
        publisher.MergeFrom(EmitterGroupPlanner.PlanFromGroup(group));
        return publisher;
    }

    public static CommandPublisher PrepareGroupDefaultStates(this IEnumerable<Group> groups)
    {
        var publisher = new CommandPublisher();
        foreach (Group group in groups)
        {
            // The group's and its emitters' current content become the default before the default
            // messages are built.
            group.CopyCurrentContentToDefaultContent();
            foreach (Emitter emitter in group.Emitters)
            {
                emitter.CopyCurrentContentToDefaultContent();
            }
            publisher.MergeFrom(CreateGroupDefaultStateMessages(group));
        }
        return publisher;
    }

    public static CommandPublisher CreateEmitterMessages(this IEnumerable<Emitter> emitters)
    {
        var publisher = new CommandPublisher();
        publisher.MergeFrom(EmitterGroupPlanner.PlanFromEmitters(emitters));
        return publisher;
    }

    public static CommandPublisher CreateLampMessages(this IEnumerable<Device> lamps, bool publishContainedEmitters = true)
    {
        var publisher = new CommandPublisher();
        // Nothing is produced unless at least one item is a Lamp. All devices passed in, Lamp or
        // not, then go to the action planner.
        if (lamps.OfType<Lamp>().Any())
        {
            // Only the first lamp's emergency flag decides whether contained emitters are
            // published for the whole set.
            if (lamps.OfType<Lamp>().First().EmergencyLamp)
            {
                if (publishContainedEmitters)
                {
                    publisher.MergeFrom(CreateEmitterMessages(lamps.OfType<Lamp>().SelectMany(l => l.Emitters)));
                }
            }
            publisher.MergeFrom(DeviceActionPlanner.BuildLampActions(new HashSet<Device>(lamps)));
        }
        return publisher;
    }

    public static CommandPublisher CreateHubMessages(this IEnumerable<Device> devices)
    {
        var publisher = new CommandPublisher();
        publisher.MergeFrom(DeviceActionPlanner.BuildRestoreActions(new HashSet<Device>(devices)));
        return publisher;
    }

    public static CommandPublisher CreateZigbeeDeviceMessages(this IEnumerable<Device> devices)
    {
        var publisher = new CommandPublisher();
        publisher.MergeFrom(DeviceActionPlanner.BuildTriacAndSatelliteActions(new HashSet<Device>(devices)));
        return publisher;
    }

    public static CommandPublisher CreateCloudHubMessages(this IEnumerable<Device> devices)
    {
        var publisher = new CommandPublisher();
        publisher.MergeFrom(DeviceActionPlanner.BuildCloudActions(new HashSet<SatelliteCloud>(devices.OfType<SatelliteCloud>())));
        return publisher;
    }

    public static CommandPublisher CreateDeviceConfigMessages(this Device device)
    {
        var publisher = new CommandPublisher();
        // Builds a fixed config state: transition 30, default chromaticity, intensity 100, white
        // spectrum 75, power on.
        var commands = new List<CommandItem>
        {
            MessageInterface.CreateLightStateMessage(30, true, true,
                DeviceExtensions.CreateChromaticity(ColorSettings.PointDefaults.SpatialCoordinates.X, ColorSettings.PointDefaults.SpatialCoordinates.Y),
                DeviceExtensions.ToIntensity(100d),
                DeviceExtensions.ToWhiteSpectrumFromInt(75),
                DeviceExtensions.CreatePowerState(true)).Command
        };
        var action = new ActionItem
        {
            Targets = new HashSet<ControlTarget> { DeviceExtensions.DeviceControlTarget(device) },
            Commands = commands
        };
        publisher.Queue(device, new List<ActionItem> { action });
        return publisher;
    }

    public static CommandPublisher CreateDeviceConfigMessageList(this IEnumerable<Device> devices)
    {
        var publisher = new CommandPublisher();
        foreach (Device device in devices)
        {
            publisher.MergeFrom(CreateDeviceConfigMessages(device));
        }
        return publisher;
    }

    public static CommandPublisher CreateNonCloudDeviceMessages(this Device device)
    {
        var publisher = new CommandPublisher();
        // Cloud satellites get no default message; an empty publisher is returned for them.
        if (!(device is SatelliteCloud))
        {
            var commands = new List<CommandItem> { MessageInterface.CreateDefaultMessage().Command };
            var action = new ActionItem
            {
                Targets = new HashSet<ControlTarget> { DeviceExtensions.DeviceControlTarget(device) },
                Commands = commands
            };
            publisher.Queue(device, new List<ActionItem> { action });
        }
        return publisher;
    }

    public static CommandPublisher CreateNonCloudDeviceMessageList(this IEnumerable<Device> devices)
    {
        var publisher = new CommandPublisher();
        foreach (Device device in devices)
        {
            publisher.MergeFrom(CreateNonCloudDeviceMessages(device));
        }
        return publisher;
    }

    public static CommandPublisher CreateDeviceGroupLinkMessages(this IEnumerable<Device> devices, IEnumerable<Group> groups, bool filtered)
    {
        var publisher = new CommandPublisher();
        foreach (Device device in devices)
        {
            publisher.MergeFrom(CreateDeviceGroupLinkMessage(device, groups, filtered));
        }
        return publisher;
    }

    public static CommandPublisher CreateDeviceGroupLinkMessage(this Device device, IEnumerable<Group> groups, bool filtered)
    {
        var publisher = new CommandPublisher();
        var emitters = new HashSet<Emitter>();
        // Satellites contribute the emitters of all their provisioned lamps, lamps contribute
        // their own, and any other device gives an empty set.
        if (device is Satellite)
        {
            emitters.UnionWith(((Satellite)device).ProvisionedLamps.SelectMany(l => l.Emitters));
        }
        else if (device is Lamp)
        {
            emitters.UnionWith(((Lamp)device).Emitters);
        }

        foreach (Group group in groups)
        {
            if (filtered)
            {
                publisher.MergeFrom(LocalAddressPublisher.BuildFilteredGroupMap(group, emitters));
            }
            else
            {
                publisher.MergeFrom(LocalAddressPublisher.BuildUnfilteredGroupMap(group, emitters));
            }
        }
        return publisher;
    }
}
