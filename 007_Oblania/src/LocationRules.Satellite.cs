using System.Linq;
using Oblania.Data.Entities;

/// <summary>
/// The satellite screens' rules.
/// </summary>
public static partial class LocationRules
{
    /// <summary>The installation runs through a hub (the telnet export writes a show-enable scene's commands only then): it holds a provisioned hub.</summary>
    public static bool IsHub(Location location)
    {
        return location != null && location.ProvisionedHubs.Any();
    }

    /// <summary>
    /// The satellite screen offers DMX input on a satellite ("does not support DMX Input functionality or the firmware is
    /// not up to date" otherwise): the installation's satellites run its required satellite firmware, the DMX input
    /// screen's own gate for its options (HasFirmwareUpgradePermission).
    /// </summary>
    public static bool SupportsDmxInput(Location location)
    {
        return HasFirmwareUpgradePermission(location);
    }

    /// <summary>
    /// The satellite screen offers the telnet setup on a hub, whose settings it sends to the hub itself: the hub runs the
    /// installation's required hub firmware (008's SatelliteCloudEmberAndControllerAtHubFirmware).
    /// </summary>
    public static bool SupportsTelnet(SatelliteCloud hub)
    {
        return hub != null && hub.SatelliteCloudEmberAndControllerAtHubFirmware();
    }

    /// <summary>
    /// The analog IO setup and its brightness override and refresh options ("Perform a firmware update in Tech Tool"
    /// otherwise): 008's analog input support, every provisioned lamp and satellite at its feature version
    /// (LocationSupportsAICached, the cache the satellite screen fills on activation).
    /// </summary>
    public static bool SupportsAnalogIo(Location location)
    {
        return location != null && location.LocationSupportsAICached();
    }

    /// <summary>
    /// An analog input's keypad choices take virtual and cascaded keypads, and the occupancy profile its keypad button,
    /// only in a "one port" location: the hub installation (InstallationTypes.Commercial), the only kind in which 008
    /// passes a virtual keypad's firmware (KeypadEmberAtInstallationFirmware).
    /// </summary>
    public static bool IsOnePort(Location location)
    {
        return location != null && location.Type == InstallationTypes.Commercial;
    }
}
