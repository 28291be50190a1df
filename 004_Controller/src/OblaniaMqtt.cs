using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Oblania.Controller.Network;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;

/// <summary>
/// Different MQTT endpoints to choose from
/// </summary>
public abstract class BrokerSettings : BrokerEndpoint
{
    /// <summary>
    /// Gets the MQTT endpoint to be used
    /// </summary>
    public abstract override MqttEndpoint Endpoint { get; }
    /// <summary>
    /// Gets and sets the name of the settings
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// Gets and sets the timeout
    /// </summary>
    public int Timeout { get; set; }
    /// <summary>
    /// Gets and sets whether or not the settings are enabled
    /// </summary>
    public Boolean IsEnabled { get; set; }

}


/// <summary>
/// Identifiers for MQTT endpoints
/// </summary>
public class ProductionBrokerSettings : BrokerSettings
{
    /// <summary>
    /// Gets the MQTT production endpoint
    /// </summary>
    public override MqttEndpoint Endpoint => MqttEndpoint.Production;
}

/// <summary>
/// Identifiers for MQTT endpoints
/// </summary>
public class TestBrokerSettings : BrokerSettings
{
    /// <summary>
    /// Gets the MQTT test endpoint
    /// </summary>
    public override MqttEndpoint Endpoint => MqttEndpoint.Test;

}

/// <summary>
/// Identifiers for MQTT endpoints
/// </summary>
public class CustomBrokerSettings : BrokerSettings
{
    /// <summary>
    /// Gets the custom MQTT endpoint
    /// </summary>
    public override MqttEndpoint Endpoint => MqttEndpoint.Custom;

}


/// <summary>
/// Contains code for establishing an MQTT connection using OblaniaProtocol.
/// </summary>
public abstract class MqttChannel : CommandChannel
{
    /// <summary>
    /// The security key must be exactly 16 bytes, which the constructor enforces. The same key is
    /// passed into every outgoing message.
    /// </summary>
    private readonly Guid MqttClientId;
    private readonly string MqttBroker;
    private readonly string BaseTopic;
    private readonly byte[] SecurityKey;
    private readonly BrokerEndpoint MqttEndpointProps;

    private MqttClient Client;

    private readonly MqttObserverManager ObserverManager;

    private String __TopicListeningPath;
    /// <summary>
    /// Both topic paths are computed once, on first use. Requests go to BaseTopic + TopicRoot +
    /// "/requests/&lt;seq&gt;", and responses are taken from BaseTopic + TopicRoot + "/responses/".
    /// </summary>
    private string TopicListeningPath => __TopicListeningPath ?? (__TopicListeningPath = BaseTopic + TopicRoot + "/responses/#");

    private String __TopicSendingPath;
    /// <summary>
    /// Trimming the trailing '#' turns the subscription filter into a prefix. IsResponseTopic uses
    /// that prefix to match concrete response topics.
    /// </summary>
    private string TopicSendingPath => __TopicSendingPath ?? (__TopicSendingPath = TopicListeningPath.TrimEnd('#'));
    protected abstract string TopicRoot { get; }

    public MqttChannel(Guid mqttClientId, string baseTopic, byte[] securityKey, string mqttBroker, BrokerEndpoint mqttEndpointProps)
    {
        MqttClientId = mqttClientId;
        BaseTopic = baseTopic;
        MqttBroker = mqttBroker;
        SecurityKey = securityKey;
        MqttEndpointProps = mqttEndpointProps;

        if (SecurityKey.Length != 16)
        {
            throw new Exception("Invalid security key length!");
        }

        // The observer manager is shared across instances, so channels can end up on a common
        // MqttClient. That is why ReceiveMessages filters by topic.
        ObserverManager = SharedMqttObserverManager.GetSharedObserver();

    }

    /// <inheritdoc/>
    public override void Open()
    {
        Client = ObserverManager.PrepareMqttClientForConnection(
            MqttEndpointProps, 
            MqttClientId, 
            MqttBroker, 
            TopicListeningPath);

        Client.MqttMsgPublishReceived += ReceiveMessages;
        SetupObservers();

    }

    /// <inheritdoc/>
    public override Task OpenAsync()
    {
        Open();
        return Task.FromResult(0);
    }

    /// <inheritdoc/>
    public override void Close()
    {
        // After Close, Send and SendBatch return without doing anything. Nothing here sets CanSend
        // back to true, so a closed channel stays unable to send even if Open is called again.
        CanSend = false;
        if (Client != null)
        {
            Client.MqttMsgPublishReceived -= ReceiveMessages;
            // The client is handed back to the shared manager instead of being disconnected here,
            // because other channels may still be using it.
            ObserverManager.ReleaseClient(Client, TopicListeningPath);
            Client = null;
        }
    }

    private bool IsResponseTopic(string topic)
    {
        return topic.StartsWith(TopicSendingPath);
    }

