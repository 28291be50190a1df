using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Xunit;

namespace Oblania.Tests.Service
{
    public class CloudControllerTests
    {
        [Fact]
        public async Task The_nodes_below_the_controller_are_the_devices_its_network_reports()
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                var controller = new DeviceController { Connection = new DeviceConnection(new SocketChannel("127.0.0.1", standIn.Port)), LongAddress = 0x00A1B2C3D4E5F607UL };
                await controller.ConnectAsync();
                var location = new Location();
                var cloud = new CloudController(new LightingScope(controller, new Network(location)), location, Oblania.Data.Endpoint.Test);

                // The stand-in answers the device query with its one device record (a bulb at address 0).
                var node = Assert.Single(cloud.Notices);
                Assert.Equal("0", node.AddressHex);
                Assert.False(node.IsDongle);
                Assert.Equal(new[] { "kSetupCommandType_GetDevicesOnCurrentNetwork" }, standIn.Received.Select(c => c.Key).ToArray());

                // Stopping closes the controller's link, so its network no longer counts as active.
                cloud.StopAll();
                Assert.False(controller.IsConnected);
            }
        }
    }
}
