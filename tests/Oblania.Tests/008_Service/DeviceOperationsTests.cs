using System.Linq;
using System.Threading.Tasks;
using Oblania.Controller.Controller;
using Oblania.Data.Entities;
using Oblania.UI.Reporting;
using Xunit;

namespace Oblania.Tests.Service
{
    public class DeviceOperationsTests
    {
        [Fact]
        public async Task The_dimmer_check_reads_the_fault_monitor_data_clears_it_and_reports_a_thermal_cutoff()
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                var controller = new DeviceController { Connection = new DeviceConnection(new SocketChannel("127.0.0.1", standIn.Port)) };
                await controller.ConnectAsync();
                var location = new Location();
                var dimmer = new DistributedController(location, 1) { LongAddress = 0x0011223344556677UL, LogicalAddress = 9 };
                dimmer.AddDimmer(new Dimmer(location));
                dimmer.InitializeDiagnostics(false);
                // The device holds a thermal fault in its fault-monitor data (diagnostic kind 1).
                await controller.SetGenericDiagnosticsInfo(new ChannelAddress(dimmer.ToDeviceParams()), 1, new[] { (byte)DimmerTypes.DimmerFaultCode.DimTempCheckFailure });

                // The diagnostics screen's dimmer check (UpdateDimmerFaultCodeAsync) through the service's interface.
                IEnablementService checks = new DeviceOperations(new LightingScope(controller));
                var e = await Assert.ThrowsAsync<ProvisioningException>(() => checks.UpdateSatelliteTransmitPower(dimmer));

                Assert.IsType<DimmerThermalCutoff<Device>>(Assert.Single(e.Errors));
                Assert.Equal(DimmerTypes.DimmerFaultCode.DimTempCheckFailure, dimmer.Diagnostics.DimmerFaultCode);
                var received = standIn.Received.Skip(1).ToList();
                Assert.Equal(new[] { "kOpcodeType_GetGenericDiagnosticInfo", "kOpcodeType_SetGenericDiagnosticInfo" }, received.Select(c => c.Key).ToArray());
                var clear = GenericDiagnosticPayload.FromBytes(received[1].Value);
                Assert.Equal(EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_FaultMonitorData, clear.Opcode);
                Assert.Equal(0, clear.PayloadLength);
                controller.Dispose();
            }
        }
        [Fact]
        public async Task The_cpu_check_gives_a_satellite_reporting_another_logical_address_its_own_then_reads_its_address_map()
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                var controller = new DeviceController { Connection = new DeviceConnection(new SocketChannel("127.0.0.1", standIn.Port)) };
                await controller.ConnectAsync();
                var satellite = new Satellite(new Location()) { LongAddress = 0x0011223344556677UL, LogicalAddress = 5 };

                // The diagnostics screen's CPU check (UpdateCpuStatusAsync); the stand-in reports logical address 0.
                IEnablementService checks = new DeviceOperations(new LightingScope(controller));
                await checks.EnableDevice(satellite);

                Assert.Equal(new[] { "kSetupCommandType_GetSatelliteParams", "kSetupCommandType_SetLogical", "kOpcodeType_GetZBMACs" },
                    standIn.Received.Select(c => c.Key).ToArray());
                Assert.Equal(new byte[] { 0, 5 }, standIn.Received[1].Value.Take(2).ToArray());
                controller.Dispose();
            }
        }
        [Fact]
        public async Task The_health_check_reads_a_cpu_devices_status_from_the_device_itself()
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                var controller = new DeviceController { Connection = new DeviceConnection(new SocketChannel("127.0.0.1", standIn.Port)) };
                await controller.ConnectAsync();
                var satellite = new Satellite(new Location()) { LongAddress = 0x0011223344556677UL, LogicalAddress = 5 };

                // The diagnostics screen's health check (UpdateDeviceStatusAsync: the service's ResetDeviceState).
                IEnablementService checks = new DeviceOperations(new LightingScope(controller));
                await checks.ResetDeviceState(satellite);

                var command = Assert.Single(standIn.Received);
                Assert.Equal("kOpcodeType_GetCpuStatus", command.Key);
                Assert.Equal(EnumCodec.MessageType.kMessageType_Unicast, standIn.Routes[0].Key);
                controller.Dispose();
            }
        }
    }
}
