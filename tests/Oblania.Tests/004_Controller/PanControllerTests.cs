using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Oblania.Controller.Response;
using Xunit;
using static Oblania.Tests.Controller.DeviceFacadeTests;

namespace Oblania.Tests.Controller
{
    /// <summary>
    /// The controller 008's hub services create (PanController) on the plain TCP link to the device
    /// stand-in, as CloudHub.AddControllerAsync and VerifyControllersAsync use it.
    /// </summary>
    public class PanControllerTests
    {
        private static async Task<PanController> Connect(DeviceStandIn standIn)
        {
            LocalSettings settings = new LocalSettings("127.0.0.1", new byte[16]) { Port = standIn.Port, IsReachable = true };
            PanController controller = new PanController(settings) { Name = "Local for 2A" };
            await controller.ConnectAsync();
            controller.LongAddress = 0x0011223344556677UL;
            controller.SetAddress(new DeviceAddress(7, 0UL), 7, ProtocolEnums.InterfaceType.Local);
            return controller;
        }

        [Fact]
        public async Task A_local_link_connects_and_its_satellite_params_complete_with_the_hubs_reply()
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                using (PanController controller = await Connect(standIn))
                {
                    Assert.True(controller.IsConnected);
                    GenericHandler handler = await controller.SendAsync(controller.GetSatelliteParams);

                    SatelliteParamsResponse reply = Assert.IsType<SatelliteParamsResponse>(handler);
                    Assert.Equal(ProtocolEnums.OblaniaStatusCode.kStatus_Success, handler.Status.oblaniaStatus);
                    Assert.Equal(EnumCodec.SetupCommand.kSetupCommandType_GetSatelliteParamsResponse, reply.SetupReply.Command);
                    Assert.NotNull(reply.Params);
                }
            }
        }

        [Fact]
        public async Task A_closed_port_leaves_the_controller_unconnected_and_its_requests_fail_at_once()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            PanController controller = new PanController(new LocalSettings("127.0.0.1", new byte[16]) { Port = port });

            await controller.ConnectAsync();

            Assert.False(controller.IsConnected);
            FrameResponse response = controller.Heartbeat(new DeviceAddress(0, 0UL));
            await Within(response, 1000);
            Assert.NotEqual(ProtocolEnums.OblaniaStatusCode.kStatus_Success, response.Status.oblaniaStatus);
        }
    }
}
