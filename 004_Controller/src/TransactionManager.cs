using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Keeps a FIFO of batches, sends one batch per semaphore signal on a single long-running worker,
/// and matches replies to pending messages by 16-bit id.
/// </summary>
public class TransactionManager : IDisposable
{
    private const int LocalBusyWaitDelay = 60;
    public const int DefaultStandardDelay = 1350;
    private const int LocalConcurrencyLimit = 1;

    /// <summary>
    /// HighDelay is the wait in milliseconds applied to Immediate-priority batches.
    /// </summary>
    public int HighDelay { get { return m_DefaultBusyWaitDelay; } set { m_DefaultBusyWaitDelay = value; } }
    /// <summary>
    /// DeferredDelay sets the wait for Deferred and any unrecognized priority.
    /// </summary>
    public int DeferredDelay { get { return m_ConcurrencyLimit; } set { m_ConcurrencyLimit = value; } }
    private int m_DefaultBusyWaitDelay = LocalBusyWaitDelay;
    private int m_NetworkBusyWaitDelay = DefaultStandardDelay;
    private int m_ConcurrencyLimit = LocalConcurrencyLimit;

    private LinkManager m_LinkManager; // The manager of the link available
    private Dictionary<ushort, OutboundMessage> m_OngoingTransactions; // Ongoing transactions (token -> transaction)
    private object m_OngoingTransactionsLock;
    private Queue<TransactionQueue> m_TransactionsQueue; // The queue of transaction queues
    private object m_TransactionsQueueLock;
    private Semaphore m_ConcurrentTransaction;
    private TokenGenerator m_Generator;
    private Task m_Task;
    private Stopwatch m_StopWatch;
    private long m_LastExecTime;
    private bool interruptProcessTask;

    public event ConfigCallback UnmatchedMessageReceived;
    public event MessageSendingHandler MessageSending;

    /// <summary>
    /// Constructor of the TransactionManager
    /// </summary>
    /// <param name="man">The LinkManager controlling the link to be added to the manager.</param>
    public TransactionManager(LinkManager man)
    {
        // With a null manager nothing is initialized and no worker starts, so any later call on
        // this instance fails.
        if (man == null)
            return;

        m_LinkManager = man;

        // Subscribe to link manager events
        // Link manager emits when data is available
        m_LinkManager.MessageReceived += new LinkManager.MessageReceivedHandler(OnFrameReceived);
        // Link manager emits status notifications
        m_LinkManager.StatusReceived += new LinkManager.StatusReceivedHandler(LinkManager_ExchangeStartHandler);

        // Initialiaze class members
        m_OngoingTransactions = new Dictionary<ushort, OutboundMessage>();
        m_OngoingTransactionsLock = new object();
        m_TransactionsQueue = new Queue<TransactionQueue>();
        m_TransactionsQueueLock = new object();
        // Each release means one more batch, or one retry of the head batch, is ready for the
        // worker; the count starts at zero so the worker blocks until something is enqueued.
        m_ConcurrentTransaction = new Semaphore(0, 65535);
        m_StopWatch = new Stopwatch();
        m_StopWatch.Start();
        m_LastExecTime = 0;
        // Ids run 2, 3 … 65535, then 0, 1, 2, so they fit the ushort cast used when messages are
        // built.
        m_Generator = new TokenGenerator(65535);
        // LongRunning gives the loop its own thread, since it blocks on the semaphore and sleeps
        // between batches.
        m_Task = Task.Factory.StartNew(ProcessTransactionsQueue, CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);
    }

    public void Dispose()
    {
        // The flag is set before the release so the worker, once woken, sees it and leaves the
        // loop instead of sending.
        interruptProcessTask = true;
        m_ConcurrentTransaction.Release();
    }

    /// <summary>
    /// Runs when a message's request changes state; removing an id that is absent does nothing.
    /// </summary>
    public void RemovePending(object sender, MessageIdEventArgs e)
    {
        lock (m_OngoingTransactionsLock)
        {
            // remove the transaction that is done from the ongoing transactions
            try
            {
                m_OngoingTransactions.Remove(e.MessageId);
            }
            catch (ArgumentNullException ex)
            {
                Logger.Instance.Write(StringTable.Resolve(29586), new object[0]);
                Logger.Instance.Write(ex.Message, new object[0]);
            }
        }
    }

    /// <summary>
    /// Restarting the sequence can hand out ids that are still pending, and adding such an id then
    /// throws in the enqueue methods.
    /// </summary>
    public void ResetSequence(int sizeLimit)
    {
        m_Generator = new TokenGenerator(sizeLimit);
    }

