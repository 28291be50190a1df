using System.Collections.Generic;
using Oblania.Data.Entities;

/// <summary>The control screens' publishes.</summary>
internal static partial class DeviceSetFactory
{
    /// <summary>
    /// The time trigger screen's PublishShow: the location's shows, as PublishingExtensions.CreateTimeTriggerMessages
    /// builds them (the same arguments) over TimeTriggerCommandBuilder. A show's triggers are what it publishes, and
    /// no 010 record carries a stored time trigger as TimeTriggerCommandBuilder.StoreTimeTrigger sends it (its time,
    /// run days and flags with the group and scene it recalls): StoreTrigger's OpcodeMessage holds only the action,
    /// EventRuleCreate's rule (ScheduledEvent's layout) names no action and no sunrise/sunset option. So the publish
    /// is refused by name, as the location publish (Create) refuses its time trigger step.
    /// </summary>
    public static DeviceSet CreateTimeTriggerDeviceSet(IEnumerable<TimeTriggerEntry> entries, Location location, bool shouldPublishEmitters, bool shouldPublishGroups)
    {
        throw new System.NotSupportedException("The time trigger publish can't build the time triggers: no 010 record carries a stored time trigger " +
            "(TimeTriggerCommandBuilder.StoreTimeTrigger: StoreTrigger's OpcodeMessage holds the action alone, EventRuleCreate's rule no action " +
            "and no sunrise/sunset option), and its scenes wait on DeviceMessageBuilder, its override steps on OverrideStep.");
    }
}
