/*
 * Tracks one outgoing message until it finishes and routes each reply payload to a handler chosen
 * by the payload's type. A received header enters HandleResponse(MessageHeader). That method
 * stores the reply's route and link quality, then uses dynamic dispatch on the payload's runtime
 * type to call one of the many virtual overloads, all of them empty here. Completion comes from up
 * to four events: the serial ack, the mesh send status, the marked response and a timeout.
 * HandleMessageSentStatus, MarkResponseReceived and ProcessTimeout share one lock and the
 * _timeoutOccured flag, so a send status or response that arrives after a timeout is ignored. The
 * send status and the response may arrive in either order; the message finishes when the second
 * one comes in.
 */
namespace Oblania.Controller.Response
{
    using Oblania;
    using Oblania.Controller;
    using Oblania.Generated;
    using System;

    public partial class GenericHandlerWithResponse : GenericHandler
    {
        #region Private Members

        /// <summary>
        /// Held by HandleMessageSentStatus, MarkResponseReceived and ProcessTimeout;
        /// SerialAckReceived and MarkError run without it.
        /// </summary>
        private readonly object _SignalCompleteLock = new object(); // This object is locked to prevent timeout processing from occurring at the same time as response processing

        /// <summary>
        /// Set only by ProcessTimeout and never cleared in this class, so once a handler has timed
        /// out, every later send status or response call returns without touching any state.
        /// </summary>
        private bool _timeoutOccured;

        /// <summary>
        /// Set when the mesh send status arrives, whatever its code. MarkResponseReceived reads it
        /// to decide whether both events are now in and it may complete.
        /// </summary>
        private bool _messageStatusRecieved;

        /// <summary>
        /// This specifies the source of the data for the response - this might be set to local source, which means we would be disallowed from assuming the message had been sent over the mesh since it was local
        /// </summary>
        private Destination _responseSource;

        /// <summary>
        /// This is the connection quality of the source of the incoming response
        /// </summary>
        private FrameHeader _connQuality;

        #endregion

        #region Response

        // This gets set to true if we receive a response matching this message after the .SerialAckReceived function gets called
        // In this case we mark true if the message was sent correctly, and send back the response.
        public bool ResponseReceived;

        // This stores the source route from the response that was received to mark us as complete with communication
        public Destination ResponseSource
        {
            // Filled only by HandleResponse(MessageHeader) and keeps its default until such a
            // header arrives; HandleResponse(CommandBody) never changes it.
            get { return _responseSource; }
        }

        /// <summary>
        /// Copied from response.connQuality before the payload is dispatched, so it is set even
        /// when the handler then throws; the CommandBody path leaves it untouched.
        /// </summary>
        public FrameHeader ConnectionQuality
        {
            get { return _connQuality; }
        }

        #endregion

        #region Response Handled

