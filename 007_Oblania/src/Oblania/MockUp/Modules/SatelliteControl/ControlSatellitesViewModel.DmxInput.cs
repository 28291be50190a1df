using Oblania.Data.Entities;

namespace Oblania.MockUp.Modules.SatelliteControl
{
    public partial class ControlSatellitesViewModel
    {
        /// <summary>
        /// The DMX input setup's wireless warning for a satellite: the
        /// satellite relays its DMX input triggers to lamps over the installation's active wireless network
        /// (Satellite.isWirelessDMXMode, as the groups' DMX availability reads it).
        /// </summary>
        public bool ShowWirelessWarningFactory(Satellite satellite)
        {
            return satellite != null && satellite.isWirelessDMXMode(location.ActiveNetwork);
        }
    }
}
