using Oblania.Data.Entities;

public static partial class LocationRules
{
    /// <summary>The location's devices take group trims in their requests (008's analog publish sends trims only then).</summary>
    public static bool HasTrimInRequests(Location location)
    {
        return location.LocationSupportsAICached();
    }
}
