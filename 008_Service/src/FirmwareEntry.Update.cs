using System;

/// <summary>
/// Whether a chip running a version needs this catalog image (DeviceHardwareHelper's checks).
/// </summary>
public partial class FirmwareEntry
{
    /// <summary>
    /// A chip whose version is older than the image, or another build of the image's version, needs
    /// it. A version that doesn't read (0.0.0) needs it only where invalid versions are allowed;
    /// otherwise the check fails.
    /// </summary>
    public bool IsUpdateNeeded(FirmwareVersion current, bool allowInvalidVersion)
    {
        if (!VersionComparer.IsValid(current))
        {
            if (allowInvalidVersion)
                return true;
            throw new InvalidOperationException("The device reports no valid firmware version");
        }
        return DoesBuildDateConflict(current, false);
    }
}
