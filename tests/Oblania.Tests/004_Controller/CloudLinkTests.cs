using System;
using Oblania.Generated;
using Xunit;

namespace Oblania.Tests.Controller
{
    /// <summary>
    /// The cloud (Ketranet) MQTT channel acknowledges a published frame itself: the ack and the
    /// packet status it raises must read, for the TransactionManager, as that transaction's success.
    /// </summary>
    public class CloudLinkTests
    {
        [Fact]
        public void A_published_frame_is_acknowledged_with_a_success_status_for_its_transaction()
        {
            CloudChannel channel = new CloudChannel(Guid.NewGuid(), "2A", new byte[16], "token",
                new CustomBrokerSettings { Host = "127.0.0.1", Port = 1883 });
            ushort acked = 0;
            byte[] status = null;
            channel.AckReceived += (sender, args) => acked = args.TransactionId;
            channel.PacketReceived += (sender, args) => status = args.Data;

            channel.CompleteCommand(new HidPacket { TcpCommandByte = 0xCF, SequenceNumber = 0x1234 });

            Assert.Equal(0x1234, acked);
            LinkFrame frame = LinkFrame.Parse(status);
            Assert.Equal(ProtocolEnums.LinkOpcode.kLinkOpcode_PacketStatus, frame.Opcode);
            Assert.Equal(0x1234, frame.Confirmation.TransactionId);
            Assert.Equal(ProtocolEnums.OblaniaStatusCode.Success, frame.Confirmation.Status.oblaniaStatus);
        }
    }
}
