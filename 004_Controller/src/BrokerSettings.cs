/*
 * Holds the shared MQTT broker options (a client name, a keep-alive interval in seconds and an
 * enabled flag), while each of the three subclasses fixes which MqttEndpoint the settings point
 * at.
 */
using Oblania.Controller.Network;

public abstract class BrokerSettings : BrokerConfig
{

    private string clientName;
    private int keepAliveSeconds;
    private bool isEnabled;

    /// <summary>
    /// Each subclass returns one fixed value here, so the endpoint is chosen by which class is
    /// created, not by a setter.
    /// </summary>
    public abstract MqttEndpoint Endpoint { get; }

    public string ClientName { get { return clientName; } set { clientName = value; } }
    public int KeepAliveSeconds { get { return keepAliveSeconds; } set { keepAliveSeconds = value; } }
    public bool IsEnabled { get { return isEnabled; } set { isEnabled = value; } }
}

public class ProductionBrokerSettings : BrokerSettings
{
    public override MqttEndpoint Endpoint
    {
        get { return MqttEndpoint.Production; }
    }
}
public class TestBrokerSettings : BrokerSettings
{
    public override MqttEndpoint Endpoint
    {
        get { return MqttEndpoint.Test; }
    }
}
public class CustomBrokerSettings : BrokerSettings
{
    public override MqttEndpoint Endpoint
    {
        get { return MqttEndpoint.Custom; }
    }
}
