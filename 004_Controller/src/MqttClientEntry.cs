/*
 * Records one MQTT client together with the topic, device id, name and subscription list it was
 * created for, so a matching entry can be found and reused.
 */
using System;
using System.Collections.Generic;
using uPLibrary.Networking.M2Mqtt;

class MqttClientEntry
{

    MqttClient client;
    string topic;
    Guid deviceId;
    string name;
    List<string> subscriptions;

    public MqttClient Client { get { return client; } set { client = value; } }
    public string Topic { get { return topic; } set { topic = value; } }
    public Guid DeviceId { get { return deviceId; } set { deviceId = value; } }
    public string Name { get { return name; } set { name = value; } }
    public List<string> Subscriptions { get { return subscriptions; } set { subscriptions = value; } }

    /// <summary>
    /// True only when all three values are equal; the string comparisons are ordinal and
    /// case-sensitive.
    /// </summary>
    public bool Matches(string topic, Guid deviceId, string name)
    {
        return topic == Topic && deviceId == DeviceId && Name == name;
    }
}
