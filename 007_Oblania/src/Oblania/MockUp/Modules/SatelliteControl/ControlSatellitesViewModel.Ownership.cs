using System.Linq;
using Oblania.Data.Entities;

namespace Oblania.MockUp.Modules.SatelliteControl
{
    /// <summary>
    /// Whether a DMX input master group is shared between satellites (MasterGroupRules.IsOwnedBy).
    /// </summary>
    public partial class ControlSatellitesViewModel
    {
        /// <summary>
        /// Checks whether another provisioned satellite holds a DMX input master group it does not own
        /// </summary>
        public bool IsAnotherSatelliteControllingGroup(Satellite satellite)
        {
            // Only provisioned satellites other than the given one count. A satellite counts when
            // it has a DMX input master group that MasterGroupRules says it does not own.
            foreach (var other in location.Satellites.Where(s => s.IsProvisioned))
            {
                if (other != satellite && other.DMXInputMasterGroup != null && !MasterGroupRules.IsOwnedBy(other, other.DMXInputMasterGroup))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
