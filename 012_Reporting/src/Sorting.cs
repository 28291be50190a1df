/*
 * Orders firmware versions. VersionStringComparer compares version strings as zero-padded x.y.z
 * text. VersionComparer orders FirmwareVersion values with VersionTools.IsBefore and also offers
 * static helpers that forward to VersionTools. DescendingVersionComparer reverses that order.
 */
using System;
using System.Collections.Generic;

public class VersionStringComparer : IComparer<string>
{
    int IComparer<string>.Compare(string x, string y)
    {
        string left = ComparerDigit(x);
        string right = ComparerDigit(y);

        return String.Compare(left, right);
    }

    private static string ComparerDigit(string x)
    {
        FirmwareVersion c = VersionTools.ParseVersion(x);

        // Padding keeps text order equal to numeric order for components up to 999: 1.10.0 becomes
        // "001.010.000" and sorts after "001.009.000". Only major, minor and patch are used, so
        // strings differing elsewhere compare equal.
        return
            c.Major.ToString().PadLeft(3, '0') + "." +
            c.Minor.ToString().PadLeft(3, '0') + "." +
            c.Patch.ToString().PadLeft(3, '0');
    }

}

public class VersionComparer : IComparer<FirmwareVersion>
{
    // The static version checks of the provisioning and firmware catalog code, through VersionTools.
    public static bool AreSameVersion(FirmwareVersion a, FirmwareVersion b) { return a.SameVersionText(b); }
    public static bool AreSameNumbersDifferentBuild(FirmwareVersion a, FirmwareVersion b) { return a.SameNumbersDifferentBuild(b); }
    public static bool IsOlder(string a, string b) { return a.IsVersionTextBefore(b); }

    public static bool AreEqual(string a, string b) { return VersionTools.NullSafeEquals(a, b); }
    public static FirmwareVersion Parse(string a) { return a.ParseVersion(); }
    public static bool IsOlder(FirmwareVersion a, FirmwareVersion b) { return a.IsBefore(b); }
    public static bool IsValid(string version) { return version.IsValidVersionText(); }
    public static bool IsValid(FirmwareVersion version) { return version.IsValidVersion(); }
    public static bool HasValue(string version) { return version.IsValidVersionText(); }
    public static bool HasText(string hexStr) { return hexStr.IsNonZeroId(); }
    public static string FormatVersion(FirmwareVersion version) { return version.ToVersionString(); }
    public static string FormatVersionData(FirmwareRecord record) { return record.ToVersionStringFromRecord(); }
    public static string FormatChipVersion(oblania_version_t version) { return version.ToVersionStringFromEntry(); }

    /// <summary>
    /// a's x.y.z is at most b's.
    /// </summary>
    public static bool IsLessThanOrEqualTo(string a, string b) { return a.ParseVersion().IsAtLeast(b.ParseVersion()); }

    /// <summary>
    /// The version text, or 0.0.0 where it does not parse.
    /// </summary>
    public static FirmwareVersion ParseSafe(string a)
    {
        try
        {
            return a.ParseVersion();
        }
        catch (Exception)
        {
            // Every exception type is caught here, not only format errors.
            return new FirmwareVersion();
        }
    }

    /// <summary>
    /// The device runs exactly the given build, whose feature addresses the caller knows.
    /// </summary>
    public static bool SoftwareFeaturesSupported(string deviceVersion, string build) { return ParseSafe(deviceVersion).SameVersionText(ParseSafe(build)); }

    public int Compare(FirmwareVersion x, FirmwareVersion y)
    {
        // Two IsBefore tests decide the result: x first gives -1, y first gives 1, and neither
        // gives 0. Versions that IsBefore cannot order therefore count as equal when sorting.
        if (VersionTools.IsBefore(x, y))
        {
            return -1;
        }
        else if(VersionTools.IsBefore(y, x))
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
}

public class DescendingVersionComparer : IComparer<FirmwareVersion>
{
    public int Compare(FirmwareVersion x, FirmwareVersion y)
    {
        int res = new VersionComparer().Compare(x, y);
        // Negation cannot overflow, as Compare only returns -1, 0 or 1.
        return -res;
    }
}
