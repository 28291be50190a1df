using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.Tests.ControlScreens;
using Xunit;
using AnalogProfile = Oblania.Controller.Controller.AnalogProfile;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The device settings' emergency mode option (EmergencyModeViewModel, a lamp setting of the device settings screen
    /// the factory makes over the installation's detail screen and connection): Apply on a satellite's lamp turns
    /// emergency mode on for every lamp of that satellite and publishes them all through the detail screen to the
    /// satellite's hub (a hub on the device stand-in, HubLinks).
    /// </summary>
    public class DeviceSettingsEmergencyTests
    {
        [Fact]
        public Task Emergency_mode_on_a_satellite_lamp_is_set_on_all_its_lamps_and_published()
        {
            return HubLinks.WithHub(async (location, network, connection, standIn) =>
            {
                // A satellite whose analog port runs emergency mode, at the firmware that takes it.
                var satellite = new Satellite(location) { LongAddress = 0x0011223344556688UL, LogicalAddress = 5, IsProvisioned = true, Network = network,
                    EmberVersion = "1.4.0+0", ImxVersion = "1.4.0+0" };
                new AnalogIoConfiguration(location) { Satellite = satellite, FirstPortNumber = 1, NumberOfPorts = 1, AnalogProfile = AnalogProfile.Emergency1 };
                var lamps = Enumerable.Range(1, 2).Select(i => new Lamp(location) { LampType = LampType.Oblania, Satellite = satellite, Channel = i, LogicalAddress = (ushort)i,
                    IsProvisioned = true, Network = network, EmberVersion = "1.4.0+0" }).ToList();
                var messenger = new Messenger();
                var store = new PersistenceService(Oblania.Data.Endpoint.Test);
                var factory = new ViewModelFactory(null, null, messenger, null, null, null, store);
                var detail = await ControlScreensLampTests.Detail(factory, location, messenger, connection, store);
                var settings = await factory.CreateDeviceSettingsAsync(location, detail, connection);
                await settings.ApplySelectedModeAsync();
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
