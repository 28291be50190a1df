using System.Threading.Tasks;
using Oblania.Controller.Response;
using Oblania.Data.Entities;
using Oblania.Tests.Controller;
using Xunit;

namespace Oblania.Tests.Service
{
    public class LightingScopeTests
    {
        [Fact]
        public async Task A_single_controller_scope_hands_out_its_link_and_releasing_it_closes_the_link()
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                var controller = new DeviceController { Connection = new DeviceConnection(new SocketChannel("127.0.0.1", standIn.Port)) };
                await controller.ConnectAsync();
                var network = new Network(new Location());
                var scope = new LightingScope(controller, network);
                var lamp = new ClientDeviceWrapper(new DeviceAddress2(0x0011223344556677UL));
                var channel = new ChannelAddress { Interface = ProtocolEnums.InterfaceType.io_type_wifi, Index = 3 };

                DeviceController found = scope[new Lamp()];
                Assert.Same(controller, found);
                Assert.Equal(new[] { network }, scope.AllNetworks);
                AckResponse before = found.SetLampState(lamp, channel, null, 500, new DeviceId(), 20, null, ProtocolEnums.SetLampStateOptions.All);
                await DeviceFacadeTests.Within(before, 3000);
                Assert.Equal(ProtocolEnums.OblaniaStatusCode.kStatus_Success, before.Status.oblaniaStatus);

                scope.Dispose();

                Assert.False(controller.Connection.IsConnected);
            }
        }
    }
}
