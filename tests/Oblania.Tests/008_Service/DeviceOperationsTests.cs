using System.Linq;
using System.Threading.Tasks;
using Oblania.Controller.Controller;
using Oblania.Data.Entities;
using Oblania.UI.Reporting;
using Xunit;

namespace Oblania.Tests.Service
{
    /// <summary>
    /// 008's device checks (DeviceOperations) as the diagnostics screen runs them through the installation's connection
    /// (its Diagnostics and Devices), on devices of the network of a hub on the device stand-in (HubLinks).
    /// </summary>
    public class DeviceOperationsTests
    {
        [Fact]
        public Task The_dimmer_check_reads_the_fault_monitor_data_clears_it_and_reports_a_thermal_cutoff()
        {
            return HubLinks.WithHub(async (location, network, connection, standIn) =>
            {
                var dimmer = new DistributedController(location, 1) { LongAddress = 0x0011223344556680UL, LogicalAddress = 9, IsProvisioned = true, Network = network };
                dimmer.AddDimmer(new Dimmer(location));
                dimmer.InitializeDiagnostics(false);
                // The device holds a thermal fault in its fault-monitor data (diagnostic kind 1).
                await connection.Registry[dimmer].SetGenericDiagnosticsInfo(new ChannelAddress(dimmer.ToDeviceParams()), 1, new[] { (byte)DimmerTypes.DimmerFaultCode.DimTempCheckFailure }).Task;
                int before = standIn.Received.Count;

                var e = await Assert.ThrowsAsync<ProvisioningException>(() => connection.Diagnostics.UpdateDimmerFaultCodeAsync(dimmer));

                Assert.IsType<DimmerThermalCutoff<Device>>(Assert.Single(e.Errors));
                Assert.Equal(DimmerTypes.DimmerFaultCode.DimTempCheckFailure, dimmer.Diagnostics.DimmerFaultCode);
                var received = standIn.Received.Skip(before).ToList();
                Assert.Equal(new[] { "kOpcodeType_GetGenericDiagnosticInfo", "kOpcodeType_SetGenericDiagnosticInfo" }, received.Select(c => c.Key).ToArray());
                var clear = GenericDiagnosticPayload.FromBytes(received[1].Value);
                Assert.Equal(EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_FaultMonitorData, clear.Opcode);
                Assert.Equal(0, clear.PayloadLength);
            });
        }

        [Fact]
        public Task The_cpu_check_gives_a_satellite_reporting_another_logical_address_its_own_then_reads_its_address_map()
        {
            return HubLinks.WithHub(async (location, network, connection, standIn) =>
            {
                var satellite = new Satellite(location) { LongAddress = 0x0011223344556688UL, LogicalAddress = 5, IsProvisioned = true, Network = network };
                // The satellite reports logical address 7.
                standIn.Hold("kSetupCommandType_GetSatelliteParams", new SatelliteEntry(new SatelliteRecord(7, default(EnumCodec.TSatelliteType), 0, 0, 0, 0, 0, 0, 0, 0, 0)).ToBytes());
                int before = standIn.Received.Count;

                await connection.Diagnostics.UpdateCpuStatusAsync(satellite);

                var received = standIn.Received.Skip(before).ToList();
                Assert.Equal(new[] { "kSetupCommandType_GetSatelliteParams", "kSetupCommandType_SetLogical", "kOpcodeType_GetZBMACs" },
                    received.Select(c => c.Key).ToArray());
                Assert.Equal(new byte[] { 0, 5 }, received[1].Value.Take(2).ToArray());
            });
        }

        [Fact]
        public Task The_health_check_reads_a_cpu_devices_status_from_the_device_itself()
        {
            return HubLinks.WithHub(async (location, network, connection, standIn) =>
            {
                var satellite = new Satellite(location) { LongAddress = 0x0011223344556688UL, LogicalAddress = 5, IsProvisioned = true, Network = network };
                int before = standIn.Received.Count;

                await connection.Devices.UpdateDeviceStatusAsync(location, satellite, null);

                var command = Assert.Single(standIn.Received.Skip(before));
                Assert.Equal("kOpcodeType_GetCpuStatus", command.Key);
                Assert.Equal(EnumCodec.MessageType.kMessageType_Unicast, standIn.Routes[before].Key);
            });
        }
    }
}
