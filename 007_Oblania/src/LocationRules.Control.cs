using System.Linq;
using Oblania.Data.Entities;
using DeviceTypes = Oblania.Controller.Controller.DeviceTypes;

/// <summary>
/// The light content screens' firmware gates, read off 008's device requirements: the firmware a device needs for
/// dimming curves is the one named after them (dim curve sync, <c>DeviceRequiredFirmwareSupported</c>).
/// </summary>
public static partial class LocationRules
{
    /// <summary>Every provisioned real device (rooms and virtual keypads aside) runs the dim curve sync firmware.</summary>
    public static bool SupportsDimmingCurve(Location location)
    {
        return location != null && location.ProvisionedDevices.All(d => d.DeviceType == DeviceTypes.Room || d.IsVirtual || d.DeviceRequiredFirmwareSupported());
    }

    /// <summary>The category screen's gate on a dimming curve preset: the location supports dimming curves.</summary>
    public static bool HasMatrix(Location location)
    {
        return SupportsDimmingCurve(location);
    }

    /// <summary>A preset is compatible with the lamps' firmware: every provisioned lamp runs the required lamp firmware.</summary>
    public static bool ComplianceByPlatform(Location location)
    {
        return location != null && location.Lamps.Where(l => l.IsProvisioned).All(l => l.LampHasRequiredFirmware());
    }

    /// <summary>The scene editor shows the location's scenes read-only when this program can't configure it (SupportsDS).</summary>
    public static bool IsReadOnly(Location location)
    {
        return !SupportsDS(location);
    }

    /// <summary>
    /// The lamp control sends a colour as it is, unclamped to the standard picker's triangle: the
    /// location's white point (its first group's default chromaticity, the colour director's while no group is
    /// selected) allows the expanded gamut, as the colour director offers its expanded picker.
    /// </summary>
    public static bool AllowsExpandedGamut(Location location)
    {
        var group = location.OrgGroups.FirstOrDefault();
        return group != null && Oblania.MockUp.Modules.LampControl.GamutHelper.AllowsExpandedGamut(
            new System.Windows.Point(group.DefaultChromaticityX, group.DefaultChromaticityY));
    }

    /// <summary>The satellite screen fills the location's analog scaling cache (008's <c>LocationSupportsAICached</c>) before it sets <c>AnalogScalingCached</c>.</summary>
    public static void CacheAnalogScalingStatus(Location location)
    {
        location.LocationSupportsAICached();
    }

    /// <summary>The satellite screen fills the location's remote show cache (008's <c>LocationSupportsRemoteShowCached</c>).</summary>
    public static void CacheRemoteShowSupport(Location location)
    {
        location.LocationSupportsRemoteShowCached();
    }
}
