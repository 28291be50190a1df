using Oblania.Controller.Response;
using System;
using System.Collections.Generic;

public class TransactionBatch
{
    private List<Transaction> m_transactions;

    public TransactionBatch(params Transaction[] transactions)
    {
        // Copies the given array; with no arguments the list is empty.
        this.Transactions = new List<Transaction>(transactions);
    }

    public List<Transaction> Transactions
    {
        get { return m_transactions; }
        set { m_transactions = value; }
    }
}

public partial class Transaction
{
    public TransactionKind Kind;
    public GenericHandler Handler;
    private ushort m_transactionId;
    private List<byte> m_sendData;
    public event CompletionCallback Completed;

    /// <summary>
    /// This enum is used to identify which control port will be used to send data on the controller
    /// </summary>
    public enum TransactionKind
    {
        Direct = 0,
        Broadcast,
        Local
    }

    /// <summary>
    /// This delegate establishes the method structure for the Completed event
    /// </summary>
    /// <param name="sender">Object that triggered the event</param>
    /// <param name="e">Event arguments</param>
    public delegate void CompletionCallback(object sender, TransactionEventArgs e);

    /// <summary>
    /// The transaction ID of the transaction this object represents
    /// </summary>
    public ushort TransactionId
    { get { return m_transactionId; } set { m_transactionId = value; } }

    /// <summary>
    /// The list of bytes (in frame format) that will be sent for this transaction
    /// </summary>
    public List<byte> Payload
    { get { return m_sendData; } set { m_sendData = value; } }

    /// <summary>
    /// Bridges the handler's ResponseComplete event to this transaction's Completed event.
    /// </summary>
    private void IntTransactionComplete(object sender, EventArgs e)
    {
        CompletionCallback handler = Completed;
        if (handler != null)
            handler(this, new TransactionEventArgs(TransactionId));
    }

    /// <summary>
    /// Transaction Constructor
    /// </summary>
    /// <param name="TransactionId">The transaction ID used to identify this transaction and it's response</param>
    /// <param name="dstDevice">The destination of the packet</param>
    /// <param name="packet">The command message for this transaction</param>
    /// <param name="genericHandler">The handler that processes the response of this transaction</param>
    public Transaction(ushort TransactionId, Destination dstDevice, CommandMessage packet, GenericHandler genericHandler)
    {
        this.TransactionId = TransactionId;

        //
        // Add the TransactionId to the payload 
        //

        packet.TransactionId = TransactionId;
        // The handler is given the same ID and the sent packet so it can match the reply to this
        // transaction.
        genericHandler.TransactionId = TransactionId;
        genericHandler.SentPacket = packet;

        // A message type outside these three leaves Kind at its default, Direct.
        if (genericHandler.MessageType == GenericHandler.TransactionType.Unicast)
        {
            Kind = TransactionKind.Direct;
        }
        else if (genericHandler.MessageType == GenericHandler.TransactionType.Broadcast)
        {
            Kind = TransactionKind.Broadcast;
        }
        else if (genericHandler.MessageType == GenericHandler.TransactionType.Local)
        {
            Kind = TransactionKind.Local;
        }

        //
        // Insert the Link layer header
        //

        LinkFrame envelope = new LinkFrame(ProtocolEnums.LinkOpcode.kLinkOpcode_SendPacket, new RequestPayload(TransactionId, dstDevice, packet));

        Handler = genericHandler;

        //
        // Add these to this transaction
        //
        this.Payload = new List<byte>(envelope.GetBytes());

        // Subscribing last means Completed is raised only when the handler reports its response
        // complete, carrying this transaction's ID.
        genericHandler.ResponseComplete += IntTransactionComplete;
    }
}

public class TransactionEventArgs : EventArgs
{
    private ushort m_transactionId;

    public ushort TransactionId
    {
        get { return m_transactionId; }
        // The ID can only be set through the constructor.
        private set { m_transactionId = value; }
    }

    public TransactionEventArgs(ushort transactionId)
    {
        TransactionId = transactionId;
    }
}

/// <summary>
/// This class is used to lock the increment of a transaction ID
/// </summary>
class RoundRobinCounter
{
    int m_nextId;
    object m_lockObject;
    int m_maxValue;

    /// <summary>
    /// This constructor is used the specify the ID values wrap point
    /// </summary>
    /// <param name="wrapVal">The value after which the next value wraps back to zero</param>
    public RoundRobinCounter(int wrapVal)
    {
        m_nextId = 1;
        m_lockObject = new object();
        m_maxValue = wrapVal;
    }

    /// <summary>
    /// Returns the next transaction ID
    /// </summary>
    /// <returns>int of the next transaction ID</returns>
    public int Next()
    {
        int nextId;

        // Increment, wrap and read happen under one lock so concurrent callers never receive the
        // same ID between wraps.
        lock (m_lockObject)
        {
            // The counter is pre-incremented, so starting at 1 makes the first ID returned 2;
            // after a wrap 0 is handed out, so IDs run 0..wrapVal with 1 reached only after a
            // wrap. Example with wrapVal 3: 2, 3, 0, 1, 2.
            m_nextId++;
            if (m_nextId > m_maxValue)
                m_nextId = 0;

            nextId = m_nextId;
        }
        return nextId;
    }
}

/// <summary>
/// Records a request destination, its reply and a time.
/// </summary>
public class PacketRecord
{
    private Destination m_request;
    private CommandMessage m_reply;
    private DateTime m_timestamp;

    public Destination Request
    { get { return m_request; } set { m_request = value; } }

    public CommandMessage Reply
    { get { return m_reply; } set { m_reply = value; } }

    public DateTime Timestamp
    { get { return m_timestamp; } set { m_timestamp = value; } }
}

public class PacketLogEntry
{
    private Destination m_request;
    private CommandMessage m_reply;
    private DateTime m_timestamp;

    public Destination Request
    { get { return m_request; } set { m_request = value; } }

    public CommandMessage Reply
    { get { return m_reply; } set { m_reply = value; } }

    public DateTime Timestamp
    { get { return m_timestamp; } set { m_timestamp = value; } }
}
