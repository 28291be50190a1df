using Oblania.Generated;
using System;
using System.Timers;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Threading;

/// <summary>
/// Tracks one request. A one-shot timer, a wait handle and a TaskCompletionSource are all settled
/// by the first call to Complete2; later calls do nothing.
/// </summary>
public class Processor
{
    #region Static

    /// <summary>
    /// This is used as System.Timers.Timer.Interval, so it is in milliseconds (3600 is 3.6 s). A
    /// change affects only processors constructed afterwards.
    /// </summary>
    private static int DEFAULT_TIMEOUT = 3600;

    public static void SetDefaultTimeout(int to)
    {
        DEFAULT_TIMEOUT = to;
    }

    /// <summary>
    /// A new instance is built on each get, so a caller that modifies the result does not affect
    /// other callers.
    /// </summary>
    public static OblaniaStatus SuccessStatus
    {
        get
        {
            OblaniaStatus ret = new OblaniaStatus();
            ret.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.SUCCESS;
            ret.innerStatus = 0;
            return ret;
        }
    }

    /// <summary>
    /// Cancellation reports ERROR_TIMEOUT, while an expired timer reports other codes; see
    /// OnTimeout.
    /// </summary>
    public static OblaniaStatus CancelledStatus
    {
        get
        {
            OblaniaStatus ret = new OblaniaStatus();
            ret.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.ERROR_TIMEOUT;
            ret.innerStatus = 0;
            return ret;
        }
    }
    #endregion

    #region Private Fields
    private int _timeout;
    private bool _customTimeout;
    private DateTime stopTime;
    private bool _timestampRecorded;
    public ResponseSink responseSink;
    private ManualResetEvent _resetEvent;
    private System.Timers.Timer _stateTimer;
    #endregion

    #region Public Properties

    public OblaniaStatus Status
    {
        get;
        set;
    }

    public bool IsSucceeded
    {
        get;
        set;
    }

    public bool IsReady2
    {
        get;
        set;
    }

    public RequestState State
    {
        get;
        set;
    }

    public ushort RetryCount
    {
        get;
        set;
    }

    public bool IsCompleted
    {
        get;
        set;
    }

    public bool HasTimedOut
    {
        get;
        private set;
    }

    public TaskCompletionSource<Processor> Completion
    {
        get;
        private set;
    }

    public Packet2 Request
    {
        get;
        set;
    }

    /// <summary>
    /// This task becomes complete once the command has succeeded, failed, or timed out.
    /// </summary>
    public Task Task
    {
        get
        {
            return Completion.Task;
        }
    }

    /// <summary>
    /// Length of time between starting the timer and completing the request.
    /// </summary>
    public TimeSpan Elapsed
    {
        get
        {
            lock (_stateLock)
            {
                // startTime is set at construction and reset by StartTimer. If StartTimer is never
                // called, this measures from construction.
                if (IsCompleted && stopTime > startTime)
                {
                    return (stopTime - startTime);
                }
                else
                {
                    return new TimeSpan(0, 0, 0, 0);
                }
            }
        }
    }

    /// <summary>
    /// The configured timeout value in milliseconds that processor will wait before resolving the processor as being in an error state.
    /// </summary>
    public int TimeoutValue
    {
        get
        {
            return _timeout;
        }
    }

    /// <summary>
    /// Returns true if the timeout property has been explicitly set
    /// </summary>
    public bool IsTimeoutSet
    {
        get
        {
            return _customTimeout;
        }
    }

    /// <summary>
    /// Event that fires once the processor task has completed.
    /// </summary>
    public event RequestStateChangedHandler StateChanged;
    #endregion
    #region Public Methods

    /// <summary>
    ///  Blocks until the processor is done, whether in error or not
    /// </summary>
    public void WaitForCompletion()
    {
        // If StartTimer was never called, only Cancel, ApplyStatus, SetReady or Complete2 releases
        // this wait.
        _resetEvent.WaitOne();
    }

    public TaskAwaiter<Processor> GetAwaiter()
    {
        return Completion.Task.GetAwaiter();
    }

    /// <summary>
    /// Completes the Processor Task with the cancelled status unless it has already completed.
    /// </summary>
    public void Cancel()
    {
        lock (_stateLock)
        {
            if (!IsCompleted)
            {
                // Complete2 takes the same lock again; Monitor locks are re-entrant, so this does
                // not deadlock.
                Complete2(CancelledStatus);
            }
        }

    }

    /// <summary>
    /// Complete the Processor Task. This sets the TaskCompletionSource<Processor> to the specified state. 
    /// Can only be called once. If already completed do nothing.
    /// </summary>
    public void Complete2(OblaniaStatus status)
    {
        lock (_stateLock)
        {
            if (!IsCompleted)
            {
                // A null status completes with whatever Status already holds, which is
                // ERROR_PROCESSOR_CLOSED from the constructor unless set since.
                if (status != null)
                {
                    if (status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.SUCCESS)
                    {
                        // Only SUCCESS sets these flags; a failure leaves their earlier values.
                        IsReady2 = true;
                        IsSucceeded = true;
                    }                        
                    this.Status = status;
                }

                // Handlers, and any continuations run inline by SetResult, execute under the lock
                // and before IsCompleted is set. They must not complete this processor again, or
                // SetResult would be reached twice and throw.
                if (StateChanged != null)
                {
                    StateChanged(this, new EventArgs());
                }

               // Set the WaitHandle so we unblock any synchronous procesing
                _resetEvent.Set();

                // Set the Task as complete so we trigger any awaiting tasks
                Completion.SetResult(this);

                IsCompleted = true;
                
                // The stop time is recorded only once, even if StopTimer is called again.
                StopTimer();
            }
        }
    }

