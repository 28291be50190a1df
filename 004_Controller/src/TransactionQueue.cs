/*
 * Batch of outgoing messages; the params constructor copies its arguments into a new list, empty
 * when none are passed.
 */
using System.Collections.Generic;

public class TransactionQueue
{
    private List<OutboundMessage> m_Messages;

    public TransactionQueue(params OutboundMessage[] messages)
    {
        Messages = new List<OutboundMessage>(messages);
    }

    public List<OutboundMessage> Messages
    {
        get { return m_Messages; }
        set { m_Messages = value; }
    }
}
