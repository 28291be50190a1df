using System.Linq;
using Oblania.Data.Entities;

/// <summary>The rules the organization and diagnostics screens read.</summary>
public static partial class LocationRules
{
    /// <summary>The location holds a provisioned satellite (the broadcast ack option and check need one).</summary>
    public static bool HasSatellites(Location location)
    {
        return location != null && location.Satellites.Any(s => s.IsProvisioned);
    }

    /// <summary>
    /// Every provisioned hub can take remote access: its controller at 1.14C, the check hub provisioning makes before
    /// it turns remote access on.
    /// </summary>
    public static bool SupportsRemoteAccess(Location location)
    {
        return location.SatelliteClouds.Where(c => c.IsProvisioned).All(c => c.SatelliteCloudControllerAtLeast1_14C());
    }

    /// <summary>Every provisioned device runs the firmware its installation requires (else it is updated with the Tech Tool).</summary>
    public static bool IsFirmwareCurrent(Location location)
    {
        return location.ProvisionedDevices.All(d => d.DeviceSupportsRequiredFirmware());
    }

    /// <summary>
    /// This program (Design Studio) can configure the installation: every provisioned device fits it (the
    /// organization screen asks again when its devices change).
    /// </summary>
    public static bool SupportsDS(Location location)
    {
        return location.ProvisionedDevices.All(d => CompatibilityChecker.IsCompatibleDevice(d, location));
    }
}
