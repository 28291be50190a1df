/*
 * Queues outgoing command messages as batches of transactions, sends them to a CommandChannel on
 * one long-running background task, and routes replies, send-status frames and serial acks back to
 * each transaction's handler by transaction ID. SendMessage and SendBatch take an ID, register the
 * transaction in activeTransactions, enqueue the batch and release one semaphore count.
 * ProcessingLoop waits on that semaphore and calls ProcessOutgoingQueue, which sends the head
 * batch only once the delay for its transaction kinds has passed since the last successful send. A
 * transaction stays registered until its Completed event fires and OnTransactionCompleted removes
 * it. Dispose stops the loop, which then fails every batch still queued.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblania.Generated;
using Semaphore = System.Threading.Semaphore;

public class TransactionManager : IDisposable
{
    /// <summary>
    /// Milliseconds that must pass after a send before the next batch goes out, used for Direct
    /// transactions; Broadcast uses the extended delay and Local or any other kind the minimum
    /// delay.
    /// </summary>
    private const int DefaultDelayMs = 60;
    public const int ExtendedDelayMs = 1350;
    private const int MinDelayMs = 1;

    private int defaultDelay = DefaultDelayMs;
    private int extendedDelay = ExtendedDelayMs;
    private int minDelay = MinDelayMs;

    public int DefaultDelay
    {
        get { return defaultDelay; }
        set { defaultDelay = value; }
    }

    public int MinDelay
    {
        get { return minDelay; }
        set { minDelay = value; }
    }

    private CommandChannel channel;

    /// <summary>
    /// Maps each in-flight transaction ID to its transaction so incoming replies, statuses and acks
    /// can find their handler; guarded by transactionsLock.
    /// </summary>
    private Dictionary<ushort, Transaction> activeTransactions;
    private object transactionsLock;

    /// <summary>
    /// Batches wait here in send order; guarded by queueLock, which the send methods always take
    /// before transactionsLock.
    /// </summary>
    private Queue<TransactionBatch> outgoingQueue; 
    private object queueLock;
    /// <summary>
    /// Its count tracks pending work: one release per enqueued batch, one re-release whenever the
    /// head is not yet due, and one from Dispose to wake the loop.
    /// </summary>
    private Semaphore queueSignal;

    private RoundRobinCounter idCounter;

    private Task processingTask;
    private Stopwatch stopwatch;
    /// <summary>
    /// Stopwatch reading in milliseconds of the last successful send; it is only written on the
    /// processing task.
    /// </summary>
    private long lastSendTime;
    private bool disposed;

    public event ValueChangedHandler UnmatchedMessageReceived;

    public event ValueRequestedHandler OutgoingMessageSending;

    /// <summary>
    /// A null channel returns before any field is set and before the processing task is started.
    /// </summary>
    public TransactionManager(CommandChannel channel)
    {
        if (channel == null)
            return;
        this.channel = channel;

        // Hook into serial received/sent events from the wrapper
        this.channel.PacketReceived += OnDataReceived;
        this.channel.AckReceived += OnAckReceived;

        activeTransactions = new Dictionary<ushort, Transaction>();
        transactionsLock = new object();

        outgoingQueue = new Queue<TransactionBatch>();
        queueLock = new object();
        // Starts at zero so the processing task blocks until the first batch is queued.
        queueSignal = new Semaphore(0, 65535);

        stopwatch = new Stopwatch();
        stopwatch.Start();

        lastSendTime = 0;

        idCounter = new RoundRobinCounter(65535);
        // LongRunning gives the blocking loop its own thread instead of holding a thread-pool
        // worker.
        processingTask = Task.Factory.StartNew(ProcessingLoop, CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);
    }

    /// <summary>
    /// Setting the flag first and then releasing the semaphore wakes the loop, which sees the flag,
    /// skips processing and fails the remaining queued batches.
    /// </summary>
    public void Dispose()
    {
        disposed = true;
        queueSignal.Release();
    }

    /// <summary>
    /// Hooked to every transaction's Completed event by SendMessage and SendBatch, so the ID is
    /// freed for reuse once the transaction finishes.
    /// </summary>
    public void OnTransactionCompleted(object sender, TransactionEventArgs e)
    {
        // Clean up completed transactions
        lock (transactionsLock)
        {
            try
            {
                activeTransactions.Remove(e.TransactionId);
            }
            catch (ArgumentNullException ane)
            {
                Diagnostics2.Logger.Log("TransactionManager: A transaction marked as complete was not found in active transactions.");
                Diagnostics2.Logger.Log(ane.Message);
            }
        }
    }

    /// <summary>
    /// Replaces the ID counter; IDs issued afterwards come from the new counter and are still cast
    /// to ushort.
    /// </summary>
    public void ResizeIdPool(int size)
    {
        idCounter = new RoundRobinCounter(size);
    }

    /// <summary>
    /// Adds a new transaction which contains several responses. This does NOT guarantee that the transactions are sent 
    /// in the order they appear in the list!
    /// </summary>
    public void SendBatch(Destination destination, List<Tuple<CommandMessage, Oblania.Controller.Response.GenericHandler>> payloads)
    {
        // Both locks are taken in the same order as in SendMessage, so ID allocation, registration
        // and enqueueing happen as one step against other senders and against lookups in the
        // receive paths.
        lock (queueLock)
        {
            lock (transactionsLock)
            {
                // All transactions in the list share the destination and go into one batch, so the
                // processing task sends them together and spaces the next send by the largest
                // delay among them.
                TransactionBatch batch = new TransactionBatch(new Transaction[0]);
                foreach (var targetedPayload in payloads)
                {
                    Transaction transaction = new Transaction((ushort)idCounter.Next(), destination,
                        targetedPayload.Item1, targetedPayload.Item2);
                    transaction.Completed += OnTransactionCompleted;

                    batch.Transactions.Add(transaction);
                }


                try
                {
                    // Even thought the Response handler knows the transaction ID, we associate the transaction with its
                    // ID here as well so that we can use a dictionary to look up handlers when we get responses from the device
                    foreach (var pair in batch.Transactions)
                    {
                        activeTransactions.Add(pair.TransactionId, pair);
                    }

                    outgoingQueue.Enqueue(batch);
                    queueSignal.Release();
                }
                catch (Exception x)
                {
                    // This can happen because the transaction IDs conflicted with an existing transaction in the activeTransactions dictionary
                    Diagnostics2.Logger.Log("TransactionManager: Failed to enqueue message because of transaction ID conflict.");
                    // On failure, every handler in the list is told the serial ack failed,
                    // including those whose transactions were added to activeTransactions before
                    // the conflict.
                    foreach (var pair in payloads)
                    {
                        pair.Item2.SerialAckReceived(false);
                    }
                }
            }
        }
    }

    public void SendMessage(Destination destination, CommandMessage message, Oblania.Controller.Response.GenericHandler handler)
    {
        lock (queueLock)
        {
            lock (transactionsLock)
            {
                Transaction transaction = new Transaction((ushort) idCounter.Next(), destination, message, handler);
                // The logging event is raised under both locks with the destination as Request and
                // the message as Reply, before the transaction is registered.
                if (OutgoingMessageSending != null)
                {
                    OutgoingMessageSending(this, new PacketLogEntry()
                    {
                        Request = destination,
                        Reply = message,
                        Timestamp = DateTime.Now
                    });
                }
                transaction.Completed += OnTransactionCompleted;

                try
                {
                    // Dictionary.Add throws on a duplicate ID, so a still-active transaction
                    // holding the same ID sends control to the catch block and the handler gets a
                    // failed ack.
                    activeTransactions.Add(transaction.TransactionId, transaction);
                    outgoingQueue.Enqueue(new TransactionBatch(new[] { transaction }));
                    queueSignal.Release();
                }
                catch (Exception x)
                {
                    Diagnostics2.Logger.Log("TransactionManager: Failed to enqueue message because of transaction ID conflict.");
                    handler.SerialAckReceived(false);
                }
            }
        }
    }

    public void OnDataReceived(object sender, IncomingDataEventArgs e)
    {
        try
        {
            // Parses one link frame; any parse or dispatch error falls to the general catch below
            // and the data is dropped after logging.
            var pckt = LinkFrame.Parse(e.Data);

            if (pckt.Opcode == ProtocolEnums.LinkOpcode.kLinkOpcode_PacketReceived)
            {
                var response = pckt.Response;
                Transaction transaction;

                lock (transactionsLock)
                {
                    // Only the lookup runs under the lock; the handler is called after the lock is
                    // released.
                    activeTransactions.TryGetValue(response.Reply.TransactionId, out transaction);
                }

                // Replies with no registered transaction are reported through
                // UnmatchedMessageReceived unless they are broadcast or groupcast, which are
                // dropped silently.
                if (transaction != null)
                    transaction.Handler.HandleResponse(response);
                else if (response.Reply.Type != ProtocolEnums.MessageType.kMessageType_Broadcast && response.Reply.Type != ProtocolEnums.MessageType.kMessageType_Groupcast)
                    if (UnmatchedMessageReceived != null)
                        UnmatchedMessageReceived(this, new PacketRecord()
                        {
                            Reply = response.Reply,
                            Request = response.Request,
                            Timestamp = DateTime.Now
                        });
            }
            else if (pckt.Opcode == ProtocolEnums.LinkOpcode.kLinkOpcode_PacketStatus)
            {
                var confirmation = pckt.Confirmation;
                Transaction transaction;

                lock (transactionsLock)
                {
                    // A send-status frame carries only a transaction ID and status; it is routed
                    // to the matching handler and ignored when no transaction is registered.
                    activeTransactions.TryGetValue(confirmation.TransactionId, out transaction);
                }

                if (transaction != null)
                    transaction.Handler.HandleMessageSentStatus(confirmation.Status);
            }
        }
        catch (ArgumentNullException ane)
        {
            Diagnostics2.Logger.Log("Exception when trying to dispatch a response to a response handler. There is no handler for that ID! Transaction discarded.");
            Diagnostics2.Logger.Log(ane.Message);
        }
        catch (Exception x)
        {
            Diagnostics2.Logger.Log("Exception during de-serialization of incoming data.");
            Diagnostics2.Logger.Log(x.Message);
            Diagnostics2.Logger.Log(x.StackTrace);
        }
    }

    private void ProcessOutgoingQueue()
    {
        // Stays zero when a batch is sent, so no sleep follows a send.
        long wait_time = 0;

        try
        {
            bool flag = false;
            TransactionBatch current_batch = null;
            lock (queueLock)
            {
                // Peek throws InvalidOperationException on an empty queue; that is caught below
                // and the call returns without re-signalling.
                current_batch = outgoingQueue.Peek();

                // The head of the queue may only be processed once the delay for its transaction kinds has passed
                // since the last send.
                if (stopwatch.ElapsedMilliseconds - lastSendTime > GetBatchDelay(current_batch))
                {
                    // The check uses a strict greater-than: with a 60 ms delay and the last send
                    // at 1000 ms, the head is dequeued only once the stopwatch is past 1060.
                    current_batch = outgoingQueue.Dequeue();
                    flag = true;
                }
            }

            if (flag)
            {
                try
                {
                    // A single transaction goes through Send with its own ID. Larger batches are
                    // handed to the channel as a whole when it can send several at once; otherwise
                    // each goes through Send with its own ID.
                    if (current_batch.Transactions.Count == 1 || !channel.SupportsMultiSend)
                    {
                        // Also taken for batches of several transactions when the channel cannot
                        // send them together, sending each one separately under its own ID.
                        foreach (Transaction transaction in current_batch.Transactions)
                            channel.Send(transaction.TransactionId, transaction.Payload);
                    }
                    else
                    {
                        channel.SendBatch(current_batch.Transactions);
                    }

                    // Handlers are started only after the whole batch has been handed to the
                    // channel.
                    foreach (var transaction in current_batch.Transactions)
                    {
                        transaction.Handler.Start();
                    }

                    // Updated only after a successful send, so a failed batch does not delay the
                    // next one.
                    lastSendTime = stopwatch.ElapsedMilliseconds;
                }
                catch
                {
                    Diagnostics2.Logger.Log("TransactionManager: Send caused an exception");
                    // Every transaction in the failed batch is completed with a send-fail status,
                    // which raises Completed and removes it from activeTransactions.
                    foreach (var transaction in current_batch.Transactions)
                    {
                        Diagnostics2.Logger.Log("TransactionManager: Send caused an exception, and we signalComplete'd a txn");
                        transaction.Handler.SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.kStatus_SerialMessageSendFail, 42));
                    }
                }
            }
            else
            {
                // The head is not yet due, so the consumed signal is given back and the loop
                // returns to this batch after sleeping.
                queueSignal.Release();
                // Remaining time until the head is due: with a 60 ms delay, last send at 1000 and
                // now 1030, this is 60 - 30 = 30 ms; at exactly 1060 it is 0, so there is no sleep
                // and the loop checks again at once.
                wait_time = GetBatchDelay(current_batch) - (stopwatch.ElapsedMilliseconds - lastSendTime);
            }
        }
        catch (InvalidOperationException ioe)
        {
            // Another thread has popped the last element from the queue out from under us, this will be fixed
            // the next time the task is awakened
            Diagnostics2.Logger.Log("Transaction Manager: Invalid operation while peeking at outgoing buffer.");
        }

        if (wait_time > 0)
        {
            // Avoid hammering the device
            Thread.Sleep((int) wait_time);
        }
    }

    /// <summary>
    /// A serial ack for a registered ID tells its handler the message was acknowledged; acks for
    /// unknown IDs are ignored.
    /// </summary>
    private void OnAckReceived(object sender, AckEventArgs e)
    {
        try
        {
            Transaction transaction;

            lock (transactionsLock)
            {
                activeTransactions.TryGetValue(e.TransactionId, out transaction);
            }

            if (transaction != null)
                transaction.Handler.SerialAckReceived(true);
        }
        catch (ArgumentNullException ane)
        {
            Diagnostics2.Logger.Log("Exception when trying to mark a serial message as failed to send.");
            Diagnostics2.Logger.Log(ane.Message);
        }
    }

    private int GetBatchDelay(TransactionBatch batch)
    {
        // Uses the largest delay in the batch, so a Direct plus Broadcast batch waits 1350 ms; the
        // appended 0 makes an empty batch return 0 instead of Max throwing.
        return batch.Transactions.Select(GetTransactionDelay).Concat(new[] {0}).Max();
    }

    private int GetDelay(Transaction.TransactionKind kind)
    {
        switch (kind)
        {
            case Transaction.TransactionKind.Direct:
                return defaultDelay;
            case Transaction.TransactionKind.Broadcast:
                return extendedDelay;
            case Transaction.TransactionKind.Local:
                return minDelay;
            // Any kind not listed falls back to the minimum delay, the same as Local.
            default:
                return minDelay;
        }
    }

    private void ProcessingLoop()
    {
        while (!disposed)
        {
            // Each wake handles at most one batch; a batch that is not yet due re-releases the
            // signal, so the loop comes back to it.
            queueSignal.WaitOne();
            if (!disposed)
                ProcessOutgoingQueue();
        }

        // After disposal, no queued batch is ever sent; each of its handlers is completed with a
        // send-fail status and the queue is emptied.
        lock (queueLock)
        {
            foreach (TransactionBatch batch in outgoingQueue)
            {
                foreach (Transaction transaction in batch.Transactions)
                {
                    transaction.Handler.SignalComplete(
                        new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.kStatus_SerialMessageSendFail, 42));
                }
            }

            outgoingQueue.Clear();
        }

        Diagnostics2.Logger.Log("Transaction Manager: exiting output buffer processing task.");
    }

    private int GetTransactionDelay(Transaction transaction)
    {
        // Used as a method group by GetBatchDelay to map each transaction to the delay for its
        // kind.
        return GetDelay(transaction.Kind);
    }
}
