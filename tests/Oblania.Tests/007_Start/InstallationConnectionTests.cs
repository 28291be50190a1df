using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.UI.Reporting;
using Xunit;

namespace Oblania.Tests.Start
{
    /// <summary>
    /// The open installation's connection (AppContext) against the device stand-in, which answers discovery as
    /// hub "2A" on 127.0.0.1.
    /// </summary>
    public class InstallationConnectionTests
    {
        [Fact]
        public async Task Connecting_opens_the_locations_hubs_and_reports_each_one_it_cannot_reach()
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                Location location = new Location();
                SatelliteCloud found = new SatelliteCloud { Name = "Hall", SerialNumber = "2A", IsProvisioned = true };
                SatelliteCloud missing = new SatelliteCloud { Name = "Roof", SerialNumber = "2B", IsProvisioned = true };
                SatelliteCloud unprovisioned = new SatelliteCloud { Name = "Shed", SerialNumber = "2C", IsProvisioned = false };
                DeviceEntityHelper.AttachNewDevice(location, found);
                DeviceEntityHelper.AttachNewDevice(location, missing);
                DeviceEntityHelper.AttachNewDevice(location, unprovisioned);
                AppContext connection = new InstallationConnection(new ControllerSession { DiscoveryAddress = "127.0.0.1" });

                // The stand-in's hub answers discovery, but its keyed TLS link (8124) can't be opened here, so
                // both provisioned hubs are reported unreachable; the unprovisioned one is not opened.
                ProvisioningException error = await Assert.ThrowsAsync<ProvisioningException>(() => connection.ConnectAsync(location, 15, false));
                Assert.Equal(new[] { "2A", "2B" }, error.Errors.OfType<DongleCommunicationError<SatelliteCloud>>()
                    .Select(e => e.Device.SerialNumber).OrderBy(s => s));

                // The discovered hub is shown at the address it answered from, and neither is available.
                Assert.Equal("127.0.0.1", connection.AddressFormatter.GetIpAddress(found));
                Assert.Null(connection.AddressFormatter.GetIpAddress(missing));
                Assert.False(connection.ShowAlcyone(found));
                Assert.False(connection.IsHubConnected(found));
                Assert.False(connection.IsLocked);
                Assert.Equal(2, ((InstallationConnection)connection).Registry.DisconnectedClouds.Count());

                // A publish to the unreachable hub fails it as a whole, before any command is sent.
                IEnumerable<DeviceResult<Device>> failures = await connection.Synchronizer.PublishAsync(location, new HashSet<Device> { found },
                    new CommandPublisher(), null, false, false, false, false, null);
                Assert.Same(found, Assert.Single(failures).Value);
                Assert.Empty(standIn.Received);
            }
        }

        [Fact]
        public async Task Opening_remotely_reaches_the_hub_through_the_broker_and_its_lamp_answers_there()
        {
            int port = Loopback.FreePort();
            object broker = ProgramSettings.Default["LocalBrokerHost"];
            using (Process mosquitto = Process.Start(new ProcessStartInfo("mosquitto", "-p " + port) { UseShellExecute = false }))
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                try
                {
                    for (int tries = 0; !Answers(port) && tries < 50; tries++) await Task.Delay(100);
                    standIn.Start();
                    standIn.ConnectBroker("127.0.0.1:" + port);
                    ProgramSettings.Set("LocalBrokerHost", "127.0.0.1:" + port);
                    Location location = new Location();
                    SatelliteCloud hub = new SatelliteCloud { Name = "Hall", SerialNumber = "2A", IsProvisioned = true };
                    DeviceEntityHelper.AttachNewDevice(location, hub);
                    Network network = new Network(location) { ParentDeviceId = hub.Id };
                    Lamp lamp = new Lamp(location) { LongAddress = 0x0011223344556680UL, LogicalAddress = 5, IsProvisioned = true, Network = network };
                    AppContext connection = new InstallationConnection(new ControllerSession { Settings = { Environment = "Local" } });

                    ILightControl lamps = await connection.CreateRemoteAsync(null, location);
                    await connection.ConnectAsync(location, 0, false);

                    // Both links came up over the broker, and the lamp's ping (after the hub's heartbeat) went through
                    // the hub's remote link and was answered with the hub's status; the hub had been asked for its
                    // parameters on its own link.
                    Assert.True(connection.IsRemoteConnection);
                    Assert.True(connection.IsHubConnected(hub));
                    Assert.True(await lamps.CheckStatusAsync(lamp, 1, null));
                    Assert.Equal(new[] { "kSetupCommandType_GetSatelliteParams", "kOpcodeType_NoOp", "kOpcodeType_ControlSetLampState" },
                        standIn.Received.Select(c => c.Key).Distinct());
                }
                finally
                {
                    ProgramSettings.Default["LocalBrokerHost"] = broker;
                    mosquitto.Kill();
                }
            }
        }

        static bool Answers(int port)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port)) return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
