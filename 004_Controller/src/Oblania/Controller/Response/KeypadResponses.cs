/*
 * Completes a pending interpan request from one of three events: a response, a timeout or a failed
 * serial acknowledgement. HandleResponse records link quality and source, then uses dynamic
 * dispatch to pick the overload matching the runtime payload type. Subclasses override those
 * overloads and call MarkResponseReceived to finish. A lock and the timeout flag keep the response
 * and timeout paths from both completing, so a response that arrives after the timeout is not
 * signalled.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Oblania.Generated;
using Oblania.Controller.Response;

namespace Oblania.Controller.Response
{
    public partial class InterpanHandlerWithResponse : GenericHandler
    {
        /// <summary>
        /// Set only by MarkResponseReceived under _SignalCompleteLock; ProcessTimeout reads it to
        /// decide whether to replace Status with a failure.
        /// </summary>
        public bool ResponseReceived = false;
        private Object _SignalCompleteLock = new Object();
        private bool _timeoutOccured = false;
        private Destination _responseSource;
        private FrameHeader _connQuality;

        public Destination ResponseSource
        {
            get { return _responseSource; }
        }

        public FrameHeader ConnectionQuality
        {
            get { return _connQuality; }
        }

        /// <summary>
        /// This overridden method properly dispatches the response to one of the correct responses based upon the type of the response payload
        /// </summary>
        /// <param name="response"></param>
        public override void HandleResponse(MessageHeader response)
        {
            _connQuality = response.kLinkQuality;
            _responseSource = response.rspSource;

            try
            {
                // Now we determine whether or not this is a setup command
                if (response.netMsg.msgType == ProtocolEnums.MessageType.Setup)
                {
                    // The cast to dynamic moves the overload choice to run time. If no overload
                    // fits the payload type, the binder throws and the catch below logs the opcode
                    // instead of completing the request.
                    this.HandleResponse(response, (dynamic)response.netMsg.setupMessage.payload);
                }
                else
                {
                    this.HandleResponse(response, (dynamic)response.netMsg.actionMessage.payload);
                }
            }
            catch (Exception e)
            {
                Diagnostics2.Logger.Log("Exception thrown in InterpanHandlerWithResponse! It's possible the response handler isn't implemented for this command. Did you set the dest logical correctly?");
                if (response.netMsg.msgType == ProtocolEnums.MessageType.Setup)
                {
                    Diagnostics2.Logger.Log("Setup message, with opcode " + response.netMsg.setupMessage.opcode.ToString("x"));
                }
                else
                {
                    Diagnostics2.Logger.Log("Action message, with opcode " + response.netMsg.actionMessage.opcode.ToString("x"));
                }
                Diagnostics2.Logger.Log("Exception Handling Response: " + e.Message);
                Diagnostics2.Logger.Debug("Stack Trace: " + e.StackTrace);
            }
        }

        /// <summary>
        /// This method is how the interpan messages and the Transport can signal that a response has been received.
        /// </summary>
        /// <param name="status"></param>
        public void MarkResponseReceived(OblaniaStatus status)
        {
            lock (_SignalCompleteLock)
            {
                // Once the timeout has fired, a late response is dropped: neither Status nor
                // ResponseReceived changes.
                if (_timeoutOccured)
                    return;
                ResponseReceived = true;
                this.Status = status;
                SignalComplete(Status);
            }
        }

        protected override void ProcessTimeout()
        {
            lock (_SignalCompleteLock)
            {
                _timeoutOccured = true;
                // If a response already arrived, its Status is kept and SignalComplete runs again
                // with it; otherwise Status becomes StatusFail.
                if (!ResponseReceived)
                {
                    var failStatus = new OblaniaStatus();
                    failStatus.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.StatusFail;
                    Status = failStatus;
                }
                SignalComplete(Status);
            }
        }

        public override void SerialAckReceived(bool wasReceived)
        {
            MessageSentOverSerial = wasReceived;
            // A failed acknowledgement signals TransportFail at once, outside the lock, without
            // setting the timeout flag or Status.
            if (wasReceived == false)
            {
                var failStatus = new OblaniaStatus();
                failStatus.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.TransportFail;
                this.SignalComplete(failStatus);
            }
        }

        #region Virtual methods to be implemented per InterpanHandlerWithResponse subclass

        /// <summary>
        /// The base overloads do nothing, so a handler that does not override the one matching its
        /// payload completes only through a timeout or a failed acknowledgement.
        /// </summary>
        internal virtual void HandleResponse(MessageHeader data, KBasicActionResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, KBasicSetupResponse response)
        {
        }

        #endregion
    }
}

public class InterpanStatusHandler : Oblania.Controller.Response.InterpanHandlerWithResponse
{
    /// <summary>
    /// Ends the request with the status carried in a setup response; action responses fall through
    /// to the empty base overload.
    /// </summary>
    internal override void HandleResponse(MessageHeader header, KBasicSetupResponse response)
    {
        this.MarkResponseReceived(response.status);
    }
}

