using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.InstallationDetail;
using Oblania.Tests.ControlScreens;
using Xunit;

namespace Oblania.Tests.Screens
{
    public class InstallationHomeTests
    {
        // The installation home over the gateway (the controller on the device stand-in's link): its group in lamps
        // is pending (default content), and once started its diagnostics ask each provisioned lamp's telemetry
        // (GetLampTelemetry), keep it as the lamp's log and show it: the temperature reading less 50, time on in hours.
        [Fact]
        public async Task The_home_screens_diagnostics_show_the_lamps_telemetry_read_through_the_gateway()
        {
            using (var standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                standIn.Hold("kOpcodeType_GetLampTelemetry", new DataMessage(new LampTelemetry { Ptat = 73, PowerCycleCount = 4, CumulativeOnTime = 5400 }).ToBytes());
                using (var controller = new DeviceController())
                {
                    controller.Connection = new DeviceConnection(new SocketChannel("127.0.0.1", standIn.Port));
                    await controller.ConnectAsync();
                    var messenger = new Messenger();
                    var location = new Location { Title = "Shop" };
                    var lamp = new Lamp(location) { LampType = LampType.eGen2Lamp, LongAddress = 0x00112233445566C0UL, IsProvisioned = true };
                    var emitter = new Emitter(location);
                    lamp.AddEmitter(emitter);
                    new Group(location).AddEmitter(emitter);
                    var home = new InstallationHomeViewModel(messenger, new ViewModelFactory(null, null, messenger, null, null, null, null), location, null, controller, null);

                    await home.StartDiagnosticsAsync();
                    home.Start();

                    Assert.True(await ControlScreensLampTests.Eventually(() => home.HasLogs));
                    home.Stop();
                    Assert.Single(home.PendingEntries);
                    Assert.Equal(23, home.MaxTemperature);
                    Assert.Equal(1.5, home.MaxOnTime);
                    Assert.Equal(4, lamp.Logs.Single().PowerCycleCount);
                    Assert.Contains(standIn.Received, r => r.Key == "kOpcodeType_GetLampTelemetry");
                }
            }
        }
    }
}
