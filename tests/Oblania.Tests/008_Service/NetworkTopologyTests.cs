using System.Threading.Tasks;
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
            Assert.Equal(DiagAlerts.ContactFailure, lamp.Diagnostics.Alert);
        }
    }
}
