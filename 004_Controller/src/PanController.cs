using System;
using System.Threading.Tasks;

/// <summary>
/// How a controller reaches its hub: directly on the hub's address (LocalSettings: the plain TCP
/// link, port 8125; RemoteSettings: the keyed TLS link, port 8124), with the location's network key.
/// </summary>
public abstract class ControllerSettings
{
    protected ControllerSettings(string host, byte[] key, int port)
    {
        Host = host;
        Key = key;
        Port = port;
    }

    public string Host { get; set; }

    public byte[] Key { get; set; }

    /// <summary>
    /// The hub's port (8125 plain, 8124 TLS); a setting may point it elsewhere on this machine.
    /// </summary>
    public int Port { get; set; }

    public string SerialNumber { get; set; }

    public bool IsReachable { get; set; }

    /// <summary>
    /// The TLS link (ConnectionFactory's Secured kind) rather than the plain one.
    /// </summary>
    public abstract bool IsSecured { get; }
}

/// <summary>
/// The hub's plain TCP link (port 8125, UnsecuredConnection).
/// </summary>
public class LocalSettings : ControllerSettings
{
    public LocalSettings(string host, byte[] key) : base(host, key, 8125)
    {
    }

    public override bool IsSecured { get { return false; } }
}

/// <summary>
/// The hub's keyed TLS link (port 8124, ConnectionFactory's SecuredConnection).
/// </summary>
public class RemoteSettings : ControllerSettings
{
    public RemoteSettings(string host, byte[] key) : base(host, key, 8124)
    {
    }

    public override bool IsSecured { get { return true; } }
}

/// <summary>
/// The MQTT broker a hub is reached through from the cloud (MqttClientManager's hosts).
/// </summary>
public interface IRemoteTransport
{
    string Host { get; }

    int Port { get; }

    bool UseTls { get; }
}

/// <summary>
/// The production broker (its host is hidden behind StringTable, as in MqttClientManager).
/// </summary>
public class DefaultTransport : IRemoteTransport
{
    public string Host { get { return StringTable.Resolve(19783); } }

    public int Port { get { return 8883; } }

    public bool UseTls { get { return true; } }
}

/// <summary>
/// The test broker (its host is hidden behind StringTable, as in MqttClientManager).
/// </summary>
public class TestTransport : IRemoteTransport
{
    public string Host { get { return StringTable.Resolve(19792); } }

    public int Port { get { return 8883; } }

    public bool UseTls { get { return true; } }
}

/// <summary>
/// A broker given by host and port.
/// </summary>
public class LocalTransport : IRemoteTransport
{
    public string Host { get; set; }

    public int Port { get; set; }

    public bool UseTls { get; set; }
}

/// <summary>
/// A hub reached through the cloud's MQTT broker: the location, the hub's serial number, the
/// network key, the account's access token and the broker.
/// </summary>
public abstract class HubLinkConfig
{
    protected HubLinkConfig(Guid locationId, string serialNumber, byte[] key, string accessToken, IRemoteTransport transport)
    {
        LocationId = locationId;
        SerialNumber = serialNumber;
        Key = key;
        AccessToken = accessToken;
        Transport = transport;
    }

    public Guid LocationId { get; private set; }

    public string SerialNumber { get; private set; }

    public byte[] Key { get; private set; }

    public string AccessToken { get; private set; }

    public IRemoteTransport Transport { get; private set; }
}

/// <summary>
/// The hub's remote USB link over MQTT (OblaniaMqtt's RemoteUsbChannel topics).
/// </summary>
public class RemoteControllerConfig : HubLinkConfig
{
    public RemoteControllerConfig(Guid locationId, string serialNumber, byte[] key, string accessToken, IRemoteTransport transport)
        : base(locationId, serialNumber, key, accessToken, transport)
    {
    }
}

/// <summary>
/// The hub's own network link over MQTT (OblaniaMqtt's CloudChannel topics).
/// </summary>
public class LocalControllerConfig : HubLinkConfig
{
    public LocalControllerConfig(Guid locationId, string serialNumber, byte[] key, string accessToken, IRemoteTransport transport)
        : base(locationId, serialNumber, key, accessToken, transport)
    {
    }
}

/// <summary>
/// The controller the service layer (008) creates for a hub: it opens its link from its settings
/// when connected. A hub on the local network is reached over TCP (the plain link on port 8125
/// through SocketChannel and the TransactionManager; the TLS link on 8124 is ConnectionFactory's
/// SecuredConnection over Tcp.cs's DeviceSocketClient, whose pinned certificates and TLS name are
/// hidden behind StringTable, so here it fails to open). A hub reached through the cloud goes over
/// OblaniaMqtt's channels (RemoteControllerConfig: RemoteUsbChannel, LocalControllerConfig:
/// CloudChannel) through MqttClientManager, whose broker certificates are hidden the same way. A
/// controller without a link (ControllerType.Simulated, or a link that can't be opened here) stays
/// unconnected, and its requests end at once with a failed send.
/// </summary>
public class PanController : DeviceController
{
    public enum ControllerType
    {
        Network,
        Simulated
    }

    private readonly ControllerSettings settings;

    private readonly HubLinkConfig config;

    public PanController(ControllerType type, bool isReachable, ControllerSettings settings)
    {
        Type = type;
        IsReachable = isReachable;
        this.settings = settings;
    }

    public PanController(ControllerSettings settings) : this(ControllerType.Network, settings.IsReachable, settings)
    {
    }

    public PanController(HubLinkConfig config) : this(ControllerType.Network, true, null)
    {
        this.config = config;
    }

    public ControllerType Type { get; private set; }

    public bool IsReachable { get; private set; }

    /// <summary>
    /// Opens the link its settings name (a new one after the last was closed). A link that can't be opened leaves the
    /// controller unconnected (IsConnected false) rather than throwing.
    /// </summary>
    public override async Task ConnectAsync()
    {
        try
        {
            if (connection == null || !connection.IsConnected)
            {
                CommandChannel channel = CreateChannel();
                if (channel == null)
                    return;
                connection = new DeviceConnection(channel);
            }
            await connection.OpenAsync();
        }
        catch (Exception e)
        {
            Logger.Instance.Write("PanController " + Name + ": unable to connect: " + e.Message, new object[0]);
            if (connection != null)
                connection.Dispose();
            connection = null;
        }
    }

    private CommandChannel CreateChannel()
    {
        if (Type == ControllerType.Simulated)
            return null;
        if (settings != null && !settings.IsSecured)
            return new SocketChannel(settings.Host, settings.Port);
        if (settings != null)
            return ConnectionFactory.Create(TcpConnectionType.Secured, settings.Host, settings.Key);
        if (config == null)
            return null;
        // A hub reached through the cloud: its serial number is the base of its topics, the
        // access token the name its MQTT client connects under.
        MqttEndpointSettings broker = BrokerFor(config.Transport);
        if (config is RemoteControllerConfig)
            return new RemoteUsbChannel(config.LocationId, config.SerialNumber, config.Key, config.AccessToken, broker);
        return new CloudChannel(config.LocationId, config.SerialNumber, config.Key, config.AccessToken, broker);
    }

    private static MqttEndpointSettings BrokerFor(IRemoteTransport transport)
    {
        if (transport is DefaultTransport)
            return new ProductionBrokerSettings();
        if (transport is TestTransport)
            return new TestBrokerSettings();
        return new CustomBrokerSettings { Host = transport.Host, Port = transport.Port, UseSsl = transport.UseTls };
    }
}
