/*
 * Defines what a transport offers: open, close, plain and sequenced sends, an optional batch send
 * and disposal. Two events carry received frames and status acknowledgments to listeners.
 * Subclasses report incoming data by calling the Raise methods, and they record the last sent
 * sequence id and payload length in shared public fields.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

public abstract class Transport : IDisposable
{
    public delegate void MessageReceivedHandler(object sender, FrameReceivedEventArgs message);
    private MessageReceivedHandler messageReceived;
    public event MessageReceivedHandler MessageReceived
    {
        // Adds the handler without a lock: it combines against the value read and swaps the result
        // in only if the field still holds that value. If another thread changed it first, it
        // retries with the newer value.
        add
        {
            MessageReceivedHandler readDelegate = messageReceived;
            MessageReceivedHandler incomingDelegate;

            do
            {
                incomingDelegate = readDelegate;
                MessageReceivedHandler resultDelegate = (MessageReceivedHandler)Delegate.Combine(incomingDelegate, value);
                readDelegate = Interlocked.CompareExchange(ref this.messageReceived, resultDelegate, incomingDelegate);
            } while (readDelegate != incomingDelegate);
        }
        // Same compare-and-swap retry loop as add, using Delegate.Remove.
        remove
        {
            MessageReceivedHandler readDelegate = messageReceived;
            MessageReceivedHandler incomingDelegate;

            do
            {
                incomingDelegate = readDelegate;
                MessageReceivedHandler resultDelegate = (MessageReceivedHandler)Delegate.Remove(incomingDelegate, value);
                readDelegate = Interlocked.CompareExchange(ref this.messageReceived, resultDelegate, incomingDelegate);
            } while (readDelegate != incomingDelegate);
        }
    }

    /// <summary>
    /// Handlers always receive this transport as sender; the sender argument is not passed on.
    /// </summary>
    internal virtual void RaiseMessageReceived(object sender, FrameReceivedEventArgs e)
    {
        if (messageReceived != null)
        {
            messageReceived(this, e);
        }
    }

    public delegate void StatusReceivedHandler(object sender, StatusReceivedEventArgs e);
    private StatusReceivedHandler statusReceived;
    public event StatusReceivedHandler StatusReceived
    {
        add
        {
            StatusReceivedHandler readDelegate = statusReceived;
            StatusReceivedHandler incomingDelegate;

            do
            {
                incomingDelegate = readDelegate;
                StatusReceivedHandler resultDelegate = (StatusReceivedHandler)Delegate.Combine(incomingDelegate, value);
                readDelegate = Interlocked.CompareExchange(ref this.statusReceived, resultDelegate, incomingDelegate);
            } while (readDelegate != incomingDelegate);
        }
        remove
        {
            StatusReceivedHandler readDelegate = statusReceived;
            StatusReceivedHandler incomingDelegate;

            do
            {
                incomingDelegate = readDelegate;
                StatusReceivedHandler resultDelegate = (StatusReceivedHandler)Delegate.Remove(incomingDelegate, value);
                readDelegate = Interlocked.CompareExchange(ref this.statusReceived, resultDelegate, incomingDelegate);
            } while (readDelegate != incomingDelegate);
        }
    }
    internal virtual void RaiseStatusReceived(object sender, StatusReceivedEventArgs e)
    {
        if (statusReceived != null)
        {
            statusReceived(this, e);
        }
    }

    /// <summary>
    /// Written by the Send overrides with the last sequence id and payload length sent.
    /// </summary>
    public int payloadLength;
    public ushort messageId;
    private bool isReady;
    private bool batchSendDisabled;

    public bool IsReady
    {
        get { return isReady; }
        protected set { isReady = value; }
    }

    public Transport()
    {
        // Transports start ready; Send overrides publish or write nothing while IsReady is false.
        this.IsReady = true;
        this.BatchSendDisabled = false;
    }

    public abstract void Open();

    /// <summary>
    /// Runs Open synchronously and returns an already completed task.
    /// </summary>
    public virtual Task OpenAsync()
    {
        Open();
        return Task.FromResult(0);
    }

    public abstract void Close();

    public abstract void Send(List<byte> layer7Bytes);
    public abstract void Send(ushort sequenceCount, List<byte> layer7Bytes);

    /// <summary>
    /// Throws when the subclass has disabled batching; otherwise the base version sends nothing, so
    /// a transport must override it to support batches.
    /// </summary>
    public virtual void Send(IEnumerable<OutboundMessage> chunks)
    {
        if (BatchSendDisabled)
        {
            throw new Exception(StringTable.Resolve(17415));
        }
    }

    public bool BatchSendDisabled
    {
        get { return batchSendDisabled; }
        protected set { batchSendDisabled = value; }
    }

    public abstract void Dispose();
}
