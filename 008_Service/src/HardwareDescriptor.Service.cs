using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// A firmware file's header (010's record): the hardware its image is for, the device types and
/// hardware revisions it fits, and its version (`FirmwareSpec` in FirmwareLookup.cs).
/// </summary>
public partial class HardwareDescriptor
{
    /// <summary>The image's hardware, and the device types and revisions it fits.</summary>
    public EnumCodec.HardwareType ImageType { get { return HardwareType; } }

    public IEnumerable<SupportedDevice> DeviceKeys { get { return SupportedDevices; } }

    public byte DeviceKeyCount { get { return SupportedDeviceCount; } }

    /// <summary>
    /// The image's version with its build text, as the version checks compare them.
    /// </summary>
    public FirmwareVersion FullVersion
    {
        get
        {
            var version = new FirmwareVersion(Version.Major, Version.Minor, Version.Patch);
            version.SetBuild(Version.Build);
            return version;
        }
    }

    /// <summary>
    /// The header at the start of a firmware file; null when the file is missing, too short or
    /// doesn't begin with a header (no known magic number at its end).
    /// </summary>
    public static HardwareDescriptor ReadFile(string path)
    {
        if (!File.Exists(path))
            return null;
        byte[] data = File.ReadAllBytes(path);
        var header = new HardwareDescriptor();
        try
        {
            header.Read(data, 0);
        }
        catch (System.IndexOutOfRangeException)
        {
            return null;
        }
        var magic = (EnumCodec.FirmwareHeaderMagicNumber)header.MagicNumber;
        return (magic == EnumCodec.FirmwareHeaderMagicNumber.NormalHeader || magic == EnumCodec.FirmwareHeaderMagicNumber.SecureHeader) ? header : null;
    }
}

/// <summary>
/// One device type and hardware revision a firmware image fits (010's record; `DeviceKey` in
/// FirmwareLookup.cs).
/// </summary>
public partial class SupportedDevice
{
    public byte HardwareVersion { get { return BuildConfig; } }
}

/// <summary>A firmware header's version as text (the version with its build, as VersionTools writes it).</summary>
public static class FirmwareVersion2Text
{
    public static string ToVersionString(this FirmwareVersion2 version)
    {
        var full = new FirmwareVersion(version.Major, version.Minor, version.Patch);
        full.SetBuild(version.Build);
        return full.ToVersionString();
    }
}
