/*
 * MQTT transport that wraps each payload in a Ketranet-opcode request and, after every
 * acknowledgment, raises a synthetic packet-status frame as received data.
 */
using System;


public class TunnelMqttTransport : MqttTransport
{
    public TunnelMqttTransport(Guid remoteNodeGuid, string customerId, byte[] pairingRpk, string mqttAccessToken, BrokerConfig endpoint)
        : base(remoteNodeGuid, customerId, pairingRpk, mqttAccessToken, endpoint)
    {
        // Marks batch sending as unsupported for this transport.
        BatchSendDisabled = true;
    }

    protected override string TopicSuffix
    {
        get { return StringTable.Resolve(17953); }
    }

    protected override OutboundPacket BuildRequest(HidPacket header, LinkFrame c, byte[] sk)
    {
        return new OutboundPacket(ProtocolEnums.TcpOpcode.kTcpOpcode_Ketranet, sk, new EncodedMessage(header, c));
    }

    protected override OutboundPacket BuildBatchRequest(int gatewaysToUpdate, int totalChunkBytestoSend, byte[] sk)
    {
        var chunkTxList = new BatchPayload((ushort)gatewaysToUpdate, (ushort)totalChunkBytestoSend);

        var chunkPayload = new OutboundPacket(ProtocolEnums.TcpOpcode.kTcpOpcode_MultiKetranet, sk, chunkTxList);

        return chunkPayload;
    }

    protected override void OnAcknowledged(ushort nsid)
    {
        // Both status fields are zero and the acknowledged sequence id is copied in. The encoded
        // frame is raised under that id, so MessageReceived listeners also see a status reply for
        // each send, whether acknowledged locally or by the remote side.
        var nrbStatus = new AckBody { Status = { oblaniaStatus = 0x0, innerStatus = 0 }, SequenceId = nsid };

        var returnUnwrapper = new LinkFrame { Opcode = ProtocolEnums.LinkOpcode.kLinkOpcode_PacketStatus, Payload = nrbStatus };

        RaiseMessageReceived(this, new FrameReceivedEventArgs(nsid, returnUnwrapper.Encode()));
    }
}