    /// <summary>
    /// Send a batch of messages to be executed asynchronously.
    /// </summary>
    /// <param name="route">The interface header the messages are sent through.</param>
    /// <param name="recipients">The messages specified as a tuple of packet and associated request.</param>
    public void EnqueueBatch(InterfaceHeader route, List<Tuple<Packet2, Transactable>> recipients)
    {
        // Both locks are taken in the same order as in EnqueueSingle, queue lock first, so the two
        // cannot deadlock each other.
        TransactionQueue tq = null;
        OutboundMessage trans = null;
        lock (m_TransactionsQueueLock)
        {
            lock (m_OngoingTransactionsLock)
            {
                tq = new TransactionQueue();
                foreach (var recParam in recipients)
                {
                    trans = new OutboundMessage((UInt16)m_Generator.NextValue(), route, recParam.Item1, recParam.Item2);
                    trans.Completed += RemovePending;
                    tq.Messages.Add(trans);
                }
                // If an id is already pending, Add throws part way through; ids added before the
                // failure stay registered while the batch is never queued.
                try
                {
                    // Add all transactions to ongoing transactions
                    foreach (var addedTrans in tq.Messages)
                    {
                        m_OngoingTransactions.Add(addedTrans.MessageId, addedTrans);
                    }
                    // Enqueue the transaction queue
                    m_TransactionsQueue.Enqueue(tq);
                    // One release per batch, not per message, because the worker sends a whole
                    // batch per signal.
                    m_ConcurrentTransaction.Release(1);
                }
                catch (Exception)
                {
                    Logger.Instance.Write(StringTable.Resolve(31807), new object[0]);
                    foreach (var recParam in recipients)
                    {
                        recParam.Item2.SetReady(false);
                    }
                }
            }
        }
    }

    public void EnqueueSingle(InterfaceHeader route, Packet2 packet, Transactable pc)
    {
        OutboundMessage ts = null;
        TransactionQueue newQueue = null;
        lock (m_TransactionsQueueLock)
        {
            lock (m_OngoingTransactionsLock)
            {
                ts = new OutboundMessage((UInt16)m_Generator.NextValue(), route, packet, pc);
                // The handler runs while both locks are held, so it must not call back into
                // enqueue or removal on this manager.
                if (MessageSending != null)
                {
                    SentEventArgs args = new SentEventArgs();
                    args.Header = packet;
                    args.Route = route;
                    args.Timestamp = DateTime.Now;
                    MessageSending(this, args);
                }
                ts.Completed += RemovePending;
                try
                {
                    m_OngoingTransactions.Add(ts.MessageId, ts);
                    newQueue = new TransactionQueue(ts);
                    m_TransactionsQueue.Enqueue(newQueue);
                    m_ConcurrentTransaction.Release(1);
                }
                catch (Exception)
                {
                    Logger.Instance.Write(StringTable.Resolve(31807), new object[0]);
                    pc.SetReady(false);
                }
            }
        }
    }

    /// <summary>
    /// The callback handling the received frames from the link manager.
    /// </summary>
    /// <param name="sender">The LinkManager to call this.</param>
    /// <param name="Data">The received frame.</param>
    public void OnFrameReceived(object sender, FrameReceivedEventArgs Data)
    {
        try
        {
            LinkFrame payload_decoded = LinkFrame.Parse(Data.Data);
            OutboundMessage concernedTrans = null;
            if (payload_decoded.Opcode == ProtocolEnums.LinkOpcode.Message)
            {
                ResponseHeader message = payload_decoded.Response;
                lock (m_OngoingTransactionsLock)
                {
                    // The lookup only reads under the lock; the response is handled outside it so
                    // a handler that completes the request can take the lock in RemovePending.
                    m_OngoingTransactions.TryGetValue(message.Packet.Token, out concernedTrans);
                }
                if (concernedTrans != null)
                {
                    concernedTrans.channel.HandleResponse(message);
                }
                else
                {
                    // Handle the packet. Examples : messages that are not related to transactions
                    if (message.Packet.Type != ProtocolEnums.MessageType.Get && message.Packet.Type != ProtocolEnums.MessageType.Gotten)
                    {
                        if (UnmatchedMessageReceived != null)
                        {
                            UnmatchedMessageEventArgs args = new UnmatchedMessageEventArgs();
                            args.Header = message.Packet;
                            args.Route = message.Interface;
                            args.Timestamp = DateTime.Now;
                            UnmatchedMessageReceived(this, args);
                        }
                    }
                }
            }
            else if (payload_decoded.Opcode == ProtocolEnums.LinkOpcode.Event)
            {
                AckBody e = payload_decoded.Ack;
                lock (m_OngoingTransactionsLock)
                {
                    // Acknowledgements with no pending message are ignored.
                    m_OngoingTransactions.TryGetValue(e.MessageId, out concernedTrans);
                }
                if (concernedTrans != null)
                {
                    concernedTrans.channel.ApplyStatus(e.Status);
                }
            }
        }
        catch (ArgumentNullException ane)
        {
            Logger.Instance.Write(StringTable.Resolve(31821), new object[0]);
            Logger.Instance.Write(ane.Message, new object[0]);
        }
        catch (Exception ex)
        {
            Logger.Instance.Write(StringTable.Resolve(31945), new object[0]);
            Logger.Instance.Write(ex.Message, new object[0]);
            Logger.Instance.Write(ex.StackTrace, new object[0]);
        }
    }

