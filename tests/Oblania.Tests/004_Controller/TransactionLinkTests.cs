using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Oblania.Controller.Response;
using Oblania.Generated;
using Xunit;
using static Oblania.Tests.Controller.DeviceFacadeTests;

namespace Oblania.Tests.Controller
{
    /// <summary>
    /// A command sent through the TransactionManager over the plain TCP channel to a minimal device
    /// peer on loopback (framing with the transaction id, acks, send status), hub discovery, and the
    /// USB channel of the controller's dongle session.
    /// </summary>
    public class TransactionLinkTests
    {
        [Fact]
        public async Task Command_is_framed_with_its_transaction_id_and_completes_with_the_device_status()
        {
            using (DevicePeer device = new DevicePeer())
            {
                SocketChannel channel = new SocketChannel("127.0.0.1", device.Port);
                channel.Open();
                TransactionManager manager = new TransactionManager(channel);
                try
                {
                    GenericHandler handler = new GenericHandler();
                    manager.SendMessage(new Destination(), new CommandMessage(), handler);

                    Tuple<byte[], byte[]> frame = await device.ReadFrameAsync();
                    ushort sequence = (ushort)((frame.Item1[2] << 8) | frame.Item1[3]);
                    Assert.Equal(0xCF, frame.Item1[0]);
                    Assert.Equal(handler.TransactionId, sequence);
                    // Link envelope: request opcode, then the same transaction id.
                    Assert.Equal((byte)ProtocolEnums.LinkOpcode.kLinkOpcode_SendPacket, frame.Item2[0]);
                    Assert.Equal(sequence, (ushort)((frame.Item2[1] << 8) | frame.Item2[2]));

                    device.Ack(sequence);
                    device.SendStatus(sequence, ProtocolEnums.OblaniaStatusCode.kStatus_Success);

                    await Within(handler, 3000);
                    Assert.Equal(ProtocolEnums.OblaniaStatusCode.kStatus_Success, handler.Status.oblaniaStatus);
                    Assert.True(handler.MessageSentOverSerial);
                    Assert.False(handler.TimeoutExpired);
                }
                finally
                {
                    manager.Dispose();
                    channel.Close();
                }
            }
        }

        [Fact]
        public async Task A_reply_no_transaction_waits_for_is_reported_unless_it_is_a_broadcast()
        {
            using (DevicePeer device = new DevicePeer())
            {
                SocketChannel channel = new SocketChannel("127.0.0.1", device.Port);
                channel.Open();
                TransactionManager manager = new TransactionManager(channel);
                TaskCompletionSource<PacketRecord> unmatched = new TaskCompletionSource<PacketRecord>();
                manager.UnmatchedMessageReceived += (sender, record) => unmatched.TrySetResult(record);
                try
                {
                    GenericHandler handler = new GenericHandler();
                    manager.SendMessage(new Destination(), new CommandMessage(), handler);
                    Tuple<byte[], byte[]> frame = await device.ReadFrameAsync();
                    ushort sequence = (ushort)((frame.Item1[2] << 8) | frame.Item1[3]);
                    ushort other = (ushort)(sequence + 100);

                    device.SendReply(other, ProtocolEnums.MessageType.kMessageType_Broadcast, 9);
                    device.SendReply(other, ProtocolEnums.MessageType.kMessageType_Unicast, 7, 8);

                    Task done = await Task.WhenAny(unmatched.Task, Task.Delay(3000));
                    Assert.True(done == unmatched.Task, "no unmatched message reported");
                    PacketRecord record = unmatched.Task.Result;
                    Assert.Equal(other, record.Reply.TransactionId);
                    Assert.Equal(ProtocolEnums.MessageType.kMessageType_Unicast, record.Reply.Type);
                    Assert.Equal(new byte[] { 7, 8 }, record.Reply.Payload);
                    Assert.False(handler.IsComplete);
                }
                finally
                {
                    manager.Dispose();
                    channel.Close();
                }
            }
        }

