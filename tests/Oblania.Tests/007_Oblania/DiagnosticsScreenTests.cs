using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.Organization;
using Oblania.Tests.ControlScreens;
using Xunit;
using DiagAlerts = Oblania.Controller.Controller.DiagAlerts;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The diagnostics screen (DiagnosticsViewModel) as the factory's CreateDiagnosticsAsync makes it over the
    /// installation's connection, a check of its run (ExecuteDiagnosticsCommand's) against the device stand-in's
    /// hub: one satellite with a lamp on its channel, on the hub's network.
    /// </summary>
    public class DiagnosticsScreenTests
    {
        // The satellite's brownout check (CheckBrownoutAsync): its supply (GetSatelliteACMagnitude), then each lamp's
        // version (GetVersionInfo, whose hardware version the lamp keeps) and line sense (GetGenericDiagnosticInfo); a
        // lamp's brownout shows on the satellite as low voltage.
        [Fact]
        public async Task The_brownout_check_reads_the_satellites_lamps_and_shows_a_brownout_as_low_voltage()
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                var location = new Location { Title = "Shop", Type = InstallationTypes.SatelliteCloudInstallation };
                var hub = new SatelliteCloud { Name = "Hall", SerialNumber = "2A", IsProvisioned = true, LongAddress = 0x0011223344556677UL };
                DeviceEntityHelper.AttachNewDevice(location, hub);
                var network = new Network(location) { ParentDeviceId = hub.Id };
                hub.Network = network;
                var satellite = new Satellite(location) { LongAddress = 0x0011223344556688UL, LogicalAddress = 5, IsProvisioned = true, Network = network, ImxVersion = "1.9.0+0", EmberVersion = "1.9.0+0" };
                var lamp = new Lamp(location) { LampType = LampType.Satellite, Satellite = satellite, Channel = 3, IsProvisioned = true, EmberVersion = "1.9.0+0", ComHwVersion = "7" };
                var events = new List<string>();
                var store = new Proxy<IPersistenceService>(call =>
                {
                    if (call.MethodName == "CreateExceptionEvent") events.Add(call.Args[0].ToString());
                    return call.MethodName == "SaveLocationAsync" ? Task.FromResult<PersistenceResult<Location>>(null) : null;
                }).Make();
                var connection = await ControlScreensLampTests.Connect(standIn, location, hub);
                try
                {
                    RuntimeHelpers.RunClassConstructor(typeof(Bootstrapper).TypeHandle);
                    var messenger = new Messenger();
                    var factory = new ViewModelFactory(null, null, messenger, null, null, null, store);
                    DiagnosticsViewModel diagnostics = await factory.CreateDiagnosticsAsync(location, messenger, connection, store);

                    // The lamp reports a brownout in its line-sense data (the stand-in answers with what it was set).
                    var lineSense = new LineSenseData(812, 300, 2, 4100, 5, 1).ToBytes();
                    await connection.Registry[satellite].SetGenericDiagnosticsInfo(DeviceExtensions.LampControlTarget(lamp), 0, lineSense).Task;

                    await (Task)typeof(DiagnosticsViewModel).GetMethod("CheckBrownoutAsync", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(diagnostics, new object[] { satellite });

                    Assert.True(events.Count == 0, string.Join("\n----\n", events));
                    Assert.Equal(new[] { "kOpcodeType_GetSatelliteACMagnitude", "kSetupCommandType_GetVersionInfo", "kOpcodeType_GetGenericDiagnosticInfo" },
                        standIn.Received.Select(c => c.Key).SkipWhile(k => k != "kOpcodeType_GetSatelliteACMagnitude"));
                    // The lamp keeps the hardware version its version reply holds (the stand-in's zero state) and its
                    // line sense; the satellite shows the low voltage its lamp's brownout means.
                    Assert.Equal("0", lamp.ComHwVersion);
                    Assert.Equal("True,812,300,2,4100,5,", lamp.Diagnostics.LinearLineSense);
                    Assert.True(lamp.BrownoutState);
                    Assert.Equal(DiagAlerts.LowVoltageDetected, satellite.Diagnostics.Alert);
                }
                finally
                {
                    connection.Registry.Dispose();
                }
            }
        }
    }
}
