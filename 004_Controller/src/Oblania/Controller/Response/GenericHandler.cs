using System;
using System.Threading;
using System.Timers;
using Oblania.Controller;
using Oblania.Generated;
using OblaniaStatusCode = ProtocolEnums.OblaniaStatusCode;

namespace Oblania.Controller.Response
{
    /// <summary>
    /// Class that waits on a response to a sent ZigBee message, or waits for
    /// a timeout to expire.
    /// 
    /// The GenericHandler, by default, waits 3.6 seconds for a response
    /// for its sent message. If no response is received within the
    /// GenericHandler's 'SetTimeout()' period, 'TimeoutExpired' is set and
    /// the handler completes with a timeout status.
    /// </summary>
    public class GenericHandler
    {
        /// <summary>
        /// Unicast and Broadcast wait for a reply over the air. Local is answered by the serial
        /// acknowledgement alone.
        /// </summary>
        public enum TransactionType
        {
            Unicast,
            Broadcast,
            Local
        };

        /// <summary>
        /// Handler for when the response has completed.
        /// </summary>
        public delegate void ResponseCompleteHandler(object sender,
            EventArgs e);

        /// <summary>
        /// The default timeout (in milliseconds).
        /// </summary>
        static private int s_defaultTimeout = 3600;
        /// <summary>
        /// Guards IsComplete, so completion, abort and the timeout callback finish the handler at
        /// most once.
        /// </summary>
        private object _isCompleteLock = new Object();
        protected DateTime StartTime = DateTime.Now;

        /// <summary>
        /// Custom timeout in milliseconds. It only counts while _hasCustomTimeout is true.
        /// </summary>
        private int _customTimeout;
        private bool _hasCustomTimeout;
        private DateTime CompleteTime;
        private bool CompleteTimeLogged;
        public OblaniaClient Sender;
        private ManualResetEvent _waitForComplete;
        private System.Timers.Timer _timeoutTimer;

        public GenericHandler()
        {
            // One-shot timer: AutoReset is false, so Timeout fires at most once per Start.
            _timeoutTimer = new System.Timers.Timer();
            _timeoutTimer.AutoReset = false;
            _timeoutTimer.Elapsed += new ElapsedEventHandler(Timeout);
            _waitForComplete = new ManualResetEvent(false);
            _waitForComplete.Reset();

            TaskCompletionSource = new System.Threading.Tasks.TaskCompletionSource<GenericHandler>();
            IsComplete = false;
            MessageType = TransactionType.Unicast;
            // Starts as NO_RESPONSE, so a handler that completes with a null status reports
            // NO_RESPONSE.
            Status = new OblaniaStatus(OblaniaStatusCode.kStatus_NoResponseReceived, 255);
            MessageSentOverSerial = false;
            MessageSentOverZigbee = false;

            // Uses the default in effect at construction. A later SetDefaultTimeout does not
            // change handlers that already exist.
            SetTimeout(s_defaultTimeout);
        }

        /// <summary>
        /// Only handlers built after this call get the new value. Zero makes every new handler
        /// complete at once with NO_RESPONSE during construction.
        /// </summary>
        public static void SetDefaultTimeout(int newDefault)
        {
            s_defaultTimeout = newDefault;
        }

        public static OblaniaStatus SuccessStatus => new OblaniaStatus(OblaniaStatusCode.kStatus_Success, 0);

        public static OblaniaStatus ErrorStatus => new OblaniaStatus(OblaniaStatusCode.kStatus_Error, 0);

        public OblaniaStatus Status { get; set; }

        public bool MessageSentOverZigbee { get; set; }

        public bool MessageSentOverSerial { get; set; }

        public TransactionType MessageType { get; set; }

        public ushort TransactionId { get; set; }

        public bool IsComplete { get; set; }

        /// <summary>
        /// Did the given response timeout?
        /// </summary>
        public bool TimeoutExpired { get; private set; }

        public System.Threading.Tasks.TaskCompletionSource<GenericHandler> TaskCompletionSource { get; private set; }

        /// <summary>
        /// Message that was sent for which this handler awaits a response
        /// </summary>
        public CommandMessage SentPacket { get; set; }

        public System.Threading.Tasks.Task Task => TaskCompletionSource.Task;

