/*
 * Implements the API's WebSocketClientBase over a single ClientWebSocket created in the
 * constructor. It converts between MessageKind and WebSocketMessageType by enum member name.
 * Connect, send and receive all forward to that one socket, and Dispose releases it.
 */
using com.oblania.API.Interfaces;
using System;
using System.Net.WebSockets;
using System.Threading.Tasks;
using System.Threading;

internal class WebSocketClient : WebSocketClientBase, IDisposable
{
    private readonly ClientWebSocket webSocket;
    private CancellationTokenSource cancellationSource;

    public WebSocketClient()
    {
        webSocket = new ClientWebSocket();
    }

    public CancellationTokenSource CancellationSource
    {
        get
        {
            return cancellationSource;
        }

        set
        {
            cancellationSource = value;
        }
    }

    public override Task ConnectAsync(Uri uri, CancellationToken cancellationToken)
    {
        return webSocket.ConnectAsync(uri, cancellationToken);
    }

    public override Task SendAsync(byte[] buffer, MessageKind messageType, CancellationToken cancellationToken)
    {
        // endOfMessage is always true, so each call sends the whole buffer as one complete
        // message.
        return webSocket.SendAsync(new ArraySegment<byte>(buffer), (WebSocketMessageType)Enum.Parse(typeof(WebSocketMessageType), messageType.ToString()), true, cancellationToken);
    }

    public override async Task<IReceiveResult> ReceiveAsync(byte[] buffer, CancellationToken cancellationToken)
    {
        // The whole buffer is offered, but a result's Count may be smaller, and a large message
        // can arrive over several calls until EndOfMessage is true.
        var receiveResult = await webSocket.ReceiveAsync(new ArraySegment<byte>(buffer), cancellationToken);

        return new ReceiveResult(receiveResult);
    }

    public void Dispose()
    {
        webSocket.Dispose();
    }
}
