using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Services;
using Oblania.MockUp.Common;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.InstallationDetail;
using Oblania.MockUp.Modules.SettingsControl;
using Xunit;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The installation detail screen's jobs, the screen made as the factory's CreateInstallationDetailAsync makes it
    /// (the factory, the installation's connection, its child screens with the device settings; not the dongle and
    /// the sidebar, which these jobs don't reach), on the tests' PresentationFramework stand-in (its channel view's
    /// type). The screens' options take the Bootstrapper's registrations, which App.OnStartup runs first.
    /// </summary>
    public class DetailScreenTests
    {
        /// <summary>The detail screen as the factory makes it, over the given connection or a new one.</summary>
        internal static InstallationDetailModuleViewModel Open(Location location, Messenger messenger, IPersistenceService store = null, InstallationConnection connection = null)
        {
            RuntimeHelpers.RunClassConstructor(typeof(Bootstrapper).TypeHandle);
            store = store ?? new Proxy<IPersistenceService>(call => call.MethodName == "SaveLocationAsync" ? Task.FromResult<PersistenceResult<Location>>(null) : null).Make();
            var factory = new ViewModelFactory(null, null, messenger, null, null, null, store);
            var detail = new InstallationDetailModuleViewModel(null, messenger, factory, null, location, store, 0, null);
            connection = connection ?? new InstallationConnection(new ControllerSession { DiscoveryAddress = "127.0.0.1" });
            typeof(InstallationDetailModuleViewModel).GetProperty("Connection", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(detail, connection);
            var settings = factory.CreateDeviceSettingsAsync(location, detail, connection).Result;
            typeof(InstallationDetailModuleViewModel).GetMethod("CreateChildScreens", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(detail, new object[] { settings });
            return detail;
        }

        [Fact]
        public void Replace_device_shows_the_installations_devices_and_the_picked_ones_serial_is_checked()
        {
            var location = new Location { Title = "Shop" };
            var lamp = new Lamp(location) { Name = "Lobby lamp", SerialNumber = "1234567890", IsProvisioned = true };
            new Lamp(location) { Name = "Found lamp", SerialNumber = "1234567891" };
            new Keypad(location) { Name = "Door keypad", SerialNumber = "2234567890", IsProvisioned = true };
            var detail = Open(location, new Messenger());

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

        [Fact]
        public void The_device_settings_tab_shows_the_lamp_settings_with_a_row_per_satellite_of_lamps()
        {
            var location = new Location { Title = "Shop" };
            var satellite = new Satellite(location) { Name = "Hall", IsProvisioned = true };
            new Lamp(location) { LampType = LampType.Oblania, Satellite = satellite, IsProvisioned = true };
            var detail = Open(location, new Messenger());

            detail.GoToDeviceSettingsCommand.Execute(null);

            Assert.True(detail.IsShowingSettings);
            Assert.False(detail.IsReplacingRemote);
            var settings = Assert.IsType<DeviceSettingsViewModel>(detail.ContentViewModel);
            Assert.Equal("Modify Lamp Settings", settings.SettingsTitle);
            Assert.Equal("G2s on Hall", Assert.Single(settings.Devices).Name);
        }

        [Fact]
        public void Change_channel_and_convert_to_secure_prompt_for_the_channel_only_where_the_firmware_is_current()
        {
            var location = new Location { Title = "Shop", RequiredLampFwVersion = "1.12.0" };
            var lamp = new Lamp(location) { SerialNumber = "1234567890", EmberVersion = "1.12.0", IsProvisioned = true };
            lamp.Location = location;
            var detail = Open(location, new Messenger());

            detail.PromptChangeChannelCommand.Execute(null);
            Assert.True(detail.PromptChangeChannel);
            Assert.True(detail.EnableChangeChannel);
            Assert.False(detail.PromptChangeChannelFirmwareUpgrade);

            detail.CancelChangeChannelCommand.Execute(null);
            Assert.False(detail.PromptChangeChannel);
            lamp.EmberVersion = "1.11.3";
            detail.PromptConvertToSecureCommand.Execute(null);
            Assert.False(detail.PromptChangeChannel);
            Assert.True(detail.PromptChangeChannelFirmwareUpgrade);
        }

        [Fact]
        public void Delete_installation_deprovisions_past_its_warning_and_marks_the_installation_deleted()
        {
            var location = new Location { Title = "Shop", Type = InstallationTypes.N1Installation, IsActive = true };
            var messenger = new Messenger();
            var events = new List<string>();
            var store = new Proxy<IPersistenceService>(call =>
            {
                if (call.MethodName == "CreateEvent") events.Add((string)call.Args[1]);
                return call.MethodName == "SaveLocationAsync" ? Task.FromResult<PersistenceResult<Location>>(null) : null;
            }).Make();
            var detail = Open(location, messenger, store);
            InstallationSyncViewModel main = ConfirmationDialogTests.MainWindow(messenger);
            GeneralSuccessViewModel done = null;
            messenger.Register<MessageDefinitions.ViewModelMessage>(this, m => done = m.ViewModel as GeneralSuccessViewModel ?? done);

            Task.Run(() => detail.PromptInstallationDeleteCommand.Execute(null));
            var warning = ConfirmationDialogTests.Shown<OperationErrorViewModel>(main);
            Assert.Equal("DELETE", warning.CancelButtonName);
            warning.CancelCommand.Execute(null);

            Assert.True(SpinWait.SpinUntil(() => done != null, 30000));
            Assert.False(location.IsActive);
            Assert.Equal(new[] { "User started the deletion process.", "Installation Deleted" }, events.Where(e => e.Contains("delet") || e.Contains("Delet")));
        }

        [Fact]
        public void GoToOrganization_opens_the_organization_screen_once_over_the_installation()
        {
            var location = new Location { Title = "Shop", Type = InstallationTypes.N1Installation };
            var detail = Open(location, new Messenger());

            Task.Run(() => detail.GoToOrganizationCommand.Execute(null));
            Assert.True(SpinWait.SpinUntil(() => detail.ContentViewModel != null, 30000));
            var organization = Assert.IsType<Oblania.MockUp.Modules.Organization.OrganizationViewModel>(detail.ContentViewModel);
            Assert.False(detail.IsReplacingRemote);
            Assert.NotNull(organization.MyDevicesVM);

            // Shown again, it is the screen made the first time.
            detail.ContentViewModel = null;
            detail.GoToOrganizationCommand.Execute(null);
            Assert.Same(organization, detail.ContentViewModel);
        }
    }
}