        /// <summary>
        /// How long this command took to execute, assuming it's has completed
        /// </summary>
        public TimeSpan CompletionTime
        {
            get
            {
                lock (_isCompleteLock)
                {
                    // Before completion, or if the clock reads no later than StartTime, this
                    // returns zero rather than a negative span.
                    if (IsComplete && (CompleteTime > StartTime))
                    {
                        return CompleteTime - StartTime;
                    }
                }
                return new TimeSpan(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// Gets the current custom timeout.
        /// </summary>
        /// <value>The custom timeout in milliseconds.</value>
        public int CustomTimeout => _customTimeout;

        /// <summary>
        /// Determines if a custom timeout has been set.
        /// </summary>
        public bool HasCustomTimeout => _hasCustomTimeout;

        /// <summary>
        /// Asynchronous complete Notifier
        /// </summary>
        public event ResponseCompleteHandler ResponseComplete;

        /// <summary>
        /// Wait until the response has completed.
        /// </summary>
        public void WaitForComplete()
        {
            _waitForComplete.WaitOne();
        }

        /// <summary>
        /// Wait for this task to complete
        /// </summary>
        public System.Runtime.CompilerServices.TaskAwaiter<GenericHandler> GetAwaiter()
        {
            return TaskCompletionSource.Task.GetAwaiter();
        }

        /// <summary>
        /// Abort the transaction.
        /// </summary>
        public void Abort()
        {
            // The lock is re-entrant, so SignalComplete can take it again from this thread.
            lock (_isCompleteLock)
            {
                if (!IsComplete)
                {
                    SignalComplete(ErrorStatus);
                }
            }
        }

        /// <summary>
        /// Indicates to handler that the callback was received
        /// </summary>
        public void SignalComplete(OblaniaStatus status)
        {
            lock (_isCompleteLock)
            {
                if (!IsComplete)
                {
                    // A null status keeps the current Status, which is NO_RESPONSE unless set
                    // earlier.
                    if (status != null)
                    {
                        // Success marks both hops as delivered, even if no serial ack or send
                        // status came in.
                        if (status.oblaniaStatus == OblaniaStatusCode.kStatus_Success)
                        {
                            MessageSentOverSerial = true;
                            MessageSentOverZigbee = true;
                        }
                        this.Status = status;
                    }

                    // Listeners run under the lock and before the waiters are released. A handler
                    // that blocks here stalls every completion path.
                    if (ResponseComplete != null)
                    {
                        ResponseComplete(this, new EventArgs());
                    }
                    _waitForComplete.Set();
                    // Set before IsComplete. If SetResult throws, the handler stays incomplete and
                    // the timer keeps running.
                    TaskCompletionSource.SetResult(this);
                    IsComplete = true;
                    Stop();
                }
            }
        }

        /// <summary>
        /// Sets a custom timeout to be used instead of the default timeout.
        /// </summary>
        /// <param name="timeout">timeout in milliseconds</param>
        public void SetCustomTimeout(int timeout)
        {
            _hasCustomTimeout = true;
            _customTimeout = timeout;
            // A zero timeout completes the handler at once instead of arming the timer.
            SetTimeout(timeout);
        }

        private void SetTimeout(int timeout)
        {
            // Zero means "do not wait". The timer Interval must also be above zero, so zero cannot
            // be stored there.
            if (0 == timeout)
            {
                OblaniaStatus timeoutStatus = new OblaniaStatus();
                timeoutStatus.oblaniaStatus = OblaniaStatusCode.kStatus_NoResponseReceived;
                SignalComplete(timeoutStatus);
            }
            else
            {
                _timeoutTimer.Interval = timeout;
            }
        }

        /// <summary>
        /// Starts the timer that is counting down the response timeout.
        /// </summary>
        public void Start()
        {
            // Start does not reset completion. Calling it after completion arms a timer whose
            // SignalComplete has no effect.
            if (_timeoutTimer.Interval > 0)
            {
                _timeoutTimer.Start();
                // StartTime is reset here, so CompletionTime measures from Start, not from
                // construction.
                this.StartTime = DateTime.Now;
            }
        }

        protected void Stop()
        {
            // Only the first Stop is recorded, so later Stops keep the original completion time.
            if (!this.CompleteTimeLogged)
            {
                this.CompleteTime = DateTime.Now;
                this.CompleteTimeLogged = true;
            }

            _timeoutTimer.Stop();
        }

        /// <summary>
        /// Runs on a thread-pool thread. It can race with a response, and the lock lets only one of
        /// them win.
        /// </summary>
        private void Timeout(object source, ElapsedEventArgs e)
        {
            TimeoutExpired = true;
            ProcessTimeout();
        }

        protected virtual void ProcessTimeout()
        {
            // Local transactions time out as ERROR_UNSUPPORTED. Only a non-local message that
            // reached the serial link reports COMMAND_TIMEOUT.
            if (this.MessageType == TransactionType.Local)
            {
                OblaniaStatus timeoutStatus = new OblaniaStatus();
                timeoutStatus.oblaniaStatus = OblaniaStatusCode.kStatus_SerialMessageSendFail;
                SignalComplete(timeoutStatus);
            }
            else if (false == this.MessageSentOverSerial)
            {
                OblaniaStatus timeoutStatus = new OblaniaStatus();
                timeoutStatus.oblaniaStatus = OblaniaStatusCode.kStatus_SerialMessageSendFail;
                SignalComplete(timeoutStatus);
            }
            else
            {
                OblaniaStatus timeoutStatus = new OblaniaStatus();
                timeoutStatus.oblaniaStatus = OblaniaStatusCode.kStatus_NoResponseReceived;
                SignalComplete(timeoutStatus);
            }
        }

        public virtual void HandleResponse(MessageHeader response)
        {
        }

        public virtual void HandleMessageSentStatus(OblaniaStatus status)
        {
            // The send status completes the handler whether it succeeded or failed. A success
            // status also sets both sent flags in SignalComplete.
            MessageSentOverZigbee = (status.oblaniaStatus == OblaniaStatusCode.kStatus_Success);
            // Commands generally wait to be signalled from handling the response to
            // the message.  If the message fails to send, no responses will follow,
            // so we need to break out of the wait for the response.
            SignalComplete(status);
        }

        public virtual void SerialAckReceived(bool wasReceived)
        {
            MessageSentOverSerial = wasReceived;
            // For Local, the ack alone ends the transaction. A missing ack ends any type as
            // ERROR_UNSUPPORTED. A good ack for a remote message keeps waiting for the reply.
            if ((wasReceived == true) && (MessageType == TransactionType.Local))
            {
                OblaniaStatus successStatus = new OblaniaStatus();
                successStatus.oblaniaStatus = OblaniaStatusCode.kStatus_Success;
                SignalComplete(successStatus);
            }
            else if ((wasReceived == false) || (MessageType == TransactionType.Local))
            {
                OblaniaStatus timeoutStatus = new OblaniaStatus();
                timeoutStatus.oblaniaStatus = OblaniaStatusCode.kStatus_SerialMessageSendFail;
                SignalComplete(timeoutStatus);
            }
        }
    }
}
