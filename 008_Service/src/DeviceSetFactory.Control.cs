using System.Collections.Generic;
using Oblania.Data.Entities;

/// <summary>The control screens' publishes.</summary>
internal static partial class DeviceSetFactory
{
    /// <summary>
    /// The time trigger screen's PublishShow: the location's shows (PublishingExtensions.CreateTimeTriggerMessages):
    /// each CPU device's clock, daylight saving and cleared triggers, then the shows that are not disabled stored on
    /// the location's time trigger runner.
    /// </summary>
    public static DeviceSet CreateTimeTriggerDeviceSet(IEnumerable<TimeTriggerEntry> entries, Location location, bool shouldPublishEmitters, bool shouldPublishGroups)
    {
        return entries.CreateTimeTriggerMessages(location, shouldPublishEmitters, shouldPublishGroups);
    }

    /// <summary>
    /// The keypads' setup (PublishingExtensions.CreateKeypadSetupMessages): each keypad's faceplate, buttons and
    /// logic, then all the keypads' triggers.
    /// </summary>
    public static DeviceSet CreateKeypadSetupDeviceSet(IEnumerable<Keypad> keypads, bool publishAll)
    {
        return keypads.CreateKeypadSetupMessages(publishAll);
    }
}
