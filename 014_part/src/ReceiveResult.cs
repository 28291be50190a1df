/*
 * Adapts a WebSocketReceiveResult to the API's IReceiveResult, passing Count and EndOfMessage
 * through unchanged.
 */
using com.oblania.API.Interfaces;
using System;
using System.Net.WebSockets;

internal class ReceiveResult : IReceiveResult
{
    private readonly WebSocketReceiveResult result;

    public ReceiveResult(WebSocketReceiveResult result)
    {
        this.result = result;
    }

    public MessageKind MessageType
    {
        get
        {
            // The conversion goes by member name, so MessageKind needs a member spelled like each
            // WebSocketMessageType value or Enum.Parse throws.
            return (MessageKind)Enum.Parse(typeof(MessageKind), result.MessageType.ToString());
        }
    }

    public int Count
    {
        get
        {
            return result.Count;
        }
    }

    public bool EndOfMessage
    {
        get
        {
            return result.EndOfMessage;
        }
    }
}
