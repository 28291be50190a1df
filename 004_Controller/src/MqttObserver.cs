/*
 * Holds an MQTT client with the client id, device id, user name and topics it was set up with.
 */
using System;
using System.Collections.Generic;
using uPLibrary.Networking.M2Mqtt;

internal class MqttObserver
{
    public MqttClient Client { get; set; }

    public string ClientId { get; set; }

    public Guid DeviceId { get; set; }

    public string UserName { get; set; }

    public List<string> Topics { get; set; }

    /// <summary>
    /// True only when all three values match exactly; string comparison is case-sensitive, and two
    /// nulls count as equal.
    /// </summary>
    public bool Matches (string clientId, Guid deviceId, string userName)
    {
        return clientId == ClientId 
            && deviceId == DeviceId 
            && UserName == userName;
    }
}
