// The platform abstractions of the shared API library that 014's platform layer implements
// (LAN discovery, WebSocket client, settings, REST client); only the members this layer uses.
using System;
using System.Collections.Generic;
using System.Net.Http;
using com.oblania.IoC;
using System.Threading;
using System.Threading.Tasks;

namespace com.oblania.API.Interfaces
{
    /// <summary>
    /// What a LAN discovery finds out about the server it is pointed at.
    /// </summary>
    public class DiscoverySettings
    {
        /// <summary>Set when the server answered with the expected id.</summary>
        public bool ServerFound;
        /// <summary>The id the server must answer with.</summary>
        public string ExpectedId;
        public Guid jdjganfghp;
        /// <summary>The server's host name or address.</summary>
        public string Host;
        public Guid jdjganfghr;
        public bool jdjganfghs;
    }

    /// <summary>
    /// Finds servers and hosts on the local network.
    /// </summary>
    public abstract class DiscoveryBase
    {
        /// <summary>
        /// Asks the server named in the settings whether it is there; true when it answered with
        /// the expected id, and the settings then hold what it sent.
        /// </summary>
        public abstract Task<bool> CheckServerAsync(DiscoverySettings settings);

        /// <summary>
        /// The replies of the hosts that answer a discovery probe on the given port.
        /// </summary>
        public abstract Task<string[]> DiscoverHostsAsync(int port);
    }

    /// <summary>
    /// The kinds of WebSocket message (named as System.Net.WebSockets.WebSocketMessageType).
    /// </summary>
    public enum MessageKind
    {
        Text,
        Binary,
        Close,
    }

    /// <summary>
    /// The result of one WebSocket receive.
    /// </summary>
    public interface IReceiveResult
    {
        MessageKind MessageType { get; }
        int Count { get; }
        bool EndOfMessage { get; }
    }

    /// <summary>
    /// A WebSocket client connection.
    /// </summary>
    public abstract class WebSocketClientBase
    {
        public abstract Task ConnectAsync(Uri uri, CancellationToken cancellationToken);
        public abstract Task SendAsync(byte[] buffer, MessageKind messageType, CancellationToken cancellationToken);
        public abstract Task<IReceiveResult> ReceiveAsync(byte[] buffer, CancellationToken cancellationToken);
    }

    /// <summary>
    /// The platform's settings store (AppBootstrap registers 014's Settings as it); nothing calls a
    /// member through it.
    /// </summary>
    public interface ISettings
    {
    }

    /// <summary>
    /// The platform's REST client (AppBootstrap registers 014's RestApiClient as it); nothing calls a
    /// member through it.
    /// </summary>
    public interface IRestApiClient
    {
    }

    /// <summary>A REST request as the platform's RestApiClient sends it.</summary>
    public interface IApiRequest
    {
        HttpMethod Method { get; }
        string Resource { get; }
        List<Tuple<string, string, RequestParameterType>> Parameters { get; }
    }

    /// <summary>The answer RestApiClient hands back; nothing reads it through this type.</summary>
    public interface IApiResponse
    {
    }
}
