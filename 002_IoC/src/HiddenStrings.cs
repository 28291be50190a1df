// The lookups through which the code names its own hidden strings: each lookup returns the id it is
// given, as text.
using System.Globalization;

internal static class HiddenString
{
    internal static string Of(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }
}

public static class StringTable
{
    public static string Get(int id) { return HiddenString.Of(id); }
    public static string GetString(int id) { return HiddenString.Of(id); }
    public static string Resolve(int id) { return HiddenString.Of(id); }
    public static string gifyteowuf(int id) { return HiddenString.Of(id); }
    public static string ivguruvinq(int id) { return HiddenString.Of(id); }
    public static string newdokvyti(int id) { return HiddenString.Of(id); }
}

public static class StringLookup
{
    public static string GetString(int id) { return HiddenString.Of(id); }
}

public static class ResourceStrings
{
    public static string Get(int id) { return HiddenString.Of(id); }
    public static string GetString(int id) { return HiddenString.Of(id); }
    public static string lglrrmolmv(int id) { return HiddenString.Of(id); }
}

public static class mgucsenckh
{
    public static string tltxtsnygx(int id) { return HiddenString.Of(id); }
}
