/*
 * Wraps one outgoing request for sending. The constructor writes the message id into the packet
 * token and the request's RetryCount, and picks a send priority from the request's state. It then
 * serializes a Request link frame with the id, route and packet into Payload. Last, it hooks the
 * request's StateChanged, so any state change raises Completed carrying the id.
 */
using System;
using System.Collections.Generic;

public class OutboundMessage
{
    public SendPriority priority;
    /// <summary>
    /// Keeps the request so that responses matched by message id can be handed back to it.
    /// </summary>
    public Transactable channel;
    private ushort m_MessageId;
    private List<byte> m_Payload;

    public ushort MessageId
    {
        get { return m_MessageId; }
        set { m_MessageId = value; }
    }

    public List<byte> Payload
    {
        get { return m_Payload; }
        set { m_Payload = value; }
    }

    public event CompletedHandler Completed;

    private void OnRequestStateChanged(object sender, EventArgs e)
    {
        Completed(this, new MessageIdEventArgs(MessageId));
    }

    public OutboundMessage(ushort messageId, InterfaceHeader route, Packet2 packet, Transactable request)
    {
        MessageId = messageId;
        packet.Token = messageId;
        request.RetryCount = messageId;
        request.Request = packet;
        // Any state other than these three leaves priority at its default, Immediate.
        if (request.State == Transactable.RequestState.Pending)
        {
            priority = SendPriority.Immediate;
        }
        else if (request.State == Transactable.RequestState.Active)
        {
            priority = SendPriority.Standard;
        }
        else if (request.State == Transactable.RequestState.Expired)
        {
            priority = SendPriority.Deferred;
        }
        LinkFrame frame = new LinkFrame(ProtocolEnums.LinkOpcode.Request, new LinkBody(messageId, route, packet));
        channel = request;
        Payload = new List<byte>(frame.ToBytes());
        request.StateChanged += new Transactable.RequestStateChangedHandler(OnRequestStateChanged);
    }

    public enum SendPriority
    {
        Immediate = 0,
        Standard = 1,
        Deferred = 2,
    }

    public delegate void CompletedHandler(object sender, MessageIdEventArgs e);
}
