using Oblania.Data.Entities;
using Xunit;

namespace Oblania.Tests.Service
{
    public class DeviceRequirementTests
    {
        [Fact]
        public void LampsAndSatellitesAtLeast1_10_IsCheckedOnCommercialSitesOnly()
        {
            var site = new Location { Title = "Office", Type = InstallationTypes.SatelliteCloudInstallation };
            var lamp = new Lamp(site) { EmberVersion = "1.9.4", IsProvisioned = true };

            Assert.False(site.LocationAllLampsAndSatellitesAtLeast1_10());
            lamp.EmberVersion = "1.10.0";
            Assert.True(site.LocationAllLampsAndSatellitesAtLeast1_10());

            lamp.EmberVersion = "1.9.4";
            site.Type = InstallationTypes.N1Installation;
            Assert.True(site.LocationAllLampsAndSatellitesAtLeast1_10());
        }
    }
}
