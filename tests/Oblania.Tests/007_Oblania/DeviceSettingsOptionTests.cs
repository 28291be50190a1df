using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using Oblania.Data.Entities;
using Xunit;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The device settings' broadcast ack option (BroadcastAckViewModel): an installation whose devices don't take
    /// the setting (stored NotSupported) shows the message and refuses Apply; one that does takes the chosen
    /// option as its setting. The option's WPF-dispatched Apply command doesn't load under Mono, so the option is
    /// made without its constructor and the command's methods are run.
    /// </summary>
    public class DeviceSettingsOptionTests
    {
        [Fact]
        public void Broadcast_ack_is_refused_where_the_devices_dont_take_it_and_else_applied_to_the_installation()
        {
            var location = new Location { BroadcastAckEnabled = BroadcastAckSetting.NotSupported };
            var option = (BroadcastAckViewModel)FormatterServices.GetUninitializedObject(typeof(BroadcastAckViewModel));
            Set(option, "_location", location);
            Set(option, "_deviceCollection", new NoDevices());
            option.SelectedOption = new BroadcastAckOption(BroadcastAckSetting.Disabled);

            Assert.True(option.ShowMessage);
            Assert.False((bool)Run(option, "CanApply"));

            location.BroadcastAckEnabled = BroadcastAckSetting.Enabled;
            Assert.False(option.ShowMessage);
            Assert.True((bool)Run(option, "CanApply"));
            Run(option, "Apply");
            Assert.Equal(BroadcastAckSetting.Disabled, location.BroadcastAckEnabled);
            Assert.Equal("Disabled", option.GetCurrentValueAsJson(null));
        }

        static void Set(BroadcastAckViewModel option, string field, object value)
        {
            typeof(BroadcastAckViewModel).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(option, value);
        }

        static object Run(BroadcastAckViewModel option, string method)
        {
            return typeof(BroadcastAckViewModel).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(option, null);
        }

        class NoDevices : DeviceCollection
        {
            public IEnumerable<DeviceItem> Devices => new DeviceItem[0];
        }
    }
}
