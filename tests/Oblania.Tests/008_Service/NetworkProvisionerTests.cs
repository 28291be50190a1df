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

                var provisioning = Provisioner(controller, network, location);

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

        [Fact]
        public async Task A_discovered_device_joins_the_secure_network_with_its_logical_address_and_unjoins_when_lost()
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                var controller = new DeviceController { Connection = new DeviceConnection(new SocketChannel("127.0.0.1", standIn.Port)), LongAddress = 0x00A1B2C3D4E5F607UL };
                await controller.ConnectAsync();
                var location = new Location { IsSecureInstallation = true };
                var network = new Network(location) { Channel = "15", PanId = "4660", ExtendedPanId = "0102030405060708" };
                var provisioning = Provisioner(controller, network, location);
                var lamp = (await provisioning.GetNetworkDevices(network, true, 2, false)).Single();

                // The organization screen's join (ProvisionDevices -> AssignDeviceToNetwork).
                await provisioning.AssignDeviceToNetwork(lamp, network);

                Assert.Equal(Device.DeviceStatus.Provisioned, lamp.Status);
                Assert.NotEqual(0, lamp.LogicalAddress);
                var join = LampStateRecord3.FromBytes(standIn.Received.Last(c => c.Key == "kSetupCommandType_JoinDeviceToNetwork").Value);
                Assert.Equal(4660, join.Header.Id);
                Assert.Equal(15, join.Header.Flags);
                Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, join.Header.Origin.Bytes);
                Assert.Equal(lamp.LogicalAddress, join.FirstValue);
                Assert.Equal(EnumCodec.PowerState.kPowerStateType_PowerOn, join.Position.Checksum.State);

                // The lamp lost from the network unjoined through the controller that reaches it.
                await provisioning.LinkDevices(lamp, lamp);
                Assert.Equal("kSetupCommandType_UnjoinDeviceFromNetwork", standIn.Received.Last().Key);
                Assert.Equal(Device.DeviceStatus.Deprovisioned, lamp.Status);
                controller.Dispose();
            }
        }

        /// <summary>The provisioner is internal: built as a one-controller scope's (no hub session).</summary>
        private static ISatelliteProvisioning Provisioner(DeviceController controller, Network network, Location location)
        {
            return (ISatelliteProvisioning)Activator.CreateInstance(
                typeof(ISatelliteProvisioning).Assembly.GetType("NetworkProvisioner"),
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new object[] { null, new LightingScope(controller, network), location }, null);
        }
    }
}