    /// <summary>
    /// Fires on recieved mqtt publish
    /// </summary>
    private void ReceiveMessages(object sender, MqttMsgPublishEventArgs args)
    {
        // The client may be shared, so publishes for other channels' topics reach this handler too
        // and must be ignored.
        if (!IsResponseTopic(args.Topic))
        {
            return;
        }

        // Get packet header from raw message bytes
        byte[] messageBytes = args.Message;
        HidPacket packhead = new HidPacket();
        // ImportBinary returns how many bytes the header used. Whatever follows it is the packet
        // body.
        int initOffset = packhead.ImportBinary(messageBytes, 0);
        var msg = messageBytes.Skip(initOffset);


        // Parse message based on opcode
        if (packhead.TcpCommandByte == 0xAB)
        {
            CompleteCommand(packhead);
        }
        // Handle the oblania command
        else if (packhead.TcpCommandByte == 0xCF)
        {
            HandleMessage(packhead, msg.ToArray());
        }
    }


    /// <summary>
    /// Free up resources
    /// </summary>
    public override void Dispose()
    {
        Close();

    }

    /// <summary>
    /// Subscribe a method to the response topic path
    /// </summary>
    private void SetupObservers()
    {
        ObserverManager.RegisterObserver(Client);
    }
    /// <inheritdoc/>
    public override void Send(List<byte> command)
    {
        Send(0, command);
    }
    /// <summary>
    /// Overridden for MQTT. The header, payload and sequence number for the command
    /// are all packed into one message which is published to the request topic
    /// </summary>
    /// <param name="txSequenceNumber">Sequence number of the command</param>
    /// <param name="command">Packed binary TCP command to be sent over OblaniaProtocol</param>
    public override void Send(UInt16 txSequenceNumber, List<byte> command)
    {
        // Send is a no-op once the channel is closed.
        if (!CanSend)
        {
            // Sending through Ketranet shouldn't be disabled, but sending
            // through this socket would cause an error, so we just return.
            return;
        }
        try
        {
            // The observer is registered again on every send.
            SetupObservers();

            CommandId = txSequenceNumber;
            PayloadLength = command.Count;

            FramedPacket rawPacket = BuildOblaniaCommandPacket(txSequenceNumber, command.ToArray());
            OutgoingMessage message = CreateCommandMessage(rawPacket.Header, rawPacket.Body, SecurityKey);
            byte[] messageBytes = message.GetBytes();

            // A successful publish at QoS 1 is treated as the acknowledgement. CompleteCommand
            // runs locally and no 0xAB from the device is awaited. All exceptions are swallowed,
            // so a failed send shows up only as a missing acknowledgement.
            if (PublishTo(messageBytes, txSequenceNumber))
            {
                CompleteCommand(rawPacket.Header);
            }
        }
        catch
        {
            // ignored
        }
    }
    /// <inheritdoc/>
    public override void SendBatch(IEnumerable<Transaction> specs)
    {
        if (!CanSend)
        {
            // Sending through Ketranet shouldn't be disabled, but sending
            // through this socket would cause an error, so we just return.
            return;
        }

        try
        {

            SetupObservers();

            Transaction[] specsArray = specs.ToArray();

            var oblaniaPackets = new List<byte>();
            var rawOblaniaPackets = new List<FramedPacket>();
            // The batch is published under the topic of the last spec's id. An empty batch is
            // published under id 0, with a header counting zero packets.
            UInt16 rxSeqNum = 0;

            foreach (Transaction spec in specsArray)
            {
                rxSeqNum = spec.TransactionId;
                FramedPacket rawPacket = BuildOblaniaCommandPacket(spec.TransactionId, spec.Payload.ToArray());
                rawOblaniaPackets.Add(rawPacket);
                oblaniaPackets.AddRange(rawPacket.GetBytes());
            }
            OutgoingMessage packetsHeader = CreateBatchMessage(specsArray.Length, oblaniaPackets.Count, SecurityKey);
            // The count header goes in front of the concatenated framed packets. Packet count and
            // total length are cast to UInt16 when the batch message is built, so larger values
            // wrap.
            oblaniaPackets.InsertRange(0, packetsHeader.GetBytes());
            if (PublishTo(oblaniaPackets.ToArray(), rxSeqNum))
            {
                foreach (FramedPacket rawPacket in rawOblaniaPackets)
                {
                    CompleteCommand(rawPacket.Header);
                }
            }

        }
        catch
        {
            // ignored
        }
    }

    private bool PublishTo(byte[] message, UInt16 rxSeqNum)
    {
        // Publishing is tried up to three times with no delay between attempts. It returns false
        // only when all three throw.
        for (int i = 0; i < 3; i++)
        {
            try
            {
                string sendTopic = BaseTopic + TopicRoot + "/requests/" + rxSeqNum;
                Client.Publish(sendTopic, message, 1, false);
                return true;
            }
            catch (Exception ex)
            {
                Diagnostics2.Logger.LogDebug("OblaniaMQTT: Publish raised exception - " + ex.Message);
                continue;
            }

        }
        return false;
    }

