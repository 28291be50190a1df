using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Xunit;

namespace Oblania.Tests.Service
{
    /// <summary>
    /// The hub registry (SatelliteCloudService → CloudHub) against the device stand-in, which answers
    /// discovery as hub "2A" on 127.0.0.1.
    /// </summary>
    public class CloudHubTests
    {
        [Fact]
        public async Task A_locations_hubs_are_discovered_and_each_stays_in_the_registry_with_its_link_status()
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                Location location = new Location();
                SatelliteCloud found = new SatelliteCloud { Name = "Hall", SerialNumber = "2A", IsProvisioned = true };
                SatelliteCloud missing = new SatelliteCloud { Name = "Roof", SerialNumber = "2B", IsProvisioned = true };
                DeviceEntityHelper.AttachNewDevice(location, found);
                DeviceEntityHelper.AttachNewDevice(location, missing);
                ControllerSession session = new ControllerSession { DiscoveryAddress = "127.0.0.1" };

                using (CloudHub registry = (CloudHub)await SatelliteCloudService.LoadSatelliteBatchAsync(session, location))
                {
                    // The discovered hub keeps the address it answered from; its keyed TLS link (8124)
                    // can't be opened here, so it stands in the registry as a fake controller with
                    // ConnectFailed.
                    Assert.Equal("127.0.0.1", registry.GetKey(found));
                    Assert.Equal("127.0.0.1", ((DiscoveredSatelliteCloud)found.ProvisioningInfo).Address);
                    Assert.Equal(LinkStateCodes.N4StatusCode.ConnectFailed, registry.GetStatus(found));
                    Assert.False(registry[found].IsConnected);
                    // A hub of the location that no hub answered for is kept as NotDiscovered.
                    Assert.Null(registry.GetKey(missing));
                    Assert.Equal(LinkStateCodes.N4StatusCode.NotDiscovered, registry.GetStatus(missing));
                    Assert.Equal(new[] { "2A", "2B" }, registry.DisconnectedClouds.Select(c => c.SerialNumber).OrderBy(s => s));
                    Assert.Null(registry.GetHubSession(found));
                }
            }
        }

        [Fact]
        public async Task Without_a_refresh_each_hub_is_reached_through_the_cloud_and_kept_with_its_link_status()
        {
            Location location = new Location();
            SatelliteCloud hub = new SatelliteCloud { Name = "Hall", SerialNumber = "2A", IsProvisioned = true };
            DeviceEntityHelper.AttachNewDevice(location, hub);

            using (CloudHub registry = (CloudHub)await SatelliteCloudService.LoadSatelliteBatchNoRefreshAsync(new ControllerSession(), location))
            {
                // HubControllerService skips discovery; the cloud broker's host is a hidden string, so its
                // link does not connect here and the hub stands as ConnectFailed with no key.
                Assert.IsType<HubControllerService>(registry);
                Assert.True(registry.IsActive);
                Assert.Equal(LinkStateCodes.N4StatusCode.ConnectFailed, registry.GetStatus(hub));
                Assert.Null(registry.GetKey(hub));
                Assert.False(registry[hub].IsConnected);
            }
        }
    }
}
