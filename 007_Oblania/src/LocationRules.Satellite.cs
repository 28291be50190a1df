using System.Linq;
using Oblania.Data.Entities;

/// <summary>
/// The satellite screens' rules (written from their callers' use; each a guess to recheck, README's 007 control
/// section says on what it rests).
/// </summary>
public static partial class LocationRules
{
    /// <summary>The installation runs through a hub (the telnet export writes a show-enable scene's commands only then): it holds a provisioned hub.</summary>
    public static bool IsHub(Location location)
    {
        return location != null && location.ProvisionedHubs.Any();
    }
}
