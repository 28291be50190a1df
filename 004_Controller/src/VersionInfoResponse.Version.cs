/// <summary>
/// The version record as 008's CloudController and provisioners read it from GetVersionInfo's reply (010's
/// WrapperRecord, its DeviceEntry2): the stack's version is its first header (major, minor and patch, then the
/// build's eleven bytes, zero-ended), the custom hardware version the word after the device type.
/// </summary>
public partial class VersionInfoResponse
{
    public VersionRecord jfvmalmvbm
    {
        get
        {
            WrapperRecord record = Version;
            if (record == null || record.Body == null || record.Body.Route == null)
                return null;
            PacketHeader2 version = record.Body.Route;
            return new VersionRecord
            {
                Version = new FirmwareVersion(version.TypeCode, version.FlagBits, version.Checksum, version.Payload),
                VersionCustom = record.Body.Port
            };
        }
    }

    public VersionRecord VersionData
    {
        get { return jfvmalmvbm; }
    }

    /// <summary>The radio's hardware version (the custom hardware version), as 008's DeviceOperations reads it.</summary>
    public RadioVersion versionData
    {
        get
        {
            VersionRecord record = jfvmalmvbm;
            return record != null ? new RadioVersion { comHwVersion = record.VersionCustom } : null;
        }
    }
}
