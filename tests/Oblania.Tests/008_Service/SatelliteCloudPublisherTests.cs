using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.InstallationDetail;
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
        public async Task Remote_access_switched_on_in_the_detail_screen_binds_the_hub_to_the_clouds_broker_and_is_kept()
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                Location location = new Location { Title = "Shop", Type = InstallationTypes.SatelliteCloudInstallation };
                SatelliteCloud hub = new SatelliteCloud { Name = "Hall", SerialNumber = "2A", IsProvisioned = true, LongAddress = 0x0011223344556677UL, EmberVersion = "1.16.0", ImxVersion = "1.16.0" };
                DeviceEntityHelper.AttachNewDevice(location, hub);
                InstallationConnection connection = new InstallationConnection(new ControllerSession { DiscoveryAddress = "127.0.0.1" });
                await Assert.ThrowsAsync<ProvisioningException>(() => connection.ConnectAsync(location, 15, false));
                typeof(CloudHub).GetMethod("AddOrUpdateEntry", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(connection.Registry, new object[] { hub, await Link(standIn, "Remote for 2A"), await Link(standIn, "Local for 2A"), null });
                var messenger = new Messenger();
                InstallationSyncViewModel main = Oblania.Tests.Screens.ConfirmationDialogTests.MainWindow(messenger);
                InstallationDetailModuleViewModel detail = Oblania.Tests.Screens.DetailScreenTests.Open(location, messenger, null, connection);

                Task.Run(() => detail.ChangeRemoteAccessCommand.Execute(null));
                Oblania.Tests.Screens.ConfirmationDialogTests.Shown<DestructiveConfirmationViewModel>(main).Button2Command.Execute(null);

                // The installation keeps remote access on once the hub took it; the hub was sent the broker it is
                // bound to (the session names no environment, so the internal one).
                Assert.True(SpinWait.SpinUntil(() => location.RemoteAccessEnabled, 10000));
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
