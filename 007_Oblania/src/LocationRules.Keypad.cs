using System.Linq;
using Oblania.Data.Entities;

/// <summary>
/// The keypad screens' rules, each read off the model's data.
/// </summary>
public static partial class LocationRules
{
    /// <summary>
    /// Zone keypads (the screen's SupportsZoneKeypads, its "isInHierarchy"): the location's organisational groups nest
    /// (a group under the root holds groups of its own), so a keypad controls the zone of its organisational group:
    /// new and erased buttons take that group, the keypad opens on its buttons, and keypad descendants are not shown.
    /// </summary>
    public static bool SupportsZoneKeypads(Location location)
    {
        return location != null && location.OrgGroups.Any(g => g.LogicalAddress != 0 && g.OrgSubGroups.Any());
    }

    /// <summary>
    /// A keypad button's show trigger offers its initial fade, and no photosensor warning is needed: the location runs
    /// shows that remote devices start (008's LocationSupportsRemoteShowCached: the devices' firmware and a time
    /// trigger runner).
    /// </summary>
    public static bool SupportsRemoteShows(Location location)
    {
        return location != null && location.LocationSupportsRemoteShowCached();
    }

    /// <summary>
    /// The keypad screen's play content options (else "A firmware update is required to use this feature."): every
    /// provisioned device runs the firmware the location requires.
    /// </summary>
    public static bool AllDevicesSupportRequiredFirmware(Location location)
    {
        return location != null && location.LocationAllDevicesSupportRequiredFirmware();
    }

    /// <summary>The keypad offers the lock choice (the screen's AllowLock): it is virtual or runs the command locking firmware.</summary>
    public static bool AllowsLock(Keypad keypad)
    {
        return keypad.KeypadVirtualOrEmberAtLeast1_12();
    }

    /// <summary>
    /// The keypad locks with its scene buttons ("hold the bottom scene button and tap the top scene button"): its
    /// faceplate has a top and a bottom scene button; else it locks with its - and + buttons.
    /// </summary>
    public static bool LocksWithSceneButtons(Keypad keypad)
    {
        return keypad.Buttons.Count(b => b.ButtonType == EnumKeypadButtonType.Scene) >= 2;
    }

    /// <summary>
    /// Keypads may be linked (the screen's CanSelectTouchpadLinking): every provisioned physical keypad runs the linked
    /// buttons firmware (008's KeypadEmberAndControllerAtLeast1_10B).
    /// </summary>
    public static bool CanLinkKeypads(Location location)
    {
        return location != null && location.Keypads.Where(k => k.IsProvisioned && !k.IsVirtual).All(k => k.KeypadEmberAndControllerAtLeast1_10B());
    }

    /// <summary>
    /// The keypad button's group tree lets the installer tick its groups (the tree item's isSelectable, its check box):
    /// the button chooses its groups unless the location's keypads are zone keypads (their buttons take the keypad's group).
    /// </summary>
    public static bool GetCoordinates(Location location)
    {
        return !SupportsZoneKeypads(location);
    }

    /// <summary>
    /// A keypad may be linked as another's child (the linked keypad row's "Child"): the location holds a provisioned
    /// keypad with a controller of its own (an X1 keypad's CPU), which runs the child keypads' logic and button names.
    /// </summary>
    public static bool HasADisplay(Location location)
    {
        return location.Keypads.Any(k => k.IsProvisioned && k.HasCPU);
    }
}
