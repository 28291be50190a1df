using System;
using System.Threading.Tasks;
using Oblania.Generated;
using Oblania.Controller.Controller;
using Oblania.Data.Entities;
using Xunit;

namespace Oblania.Tests.Service
{
    public class NetworkTopologyTests
    {
        [Fact]
        public async Task A_device_whose_neighbor_table_cant_be_read_is_left_out_of_the_mesh_with_a_contact_failure()
        {
            var site = new Location { Title = "Office" };
            var lamp = new Lamp(site) { LongAddress = 0x00124B0001020304UL, IsProvisioned = true };
            lamp.InitializeDiagnostics(true);
            // No link: each request ends at once as a failed send, as for a hub that can't be reached.
            var topology = new NetworkTopology(new PanController(PanController.ControllerType.Simulated, true, null));

            await topology.AddDeviceAsync(lamp);

            Assert.Equal(NetworkConnectivity.Unknown, topology.GetConnectivity(lamp));
            Assert.Equal(DiagAlerts.CantCommunicate, lamp.Diagnostics.Alert);
        }
        [Fact]
        public void Each_node_of_the_mesh_is_kept_and_found_by_its_own_address()
        {
            var first = new OblaniaEUI64(BitConverter.GetBytes(0x00124B0000000001UL));
            var second = new OblaniaEUI64(BitConverter.GetBytes(0x00124B0000000002UL));
            var topology = new NetworkTopology(new PanController(PanController.ControllerType.Simulated, true, null));

            topology.addNode(first, new[] { new DiagnosticReadNeighborTableEntryResponsePayload(1, 2, 255, 1, 1, 1, second) }, true, false, false, true);
            topology.addNode(second, new[] { new DiagnosticReadNeighborTableEntryResponsePayload(1, 1, 255, 1, 1, 1, first) }, true, false, false, true);
            topology.UpdateConnectivity();

            Assert.NotEqual(NetworkConnectivity.Unknown, topology.GetConnectivityByAddress(first));
            Assert.NotEqual(NetworkConnectivity.Unknown, topology.GetConnectivityByAddress(second));
            Assert.Equal(NetworkConnectivity.Unknown, topology.GetConnectivityByAddress(new OblaniaEUI64(BitConverter.GetBytes(0x00124B0000000003UL))));
        }
    }
}