    /// <summary>
    /// Process the next transaction.
    /// </summary>
    private void ProcessNext()
    {
        // Stays 0 when the batch is sent or on error, so the worker then waits for the next signal
        // without sleeping.
        long remainingTime = 0;
        try
        {
            bool dequeued = false;
            TransactionQueue tq = null;
            // Get the queue at the head of execution queue without dequeing it
            lock (m_TransactionsQueueLock)
            {
                // Peek throws InvalidOperationException on an empty queue; the catch below handles
                // it.
                tq = m_TransactionsQueue.Peek();
                // Observe whether the transmission period has expired ; if so, remove the queue from the queue
                if (m_StopWatch.ElapsedMilliseconds - m_LastExecTime > GetMaxWaitTime(tq))
                {
                    // Remove the queue from the queue
                    tq = m_TransactionsQueue.Dequeue();
                    dequeued = true;
                }
            }

            if (dequeued)
            {
                try
                {
                    if (tq.Messages.Count == 1)
                    {
                        OutboundMessage single = tq.Messages.First();
                        m_LinkManager.Send(single.MessageId, single.Payload);
                    }
                    else
                    {
                        m_LinkManager.Send((IEnumerable<OutboundMessage>)tq.Messages);
                    }
                    // Timers start only after Send returns, so a send that throws never starts
                    // them.
                    foreach (OutboundMessage trans in tq.Messages)
                    {
                        trans.channel.StartTimer();
                    }
                    // Signal that transfers shall begin again
                    m_LastExecTime = m_StopWatch.ElapsedMilliseconds;
                }
                catch
                {
                    Logger.Instance.Write(StringTable.Resolve(32061), new object[0]);
                    foreach (OutboundMessage trans in tq.Messages)
                    {
                        Logger.Instance.Write(StringTable.Resolve(32104), new object[0]);
                        trans.channel.Complete2(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.BadContext, 42));
                    }
                }
            }
            else
            {
                // Wake the process thread again and wait for the remaining time of the head of queue
                m_ConcurrentTransaction.Release(1);
                remainingTime = GetMaxWaitTime(tq) - (m_StopWatch.ElapsedMilliseconds - m_LastExecTime);
            }
        }
        catch (InvalidOperationException)
        {
            Logger.Instance.Write(StringTable.Resolve(32164), new object[0]);
        }

        // Interrupt execution for a time equal to the wait time 
        if (remainingTime > 0)
        {
            Thread.Sleep((int)remainingTime);
        }
    }

    /// <summary>
    /// The link callback handling status notifications from the link manager.
    /// </summary>
    /// <param name="sender">The LinkManager to call this.</param>
    /// <param name="status">The status notification naming the message.</param>
    private void LinkManager_ExchangeStartHandler(object sender, NodeStatusEventArgs status)
    {
        try
        {
            OutboundMessage trans = null;
            lock (m_OngoingTransactionsLock)
            {
                m_OngoingTransactions.TryGetValue(status.NodeId, out trans);
            }
            if (trans != null)
            {
                trans.channel.SetReady(true);
            }
        }
        catch (ArgumentNullException ane)
        {
            Logger.Instance.Write(StringTable.Resolve(32243), new object[0]);
            Logger.Instance.Write(ane.Message, new object[0]);
        }
    }

    /// <summary>
    /// Get the wait time according to the priority of the message(s) of the queue
    /// </summary>
    /// <param name="tq">The queue to inspect delay of.</param>
    /// <returns>The longest delay, or 0 for an empty queue.</returns>
    private int GetMaxWaitTime(TransactionQueue tq)
    {
        // The extra 0 keeps Max from throwing on an empty batch and sets the minimum result to 0.
        return tq.Messages.Select(t => TransactableModifier(t.priority)).Concat(new int[1]).Max();
    }

    private int TransactableModifier(OutboundMessage.SendPriority tt)
    {
        if (tt == OutboundMessage.SendPriority.Immediate)
            return m_DefaultBusyWaitDelay;
        else if (tt == OutboundMessage.SendPriority.Standard)
            return m_NetworkBusyWaitDelay;
        else if (tt == OutboundMessage.SendPriority.Deferred)
            return m_ConcurrencyLimit;
        else
            return m_ConcurrencyLimit;
    }

    /// <summary>
    /// The routine of the Manager run in a different thread.
    /// </summary>
    private void ProcessTransactionsQueue()
    {
        while (!interruptProcessTask)
        {
            // Each wake handles one signal; after Dispose, the leftover batches are failed below
            // rather than sent.
            m_ConcurrentTransaction.WaitOne();
            if (interruptProcessTask)
                break;
            ProcessNext();
        }

        // Fail all queues queued until now
        lock (m_TransactionsQueueLock)
        {
            // Batches still waiting are failed with BadContext so their callers are not left
            // waiting.
            foreach (var queue in m_TransactionsQueue)
            {
                foreach (var trans in queue.Messages)
                {
                    trans.channel.Complete2(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.BadContext, 42));
                }
            }
            m_TransactionsQueue.Clear(); //eating the data that would still be available to be processed on disposal
        }
        Logger.Instance.Write(StringTable.Resolve(32305), new object[0]);
    }
}
