// The types of the cloud MQTT links (OblaniaMqtt.cs's MqttChannel for the CommandChannel stack,
// MqttTransport for the Transport stack): a broker's settings are MqttEndpointSettings,
// the shared client registry is MqttClientManager (its interface IMqttClientManager, also
// MqttObserverManager), a TCP packet is 010's TcpMessage, one frame in it an
// EncodedMessage, a batch header 010's ValueRange, and a locally made packet status SendConfirmation.
global using BrokerEndpoint = MqttEndpointSettings;
global using BrokerConfig = MqttEndpointSettings;
global using MqttObserverManager = IMqttClientManager;
global using OutgoingMessage = TcpMessage;
global using FramedPacket = EncodedMessage;
global using RemoteUsbPayload = CommandPayload;
global using PacketCountPayload = ValueRange;
global using AckFramePayload = SendConfirmation;
global using AckBody = SendConfirmation;

using System;
using System.Collections.Generic;
using Oblania.Controller.Network;
using uPLibrary.Networking.M2Mqtt;

/// <summary>
/// Which broker a cloud link uses: production or test (hosts hidden as in MqttClientManager) or a
/// custom host, port and TLS choice.
/// </summary>
public abstract class MqttEndpointSettings
{
    public abstract MqttEndpoint Endpoint { get; }

    public string Host { get; set; }

    public int Port { get; set; }

    public bool UseSsl { get; set; }
}

/// <summary>
/// The shared MQTT clients: one per broker, device and name, each with the topics its links listen on.
/// </summary>
public interface IMqttClientManager
{
    MqttClient GetOrCreateClient(MqttEndpointSettings settings, Guid deviceId, string name, string topic);

    void Unsubscribe(MqttClient client, string topic);

    void ConnectClient(MqttClient client);
}

/// <summary>
/// The client registry's steps as MqttChannel takes them: prepare = get or create the client
/// listening on the topic, release = drop the topic, register = connect it if it is not.
/// </summary>
public static class MqttObserverManagerExtensions
{
    public static MqttClient PrepareMqttClientForConnection(this IMqttClientManager manager, MqttEndpointSettings settings, Guid clientId, string name, string topic)
    {
        return manager.GetOrCreateClient(settings, clientId, name, topic);
    }

    public static void ReleaseClient(this IMqttClientManager manager, MqttClient client, string topic)
    {
        manager.Unsubscribe(client, topic);
    }

    public static void RegisterObserver(this IMqttClientManager manager, MqttClient client)
    {
        manager.ConnectClient(client);
    }
}

/// <summary>
/// The one client registry the MQTT channels share.
/// </summary>
public static class SharedMqttObserverManager
{
    public static IMqttClientManager GetSharedObserver()
    {
        return MqttClientManager.GetInstance();
    }
}

/// <summary>
/// One shared MQTT client: the broker key it was made for (Topic), the device and name it connects
/// as, and the topics subscribed on it.
/// </summary>
public class MqttClientSession
{
    public MqttClient Client { get; set; }

    public Guid DeviceId { get; set; }

    public string Name { get; set; }

    public string Topic { get; set; }

    public List<string> Subscriptions { get; set; }

    public bool Matches(string endpointKey, Guid deviceId, string name)
    {
        return Topic == endpointKey && DeviceId == deviceId && Name == name;
    }
}

/// <summary>
/// A TCP packet's bytes, as ToBytes gives them.
/// </summary>
public static class TcpMessageExtensions
{
    public static byte[] GetBytes(this TcpMessage message)
    {
        return message.ToBytes();
    }
}
