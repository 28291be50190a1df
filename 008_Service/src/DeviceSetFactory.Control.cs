using System.Collections.Generic;
using Oblania.Data.Entities;

/// <summary>The control screens' publishes.</summary>
internal static partial class DeviceSetFactory
{
    /// <summary>
    /// The time trigger screen's PublishShow: the location's shows, as PublishingExtensions.CreateTimeTriggerMessages
    /// builds them (the same arguments) over TimeTriggerCommandBuilder. Both are out of the build, so the publish is
    /// refused by name, as the location publish (Create) refuses its time trigger step.
    /// </summary>
    public static DeviceSet CreateTimeTriggerDeviceSet(IEnumerable<TimeTriggerEntry> entries, Location location, bool shouldPublishEmitters, bool shouldPublishGroups)
    {
        throw new System.NotSupportedException("The time trigger publish can't build the time triggers: its builders (PublishingExtensions.CreateTimeTriggerMessages, TimeTriggerCommandBuilder) are out of the build.");
    }
}
