using System.Threading.Tasks;
using Oblania.Generated;
using Xunit;

namespace Oblania.Tests.Controller
{
    /// <summary>
    /// ResponseHandler's completion rules, as the link drives a typed reply handler: the reply's
    /// status waits for the send status, a failed send ends the request with the device's code, and
    /// a silent device ends it as no reply.
    /// </summary>
    public class ResponseHandlerTests
    {
        private static OblaniaStatus StatusOf(ProtocolEnums.OblaniaStatusCode code)
        {
            return new OblaniaStatus(code, 0);
        }

        [Fact]
        public void ReplyStatusCompletesOnceTheSendStatusArrives()
        {
            var handler = new LatestValueHandler();

            handler.UpdateStatus(StatusOf(ProtocolEnums.OblaniaStatusCode.kStatus_Success));
            Assert.False(handler.Task.IsCompleted);

            handler.HandleMessageSentStatus(StatusOf(ProtocolEnums.OblaniaStatusCode.kStatus_Success));

            Assert.True(handler.Task.IsCompleted);
            Assert.True(handler.IsSucceeded);
            Assert.Equal(ProtocolEnums.OblaniaStatusCode.kStatus_Success, handler.Status.oblaniaStatus);
        }

        [Fact]
        public void FailedSendEndsTheRequestWithTheDevicesCode()
        {
            var handler = new LatestValueHandler();

            handler.HandleMessageSentStatus(StatusOf(ProtocolEnums.OblaniaStatusCode.kStatus_InvalidCommand));

            Assert.True(handler.Task.IsCompleted);
            Assert.False(handler.IsSucceeded);
            Assert.Equal(ProtocolEnums.OblaniaStatusCode.kStatus_InvalidCommand, handler.Status.oblaniaStatus);
        }

        [Fact]
        public async Task SilentDeviceEndsAsNoReplyAndALateReplyIsIgnored()
        {
            var handler = new LatestValueHandler();
            handler.SetCustomTimeout(50);
            handler.Start();

            await handler.Task;
            handler.UpdateStatus(StatusOf(ProtocolEnums.OblaniaStatusCode.kStatus_Success));

            Assert.Equal(ProtocolEnums.OblaniaStatusCode.kStatus_NoResponseReceived, handler.Status.oblaniaStatus);
        }
    }
}