        // The hub goes away while the channel listens: the reconnect after the failed read is refused, and the channel
        // ends its listener and no longer sends.
        [Fact]
        public async Task A_channel_whose_hub_cannot_be_reached_again_stops_sending()
        {
            SocketChannel channel;
            using (DevicePeer device = new DevicePeer())
            {
                channel = new SocketChannel("127.0.0.1", device.Port);
                channel.Open();
            }
            Assert.True(await ControlScreens.ControlScreensLampTests.Eventually(() => !channel.CanSend));
            channel.Close();
        }

        [Fact]
        public async Task Hub_discovery_finds_the_hub_answering_on_the_configured_address_and_refresh_drops_silent_ones()
        {
            using (DeviceStandIn hub = new DeviceStandIn(0, "2A"))
            {
                hub.Start();
                ControllerSessionBase session = new ControllerSessionBase { DiscoveryAddress = "127.0.0.1" };
                // 011/014's tests may take the port's datagrams meanwhile: a pass that heard nothing is retried.
                List<DiscoveredSatelliteCloud> hubs = new List<DiscoveredSatelliteCloud>();
                for (int pass = 0; pass < 3 && hubs.Count == 0; pass++)
                    hubs.AddRange(await session.DiscoverHubsAsync(default(System.Threading.CancellationToken), DiscoveryMode.Default));
                Assert.Single(hubs);
                Assert.Equal("2A", hubs[0].SerialNumber);
                Assert.Equal("127.0.0.1", hubs[0].Address);

                // A known hub that no longer answers is left out of the refreshed list.
                DiscoveredSatelliteCloud gone = new DiscoveredSatelliteCloud { SerialNumber = "2B", Address = "127.0.0.2" };
                List<DiscoveredSatelliteCloud> refreshed = new List<DiscoveredSatelliteCloud>();
                for (int pass = 0; pass < 3 && refreshed.Count == 0; pass++)
                    refreshed.AddRange(await session.RefreshHubsAsync(new[] { hubs[0], gone }, default(System.Threading.CancellationToken)));
                Assert.Single(refreshed);
                Assert.Equal("2A", refreshed[0].SerialNumber);
            }
        }

        // The controller's session on the ZigBee USB dongle (its HidCommandChannel over the HID-to-UART bridge, here the
        // bridge library's stand-in linked to the device stand-in): with no bridge attached the channel does not open; with
        // one, the session opens (the dongle restarted) and the controller's requests go over it, and ShutDown ends it.
        [Fact]
        public async Task Usb_channel_carries_the_controllers_requests_once_a_bridge_is_attached()
        {
            Assert.ThrowsAny<Exception>(() => new HidCommandChannel().Open());
            using (DeviceStandIn device = new DeviceStandIn(0))
            using (DeviceController controller = new DeviceController())
            {
                device.Start();
                Environment.SetEnvironmentVariable("OBLANIA_HID_PORT", device.Port.ToString());
                try
                {
                    ILampGateway gateway = controller;
                    var events = new List<string>();
                    gateway.DeviceReset += (s, e) => events.Add("DeviceReset");
                    gateway.DongleRemoved += (s, e) => events.Add("DongleRemoved");

                    gateway.StartSession(new DongleSession());

                    Assert.Equal(new[] { "DeviceReset" }, events);
                    Assert.True(gateway.IsConnected);
                    StatusResponseHandler3 status = await Within(gateway.RequestStatus(new DeviceAddress(0, 0UL)), 3000);
                    Assert.Equal(ProtocolEnums.OblaniaStatusCode.kStatus_Success, status.Status.oblaniaStatus);
                    Assert.Equal("kOpcodeType_GetLampTelemetry", Assert.Single(device.Received).Key);
                    gateway.ShutDown();
                    Assert.False(gateway.IsConnected);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("OBLANIA_HID_PORT", null);
                }
            }
        }
    }
}
