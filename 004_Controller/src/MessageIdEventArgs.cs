/*
 * Event data holding one message identifier, settable only through the constructor.
 */
using System;

public class MessageIdEventArgs : EventArgs
{
    private ushort m_MessageId;

    public ushort MessageId
    {
        get { return m_MessageId; }
        private set { m_MessageId = value; }
    }

    public MessageIdEventArgs(ushort messageId)
    {
        MessageId = messageId;
    }
}