        /// <summary>
        /// Handles a received response by directing it toward the correct handler function
        /// </summary>
        /// <param name="response"></param>
        public override void HandleResponse(MessageHeader response)
        {
            // Both header values are stored before the try block, so they are kept even if
            // dispatch fails. A later response overwrites them, so only the most recent reply's
            // values remain.
            _connQuality = response.connQuality;
            _responseSource = response.srcRoute;
            try
            {
                // Setup and action messages keep their payloads in different members; any
                // messageType other than Setup is read as an action message.
                if (response.genericMessage.messageType == ProtocolEnums.MessageType.Setup)
                {
                    // Casting to dynamic defers the overload choice to run time. The overload
                    // whose parameter type matches the payload's actual type is called, e.g. a
                    // payload of runtime type ScanReply lands in HandleResponse(MessageHeader,
                    // ScanReply), and because those methods are virtual a subclass override runs.
                    // If no overload fits, or two fit equally well, the runtime binder throws and
                    // the catch below logs it.
                    this.HandleResponse(response, (dynamic)response.genericMessage.setupMessage.payload);
                }
                else
                {
                    this.HandleResponse(response, (dynamic)response.genericMessage.actionMessage.payload);
                }
            }
            catch (Exception ex)
            {
                // Every exception is swallowed here, whether it comes from the binder or from a
                // subclass handler. Nothing on this path calls SignalComplete or MarkError, so the
                // message's outcome is left to the other completion paths.
                Diagnostics2.Logger.Log("Exception thrown in GenericHandlerWithResponse! It's possible the response handler isn't implemented for this command. Did you set the dest logical correctly?");
                if (response.genericMessage.messageType == ProtocolEnums.MessageType.Setup)
                {
                    // The opcode is written in hexadecimal so it can be looked up against the
                    // protocol's opcode tables.
                    Diagnostics2.Logger.Log("Setup message, with opcode " + response.genericMessage.setupMessage.opcode.ToString("x"));
                }
                else
                {
                    Diagnostics2.Logger.Log("Action message, with opcode " + response.genericMessage.actionMessage.opcode.ToString("x"));
                }
                Diagnostics2.Logger.Log("Exception Handling Response: " + ex.Message);
                Diagnostics2.Logger.LogError("Stack Trace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Entry point for a bare payload that has no received header. A new, empty MessageHeader
        /// is passed, so overrides that read header fields see its defaults, and ResponseSource and
        /// ConnectionQuality are not updated. Unlike the header overload, this one has no
        /// try/catch, so a payload type with no matching overload lets the runtime binder's
        /// exception reach the caller.
        /// </summary>
        public void HandleResponse(CommandBody response)
        {
            this.HandleResponse(new MessageHeader(), (dynamic)response);
        }

        /// <summary>
        /// Called when the send status of the message is reported
        /// </summary>
        /// <param name="status"></param>
        public override void HandleMessageSentStatus(OblaniaStatus status)
        {
            // The lock makes the timeout check and the state updates one step with respect to
            // ProcessTimeout and MarkResponseReceived.
            lock (_SignalCompleteLock)
            {
                // Only handle one or the other
                if (_timeoutOccured)
                    return;

                // Recorded before the status code is checked, so even a failed send counts as the
                // send-status event when MarkResponseReceived runs later.
                _messageStatusRecieved = true;

                // A successful send alone does not finish the message; it still waits for a
                // response unless one has already been marked.
                if (status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.Success)
                {
                    MessageSentOverZigbee = true;
                }
                else
                {
                    MessageSentOverZigbee = false;
                    // When a response had already been marked, the response's stored Status is
                    // reported instead of the send failure code.
                    SignalComplete(ResponseReceived ? Status : status); // In the event that the message didn't get sent over zigbee we have to send the error code back immediately
                }

                if (ResponseReceived)   // If we haven't already revceived a response, we can't complete, just store the send status. Otherwise signal complete
                {
                    SignalComplete(Status);
                }
                else
                {
                    // With no response yet, the send status is parked in Status, and a later
                    // MarkResponseReceived replaces it with the response's own status. Trace: send
                    // Success arrives first, so Status is success; then the response arrives,
                    // _messageStatusRecieved is true, Status becomes the response status and
                    // completion follows.
                    Status = status;
                }
            }
        }

        /// <summary>
        /// Marks the response event. It completes only when the send status is also in, or at once
        /// for Local transactions, which do not wait for a mesh send status. Otherwise the status
        /// is parked in Status, and HandleMessageSentStatus completes with it later. E.g. a
        /// response followed by a Success send status ends with the response status, and a response
        /// followed by a failed send status also ends with the response status, because
        /// ResponseReceived is true.
        /// </summary>
        public void MarkResponseReceived(OblaniaStatus status)
        {
            lock (_SignalCompleteLock)
            {
                // Same timeout guard as in HandleMessageSentStatus: after a timeout the response
                // is dropped, and ResponseReceived stays false as ProcessTimeout left it.
                if (_timeoutOccured)
                    return;

                ResponseReceived = true;

                if (_messageStatusRecieved || MessageType == TransactionType.Local)
                {
                    // Status is assigned in both branches; the branches differ only in whether
                    // SignalComplete follows.
                    Status = status;
                    SignalComplete(Status);
                }
                else
                {
                    Status = status;
                }
            }
        }

        /// <summary>
        /// Overwrites only the code inside the current Status, keeping its other fields, and
        /// completes at once. It takes no lock and does not check _timeoutOccured, so it acts on
        /// whatever state the other paths left behind.
        /// </summary>
        public void MarkError()
        {
            Status.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Error;
            SignalComplete(Status);
        }

        /// <summary>
        /// Runs under the same lock, so it cannot interleave with a send-status or response call
        /// partway through.
        /// </summary>
        protected override void ProcessTimeout()
        {
            lock (_SignalCompleteLock)
            {
                // Setting the flag before anything else means that a send status or response
                // waiting on the lock sees it as soon as the lock is released, and returns without
                // touching state.
                _timeoutOccured = true; // Do this first

                // ResponseReceived is cleared so that readers of the public field do not see a
                // reply for a message reported as timed out, even if one had been marked earlier.
                ResponseReceived = false;
                // A new OblaniaStatus carrying only the ExecutionTimeout code replaces any status
                // parked in Status earlier.
                OblaniaStatus status = new OblaniaStatus();
                status.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.ExecutionTimeout;
                Status = status;
                SignalComplete(Status);
            }
        }

        /// <summary>
        /// Handles the serial ack and runs without the lock. A failed ack completes at once with
        /// FailedSending. A good ack only records MessageSentOverSerial and leaves completion to
        /// the send status and the response.
        /// </summary>
        public override void SerialAckReceived(bool wasReceived)
        {
            // The purpose of this function is to report back if the complete message was successfully sent or not
            // We still have to check and make sure a response is received, that way we don't indicate success before we're actually done
            MessageSentOverSerial = wasReceived;
            if (!wasReceived)   // Mark us as fully complete already, because the message wasn't sent over serial
            {
                // The failure status is built fresh and passed straight to SignalComplete; Status
                // itself is not changed on this path.
                OblaniaStatus status = new OblaniaStatus();
                status.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.FailedSending;
                SignalComplete(status);
            }
        }
        #endregion
        #region Response handlers

        /// <summary>
        /// This function is meant to be overridden in subclasses that wish to handle responses
        /// </summary>
        /// <param name="data"></param>
        /// <param name="response"></param>
        internal virtual void HandleResponse(MessageHeader data, EmptyPayload response)
        {
        }

        /// <summary>
        /// Each overload here is a no-op hook. A payload whose type is listed but not overridden is
        /// accepted and dropped without a log entry, and it neither marks the response received nor
        /// changes Status.
        /// </summary>
        internal virtual void HandleResponse(MessageHeader data, TristimulusData response)
        {
        }

        /// <summary>
        /// Dispatch uses argument position and type only, so the parameter names data, header and
        /// resp, which vary between overloads, have no effect on which method runs.
        /// </summary>
        internal virtual void HandleResponse(MessageHeader data, SetupReply response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, InputBufferPart response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ActionReply response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, NodeReply response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, RouteReply response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, LinkReply response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, MeshReply response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ScanReply response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, QueueReply response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, SlotReply response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, TimerReply response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ClockReply response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ChannelReply response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, SessionReply response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ZoneReply response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, I2cReadReplyMessage response)
        {
        }

        /// <summary>
        /// Overloads are matched on the payload's runtime type, so each of these record types is
        /// reached through its own overload. A payload type that is not listed and does not derive
        /// from a listed type fails binding and is logged by the caller.
        /// </summary>
        internal virtual void HandleResponse(MessageHeader data, NodeRecord response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, RouteRecord response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, LinkRecord response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, MeshRecord response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ScanRecord response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, QueueRecord response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, SlotRecord response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, TimerRecord response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ClockRecord response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ChannelRecord response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, TransmitPowerCommand response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ZoneRecord response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, BlobChunkMessage response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ConfigPayload response)
        {
        }

        /// <summary>
        /// Notice payloads reach these hooks the same way as replies. Whether an override also
        /// finishes the message depends only on whether it calls one of the completion methods.
        /// </summary>
        internal virtual void HandleResponse(MessageHeader data, NodeNotice response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, GroupBitmapMessage response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, RouteNotice response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, SignedBytePayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, LinkNotice response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, FingerprintMessage response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, MeshNotice response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, FrameInfo response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, PayloadMessage response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, AltPayloadMessage response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ScanNotice response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, QueueNotice response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, SlotNotice response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, SubtreeDataMessage response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, TimestampMessage response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, StringResponse response)
        {
        }

        /// <summary>
        /// Overrides are called inside the try block of HandleResponse(MessageHeader), so an
        /// exception thrown in one is logged there, with the message type and opcode, rather than
        /// passed to whoever delivered the message.
        /// </summary>
        internal virtual void HandleResponse(MessageHeader data, DefaultStatusBody response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, TimerNotice response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ClockNotice response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ChannelNotice response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, DeviceReport response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, FamilyDeviceReport response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, DeviceStatus2 response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, SessionNotice response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ZoneNotice response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, AddressPayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, NodePayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, RoutePayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, LinkPayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, MeshPayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, BytePayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ScanPayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, QueuePayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, AddressedMessage response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, SignalMessage response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, SlotPayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, TimerPayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ClockPayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ChannelPayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, SessionPayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ZonePayload response)
        {
        }

        /// <summary>
        /// HandleResponse(MessageHeader) holds no lock while an override runs; only the bodies of
        /// MarkResponseReceived, HandleMessageSentStatus and ProcessTimeout are serialised by
        /// _SignalCompleteLock.
        /// </summary>
        internal virtual void HandleResponse(MessageHeader data, NodeEntry response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, RouteEntry response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, LinkEntry response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, MeshEntry response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ScanEntry response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, CalibrationPayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, FlagsPayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, QueueEntry response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, SlotEntry response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, TimerEntry response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, CounterPayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, PeripheralPayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, EnablePayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, DataPayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ClockEntry response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, DestinationPayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ChannelEntry response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, SessionEntry response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ShortPayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ProvisioningPayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, EuiPayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, GreenPhyMessage response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ZoneEntry response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, PartResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, MultiPartChunk response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, TextPayload2 response)
        {
        }

        /// <summary>
        /// Overrides get the same MessageHeader that was passed in, so they can read fields such as
        /// srcRoute and connQuality, which HandleResponse(MessageHeader) also saved just before
        /// dispatch.
        /// </summary>
        internal virtual void HandleResponse(MessageHeader header, NodeResult response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, RouteResult response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, LinkResult response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, MeshResult response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ScanResult response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, QueueResult response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, SlotResult response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, TimerResult response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ClockResult response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ChannelResult response)
        {
        }

        /// <summary>
        /// Receiving this payload leaves Status unchanged here. Status changes only through
        /// HandleMessageSentStatus, MarkResponseReceived, MarkError and ProcessTimeout.
        /// </summary>
        internal virtual void HandleResponse(MessageHeader header, OblaniaStatusResponsePayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, SessionResult response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, DiagnosticReadNeighborTableEntryResponsePayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ZoneResult response)
        {
        }

        /// <summary>
        /// If a payload's runtime type derives from more than one listed type, the binder picks the
        /// closest match, and it throws when no match is more specific than the others.
        /// </summary>
        internal virtual void HandleResponse(MessageHeader data, NodeUpdate response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, RouteUpdate response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, LinkUpdate response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, MeshUpdate response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ScanUpdate response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, QueueUpdate response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, PrimaryResult response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, SlotUpdate response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, TimerUpdate response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ClockUpdate response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ChannelUpdate response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, SessionUpdate response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ZoneUpdate response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, NodeReport response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, RouteReport response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, CounterMessage response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, LinkReport response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, MeshReport response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ScanReport response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, QueueReport response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, SlotReport response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, TextUpdatePayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, TimerReport response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ClockReport response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ChannelReport response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, AddressWrapperPayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, SessionReport response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, MultiPartResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ZoneReport response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, NodeQuery response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, RouteQuery response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, LinkQuery response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, MeshQuery response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ScanQuery response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, QueueQuery response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, RegionResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ExtendedResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, StatusSummaryResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ContentDataPart response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ContentSummaryPart response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ListResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, DeviceInfoResponse resp)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, DataResponse2 response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, IdentifierInfo response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ObjectResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, DataResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ByteResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, FlagResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, RecordInfo response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, BlockResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ContainerResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, RecordResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, IndexedResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, SourceResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, UShortResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, DetailResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ConfigResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, TextResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ExtendedInfo response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, IdResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, PartialResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ChunkResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, OptionsMessage response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, EntryListMessage response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, DetailInfo response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, FirmwareInfo response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, CounterInfo response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, SnapshotMessage response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, SessionInfo response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, OffsetResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, RangeResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, AckPart response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, SlotQuery response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ResultInfo response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, DescriptorInfo response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ActiveInfo response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, CodeInfo response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, FirmwareStatusMessage response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, PayloadInfo response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, BlockInfo response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ResponseBody response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, DeviceSetting response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, DeviceData response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, TimerQuery response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ModeBlock response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, StatusBlock response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, GuidPartResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ShortPartResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, DiagnosticResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, LogicPart response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, EndpointMessage response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, FaceplateBlock response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, WrapperData response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, AccountEnvelope response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, AddressEnvelope response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, CodeData response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, PortData response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, RequestData response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, CredentialsData response)
        {
        }

        /// <summary>
        /// Protected, unlike most of its neighbours. The dynamic call in
        /// HandleResponse(MessageHeader) is made from inside this class, so it can still reach
        /// protected overloads. Protected overloads can be overridden by subclasses in any
        /// assembly, while internal ones can be overridden only within this assembly.
        /// </summary>
        protected virtual void HandleResponse(MessageHeader header, EnableOrDisableResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, GenericPayload response)
        {
        }

        protected virtual void HandleResponse(MessageHeader header, AnnouncementData response)
        {
        }

        protected virtual void HandleResponse(MessageHeader header, SettingsBlock response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ManifestData response)
        {
        }

        protected virtual void HandleResponse(MessageHeader header, HeartbeatBlock response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, RawData response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, TokenData response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, SignatureData response)
        {
        }

        protected virtual void HandleResponse(MessageHeader header, DeviceInfo2 response)
        {
        }

        protected virtual void HandleResponse(MessageHeader header, DeviceConfig response)
        {
        }

        protected virtual void HandleResponse(MessageHeader header, ClockQuery response)
        {
        }

        protected virtual void HandleResponse(MessageHeader header, MappingPart response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, SessionData response)
        {
        }

        protected virtual void HandleResponse(MessageHeader header, LevelBlock response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, InfoData response)
        {
        }

        /// <summary>
        /// Each parameter type has its own overload. Overriding this one changes only what runs for
        /// TextPayload payloads, not the TextPayload2 overload above.
        /// </summary>
        internal virtual void HandleResponse(MessageHeader data, TextPayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, EnvelopeData response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, FrameData response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, FilterEnvelope response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, DetailsMessage response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, NoticeData response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, PreferencesEnvelope response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, RecordData response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, WrappedResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, NestedUIntResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, KeyBlock response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, StateBlock response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, RecordData2 response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, BodyData response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ChannelQuery response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ReadinessBlock response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ConfigData response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, SessionQuery response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, OptionsData response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ProfileData response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, WrapperResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ZoneQuery response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, DescriptorData response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, ItemData response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, DeviceStatus response)
        {
        }

        /// <summary>
        /// ResponseBody and ResponseBody2 get separate overloads. Each override covers only its own
        /// parameter type, plus any derived types that have no closer overload.
        /// </summary>
        internal virtual void HandleResponse(MessageHeader header, ResponseBody2 response)
        {
        }

        internal virtual void HandleResponse(MessageHeader header, StatusData response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, NodeSummary response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, RouteSummary response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, SecondaryResult response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, BasicInfoMessage response)
        {
        }

        /// <summary>
        /// A new payload type is reached only once an overload for it exists where the dynamic call
        /// can find it. Until then it fails binding and is logged by HandleResponse(MessageHeader).
        /// </summary>
        internal virtual void HandleResponse(MessageHeader data, ExtendedInfoMessage response)
        {
        }

        #endregion
    }
}
