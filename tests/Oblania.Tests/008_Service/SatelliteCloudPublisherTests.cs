using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.InstallationDetail;
using Xunit;

namespace Oblania.Tests.Service
{
    /// <summary>
    /// The hubs' settings (008's SatelliteCloudPublisher, the connection's ICloudManager) against the device stand-in,
    /// from the detail screen the program opens for the installation (HubProvisioningTests.OpenDetail); its dialogs show
    /// in the main window on the program's messenger.
    /// </summary>
    public class SatelliteCloudPublisherTests
    {
        [Fact]
        public Task Remote_access_switched_on_in_the_detail_screen_binds_the_hub_to_the_clouds_broker_and_is_kept()
        {
            return HubProvisioningTests.OnStandIn(async (hub, standIn) =>
            {
                Location location = hub.Location;
                InstallationDetailModuleViewModel detail = await HubProvisioningTests.OpenDetail(location);
                InstallationSyncViewModel main = Oblania.Tests.Screens.ConfirmationDialogTests.MainWindow(SimpleIoc.Default.GetInstance<IMessenger>());

                Task.Run(() => detail.ChangeRemoteAccessCommand.Execute(null));
                Oblania.Tests.Screens.ConfirmationDialogTests.Shown<DestructiveConfirmationViewModel>(main).Button2Command.Execute(null);

                // The installation keeps remote access on once the hub took it; the hub was sent the broker it is
                // bound to (the program's environment is not Production, so the internal one).
                Assert.True(SpinWait.SpinUntil(() => location.RemoteAccessEnabled, 30000));
                var bind = Assert.Single(standIn.Received, c => c.Key == "kOpcodeType_SetMessageBrokerClientConfiguration");
                ExtendedPayloadBlock broker = ExtendedPayloadBlock.FromBytes(bind.Value);
                Assert.Equal(1, broker.Flags);
                Assert.Equal("internal-mqtt.broker.example", Encoding.ASCII.GetString(broker.Data, 0, broker.Count));
                Assert.Equal(8883, broker.Code);
            });
        }

        // Turning remote access off is not held back by a hub whose API authentication is off: that check is for
        // switching it on.
        [Fact]
        public Task Remote_access_switched_off_asks_to_disable_it_though_a_hub_has_API_authentication_off()
        {
            return HubProvisioningTests.OnStandIn(async (hub, standIn) =>
            {
                Location location = hub.Location;
                location.RemoteAccessEnabled = true;
                hub.APIAuthEnabled = false;
                InstallationDetailModuleViewModel detail = await HubProvisioningTests.OpenDetail(location);
                InstallationSyncViewModel main = Oblania.Tests.Screens.ConfirmationDialogTests.MainWindow(SimpleIoc.Default.GetInstance<IMessenger>());

                Task.Run(() => detail.ChangeRemoteAccessCommand.Execute(null));
                Oblania.Tests.Screens.ConfirmationDialogTests.Shown<DestructiveConfirmationViewModel>(main).Button2Command.Execute(null);

                Assert.True(SpinWait.SpinUntil(() => !location.RemoteAccessEnabled, 30000));
            });
        }
    }
}
