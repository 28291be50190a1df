using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Xunit;

namespace Oblania.Tests.Service
{
    /// <summary>
    /// CommandPublisher sends each device its queued batches through a controller (the device
    /// stand-in on loopback) and reports the message indices that did not go through.
    /// </summary>
    public class CommandPublisherTests
    {
        private static SatelliteCloud Hub(Location location)
        {
            var hub = new SatelliteCloud { Name = "Hall", SerialNumber = "2A", IsProvisioned = true, LongAddress = 0x0011223344556677UL, LogicalAddress = 7 };
            DeviceEntityHelper.AttachNewDevice(location, hub);
            return hub;
        }

        private static ActionItem Batch(DeviceAddress device, ushort index, CommandMessage command)
        {
            return new ActionItem { IndexingList = new HashSet<DmxMsgIndex> { new DmxMsgIndex(device, index) }, Targets = new List<CommandItem> { new CommandItem(command) } };
        }

        [Fact]
        public async Task A_publish_reaches_the_device_and_reports_only_the_command_it_refused()
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                var controller = new DeviceController { Connection = new DeviceConnection(new SocketChannel("127.0.0.1", standIn.Port)) };
                await controller.ConnectAsync();
                SatelliteCloud hub = Hub(new Location());
                DeviceAddress address = DeviceExtensions.ToDeviceParams(hub);
                var logic = MessageFactory.CreateLogicActionRequest(null, new ChannelAddress(address, 1, 0), ProtocolEnums.TLogicAction.kLogicAction_removeAll, new List<LogicRule>(), 0);
                var unreadable = new CommandMessage { Type = ProtocolEnums.MessageType.Local, Payload = new byte[0] };
                var publisher = new CommandPublisher();
                publisher.Queue(hub, new List<ActionItem> { Batch(address, 1, logic), Batch(address, 2, unreadable) });

                var results = (await publisher.DoPublishAsync(controller, new HashSet<Device> { hub })).ToList();

                DeviceResult<DmxMsgIndex> refused = Assert.Single(results);
                Assert.Equal(2, refused.Value.Index);
                Assert.NotEqual(ProtocolEnums.OblaniaStatusCode.kStatus_Success, refused.Status.oblaniaStatus);
                controller.Dispose();
            }
        }

        // A lamp with more commands than fit in one packet: a refusal in the first packet doesn't stop the later ones.
        [Fact]
        public async Task A_publish_of_more_commands_than_one_packet_holds_sends_those_after_a_refused_one()
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                var controller = new DeviceController { Connection = new DeviceConnection(new SocketChannel("127.0.0.1", standIn.Port)) };
                await controller.ConnectAsync();
                var lamp = new Lamp(new Location()) { LongAddress = 0x0011223344556677UL, LogicalAddress = 5 };
                DeviceAddress address = DeviceExtensions.ToDeviceParams(lamp);
                var unreadable = new CommandMessage { Type = ProtocolEnums.MessageType.Local, Payload = new byte[0] };
                var batches = new List<ActionItem> { Batch(address, 1, unreadable) };
                for (ushort index = 2; index <= 300; index++)
                    batches.Add(Batch(address, index, MessageFactory.CreateLogicActionRequest(null, new ChannelAddress(address, index, 0), ProtocolEnums.TLogicAction.kLogicAction_removeAll, new List<LogicRule>(), 0)));
                var publisher = new CommandPublisher();
                publisher.Queue(lamp, batches);

                var results = await publisher.DoPublishAsync(controller, new HashSet<Device> { lamp });

                Assert.Equal(1, Assert.Single(results).Value.Index);
                Assert.Equal(299, standIn.Received.Count(c => c.Key == "kOpcodeType_SetLogic"));
                controller.Dispose();
            }
        }

        [Fact]
        public async Task A_publish_to_a_device_that_cant_be_reached_reports_each_of_its_messages()
        {
            SatelliteCloud hub = Hub(new Location());
            DeviceAddress address = DeviceExtensions.ToDeviceParams(hub);
            var publisher = new CommandPublisher();
            publisher.Queue(hub, new List<ActionItem> { Batch(address, 1, MessageFactory.CreateHeartbeat(hub.LongAddress)), Batch(address, 2, MessageFactory.CreateHeartbeat(hub.LongAddress)) });

            var results = await publisher.DoPublishAsync(new DeviceController(), new HashSet<Device> { hub });

            Assert.Equal(new ushort[] { 1, 2 }, results.Select(r => r.Value.Index).OrderBy(i => i));
        }

        [Fact]
        public async Task A_publish_sends_only_the_messages_of_the_devices_it_is_for()
        {
            var location = new Location();
            SatelliteCloud hall = Hub(location);
            var roof = new SatelliteCloud { Name = "Roof", SerialNumber = "2B", IsProvisioned = true, LongAddress = 0x0011223344556678UL, LogicalAddress = 8 };
            DeviceEntityHelper.AttachNewDevice(location, roof);
            var heartbeat = MessageFactory.CreateHeartbeat(hall.LongAddress);
            var publisher = new CommandPublisher();
            publisher.Queue(hall, new List<ActionItem> { Batch(DeviceExtensions.ToDeviceParams(hall), 1, heartbeat) });
            publisher.Queue(roof, new List<ActionItem> { Batch(DeviceExtensions.ToDeviceParams(roof), 2, heartbeat) });

            var results = await publisher.DoPublishAsync(new DeviceController(), new HashSet<Device> { roof });

            Assert.Equal(new ushort[] { 2 }, results.Select(r => r.Value.Index));
        }
    }
}
