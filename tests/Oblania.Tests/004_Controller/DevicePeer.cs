using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Oblania.Generated;
using Xunit;

namespace Oblania.Tests.Controller
{
    /// <summary>
    /// Device end of the plain TCP link on loopback: reads 0xCF frames and answers each as the test
    /// tells it (acks, link packet status, link packet received).
    /// </summary>
    internal sealed class DevicePeer : IDisposable
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private TcpClient client;
        private NetworkStream stream;

        public DevicePeer() { listener.Start(); }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        /// <summary>One frame: its 4-byte header (0xCF, length, sequence) and its payload.</summary>
        public async Task<Tuple<byte[], byte[]>> ReadFrameAsync()
        {
            if (client == null)
            {
                client = await listener.AcceptTcpClientAsync();
                stream = client.GetStream();
            }
            byte[] header = await ReadAsync(4);
            byte[] payload = await ReadAsync(header[1]);
            return Tuple.Create(header, payload);
        }

        /// <summary>A request frame: its sequence, transaction id and command (OpcodePacket bytes).</summary>
        public async Task<Tuple<ushort, ushort, byte[]>> ReadRequestAsync()
        {
            Tuple<byte[], byte[]> frame = await ReadFrameAsync();
            byte[] header = frame.Item1, payload = frame.Item2;
            Assert.Equal(0xCF, header[0]);
            Assert.Equal((byte)ProtocolEnums.LinkOpcode.kLinkOpcode_SendPacket, payload[0]);
            // Envelope: opcode, transaction id, interface, address kind with its 10-byte entry, type, command.
            return Tuple.Create((ushort)((header[2] << 8) | header[3]), (ushort)((payload[1] << 8) | payload[2]), payload.Skip(16).ToArray());
        }

        private async Task<byte[]> ReadAsync(int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count; )
            {
                int n = await stream.ReadAsync(buffer, read, count - read);
                if (n == 0) throw new System.IO.EndOfStreamException();
                read += n;
            }
            return buffer;
        }

        public void Ack(ushort id) => Write(new byte[] { 0xAB, 0, (byte)(id >> 8), (byte)id });

        /// <summary>A link packet status (opcode 2) for the transaction.</summary>
        public void SendStatus(ushort id, ProtocolEnums.OblaniaStatusCode code) =>
            Link(id, ProtocolEnums.LinkOpcode.kLinkOpcode_PacketStatus, new OblaniaStatus(code, 0).serialize());

        /// <summary>A link packet received (opcode 1): success, link quality, message type, reply bytes.</summary>
        public void SendReply(ushort id, ProtocolEnums.MessageType type, params byte[] reply) =>
            Link(id, ProtocolEnums.LinkOpcode.kLinkOpcode_PacketReceived,
                new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.kStatus_Success, 0).serialize().Concat(new byte[] { 200, (byte)type }).Concat(reply).ToArray());

        /// <summary>The device's status response (OpcodePacket OblaniaStatusResponse) with the given code.</summary>
        public void Reply(ushort id, ProtocolEnums.OblaniaStatusCode code)
        {
            var record = new OblaniaStatusResponsePayload(new OblaniaStatus(code, 0),
                ProtocolEnums.OblaniaStatusPayloadType.oblaniaStatusPayloadType_none, new UpgradeTargetFirmwareStatusPayload());
            SendReply(id, ProtocolEnums.MessageType.kMessageType_Unicast,
                new OpcodePacket(ProtocolEnums.OpcodeType.kOpcodeType_OblaniaStatusResponse, record).ToBytes());
        }

        private void Link(ushort id, ProtocolEnums.LinkOpcode opcode, byte[] body)
        {
            byte[] payload = new byte[] { (byte)opcode, (byte)(id >> 8), (byte)id }.Concat(body).ToArray();
            Write(new byte[] { 0xCF, (byte)payload.Length, (byte)(id >> 8), (byte)id }.Concat(payload).ToArray());
        }

        private void Write(byte[] frame) => stream.Write(frame, 0, frame.Length);

        public void Dispose()
        {
            client?.Close();
            listener.Stop();
        }
    }
}
