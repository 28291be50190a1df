/*
 * Sends each payload as a single remote-USB command and batches under the multi-remote-USB opcode,
 * taking no extra action when a message is acknowledged.
 */
using System;

public class SinglePacketMqttTransport : MqttTransport
{
    public SinglePacketMqttTransport(Guid remoteNodeGuid, string customerId, byte[] pairingRpk, string mqttAccessToken, BrokerConfig endpoint)
        : base(remoteNodeGuid, customerId, pairingRpk, mqttAccessToken, endpoint)
    {
    }

    protected override string TopicSuffix
    {
        get { return StringTable.Resolve(17876); }
    }

    protected override OutboundPacket BuildRequest(HidPacket header, LinkFrame c, byte[] sk)
    {
        return new OutboundPacket(ProtocolEnums.TcpOpcode.kTcpOpcode_RemoteUsb, sk, new CommandPayload(header, c));
    }

    protected override OutboundPacket BuildBatchRequest(int gatewaysToUpdate, int totalChunkBytestoSend, byte[] sk)
    {
        // Both counts are cast to ushort, so values above 65535 wrap.
        var chunkTxList = new BatchPayload((ushort)gatewaysToUpdate, (ushort)totalChunkBytestoSend);

        var chunkPayload = new OutboundPacket(ProtocolEnums.TcpOpcode.kTcpOpcode_MultiRemoteUsb, sk, chunkTxList);

        return chunkPayload;
    }

    /// <summary>
    /// Left empty, so an acknowledgment here raises only the StatusReceived event from the base
    /// class.
    /// </summary>
    protected override void OnAcknowledged(ushort nsid)
    {
        return;
    }
}
