using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.UI.Reporting;
using Xunit;

namespace Oblania.Tests.Service
{
    /// <summary>
    /// The hubs' settings (008's SatelliteCloudPublisher, the connection's ICloudManager) against the device stand-in.
    /// The stand-in's hub answers discovery, but its keyed TLS link can't be opened here, so after the connection opens
    /// the installation its registry entry is given links on the stand-in's plain port.
    /// </summary>
    public class SatelliteCloudPublisherTests
    {
        [Fact]
        public async Task Remote_access_switched_on_through_the_connection_binds_the_hub_to_the_clouds_broker()
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                Location location = new Location();
                SatelliteCloud hub = new SatelliteCloud { Name = "Hall", SerialNumber = "2A", IsProvisioned = true, LongAddress = 0x0011223344556677UL };
                DeviceEntityHelper.AttachNewDevice(location, hub);
                InstallationConnection connection = new InstallationConnection(new ControllerSession { DiscoveryAddress = "127.0.0.1" });
                await Assert.ThrowsAsync<ProvisioningException>(() => connection.ConnectAsync(location, 15, false));
                PanController remote = await Link(standIn, "Remote for 2A");
                PanController local = await Link(standIn, "Local for 2A");
                typeof(CloudHub).GetMethod("AddOrUpdateEntry", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(connection.Registry, new object[] { hub, remote, local, null });

                // As the detail screen's ChangeRemoteAccess calls it.
                await ((AppContext)connection).HubService.SaveRemoteAccessStatus(location.ProvisionedDevices.OfType<SatelliteCloud>(), true);

                // The hub keeps the broker it is bound to: the session names no environment, so the internal one.
                var bind = Assert.Single(standIn.Received, c => c.Key == "kOpcodeType_SetMessageBrokerClientConfiguration");
                ExtendedPayloadBlock broker = ExtendedPayloadBlock.FromBytes(bind.Value);
                Assert.Equal(1, broker.Flags);
                Assert.Equal("internal-mqtt.broker.example", Encoding.ASCII.GetString(broker.Data, 0, broker.Count));
                Assert.Equal(8883, broker.Code);
                connection.Registry.Dispose();
            }
        }

        private static async Task<PanController> Link(DeviceStandIn standIn, string name)
        {
            PanController controller = new PanController(new LocalSettings("127.0.0.1", new byte[16]) { Port = standIn.Port, IsReachable = true }) { Name = name };
            await controller.ConnectAsync();
            return controller;
        }
    }
}
