using Oblania.Data.Entities;

/// <summary>
/// The time trigger options' gates. The options dialog reads
/// them off the show's location: without the first it names a firmware update, lists the keypads whose door button the
/// auto-off show is linked to and asks for the photosensor; without the second it hides and clears the astronomical
/// clamps. Each is read off the same firmware gate by which 008's time trigger publish decides what it sends.
/// </summary>
public static partial class LocationRules
{
    /// <summary>
    /// A show plays its content without the photosensor overriding its groups, and an auto-off show needs no linked
    /// keypad: the location supports remote shows (008's <c>LocationSupportsRemoteShowCached</c>, on which the
    /// publish drops the trigger's photosensor flag and sends an unlinked building code).
    /// </summary>
    public static bool OkWithPlayContentWithoutPhotosensor(Location location)
    {
        return location.LocationSupportsRemoteShowCached();
    }

    /// <summary>
    /// The astronomical triggers' clamps can be kept: the location's time trigger runner takes bracketed updates
    /// (008's <c>LocationTimeTriggerRunnerControllerAtLeast1_15</c>, the only case in which the publish sends them).
    /// </summary>
    public static bool OkWithClampForTimerTriggers(Location location)
    {
        return location.LocationTimeTriggerRunnerControllerAtLeast1_15();
    }
}
