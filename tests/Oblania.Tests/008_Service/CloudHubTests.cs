using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.UI.Reporting;
using Xunit;

namespace Oblania.Tests.Service
{
    /// <summary>
    /// The installation's connection switched to the cloud (the detail screen's CreateRemoteAsync when no hub answers on
    /// the local network): its hub registry is then 008's HubControllerService, which the next ConnectAsync opens.
    /// </summary>
    public class CloudHubTests
    {
        [Fact]
        public async Task A_remote_connection_reaches_each_hub_through_the_cloud_and_keeps_it_with_its_link_status()
        {
            Location location = new Location();
            SatelliteCloud hub = new SatelliteCloud { Name = "Hall", SerialNumber = "2A", IsProvisioned = true };
            DeviceEntityHelper.AttachNewDevice(location, hub);
            var connection = new InstallationConnection(new ControllerSession());

            using (connection)
            {
                await connection.CreateRemoteAsync(null, location);
                Assert.True(connection.IsRemoteConnection);
                await Assert.ThrowsAsync<ProvisioningException>(() => connection.ConnectAsync(location, 15, false));

                // The same registry is kept and opened, without discovery; the cloud's broker isn't reached here, so the
                // hub stands as ConnectFailed with no key.
                CloudHub registry = connection.Registry;
                Assert.IsType<HubControllerService>(registry);
                Assert.Equal(LinkStateCodes.N4StatusCode.ConnectFailed, registry.GetStatus(hub));
                Assert.Null(registry.GetKey(hub));
                Assert.False(connection.IsHubConnected(hub));
            }
        }
    }
}
