using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblania.Controller.Response;
using Xunit;

namespace Oblania.Tests.Stubs
{
    /// <summary>
    /// The device stand-in (stubs/DeviceStandIn) on 127.0.0.1, reached through the project's own link
    /// core (SocketChannel, TransactionManager, GenericHandler); its discovery answer is tested with the
    /// session's hub discovery (TransactionLinkTests).
    /// </summary>
    public class DeviceStandInTests
    {
        /// <summary>Keeps the reply the transaction manager hands to the handler.</summary>
        private sealed class ReplyHandler : GenericHandler
        {
            public readonly TaskCompletionSource<MessageHeader> Reply = new TaskCompletionSource<MessageHeader>();

            public override void HandleResponse(MessageHeader response)
            {
                Reply.TrySetResult(response);
            }
        }

        private static async Task<OpcodePacket> Send(TransactionManager manager, OpcodePacket command)
        {
            var handler = new ReplyHandler();
            var message = new CommandMessage { Type = ProtocolEnums.MessageType.kMessageType_Unicast, Payload = command.ToBytes() };
            manager.SendMessage(new Destination(), message, handler);
            Assert.True(await Task.WhenAny(handler.Reply.Task, Task.Delay(3000)) == handler.Reply.Task, "no reply");
            Assert.True(await Task.WhenAny(handler.Task, Task.Delay(3000)) == handler.Task, "handler did not complete");
            Assert.Equal(ProtocolEnums.OblaniaStatusCode.kStatus_Success, handler.Status.oblaniaStatus);
            MessageHeader reply = handler.Reply.Task.Result;
            Assert.Equal(handler.TransactionId, reply.Reply.TransactionId);
            Assert.Equal(ProtocolEnums.OblaniaStatusCode.kStatus_Success, reply.Status.oblaniaStatus);
            return OpcodePacket.FromBytes(reply.Reply.Payload);
        }

        [Fact]
        public async Task Requests_get_their_replies_and_a_query_returns_the_level_last_set()
        {
            using (var device = new DeviceStandIn(0))
            {
                device.Start();
                var channel = new SocketChannel("127.0.0.1", device.Port);
                channel.Open();
                var manager = new TransactionManager(channel);
                try
                {
                    var set = await Send(manager, new OpcodePacket(ProtocolEnums.OpcodeType.kOpcodeType_SetMinBrightness, new WrappedRecord2(new ShortId(417))));
                    Assert.Equal(ProtocolEnums.OpcodeType.kOpcodeType_OblaniaStatusResponse, set.Opcode);

                    var query = await Send(manager, new OpcodePacket(ProtocolEnums.OpcodeType.kOpcodeType_GetMinBrightness, null));
                    Assert.Equal(ProtocolEnums.OpcodeType.kOpcodeType_GetMinBrightnessResponse, query.Opcode);
                    Assert.Equal(417, query.GetMinBrightnessResponsePayload.Content.Id);
                }
                finally
                {
                    manager.Dispose();
                    channel.Close();
                }
            }
        }
    }
}