    /// <summary>
    /// The four-byte header here is built from an empty list, unlike SocketChannel, so it holds
    /// only 0xCF, the length byte and the sequence number. The length byte is data.Length - 1: a
    /// 10-byte payload yields 9, and an empty payload wraps to 255.
    /// </summary>
    private FramedPacket BuildOblaniaCommandPacket(UInt16 rxSeqNum, byte[] data)
    {
        // Prepend 0xCF and size
        var command = new List<byte>();
        command.Insert(0, (byte)0xCF);
        command.Insert(1, (byte)(data.Length - 1));

        // Add the sequence ID
        command.InsertRange(2, DeviceConverter.UInt16ToBigEndian(rxSeqNum));

        var tcpHeader = new HidPacket();
        tcpHeader.ImportBinary(command.ToArray(), 0);

        var keraPacket = new LinkFrame();
        keraPacket.ImportBinary(data, 0);

        // The link frame keeps the bytes it read, so the packet carries them as they are.
        return new FramedPacket(tcpHeader, keraPacket);
    }

    protected abstract OutgoingMessage CreateCommandMessage(HidPacket header, LinkFrame envelope, byte[] securityKey);

    protected abstract OutgoingMessage CreateBatchMessage(int packetCount, int payloadLength, byte[] securityKey);

    protected abstract void AcknowledgeCommand(ushort respSeqNum);

    /// <summary>
    /// Handle the case in which we want to announce a message response to observers
    /// </summary>
    private void HandleMessage(HidPacket hdr, byte[] buf)
    {
        // Double check the bytes are right
        if (buf.Length == hdr.PacketSize)
        {
            OnPacketReceived(this, new IncomingDataEventArgs(hdr.SequenceNumber, buf));
        }
    }


    /// <summary>
    /// Called on the event that we received and header indicating it is a response to a message that we sent
    /// </summary>
    public void CompleteCommand(HidPacket respHeader)
    {
        // AckReceived is raised before the subclass hook runs. On CloudChannel that hook raises a
        // synthesized PacketReceived as well.
        OnAckReceived(this, new AckEventArgs(respHeader.SequenceNumber));
        AcknowledgeCommand(respHeader.SequenceNumber);
    }
}

public class RemoteUsbChannel : MqttChannel
{
    public RemoteUsbChannel(Guid mqttClientId, string baseTopic, byte[] securityKey, string mqttBroker, BrokerEndpoint broker) : base(mqttClientId, baseTopic, securityKey, mqttBroker, broker) { }

    protected override string TopicRoot => "/remoteUSB";

    protected override OutgoingMessage CreateCommandMessage(HidPacket header, LinkFrame envelope, byte[] securityKey)
    {
        return new OutgoingMessage(ProtocolEnums.TcpOpcode.kTcpOpcode_RemoteUsb, securityKey, new RemoteUsbPayload(header, envelope));
    }

    protected override OutgoingMessage CreateBatchMessage(int packetCount, int payloadLength, byte[] securityKey)
    {
        OutgoingMessage header = new OutgoingMessage(
                        ProtocolEnums.TcpOpcode.kTcpOpcode_MultiRemoteUsb,
                        securityKey,
                        new PacketCountPayload((UInt16)packetCount, (UInt16)payloadLength));
        return header;
    }

    /// <summary>
    /// The remote USB link produces real device responses, so nothing is synthesized here.
    /// </summary>
    protected override void AcknowledgeCommand(ushort respSeqNum)
    {
    }
}

public class CloudChannel : MqttChannel
{

    public CloudChannel(Guid mqttClientId, string baseTopic, byte[] securityKey, string mqttBroker, BrokerEndpoint broker) : base(mqttClientId, baseTopic, securityKey, mqttBroker, broker)
    {
        // Only the cloud path accepts combined batches, which MqttChannel.SendBatch sends.
        SupportsMultiSend = true;
    }

    protected override string TopicRoot => "/Ketranet";

    protected override OutgoingMessage CreateCommandMessage(HidPacket header, LinkFrame envelope, byte[] securityKey)
    {
        return new OutgoingMessage(ProtocolEnums.TcpOpcode.kTcpOpcode_Ketranet, securityKey, new FramedPacket(header, envelope));
    }

    protected override OutgoingMessage CreateBatchMessage(int packetCount, int payloadLength, byte[] securityKey)
    {
        OutgoingMessage header = new OutgoingMessage(
                        ProtocolEnums.TcpOpcode.kTcpOpcode_MultiKetranet,
                        securityKey,
                        new PacketCountPayload((UInt16)packetCount, (UInt16)payloadLength));
        return header;
    }

    /// <summary>
    /// The cloud path produces no device reply, so a successful LinkResponse is fabricated and
    /// raised as an incoming packet for the same sequence number.
    /// </summary>
    protected override void AcknowledgeCommand(ushort respSeqNum)
    {
        AckFramePayload responsePayload = new AckFramePayload
        {
            ResponseSeqNum = respSeqNum,
        };
        responsePayload.RequestStatus.innerStatus = 0;
        responsePayload.RequestStatus.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success;

        LinkFrame responseHeader = new LinkFrame
        {
            Opcode = ProtocolEnums.LinkOpcode.kLinkOpcode_PacketStatus,
            Payload = responsePayload
        };

        OnPacketReceived(this, new IncomingDataEventArgs(respSeqNum, responseHeader.GetBytes()));
    }
}
