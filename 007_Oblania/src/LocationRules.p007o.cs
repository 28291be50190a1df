using System.Linq;
using Oblania.Data.Entities;

/// <summary>The rules the organization and diagnostics screens read (p007o's part of LocationRules).</summary>
public static partial class LocationRules
{
    /// <summary>The location holds a provisioned satellite (the broadcast ack option and check need one).</summary>
    public static bool HasSatellites(Location location)
    {
        return location != null && location.Satellites.Any(s => s.IsProvisioned);
    }
}
