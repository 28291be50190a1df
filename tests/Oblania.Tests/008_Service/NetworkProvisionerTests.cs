using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Xunit;

namespace Oblania.Tests.Service
{
    public class NetworkProvisionerTests
    {
        [Fact]
        public async Task A_networks_discovery_clears_its_routes_and_finds_the_device_the_hub_reports()
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                // The hub's controller, addressed at the hub (its requests are answered by the device).
                var controller = new DeviceController { Connection = new DeviceConnection(new SocketChannel("127.0.0.1", standIn.Port)), LongAddress = 0x00A1B2C3D4E5F607UL };
                await controller.ConnectAsync();
                var location = new Location();
                var network = new Network(location);

                // The provisioner is internal: built as a one-controller scope's (no hub session).
                var provisioning = (ISatelliteProvisioning)Activator.CreateInstance(
                    typeof(ISatelliteProvisioning).Assembly.GetType("NetworkProvisioner"),
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                    new object[] { null, new LightingScope(controller, network), location }, null);

                var devices = (await provisioning.GetNetworkDevices(network, true, 2, false)).ToList();

                // The stand-in answers the device query with its device record (a bulb at address 0).
                var lamp = Assert.IsType<Lamp>(Assert.Single(devices));
                Assert.Same(network, lamp.Network);
                Assert.Equal(0UL, lamp.LongAddress);
                Assert.Equal(new[] { "kSetupCommandType_EraseAddressTable", "kSetupCommandType_GetDevicesOnCurrentNetwork" },
                    standIn.Received.Select(c => c.Key).ToArray());
                controller.Dispose();
            }
        }
    }
}
