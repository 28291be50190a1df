using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Common;
using Oblania.Tests.Service;
using Xunit;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The device settings' hub IP option (HubIpSettingsViewModel), made by the settings screen for its Hubs mode over
    /// the installation's connection (its hub linked to the device stand-in): Apply, once confirmed, sends the hub the
    /// fixed address, mask and gateway, and tells it to take them at once. The screen is the program's factory's (the
    /// Bootstrapper's), and the option's dialogs go through the program's messenger.
    /// </summary>
    public class DeviceSettingsIpTests
    {
        [Fact]
        public async Task A_fixed_address_applied_to_a_hub_is_sent_to_it()
        {
            await HubProvisioningTests.WithHub(async (connection, hub, standIn) =>
            {
                IDialogService2 factory = HubProvisioningTests.Factory();
                IMessenger dialogs = SimpleIoc.Default.GetInstance<IMessenger>();
                OperationErrorViewModel question = null;
                GeneralSuccessViewModel done = null;
                dialogs.Register<ConfirmationMessages.ShowDialogMessage>(this, m => question = m.ViewModel as OperationErrorViewModel ?? question);
                dialogs.Register<MessageDefinitions.ViewModelMessage>(this, m => done = m.ViewModel as GeneralSuccessViewModel ?? done);
                var settings = await factory.CreateDeviceSettingsAsync(hub.Location, null, connection);
                settings.SelectedSettingsMode = "Hubs";
                settings.Devices.Single().SetSelected(true);
                var option = settings.Settings.OfType<HubIpSettingsViewModel>().Single();
                option.SelectedOption = option.Options.Single(o => o.Value == 1);
                option.IpAddressOctet1 = "192"; option.IpAddressOctet2 = "168"; option.IpAddressOctet3 = "0"; option.IpAddressOctet4 = "10";
                option.GwAddressOctet1 = "192"; option.GwAddressOctet2 = "168"; option.GwAddressOctet3 = "0"; option.GwAddressOctet4 = "1";
                option.SubnetMask1 = "255"; option.SubnetMask2 = "255"; option.SubnetMask3 = "255"; option.SubnetMask4 = "0";
                option.StaticIpApplySelectedOption = "Apply immediately";

                option.ApplyCommand.Execute(null);

                Assert.True(SpinWait.SpinUntil(() => question != null, 30000));
                Assert.Equal("Proceed", question.CancelButtonName);
                question.CancelCommand.Execute(null);
                Assert.True(SpinWait.SpinUntil(() => done != null, 60000));
                dialogs.Unregister(this);
                Assert.Equal("192.168.0.10", hub.StaticIp);
                var sent = NetworkInterfaceInfo.FromBytes(standIn.Received.Single(c => c.Key == "kOpcodeType_SetNetworkInterfaceParameters").Value);
                Assert.Equal(0, sent.Index);
                Assert.Equal(0xC0A8000AU, sent.Address);
                Assert.Equal(0xFFFFFF00U, sent.Mask);
                Assert.Equal(0xC0A80001U, sent.Gateway);
            });
        }
    }
}
