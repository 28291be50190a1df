using System.Collections.Generic;
using System.Linq;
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
    /// installation's connection, its run (ExecuteDiagnosticsCommand) against the device stand-in's hub: one
    /// satellite with a lamp on its channel, on the hub's network.
    /// </summary>
    public class DiagnosticsScreenTests
    {
        // The whole run: the network's mesh, each device's metadata, CPU, linears, the satellite's brownout check (its
        // supply, then each lamp's version and line sense), its broadcast test; a lamp's brownout shows on the satellite.
        [Fact]
        public Task A_diagnostics_run_shows_a_lamps_brownout_on_its_satellite()
        {
            return DeviceProvisioningTests.WithInstallation(async (location, network, connection, standIn) =>
            {
                var satellite = new Satellite(location) { LongAddress = 0x0011223344556688UL, LogicalAddress = 5, IsProvisioned = true, Network = network, SerialNumber = "4234567890" };
                var lamp = new Lamp(location) { LampType = LampType.Linear, Satellite = satellite, Channel = 3, LongAddress = 0x00112233445566B0UL, SerialNumber = "5234567890", IsProvisioned = true, EmberVersion = "1.9.0+0" };
                var store = new PersistenceService(Oblania.Data.Endpoint.Test);
                // What the devices hold: their stack's version and their neighbour table (the satellite, heard well).
                standIn.Hold("kSetupCommandType_GetVersionInfo", DeviceProvisioningTests.Version(1, 9, 0));
                standIn.Hold("kOpcodeType_DiagnosticReadNeighborTableEntry", new Oblania.Generated.DiagnosticReadNeighborTableEntryResponsePayload(
                    1, 5, 255, 1, 1, 0, DeviceProvisioningTests.Eui(satellite.LongAddress)).serialize());
                // The satellite's linear on its port, and the hub's broadcast test heard by the satellite.
                var ports = new InterfaceBlock { EndpointCount = 1 };
                ports.Endpoints[0] = new DeviceDescriptor3(new InterfacePayload(EnumCodec.InterfaceType.kInterfaceType_ZigBee, new ZigbeeAddress(
                    EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedLong, new Eui64Value(DeviceProvisioningTests.Eui(lamp.LongAddress)))), EnumCodec.DeviceType.kDeviceType_Linear);
                standIn.Hold("kSetupCommandType_GetAttachedDevices", ports.ToBytes());
                var heard = new OblaniaDataMessage { Length = 1 };
                heard.Words[0] = satellite.LogicalAddress;
                standIn.Hold("kOpcodeType_BroadcastAckTest", heard.ToBytes());
                // The lamp reports a brownout in its line-sense data (the stand-in answers with what it was set).
                await connection.Registry[satellite].SetGenericDiagnosticsInfo(DeviceExtensions.LampControlTarget(lamp), 0, new LineSenseData(812, 300, 2, 4100, 5, 1).ToBytes()).Task;
                Oblania.Tests.Service.HubProvisioningTests.Factory();
                var messenger = new Messenger();
                DiagnosticsViewModel diagnostics = await new ViewModelFactory(null, null, messenger, null, null, null, store).CreateDiagnosticsAsync(location, messenger, connection, store);

                diagnostics.ExecuteDiagnosticsCommand.Execute(null);

                Assert.True(await ControlScreensLampTests.Eventually(() => diagnostics.ShowResults));
                // The events the run stored for the installation.
                List<Event> events = (await store.LoadAllEventsAsync()).Select(r => r.Item).Where(e => e != null && e.LocationId == location.Id).ToList();
                Assert.False(diagnostics.SomethingWentWrong, string.Join("\n", events.Select(e => e.EventType + " " + e.EventData)));
                Assert.True(lamp.BrownoutState);
                Assert.Equal("True,812,300,2,4100,5,", lamp.Diagnostics.LinearLineSense);
                Assert.Equal(DiagAlerts.LowVoltageDetected, satellite.Diagnostics.Alert);
                // The brownout is the run's one event.
                Assert.Equal(new[] { Event.EventTypes.Diagnostics }, events.Select(e => e.EventType).ToArray());
            });
        }

        // A linear alert's reset (its RESET button): the satellite's linears discovered and counted again, its lamps
        // published again.
        [Fact]
        public Task A_linear_alerts_reset_discovers_the_satellites_linears_again()
        {
            return DeviceProvisioningTests.WithInstallation(async (location, network, connection, standIn) =>
            {
                var satellite = new Satellite(location) { LongAddress = 0x0011223344556688UL, LogicalAddress = 5, IsProvisioned = true, Network = network,
                    SerialNumber = "4234567890", EmberVersion = "1.9.0+0", ImxVersion = "1.9.0+0" };
                var lamp = new Lamp(location) { LampType = LampType.Linear, Satellite = satellite, Channel = 3, LongAddress = 0x00112233445566B0UL, SerialNumber = "5234567890", IsProvisioned = true };
                standIn.Hold("kSetupCommandType_GetVersionInfo", DeviceProvisioningTests.Version(1, 9, 0));
                var ports = new InterfaceBlock { EndpointCount = 1 };
                ports.Endpoints[0] = new DeviceDescriptor3(new InterfacePayload(EnumCodec.InterfaceType.kInterfaceType_ZigBee, new ZigbeeAddress(
                    EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedLong, new Eui64Value(DeviceProvisioningTests.Eui(lamp.LongAddress)))), EnumCodec.DeviceType.kDeviceType_Linear);
                standIn.Hold("kSetupCommandType_GetAttachedDevices", ports.ToBytes());
                satellite.InitializeDiagnostics(true);
                satellite.Diagnostics.Alert = DiagAlerts.WrongNumberOfLinears;
                var messenger = new Messenger();
                var alert = new DiagnosticsItemViewModel(messenger, new Oblania.MockUp.Modules.Common.DiagnosticsTreeItem(messenger, satellite, connection, null));
                Assert.True(alert.ShowResetButton);

                alert.ResetDeviceCommand.Execute(null);

                // The satellite runs its linear discovery, is asked for its linears (after its 30 s wait), then its lamps go out.
                System.Func<List<string>> keys = () => standIn.Received.Select(c => c.Key).ToList();
                Assert.True(await ControlScreensLampTests.Eventually(() => keys().Contains("kOpcodeType_SetGenericDiagnosticInfo")), string.Join(",", keys()));
                Assert.True(keys().IndexOf("kOpcodeType_RunLinearDiscovery") >= 0);
                Assert.True(keys().IndexOf("kOpcodeType_RunLinearDiscovery") < keys().LastIndexOf("kSetupCommandType_GetAttachedDevices"));
            });
        }
    }
}