    /// <summary>
    /// Overrides the default timeout (3600ms).
    /// </summary>
    /// <param name="to">The new amount of time to timeout after, measured in milliseconds.</param>
    public void SetTimeout(int to)
    {
        // A value of 0 completes the processor immediately with ERROR_PROCESSOR_CLOSED instead of
        // setting a timer.
        _customTimeout = true;
        _timeout = to;
        SetTimeout_Internal(to);
    }

    private void SetTimeout_Internal(int to)
    {
        // Timer.Interval rejects values of 0 or less with ArgumentException, so zero is handled
        // here as an immediate completion.
        if (to == 0)
        {
            OblaniaStatus status = new OblaniaStatus();
            status.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.ERROR_PROCESSOR_CLOSED;
            Complete2(status);
            return;
        }
        _stateTimer.Interval = to;
    }

    public void StartTimer()
    {
        // startTime is set after Start, so Elapsed excludes the time spent starting the timer.
        if (_stateTimer.Interval > 0)
        {
            _stateTimer.Start();
            startTime = DateTime.Now;
        }
    }

    /// <summary>
    /// Record the current time.
    /// </summary>
    protected void StopTimer()
    {
        if (!_timestampRecorded)
        {
            stopTime = DateTime.Now;
            _timestampRecorded = true;
        }

        _stateTimer.Stop();
    }
    #endregion
    #region Private Methods

    // This method is called by the timer delegate.
    private void OnTimerElapsed(Object stateInfo, ElapsedEventArgs e)
    {
        // This is set even if the request already completed; in that case OnTimeout's Complete2
        // does nothing.
        HasTimedOut = true;

       OnTimeout();
    }

    /// <summary>
    /// Derived classes override this method to tailor a Processor to the type of request being made
    /// </summary>
    protected virtual void OnTimeout()
    {
        // Expired and not-ready requests both end as ERROR_COMMAND_REJECTED. Only a ready,
        // unexpired request ends as ERROR_UNKNOWN.
        if (this.State == RequestState.Expired)
        {
            OblaniaStatus status = new OblaniaStatus();
            status.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.ERROR_COMMAND_REJECTED;
            Complete2(status);
        }
        else if (!this.IsReady2)
        {
            OblaniaStatus status = new OblaniaStatus();
            status.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.ERROR_COMMAND_REJECTED;
            Complete2(status);
        }
        else
        {
            OblaniaStatus status = new OblaniaStatus();
            status.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.ERROR_UNKNOWN;
            Complete2(status);

        }
    }
    #endregion

    #region Protected Fields
    private object _stateLock = new object();
    protected DateTime startTime = DateTime.Now;
    #endregion

    #region Constructors

    /// <summary>
    /// The default timeout is applied last because a zero default completes the processor at once,
    /// and that needs the wait handle and Completion created first.
    /// </summary>
    public Processor()
    {
 
        _stateTimer = new System.Timers.Timer();
        // Fires once; a restart takes another StartTimer call.
        _stateTimer.AutoReset = false;
        _stateTimer.Elapsed += new ElapsedEventHandler(OnTimerElapsed);
        
        _resetEvent = new System.Threading.ManualResetEvent(false);
        _resetEvent.Reset();
        Completion = new TaskCompletionSource<Processor>();
        IsCompleted = false;

        State = RequestState.Pending;
        Status = new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.ERROR_PROCESSOR_CLOSED, 0xFF);
        IsReady2 = false;
        IsSucceeded = false;


        // Apply default upon construction
        SetTimeout_Internal(DEFAULT_TIMEOUT);
    }


    #endregion
    #region Public Virtual Methods

    public virtual void HandleResponse(ResponseHeader response)
    {

    }

    public virtual void ApplyStatus(OblaniaStatus status)
    {
        // IsSucceeded is overwritten even when the processor has already completed and Complete2
        // ignores the status.
        IsSucceeded = (status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.SUCCESS);
        this.Complete2(status);
    }

    /// <summary>
    /// Called with event generated by transport based on connection state
    /// </summary>
    /// <param name="status">The connection state reported by the transport.</param>
    public virtual void SetReady(bool status)
    {
        // Ready and Expired completes with SUCCESS, and not ready completes with
        // ERROR_COMMAND_REJECTED. Ready but not expired only records the flag.
        IsReady2 = status;
        if (status && (State == RequestState.Expired))
        {
            OblaniaStatus ret = new OblaniaStatus();
            ret.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.SUCCESS;
            Complete2(ret);
        }
        else if (!status || (State == RequestState.Expired))
        {
            OblaniaStatus ret = new OblaniaStatus();
            ret.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.ERROR_COMMAND_REJECTED;
            Complete2(ret);
        }
    }
    #endregion

    /// <summary>
    /// State starts as Pending and changes only when set from outside.
    /// </summary>
    public enum RequestState : int
    {
        Pending = 0,
        Active = 1,
        Expired = 2,
    }

    public delegate void RequestStateChangedHandler(object sender, EventArgs e);
}
