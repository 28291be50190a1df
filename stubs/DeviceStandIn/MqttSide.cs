// The device stand-in's MQTT side: the hub as the cloud's broker reaches it (004's MqttChannel). Connected to a
// broker through M2Mqtt, it takes the requests published to this hub's topics (<serial>/remoteUSB/requests/# and
// <serial>/Ketranet/requests/#): each is a TCP packet (010's TcpMessage: opcode, 16-byte key, then one frame, or for
// the Multi* opcodes the frame count and total length, then the frames one after another). Each frame is answered
// as the TCP side answers it, and the answering frames are published on the link's response topic
// (<serial>/<link>/responses/<sequence>), which the program subscribes to.
// Start: mono DeviceStandIn.exe --broker 127.0.0.1:1883 [--serial 2A]
using System;
using System.Linq;
using uPLibrary.Networking.M2Mqtt;

public partial class DeviceStandIn
{
    static readonly string[] MqttLinks = { "/remoteUSB", "/Ketranet" };

    MqttClient brokerClient;

    /// <summary>
    /// Connects to the broker at host:port (plain MQTT) and serves the requests published to this hub's topics.
    /// </summary>
    public void ConnectBroker(string hostAndPort)
    {
        string[] parts = hostAndPort.Split(':');
        brokerClient = new MqttClient(parts[0], int.Parse(parts[1]), false, MqttSslProtocols.TLSv1_2, null, null);
        brokerClient.MqttMsgPublishReceived += (sender, args) => AnswerPublished(args.Topic, args.Message);
        byte accepted = brokerClient.Connect("DeviceStandIn_" + serial + "_" + Guid.NewGuid().ToString("N").Substring(0, 8), null, null);
        if (accepted != 0)
            throw new InvalidOperationException("The broker refused the connection: " + accepted);
        brokerClient.Subscribe(MqttLinks.Select(link => serial + link + "/requests/#").ToArray(), new byte[MqttLinks.Length]);
    }

    void DisconnectBroker()
    {
        if (brokerClient != null)
            brokerClient.Disconnect();
    }

    void AnswerPublished(string topic, byte[] message)
    {
        string link = MqttLinks.FirstOrDefault(l => topic.StartsWith(serial + l + "/requests/"));
        if (link == null || message.Length < 1 + TcpMessage.TokenLength)
            return;
        EnumCodec.TcpOpcode opcode;
        int offset = EnumCodec.ReadTcpOpcode(message, 0, out opcode) + (int)TcpMessage.TokenLength;
        bool batch = opcode == EnumCodec.TcpOpcode.kTcpOpcode_MultiRemoteUsb || opcode == EnumCodec.TcpOpcode.kTcpOpcode_MultiKetranet;
        if (batch)
            offset += new ValueRange().RowLength();
        while (offset + 4 < message.Length)
        {
            // A batch's frames follow one another; the channel's frame header counts one byte less than the frame
            // holds (MqttChannel.BuildOblaniaCommandPacket). A single frame is the rest of the packet.
            int length = batch ? message[offset + 1] + 1 : message.Length - offset - 4;
            ushort sequence = (ushort)((message[offset + 2] << 8) | message[offset + 3]);
            byte[] payload = message.Skip(offset + 4).Take(length).ToArray();
            // The channel takes its own publish as the frame's ack, so the ack frame is not sent back.
            foreach (byte[] frame in Answer(sequence, payload).Skip(1))
                brokerClient.Publish(serial + link + "/responses/" + sequence, frame, 0, false);
            offset += 4 + length;
        }
    }
}
