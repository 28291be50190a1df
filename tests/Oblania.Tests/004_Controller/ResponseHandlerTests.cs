using System.Threading.Tasks;
using Oblania.Generated;
using Xunit;

namespace Oblania.Tests.Controller
{
    /// <summary>
    /// ResponseHandler's dispatch and completion rules, as the link drives a typed reply handler: a
    /// reply reaches the overload of its payload's type and its status waits for the send status, a
    /// failed send ends the request with the device's code, and a silent device ends it as no reply; a
    /// request to many that went out is done when no reply comes.
    /// </summary>
    public class ResponseHandlerTests
    {
        private static OblaniaStatus StatusOf(ProtocolEnums.OblaniaStatusCode code)
        {
            return new OblaniaStatus(code, 0);
        }

        [Fact]
        public void StatusReplyIsDispatchedByItsPayloadAndCompletesWithTheDevicesStatus()
        {
            var handler = new StatusHandler();
            var record = new OblaniaStatusResponsePayload(StatusOf(ProtocolEnums.OblaniaStatusCode.kStatus_InvalidLength),
                ProtocolEnums.OblaniaStatusPayloadType.oblaniaStatusPayloadType_none, new UpgradeTargetFirmwareStatusPayload());
            var reply = new MessageHeader();
            reply.Reply.Payload = new OpcodePacket(ProtocolEnums.OpcodeType.kOpcodeType_OblaniaStatusResponse, record).ToBytes();

            handler.HandleResponse(reply);
            Assert.False(handler.Task.IsCompleted);
            handler.HandleMessageSentStatus(StatusOf(ProtocolEnums.OblaniaStatusCode.kStatus_Success));

            Assert.True(handler.Task.IsCompleted);
            Assert.Equal(ProtocolEnums.OblaniaStatusCode.kStatus_InvalidLength, handler.Status.oblaniaStatus);
        }

        [Fact]
        public void FailedSendEndsTheRequestWithTheDevicesCode()
        {
            var handler = new StatusHandler();

            handler.HandleMessageSentStatus(StatusOf(ProtocolEnums.OblaniaStatusCode.kStatus_InvalidCommand));

            Assert.True(handler.Task.IsCompleted);
            Assert.False(handler.IsSucceeded);
            Assert.Equal(ProtocolEnums.OblaniaStatusCode.kStatus_InvalidCommand, handler.Status.oblaniaStatus);
        }

        // A caller awaiting the request (off the UI thread, so it resumes as the request completes) reads the
        // device's code, for a typed reply handler of either kind.
        [Fact]
        public async Task AFailedSendReachesTheAwaitingCallerWithTheDevicesCode()
        {
            foreach (var handler in new Oblania.Controller.Response.GenericHandler[] { new StatusHandler(), new StatusHandler4() })
            {
                Task<ProtocolEnums.OblaniaStatusCode> seen = StatusOnCompletion(handler);

                handler.HandleMessageSentStatus(StatusOf(ProtocolEnums.OblaniaStatusCode.kStatus_InvalidCommand));

                Assert.Equal(ProtocolEnums.OblaniaStatusCode.kStatus_InvalidCommand, await seen);
            }
        }

        private static async Task<ProtocolEnums.OblaniaStatusCode> StatusOnCompletion(Oblania.Controller.Response.GenericHandler handler)
        {
            await handler.Task.ConfigureAwait(false);
            return handler.Status.oblaniaStatus;
        }

        [Fact]
        public async Task SilentDeviceEndsAsNoReplyAndALateReplyIsIgnored()
        {
            var handler = new StatusHandler();
            handler.SetCustomTimeout(50);
            handler.Start();

            await handler.Task;
            handler.UpdateStatus(StatusOf(ProtocolEnums.OblaniaStatusCode.kStatus_Success));

            Assert.Equal(ProtocolEnums.OblaniaStatusCode.kStatus_NoResponseReceived, handler.Status.oblaniaStatus);
        }

        [Fact]
        public async Task ARequestToManyThatWentOutAndGotNoReplyEndsAsSuccess()
        {
            var handler = new Oblania.Controller.Response.GenericHandlerWithMultipleResponses();
            handler.SerialAckReceived(true);
            handler.HandleMessageSentStatus(StatusOf(ProtocolEnums.OblaniaStatusCode.kStatus_Success));
            handler.SetCustomTimeout(50);
            handler.Start();

            await handler.Task;

            Assert.Equal(ProtocolEnums.OblaniaStatusCode.kStatus_Success, handler.Status.oblaniaStatus);
        }

        // A part that comes twice counts once: the DMX output buffer is done only when every part is in.
        [Fact]
        public void ARepeatedPartDoesNotCompleteAMultiPartReply()
        {
            var handler = new DmxOutputBufferQuery();
            handler.HandleMessageSentStatus(StatusOf(ProtocolEnums.OblaniaStatusCode.kStatus_Success));

            handler.HandleResponse(OutputBufferPart(0, 2, 7));
            handler.HandleResponse(OutputBufferPart(0, 2, 7));
            Assert.False(handler.Task.IsCompleted);

            handler.HandleResponse(OutputBufferPart(1, 2, 9));
            Assert.True(handler.Task.IsCompleted);
            Assert.Equal(9, handler.OutputBuffer[50]);
        }

        private static MessageHeader OutputBufferPart(byte number, byte total, byte value)
        {
            byte[] data = new byte[50];
            for (int i = 0; i < data.Length; i++)
                data[i] = value;
            var reply = new MessageHeader();
            reply.Reply.Payload = new OpcodePacket(ProtocolEnums.OpcodeType.kOpcodeType_QueryDMXOutputBufferResponse, new FixedBuffer(number, total, data)).ToBytes();
            return reply;
        }
    }
}
