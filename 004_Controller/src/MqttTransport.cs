/*
 * Carries framed protocol messages over MQTT using a client obtained from a shared manager. Each
 * outgoing payload gets a four-byte header and is parsed into a link frame. It is then wrapped in
 * a subclass-built request and published on a topic ending in its sequence number. Incoming
 * publishes under this transport's topic go to the acknowledgment or data path, which raise the
 * base Transport events. Open must run before Send, since only Open sets the client.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

public abstract class MqttTransport : Transport
{
    private readonly Guid remoteNodeId;
    private readonly string accessToken;
    private readonly string customerId;
    private readonly byte[] pairingKey;
    private readonly BrokerConfig endpoint;

    private MqttClient client;
    private readonly IMqttClientManager clientManager;

    private string subscriptionTopic;
    private string topicPrefix;

    protected abstract OutboundPacket BuildRequest(HidPacket header, LinkFrame c, byte[] sk);
    protected abstract OutboundPacket BuildBatchRequest(int gatewaysToUpdate, int totalChunkBytestoSend, byte[] sk);
    protected abstract string TopicSuffix { get; }
    protected abstract void OnAcknowledged(ushort nsid);

    public MqttTransport(Guid remoteNodeGuid, string customerId, byte[] pairingRpk, string mqttAccessToken, BrokerConfig endpoint)
    {
        remoteNodeId = remoteNodeGuid;
        accessToken = mqttAccessToken;
        this.customerId = customerId;
        pairingKey = pairingRpk;
        this.endpoint = endpoint;

        // The pairing key must be exactly 16 bytes; it is handed unchanged to every request the
        // subclass builds.
        if (pairingKey.Length != 16)
        {
            throw new Exception(StringTable.Resolve(17800));
        }

        clientManager = MqttClientManager.GetInstance();
    }

    private string SubscriptionTopic
    {
        get
        {
            // Built once and cached; TopicSuffix comes from the subclass, so it is read only after
            // construction has finished.
            return subscriptionTopic ?? (subscriptionTopic = customerId + TopicSuffix + StringTable.Resolve(17899));
        }
    }

    private string TopicPrefix
    {
        get
        {
            // Drops any trailing '#' characters from the subscription topic so the remainder can
            // be compared as a plain prefix.
            return topicPrefix ?? (topicPrefix = SubscriptionTopic.TrimEnd('#'));
        }
    }

    private bool IsOwnTopic(string topic)
    {
        return topic.StartsWith(TopicPrefix);
    }

    public override void Open()
    {
        client = clientManager.GetOrCreateClient(endpoint, remoteNodeId, accessToken, SubscriptionTopic);
        // The handler is attached before EnsureConnected runs, so it is already in place once the
        // connection is made.
        client.MqttMsgPublishReceived += OnMessagePublished;
        EnsureConnected();
    }

    public override Task OpenAsync()
    {
        Open();
        return Task.FromResult(0);
    }

    public override void Close()
    {
        // Clearing IsReady makes later Send calls publish nothing. The client is only unsubscribed
        // from this topic, not closed here, and its connection is left to the manager.
        IsReady = false;
        if (client != null)
        {
            client.MqttMsgPublishReceived -= OnMessagePublished;

            clientManager.Unsubscribe(client, SubscriptionTopic);
            client = null;
        }
    }

    private void OnMessagePublished(object sender, MqttMsgPublishEventArgs e)
    {
        if (IsOwnTopic(e.Topic))
        {
            byte[] packet = e.Message;
            var incomingSdm = new HidPacket();
            // ParseFrom returns the index where the payload starts; opcode 0xAB takes the
            // acknowledgment path, 0xCF the data path, and any other opcode is ignored.
            var payloadIndex = incomingSdm.ParseFrom(packet, 0);
            var encodedMessage = packet.Skip(payloadIndex);

            if ((int)incomingSdm.Opcode == 0xAB)
            {
                HandleAck(incomingSdm);
            }
            else if ((int)incomingSdm.Opcode == 0xCF)
            {
                HandleData(incomingSdm, encodedMessage.ToArray());
            }
        }

    }

    public override void Dispose()
    {
        Close();
    }

    private void EnsureConnected()
    {
        clientManager.ConnectClient(client);
    }

    /// <summary>
    /// Builds one encoded message per chunk and concatenates their bytes, then prepends a subclass
    /// batch header carrying the chunk count and total length and publishes everything as one
    /// message. The topic uses the last chunk's MessageId. After a successful publish each chunk is
    /// acknowledged locally; any exception ends the call with no event raised.
    /// </summary>
    public override void Send(IEnumerable<OutboundMessage> chunks)
    {
        if (IsReady)
        {
            try
            {
                EnsureConnected();

                var localTpChunks = chunks.ToArray();

                var localTpRx = new List<byte>();

                var localSdmBundle = new List<EncodedMessage>();

                ushort sequenceNumber = 0;

                foreach (var tpChunk in localTpChunks)
                {
                    sequenceNumber = tpChunk.MessageId;

                    var localPackage = BuildMessage(tpChunk.MessageId, tpChunk.Payload.ToArray());

                    localSdmBundle.Add(localPackage);

                    localTpRx.AddRange(localPackage.ToBytes());
                }

                var chunkPayload = BuildBatchRequest(localTpChunks.Length, localTpRx.Count, pairingKey);

                localTpRx.InsertRange(0, chunkPayload.ToBytes());

                // Send the message, if Publish succeeded, send a close.
                if (TryPublish(localTpRx.ToArray(), sequenceNumber))
                {
                    foreach (var sdm in localSdmBundle)
                    {
                        HandleAck(sdm.Header);
                    }

                }
            }
            catch
            {
            }
        }
    }

    public override void Send(List<byte> layer7Bytes)
    {
        Send(0, layer7Bytes);
    }

    /// <summary>
    /// Stores the sequence id and payload length in the base fields, then wraps the header and link
    /// frame in one subclass request. A successful publish counts as acknowledged at once without
    /// waiting for a reply, and failures are swallowed.
    /// </summary>
    public override void Send(ushort sequenceCount, List<byte> layer7Bytes)
    {
        if (IsReady)
        {
            try
            {
                EnsureConnected();

                messageId = sequenceCount;
                payloadLength = layer7Bytes.Count;

                // Build and insert header
                var localPackage = BuildMessage(sequenceCount, layer7Bytes.ToArray());

                var chunkPayload = BuildRequest(localPackage.Header, localPackage.Link, pairingKey);

                var localTp = chunkPayload.ToBytes();

                if (TryPublish(localTp, sequenceCount))
                {
                    HandleAck(localPackage.Header);
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Tries the publish up to three times, logging each failure, and returns false only when all
    /// three throw. QoS 1 delivers at least once, so receivers may see duplicates.
    /// </summary>
    private bool TryPublish(byte[] packageToSend, ushort sequenceNumber)
    {
        for (int i = 0; i < 3; i++)
        {
            try
            {
                string outgoingTopic = customerId + TopicSuffix + StringTable.Resolve(17894) + sequenceNumber.ToString();
                client.Publish(outgoingTopic, packageToSend, MqttMsgBase.QOS_LEVEL_AT_LEAST_ONCE, false);
                return true;
            }
            catch(Exception e)
            {
                Logger.Instance.Write(StringTable.Resolve(17907) + e.Message);
            }
        }
        return false;
    }

    /// <summary>
    /// The header is 0xCF, length minus one, then the sequence high and low bytes: a 10-byte
    /// payload with sequence 258 gives CF 09 01 02. The length byte keeps only the low eight bits.
    /// </summary>
    private EncodedMessage BuildMessage(ushort sequenceNumber, byte[] layer7Bytes)
    {
        // Build and insert header
        var layer5 = new List<byte>();
        layer5.Insert(0, (byte)0xCF);
        layer5.Insert(1, (byte)(layer7Bytes.Length - 1));
        layer5.InsertRange(2, ByteCodec.UInt16ToBigEndian(sequenceNumber));

        var sdmHeader = new HidPacket();
        sdmHeader.ParseFrom(layer5.ToArray(), 0);

        var tunnelUnwrapper = new LinkFrame();
        tunnelUnwrapper.Decode(layer7Bytes, 0);

        // The link frame keeps the bytes it read, so the encoded message carries them as they are.
        return new EncodedMessage(sdmHeader, tunnelUnwrapper);
    }

    private void HandleData(HidPacket headerMessage, byte[] data)
    {
        // Frames whose body length differs from the header's Length field are dropped without any
        // event.
        if (data.Length == headerMessage.Length)
        {
            RaiseMessageReceived(this, new FrameReceivedEventArgs(headerMessage.SequenceId, data));
        }
    }

    /// <summary>
    /// Public so Send can acknowledge locally; raises StatusReceived first, then passes the same
    /// sequence id to the subclass hook.
    /// </summary>
    public void HandleAck(HidPacket headerMessage)
    {
        RaiseStatusReceived(this, new StatusReceivedEventArgs(headerMessage.SequenceId));
        OnAcknowledged(headerMessage.SequenceId);

    }
}
