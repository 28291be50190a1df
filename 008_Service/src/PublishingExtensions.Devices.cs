using System.Collections.Generic;
using System.Linq;
using Oblania.Data.Entities;

/// <summary>
/// PublishingExtensions' publish units of groups, emitters and devices' own settings (moved here
/// from PublishingExtensions.cs as they were): they rest on EmitterGroupPlanner and
/// DeviceActionPlanner alone.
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
}
