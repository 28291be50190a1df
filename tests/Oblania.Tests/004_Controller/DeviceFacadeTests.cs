using Window = Oblania.Controller.Window;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Oblania.Controller.Response;
using Oblania.Generated;
using Xunit;

namespace Oblania.Tests.Controller
{
    /// <summary>
    /// The device facade (ControllerSession, DeviceController) over the plain TCP link to a device
    /// peer on loopback: each request framed with its transaction id, the device's reply or error
    /// reaching the caller, and the timeout when the device stays silent.
    /// </summary>
    public class DeviceFacadeTests
    {
        internal static DeviceConnection Connect(DevicePeer device)
        {
            DeviceConnection connection = new DeviceConnection(new SocketChannel("127.0.0.1", device.Port));
            connection.OpenAsync().Wait();
            return connection;
        }

        internal static async Task<T> Within<T>(T handler, int ms) where T : GenericHandler
        {
            Assert.True(await Task.WhenAny(handler.Task, Task.Delay(ms)) == handler.Task, "handler did not complete");
            return handler;
        }

        private static readonly ClientDeviceWrapper Lamp = new ClientDeviceWrapper(new DeviceAddress2(0x0011223344556677UL));

        [Fact]
        public async Task Status_request_reaches_the_device_with_its_transaction_id_and_completes_with_the_reply()
        {
            using (DevicePeer device = new DevicePeer())
            using (ControllerSession session = new ControllerSession { Connection = Connect(device) })
            {
                StatusResponseHandler3 response = session.RequestStatus(Lamp);

                var request = await device.ReadRequestAsync();
                Assert.Equal(response.TransactionId, request.Item1);
                Assert.Equal(request.Item1, request.Item2);
                Assert.Equal(ProtocolEnums.OpcodeType.kOpcodeType_GetMessageStatus, OpcodePacket.FromBytes(request.Item3).Opcode);

                device.Ack(request.Item2);
                device.SendStatus(request.Item2, ProtocolEnums.OblaniaStatusCode.kStatus_Success);
                await Task.Delay(100);
                Assert.False(response.IsComplete, "a send status alone must not complete a reply handler");
                device.Reply(request.Item2, ProtocolEnums.OblaniaStatusCode.kStatus_Success);

                await Within(response, 3000);
                Assert.Equal(ProtocolEnums.OblaniaStatusCode.kStatus_Success, response.Status.oblaniaStatus);
                Assert.Equal(ProtocolEnums.OpcodeType.kOpcodeType_OblaniaStatusResponse, response.ReplyPacket.Opcode);
            }
        }

        [Fact]
        public async Task Device_errors_reach_the_caller_as_their_status()
        {
            using (DevicePeer device = new DevicePeer())
            using (ControllerSession session = new ControllerSession { Connection = Connect(device) })
            {
                // The device answers with an error status record.
                PendingResponse refused = session.InvokeCalculation(Lamp, ProtocolEnums.TCalType.kCalType_warm);
                var request = await device.ReadRequestAsync();
                device.Ack(request.Item2);
                device.SendStatus(request.Item2, ProtocolEnums.OblaniaStatusCode.kStatus_Success);
                device.Reply(request.Item2, ProtocolEnums.OblaniaStatusCode.kStatus_InvalidCommand);
                await Within(refused, 3000);
                Assert.Equal(ProtocolEnums.OblaniaStatusCode.kStatus_InvalidCommand, refused.Status.oblaniaStatus);

                // The request never got onto the mesh: the failed send status ends it at once.
                StatusResponseHandler3 unsent = session.RequestStatus(Lamp);
                request = await device.ReadRequestAsync();
                device.Ack(request.Item2);
                device.SendStatus(request.Item2, ProtocolEnums.OblaniaStatusCode.kStatus_ZigbeeMessageSendFail);
                await Within(unsent, 3000);
                Assert.Equal(ProtocolEnums.OblaniaStatusCode.kStatus_ZigbeeMessageSendFail, unsent.Status.oblaniaStatus);
                Assert.False(unsent.IsSucceeded);
            }
        }

        [Fact]
        public async Task A_timed_command_without_reply_ends_in_its_own_timeout()
        {
            using (DevicePeer device = new DevicePeer())
            using (ControllerSession session = new ControllerSession { Connection = Connect(device) })
            {
                CommandEntry entry = new CommandEntry { Code = ProtocolEnums.OpcodeType.kOpcodeType_GetVersion, Data = new byte[0], Delay = 300 };
                PendingResponse pending = session.ApplyStatusEffect(Lamp, entry, new PendingResponse());
                Assert.Equal(300, pending.CustomTimeout);

                var request = await device.ReadRequestAsync();
                Assert.Equal(ProtocolEnums.OpcodeType.kOpcodeType_GetVersion, OpcodePacket.FromBytes(request.Item3).Opcode);
                device.Ack(request.Item2);

                await Within(pending, 3000);
                Assert.True(pending.TimeoutExpired);
                Assert.Equal(ProtocolEnums.OblaniaStatusCode.kStatus_NoResponseReceived, pending.Status.oblaniaStatus);
            }
        }

