using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.InstallationDetail;
using Oblania.MockUp.Modules.SettingsControl;
using Oblania.Tests.ControlScreens;
using Oblania.Tests.Service;
using Xunit;
using AnalogProfile = Oblania.Controller.Controller.AnalogProfile;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The device settings' emergency mode option (EmergencyModeViewModel, a lamp setting of the device settings screen
    /// that the installation's detail screen, opened by the program's factory, shows: GoToDeviceSettings): Apply on a
    /// satellite's lamp turns emergency mode on for every lamp of that satellite and publishes them all through the detail
    /// screen to the satellite's hub (a hub on the device stand-in, which the program is pointed at).
    /// </summary>
    public class DeviceSettingsEmergencyTests
    {
        [Fact]
        public Task Emergency_mode_on_a_satellite_lamp_is_set_on_all_its_lamps_and_published()
        {
            return HubProvisioningTests.OnStandIn(async (hub, standIn) =>
            {
                Location location = hub.Location;
                Network network = hub.Network;
                // A satellite whose analog port runs emergency mode, at the firmware that takes it.
                var satellite = new Satellite(location) { LongAddress = 0x0011223344556688UL, LogicalAddress = 5, IsProvisioned = true, Network = network,
                    EmberVersion = "1.4.0+0", ImxVersion = "1.4.0+0" };
                new AnalogIoConfiguration(location) { Satellite = satellite, FirstPortNumber = 1, NumberOfPorts = 1, AnalogProfile = AnalogProfile.Emergency1 };
                var lamps = Enumerable.Range(1, 2).Select(i => new Lamp(location) { LampType = LampType.Oblania, Satellite = satellite, Channel = i, LogicalAddress = (ushort)i,
                    IsProvisioned = true, Network = network, EmberVersion = "1.4.0+0" }).ToList();
                InstallationDetailModuleViewModel detail = await HubProvisioningTests.OpenDetail(location);
                var settings = await ControlScreensLampTests.Shown<DeviceSettingsViewModel>(detail.GoToDeviceSettingsCommand, () => detail.ContentViewModel);
                var option = settings.Settings.OfType<EmergencyModeViewModel>().Single();
                settings.Devices.Single().SetSelected(true);
                option.SelectedOption = option.Options.Single(o => o.Value == 1);

                Assert.True(option.ApplyCommand.CanExecute(null));
                option.ApplyCommand.Execute(null);

                Assert.All(lamps, l => Assert.True(l.EmergencyLamp));
                Assert.True(await ControlScreensLampTests.Eventually(() => standIn.Received.Count(c => c.Key == "kOpcodeType_SetEmergencyMode") >= 2),
                    string.Join(" ", standIn.Received.Select(c => c.Key)));
                Assert.Equal("Enabled", option.GetCurrentValueAsJson(lamps[1]));
            });
        }
    }
}
