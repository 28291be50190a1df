using System;

/// <summary>
/// A version entry as the devices report it: major, minor and patch numbers.
/// </summary>
public struct oblania_version_t
{
    public UInt16 major;
    public UInt16 minor;
    public UInt16 patch;
}

/// <summary>
/// A firmware record; its version is what VersionTools renders.
/// </summary>
public class FirmwareRecord
{
    public FirmwareVersion Version { get; set; }
}
