/// <summary>
/// Holds one private ushort constant set to 30, readable only here.
/// </summary>
internal static class NetworkLimits
{
    private const ushort DefaultLimit = 30;
}
