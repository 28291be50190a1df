using System.Linq;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Xunit;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The device settings' broadcast ack option (BroadcastAckViewModel, a global setting of the device settings screen
    /// the factory makes): an installation whose devices don't take the setting (stored NotSupported) shows the message
    /// and refuses Apply; one that does takes the chosen option as its setting.
    /// </summary>
    public class DeviceSettingsOptionTests
    {
        [Fact]
        public void Broadcast_ack_is_refused_where_the_devices_dont_take_it_and_else_applied_to_the_installation()
        {
            Oblania.Tests.Service.HubProvisioningTests.Factory();
            var location = new Location { BroadcastAckEnabled = BroadcastAckSetting.NotSupported };
            var settings = new ViewModelFactory(null, null, new Messenger(), null, null, null, null).CreateDeviceSettingsAsync(location, null, null).Result;
            var option = settings.GlobalSettings.OfType<BroadcastAckViewModel>().Single();
            option.SelectedOption = option.Options.Single(o => o.Value == (int)BroadcastAckSetting.Disabled);

            Assert.True(option.ShowMessage);
            Assert.False(option.ApplyCommand.CanExecute(null));

            location.BroadcastAckEnabled = BroadcastAckSetting.Enabled;
            Assert.False(option.ShowMessage);
            Assert.True(option.ApplyCommand.CanExecute(null));
            option.ApplyCommand.Execute(null);
            Assert.Equal(BroadcastAckSetting.Disabled, location.BroadcastAckEnabled);
            Assert.Equal("Disabled", option.GetCurrentValueAsJson(null));
        }
    }
}
