using System.Collections.Generic;
using System.Threading.Tasks;
using Oblania.Tests.Controller;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    public class ControlScreensDongleTests
    {
        // The installation screen's dongle session (an installation whose hub can't carry several PANs): the
        // controller's hub link is suspended, a session on the ZigBee USB dongle is started, and its events tell the
        // screens how it went; on ShutDown the hub's link is given back. No dongle is attached here, so the session
        // fails (the dongle is removed, disconnected, a driver error) and the controller has no link meanwhile.
        [Fact]
        public async Task A_dongle_session_that_finds_no_dongle_reports_it_and_ShutDown_gives_the_hub_link_back()
        {
            using (DeviceStandIn hub = new DeviceStandIn(0))
            {
                hub.Start();
                using (DeviceController controller = new DeviceController())
                {
                    controller.Connection = new DeviceConnection(new SocketChannel("127.0.0.1", hub.Port));
                    await controller.ConnectAsync();
                    ILampGateway gateway = controller;
                    var events = new List<string>();
                    gateway.Connecting += (s, e) => events.Add("Connecting");
                    gateway.DeviceReset += (s, e) => events.Add("DeviceReset");
                    gateway.DongleDisconnected += (s, e) => events.Add("DongleDisconnected");
                    gateway.DriverError += (s, e) => events.Add("DriverError");
                    gateway.DongleRemoved += (s, e) => events.Add("DongleRemoved");

                    gateway.SuspendMultipan();
                    gateway.StartSession(new DongleSession());

                    Assert.Equal(new[] { "Connecting", "DongleDisconnected", "DriverError", "DongleRemoved" }, events);
                    Assert.False(gateway.IsConnected);
                    StatusResponseHandler3 refused = gateway.RequestStatus(new DeviceAddress(0, 0UL));
                    Assert.True(refused.IsComplete);

                    gateway.ShutDown();
                    Assert.True(gateway.IsConnected);
                    StatusResponseHandler3 status = await DeviceFacadeTests.Within(gateway.RequestStatus(new DeviceAddress(0, 0UL)), 3000);
                    Assert.Equal(ProtocolEnums.OblaniaStatusCode.kStatus_Success, status.Status.oblaniaStatus);
                }
            }
        }
    }
}