        [Fact]
        public async Task A_logic_batch_goes_out_in_chunks_of_sixteen_each_with_its_own_reply()
        {
            using (DevicePeer device = new DevicePeer())
            using (ControllerSession session = new ControllerSession { Connection = Connect(device) })
            {
                List<LogicRule> items = Enumerable.Range(0, 40).Select(i => new LogicRule()).ToList();
                ChannelAddress channel = new ChannelAddress { Interface = ProtocolEnums.InterfaceType.KEYPAD, Index = 2 };
                List<ActionResponse> responses = session.InvokeBatch(Lamp,
                    new[] { Tuple.Create(channel, ProtocolEnums.TLogicAction.kLogicAction_add, items) }).ToList();
                Assert.Equal(3, responses.Count);

                List<ushort> counts = new List<ushort>();
                for (int i = 0; i < 3; i++)
                {
                    var request = await device.ReadRequestAsync();
                    Assert.Equal(responses[i].TransactionId, request.Item2);
                    LogicBlock block = (LogicBlock)OpcodePacket.FromBytes(request.Item3).Payload;
                    counts.Add(block.RuleCount);
                    Assert.Equal(2, block.Target.Channel);
                    device.Ack(request.Item2);
                    device.Reply(request.Item2, ProtocolEnums.OblaniaStatusCode.kStatus_Success);
                }
                Assert.Equal(new ushort[] { 16, 16, 8 }, counts);
                foreach (ActionResponse response in responses)
                    Assert.Equal(ProtocolEnums.OblaniaStatusCode.kStatus_Success, (await Within(response, 3000)).Status.oblaniaStatus);
            }
        }

        [Fact]
        public async Task A_refused_lamp_state_ends_the_window_request_before_the_window_is_sent()
        {
            using (DevicePeer device = new DevicePeer())
            using (DeviceController controller = new DeviceController { Connection = Connect(device) })
            {
                Task<AckResponse> call = controller.SetLampStateWithWindowAsync(Lamp, 3, new Window { Right = 4, Bottom = 2 },
                    new Range(0, 10), new Range(5, 9), null, 500, new DeviceId(), 0, null);
                var request = await device.ReadRequestAsync();
                Assert.Equal(ProtocolEnums.OpcodeType.kOpcodeType_ControlSetLampState, OpcodePacket.FromBytes(request.Item3).Opcode);
                device.Ack(request.Item2);
                device.SendStatus(request.Item2, ProtocolEnums.OblaniaStatusCode.kStatus_Success);
                device.Reply(request.Item2, ProtocolEnums.OblaniaStatusCode.kStatus_TargetDoesNotExist);

                AckResponse result = await call;
                Assert.Equal(ProtocolEnums.OblaniaStatusCode.kStatus_TargetDoesNotExist, result.Status.oblaniaStatus);
                Task next = device.ReadRequestAsync();
                Assert.NotSame(next, await Task.WhenAny(next, Task.Delay(300)));

                // A window whose edges cross is refused before anything is sent.
                await Assert.ThrowsAsync<ArgumentException>(() => controller.SetLampStateWithWindowAsync(Lamp, 3,
                    new Window { Left = 5, Right = 4 }, new Range(0, 10), new Range(5, 9), null, 500, new DeviceId(), 0, null));
            }
        }

        [Fact]
        public async Task Chunked_content_stops_at_the_first_block_the_device_refuses()
        {
            using (DevicePeer device = new DevicePeer())
            using (DeviceController controller = new DeviceController { Connection = Connect(device) })
            {
                byte[] content = Enumerable.Range(0, 450).Select(i => (byte)i).ToArray();
                Task<StatusHandler> call = controller.SendInstructionGroupChunkedAsync(Lamp, new Address { Channel = 1, Device = 2 }, new InstructionGroup(content));

                var first = await device.ReadRequestAsync();
                Assert.Equal(ProtocolEnums.OpcodeType.kOpcodeType_StoreContent, OpcodePacket.FromBytes(first.Item3).Opcode);
                device.Ack(first.Item2);
                device.SendStatus(first.Item2, ProtocolEnums.OblaniaStatusCode.kStatus_Success);
                device.Reply(first.Item2, ProtocolEnums.OblaniaStatusCode.kStatus_Success);

                var second = await device.ReadRequestAsync();
                device.Ack(second.Item2);
                device.SendStatus(second.Item2, ProtocolEnums.OblaniaStatusCode.kStatus_Success);
                device.Reply(second.Item2, ProtocolEnums.OblaniaStatusCode.kStatus_InsufficientMemory);

                StatusHandler result = await call;
                Assert.Equal(ProtocolEnums.OblaniaStatusCode.kStatus_InsufficientMemory, result.Status.oblaniaStatus);
                Task third = device.ReadRequestAsync();
                Assert.NotSame(third, await Task.WhenAny(third, Task.Delay(300)));
            }
        }
    }
}
