using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Xunit;

namespace Oblania.Tests.Service
{
    /// <summary>
    /// 008's provisioning (NetworkProvisioner) as the organization screen runs it through the installation's connection
    /// (DiscoverDevicesAsync, AssignDeviceToNetwork), on a hub on the device stand-in (HubLinks).
    /// </summary>
    public class NetworkProvisionerTests
    {
        [Fact]
        public Task A_networks_discovery_clears_its_routes_and_finds_the_device_the_hub_reports()
        {
            return HubLinks.WithHub(async (location, network, connection, standIn) =>
            {
                HoldBulb(standIn);
                int before = standIn.Received.Count;

                var devices = (await connection.DiscoverDevicesAsync(network, true, 2, false)).ToList();

                var lamp = Assert.IsType<Lamp>(Assert.Single(devices));
                Assert.Same(network, lamp.Network);
                Assert.Equal(0x001122334455669AUL, lamp.LongAddress);
                Assert.Equal("1234567899", lamp.SerialNumber);
                // The network's hub is checked (its heartbeat) first.
                Assert.Equal(new[] { "kOpcodeType_NoOp", "kSetupCommandType_EraseAddressTable", "kSetupCommandType_GetDevicesOnCurrentNetwork" },
                    standIn.Received.Skip(before).Select(c => c.Key).ToArray());
            });
        }

        [Fact]
        public Task A_discovered_device_joins_the_secure_network_with_its_logical_address()
        {
            return HubLinks.WithHub(async (location, network, connection, standIn) =>
            {
                location.IsSecureInstallation = true;
                HoldBulb(standIn);
                var lamp = (await connection.DiscoverDevicesAsync(network, true, 2, false)).Single();

                // The organization screen's join (ProvisionDevices -> AssignDeviceToNetwork).
                await connection.AssignDeviceToNetwork(lamp, network);

                Assert.Equal(Device.DeviceStatus.Provisioned, lamp.Status);
                Assert.NotEqual(0, lamp.LogicalAddress);
                var join = LampStateRecord3.FromBytes(standIn.Received.Last(c => c.Key == "kSetupCommandType_JoinDeviceToNetwork").Value);
                Assert.Equal(4660, join.Header.Id);
                Assert.Equal(15, join.Header.Flags);
                Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, join.Header.Origin.Bytes);
                Assert.Equal(lamp.LogicalAddress, join.FirstValue);
                Assert.Equal(EnumCodec.PowerState.kPowerStateType_PowerOn, join.Position.Checksum.State);
            });
        }

        /// <summary>The hub's network holds one bulb, which its device query reports.</summary>
        static void HoldBulb(DeviceStandIn standIn)
        {
            var serial = new byte[10];
            System.Text.Encoding.ASCII.GetBytes("1234567899").CopyTo(serial, 0);
            standIn.Hold("kSetupCommandType_GetDevicesOnCurrentNetwork", new DeviceRecord2(EnumCodec.DeviceType.kDeviceType_Bulb,
                new Oblania.Generated.OblaniaEUI64(new byte[] { 0x00, 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x9A }), serial, new PacketHeader2(1, 8, 0, new byte[11]), 0,
                new AddressWrapper(new HardwareInfo(2, 7, 0, 0))).ToBytes());
        }
    }
}
