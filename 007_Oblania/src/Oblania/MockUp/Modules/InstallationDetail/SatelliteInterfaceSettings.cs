using System.Collections.Generic;
using System.Linq;
using Oblania.Data.Entities;

namespace Oblania.MockUp.Modules.InstallationDetail
{
    /// <summary>
    /// The detail screen's pointConsumerSettings: the DMX fixtures on the installation's provisioned satellites (each
    /// takes its run of DMX channels), read again each time a tab of the detail screen is shown and let go when it
    /// closes.
    /// </summary>
    public class PointConsumerSettings
    {
        private readonly Location location;

        public PointConsumerSettings(Location location)
        {
            this.location = location;
        }

        public List<DmxOutFixture> Fixtures { get; private set; }

        public void Activate()
        {
            Fixtures = location.DmxOutFixtures.Where(fixture => fixture.Satellite != null && fixture.Satellite.IsProvisioned).ToList();
        }

        public void Cleanup()
        {
            Fixtures = null;
        }
    }

    /// <summary>
    /// The detail screen's analogIoSettings: the analog IO configurations of the installation's provisioned satellites,
    /// read on Initialize (each tab shown) and let go on Cleanup.
    /// </summary>
    public class AnalogIoSettings
    {
        private readonly Location location;

        public AnalogIoSettings(Location location)
        {
            this.location = location;
        }

        public List<AnalogIoConfiguration> Configurations { get; private set; }

        public void Initialize()
        {
            Configurations = location.Satellites.Where(satellite => satellite.IsProvisioned).SelectMany(satellite => satellite.AnalogIoConfigurations).ToList();
        }

        public void Cleanup()
        {
            Configurations = null;
        }
    }
}
