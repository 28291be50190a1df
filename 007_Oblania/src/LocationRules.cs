using System.Linq;
using Oblania.Data.Entities;
using DeviceTypes = Oblania.Controller.Controller.DeviceTypes;

/// <summary>
/// What an installation can offer, read off the devices it holds (a screen's file may add
/// the rules it calls beside these).
/// </summary>
public static partial class LocationRules
{
    /// <summary>The location holds a provisioned ZigBee device (a hub, satellite or lamp heading its own network).</summary>
    public static bool HasZigBee(Location location)
    {
        return location != null && location.ProvisionedZigbeeDevices.Any();
    }

    /// <summary>The location holds a provisioned device of the commercial device family.</summary>
    public static bool HasProviewCommercial(Location location)
    {
        return location != null && location.ProvisionedDevices.Any(d => d.DeviceFamilyType == EnumCodec.DeviceFamilyType.kDeviceFamilyType_CommQuantum);
    }

    /// <summary>
    /// The satellite's location holds a power pack: a provisioned 0-10V + control channel ganged fixture, which the
    /// ganged and power pack output profiles drive.
    /// </summary>
    public static bool HasOblaniaPowerPack(Satellite satellite)
    {
        return satellite != null && satellite.Location != null
            && satellite.Location.ProvisionedDevices.Any(d => d.DeviceType == DeviceTypes.N2AIO);
    }

    /// <summary>
    /// The satellite's controller reports its firmware, so it runs the scaled input profiles (the dimming photocell);
    /// a satellite whose controller version is unknown is offered none.
    /// </summary>
    public static bool SupportsDimmingPhotocell(Satellite satellite)
    {
        return satellite != null && satellite.GetControllerVersion() > new System.Version(0, 0, 0);
    }

    /// <summary>A live preview goes out through a satellite: the location holds a provisioned one.</summary>
    public static bool SupportsPreview(Location location)
    {
        return location != null && location.Satellites.Any(s => s.IsProvisioned);
    }

    /// <summary>
    /// Every provisioned satellite's controller firmware reaches the location's required satellite version (the DMX
    /// input options need it; else "Perform a firmware update"); a location that requires none passes.
    /// </summary>
    public static bool HasFirmwareUpgradePermission(Location location)
    {
        System.Version required;
        if (location == null || !System.Version.TryParse(location.RequiredSatelliteFwVersion ?? "", out required))
        {
            return location != null;
        }

        return location.Satellites.Where(s => s.IsProvisioned).All(s => s.GetControllerVersion() >= required);
    }
}
