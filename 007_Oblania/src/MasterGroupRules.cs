using System.Linq;
using Oblania.Data.Entities;

/// <summary>
/// Who a master group belongs to, as the satellite screen asks it.
/// </summary>
public static class MasterGroupRules
{
    /// <summary>
    /// A satellite owns its DMX input master group while no other provisioned satellite of the installation takes the
    /// same group as its DMX input (satellites may share one: 005's DeleteDMXMasterGroup keeps it for the others).
    /// </summary>
    public static bool IsOwnedBy(Satellite satellite, MasterGroup masterGroup)
    {
        return !satellite.Location.Satellites.Any(s => s != satellite && s.IsProvisioned && s.DMXInputMasterGroup == masterGroup);
    }
}
