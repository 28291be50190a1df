// Stand-in for M2Mqtt's uPLibrary.Networking.M2Mqtt.Messages (not served by any registry for net48): the members
// 004's MqttTransport and MqttChannel (OblaniaMqtt.cs) use: the QoS constant and the received-publish arguments.
using System;

namespace uPLibrary.Networking.M2Mqtt.Messages
{
    public static class MqttMsgBase
    {
        public const byte QOS_LEVEL_AT_LEAST_ONCE = 0x01;
    }

    /// <summary>A PUBLISH that the broker delivered for one of the client's subscriptions.</summary>
    public class MqttMsgPublishEventArgs : EventArgs
    {
        public MqttMsgPublishEventArgs(string topic, byte[] message, byte qosLevel, bool retain)
        {
            Topic = topic;
            Message = message;
            QosLevel = qosLevel;
            Retain = retain;
        }

        public string Topic { get; }

        public byte[] Message { get; }

        public byte QosLevel { get; }

        public bool Retain { get; }
    }
}
