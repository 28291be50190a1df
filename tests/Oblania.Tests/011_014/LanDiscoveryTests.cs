using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using com.oblania.API.Interfaces;
using Xunit;

namespace Oblania.Tests.Part011_014
{
    // 014's LAN discovery asks a server on UDP 4934 who it is, and 006's scanner asks devices on the
    // same port; here the answers come from a responder on 127.0.0.1. One class, so the tests take
    // port 4934 in turn.
    public class LanDiscoveryTests
    {
        private static DiscoveryBase NewDiscovery()
        {
            Type lan = typeof(DiscoveryBase).Assembly.GetType("LanDiscovery", true);
            return (DiscoveryBase)Activator.CreateInstance(lan, true);
        }

        [Fact]
        public async Task CheckServerGivesUpWhenNobodyAnswers()
        {
            var settings = new DiscoverySettings { Host = "127.0.0.1", ExpectedId = "server-7" };
            var started = DateTime.UtcNow;
            Assert.False(await NewDiscovery().CheckServerAsync(settings));
            Assert.True(DateTime.UtcNow - started < TimeSpan.FromSeconds(10));
            Assert.False(settings.ServerFound);
        }
    
        [Fact]
        public async Task ScannerListsEachAnsweringDeviceOnce()
        {
            var instance = Guid.NewGuid();
            using (var device = new UdpClient(new IPEndPoint(IPAddress.Loopback, 4934)))
            {
                var answers = Task.Run(async () =>
                {
                    for (int i = 0; i < 3; i++)
                    {
                        var probe = await device.ReceiveAsync();
                        foreach (var reply in new[]
                        {
                            "version=N4 Hub\nproduct=1f\nserialNumber=00a1\nid=8125\ninstanceId=" + instance + "\n",
                            "version=Broken\nproduct=zz\nserialNumber=1\nid=1\n",
                            "product=1\n",
                        })
                        {
                            byte[] data = Encoding.ASCII.GetBytes(reply);
                            await device.SendAsync(data, data.Length, probe.RemoteEndPoint);
                        }
                    }
                });
                var found = (await new DeviceScanner("127.0.0.1", false).ScanAddressAsync(IPAddress.Loopback)).ToList();
                await answers;

                var hub = Assert.Single(found);
                Assert.Equal("N4 Hub", hub.DeviceName);
                Assert.Equal("127.0.0.1", hub.IpAddress);
                Assert.Equal(0x1fUL, hub.SerialNumber);
                Assert.Equal(0xa1UL, hub.HardwareId);
                Assert.Equal((ushort)8125, hub.Port);
                Assert.Equal(instance, hub.DeviceGuid);
                Assert.Equal(Guid.Empty, hub.SessionGuid);
            }
        }
    }
}
