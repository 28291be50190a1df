using System;
using System.Collections.Generic;

public class VersionStringComparer : IComparer<string>
{
    /// <summary>
    /// Each part is padded to three digits so that ordinal comparison matches numeric order:
    /// "1.10.0" becomes "001.010.000" and sorts after "001.002.000". A part above 999 breaks this
    /// order.
    /// </summary>
    int IComparer<string>.Compare(string x, string y)
    {
        string left = ComparerDigit(x);
        string right = ComparerDigit(y);

        return String.Compare(left, right);
    }

    private static string ComparerDigit(string x)
    {
        FirmwareVersion c = VersionTools.ParseVersion(x);

        return
            c.Major.ToString().PadLeft(3, '0') + "." +
            c.Minor.ToString().PadLeft(3, '0') + "." +
            c.Patch.ToString().PadLeft(3, '0');
    }

}

/// <summary>
/// Two versions where neither is before the other compare equal.
/// </summary>
public class VersionComparer : IComparer<FirmwareVersion>
{
    public int Compare(FirmwareVersion x, FirmwareVersion y)
    {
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
        // Turning the sign round gives descending order; the inner result is only ever -1, 0 or 1,
        // so negation cannot overflow.
        return -res;
    }
}
