using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Services;
using Oblania.MockUp.Common;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.InstallationDetail;
using Oblania.MockUp.Modules.SettingsControl;
using Oblania.Tests.Service;
using Xunit;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The installation detail screen's jobs, the screen made by the program's factory (CreateInstallationDetailAsync:
    /// the installation's connection, the dongle, the lighting state, the publish screen and the child screens with the
    /// device settings) and activated as the root module activates it, on the tests' PresentationFramework stand-in (its
    /// channel view's type). The factory and the screens' options are the Bootstrapper's registrations, which
    /// App.OnStartup runs first.
    /// </summary>
    public class DetailScreenTests
    {
        /// <summary>
        /// The detail screen as the root module opens it (the program's factory, then RefreshAsync), over the program's
        /// store and messenger; closed (Cleanup) after the job. These installations run on the ZigBee USB dongle, whose
        /// prompt holds the activation until the dongle answers: the USB bridge's stand-in links it to a device stand-in.
        /// </summary>
        internal static async Task Opened(Location location, Func<InstallationDetailModuleViewModel, Task> job)
        {
            using (DeviceStandIn dongle = new DeviceStandIn(0))
            {
                dongle.Start();
                Environment.SetEnvironmentVariable("OBLANIA_HID_PORT", dongle.Port.ToString());
                var detail = await HubProvisioningTests.Factory().CreateInstallationDetailAsync(location, SimpleIoc.Default.GetInstance<IPersistenceService>(), 0, null);
                try
                {
                    await detail.RefreshAsync();
                    await job(detail);
                }
                finally
                {
                    detail.Cleanup();
                    Environment.SetEnvironmentVariable("OBLANIA_HID_PORT", null);
                }
            }
        }

        [Fact]
        public Task Replace_device_shows_the_installations_devices_and_the_picked_ones_serial_is_checked()
        {
            var location = new Location { Title = "Shop" };
            var lamp = new Lamp(location) { Name = "Lobby lamp", SerialNumber = "1234567890", IsProvisioned = true };
            new Lamp(location) { Name = "Found lamp", SerialNumber = "1234567891" };
            new Keypad(location) { Name = "Door keypad", SerialNumber = "2234567890", IsProvisioned = true };
            return Opened(location, detail =>
            {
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
                return Task.FromResult(0);
            });
        }

        [Fact]
        public Task The_device_settings_tab_shows_the_lamp_settings_with_a_row_per_satellite_of_lamps()
        {
            var location = new Location { Title = "Shop" };
            var satellite = new Satellite(location) { Name = "Hall", IsProvisioned = true };
            new Lamp(location) { LampType = LampType.Oblania, Satellite = satellite, IsProvisioned = true };
            return Opened(location, detail =>
            {
                detail.GoToDeviceSettingsCommand.Execute(null);

                Assert.True(detail.IsShowingSettings);
                Assert.False(detail.IsReplacingRemote);
                var settings = Assert.IsType<DeviceSettingsViewModel>(detail.ContentViewModel);
                Assert.Equal("Modify Lamp Settings", settings.SettingsTitle);
                Assert.Equal("G2s on Hall", Assert.Single(settings.Devices).Name);
                return Task.FromResult(0);
            });
        }

        [Fact]
        public Task Change_channel_and_convert_to_secure_prompt_for_the_channel_only_where_the_firmware_is_current()
        {
            var location = new Location { Title = "Shop", RequiredLampFwVersion = "1.12.0" };
            var lamp = new Lamp(location) { SerialNumber = "1234567890", EmberVersion = "1.12.0", IsProvisioned = true };
            lamp.Location = location;
            return Opened(location, detail =>
            {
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
                return Task.FromResult(0);
            });
        }

        [Fact]
        public Task Delete_installation_deprovisions_past_its_warning_and_marks_the_installation_deleted()
        {
            var location = new Location { Title = "Shop", Type = InstallationTypes.N1Installation, IsActive = true };
            IMessenger messenger = SimpleIoc.Default.GetInstance<IMessenger>();
            IPersistenceService store = SimpleIoc.Default.GetInstance<IPersistenceService>();
            return Opened(location, detail =>
            {
                InstallationSyncViewModel main = ConfirmationDialogTests.MainWindow(messenger);
                GeneralSuccessViewModel done = null;
                messenger.Register<MessageDefinitions.ViewModelMessage>(this, m => done = m.ViewModel as GeneralSuccessViewModel ?? done);
                try
                {
                    Task.Run(() => detail.PromptInstallationDeleteCommand.Execute(null));
                    var warning = ConfirmationDialogTests.Shown<OperationErrorViewModel>(main);
                    Assert.Equal("DELETE", warning.CancelButtonName);
                    warning.CancelCommand.Execute(null);

                    Assert.True(SpinWait.SpinUntil(() => done != null, 60000));
                    Assert.False(location.IsActive);
                    // The events the program recorded in its store for the installation.
                    Func<string[]> events = () => store.LoadAllEventsAsync().Result.Select(r => r.Item).Where(e => e.LocationId == location.Id)
                        .Select(e => e.EventData).Where(e => e.Contains("delet") || e.Contains("Delet")).ToArray();
                    Assert.True(SpinWait.SpinUntil(() => events().Length >= 2, 30000));
                    // The store gives its events back in no set order.
                    Assert.Equal(new[] { "Installation Deleted", "User started the deletion process." }, events().OrderBy(e => e));
                }
                finally
                {
                    messenger.Unregister(this);
                    main.Cleanup();
                }
                return Task.FromResult(0);
            });
        }

        [Fact]
        public Task GoToOrganization_opens_the_organization_screen_once_over_the_installation()
        {
            var location = new Location { Title = "Shop", Type = InstallationTypes.N1Installation };
            return Opened(location, detail =>
            {
                Task.Run(() => detail.GoToOrganizationCommand.Execute(null));
                Assert.True(SpinWait.SpinUntil(() => detail.ContentViewModel != null, 60000));
                var organization = Assert.IsType<Oblania.MockUp.Modules.Organization.OrganizationViewModel>(detail.ContentViewModel);
                Assert.False(detail.IsReplacingRemote);
                Assert.NotNull(organization.MyDevicesVM);

                // Shown again, it is the screen made the first time.
                detail.ContentViewModel = null;
                detail.GoToOrganizationCommand.Execute(null);
                Assert.Same(organization, detail.ContentViewModel);
                return Task.FromResult(0);
            });
        }
    }
}
