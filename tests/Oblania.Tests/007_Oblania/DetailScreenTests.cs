using System.Linq;
using System.Reflection;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.InstallationDetail;
using Oblania.MockUp.Modules.SettingsControl;
using Xunit;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The installation detail screen's jobs, made as the factory makes it (its child screens with the device
    /// settings, whose options aren't loaded: they take the Bootstrapper's registrations), on the tests'
    /// PresentationFramework stand-in (its channel view's type).
    /// </summary>
    public class DetailScreenTests
    {
        static InstallationDetailModuleViewModel Open(Location location)
        {
            var messenger = new Messenger();
            var detail = new InstallationDetailModuleViewModel(null, messenger, null, null, location, null, 0, null);
            var settings = new DeviceSettingsViewModel(messenger, null, location, detail, null, null);
            typeof(InstallationDetailModuleViewModel).GetMethod("CreateChildScreens", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(detail, new object[] { settings });
            return detail;
        }

        [Fact]
        public void Replace_device_shows_the_installations_devices_and_the_picked_ones_serial_is_checked()
        {
            var location = new Location { Title = "Shop" };
            var lamp = new Lamp(location) { Name = "Lobby lamp", SerialNumber = "1234567890", IsProvisioned = true };
            new Lamp(location) { Name = "Found lamp", SerialNumber = "1234567891" };
            var keypad = new Keypad(location) { Name = "Door keypad", SerialNumber = "2234567890", IsProvisioned = true };
            var detail = Open(location);

            detail.PromptReplaceDeviceCommand.Execute(null);
            Assert.True(detail.PromptReplaceDevice);
            detail.CancelReplaceDeviceCommand.Execute(null);

            Assert.False(detail.PromptReplaceDevice);
            Assert.True(detail.IsReplacingRemote);
            var step = Assert.IsType<ReplaceableDevicesViewModel>(detail.ContentViewModel);
            Assert.Equal(new Device[] { lamp }, step.Devices);

            step.SelectedDevice = lamp;
            Assert.Equal("1234567890", detail.DeviceToReplace);
            detail.ReplacementDevice = "123";
            detail.ReplaceDeviceCommand.Execute(null);
            Assert.Equal("Please enter valid serial numbers", detail.ErrorText);
            Assert.False(detail.IsReplacingDevice);
        }
    }
}
