using System;
using System.Threading;

/// <summary>
/// OTAStateMachine performs complety OTA state machine logic.
/// </summary>
public class OTAStateMachine : PageVerifier, IDevice
{
    #region fields and properties

    /// <summary>
    /// The address of the hardware that is updated.
    /// </summary>
    private DeviceAddress2 _target;

    /// <summary>
    /// To store the connection object that communicates with the hardware.
    /// </summary>
    private DeviceConnection _oblaniaClient;

    /// <summary>
    /// Gets or sets the frame size of a group of messages.
    /// </summary>
    /// <value>
    /// The message group.
    /// </value>
    private uint _messageGroup;

    /// <summary>
    /// To determine if update satellite reach Image Verification Step.
    /// </summary>
    private bool _isSatelliteUpdateToVerificationStep;

    /// <summary>
    /// To store the total count that satellite state machine attempt to update the satellite.
    /// </summary>
    private int _satelliteAttemptUpdateCount;

    /// <summary>
    /// To store the number of steps of the satellite update.
    /// </summary>
    private int _satelliteStepCount;

    /// <summary>
    /// To determine if the satellite update failed.
    /// </summary>
    private bool _satelliteUpdateFailed;

    /// <summary>
    /// To store the message buffer passed to the constructor.
    /// </summary>
    private AsciiName _messageBuffer;

    /// <summary>
    /// To stores <see cref="System.Diagnostics.Stopwatch"></see> object to determine how long the state machine took to finish.
    /// </summary>
    private System.Diagnostics.Stopwatch _stopwatch;

    /// <summary>
    /// The target hardware to update.
    /// </summary>
    private ProtocolEnums.HardwareType mLibTargetHardware;

    /// <summary>
    /// The step count
    /// </summary>
    private int _stepCount;

    /// <summary>
    /// To determine if the state machine finishes successfully without evaluating the hardware.
    /// </summary>
    public bool IsCancelled { get; set; }

    #endregion

    /// <summary>
    /// OTAStateMachine default constructor.
    /// </summary>
    public OTAStateMachine()
    {
    }

    /// <summary>
    /// OTAStateMachine constructor with mac address.
    /// </summary>
    /// <param name="ethernetAdapter">The ethernet adapter.</param>
    /// <param name="macAddress">Mac address of hardware.</param>
    /// <param name="filename">The filename.</param>
    /// <param name="hardware">The hardware.</param>
    /// <param name="frameSize">Size of the frame.</param>
    /// <param name="framePeriodInUs">The frame period in us.</param>
    /// <param name="enableMsxv">The enable MSXV.</param>
    /// <param name="adaptSendRate">The adapt send rate.</param>
    /// <param name="iSatellitePresence">The i satellite presence.</param>
    public OTAStateMachine(DeviceConnection ethernetAdapter, string macAddress, AddressValue filename,
            ProtocolEnums.HardwareType hardware, int frameSize, byte framePeriodInUs, bool enableMsxv, bool adaptSendRate,
            bool iSatellitePresence)
        : base(ethernetAdapter, macAddress, filename, hardware, framePeriodInUs, frameSize, enableMsxv,
        adaptSendRate, iSatellitePresence)
    {
        _oblaniaClient = ethernetAdapter;
        mLibTargetHardware = hardware;
    }

    /// <summary>
    /// OTAStateMachine constructor with RFE ID byte array.
    /// </summary>
    /// <param name="ethernetAdapter">The ethernet adapter.</param>
    /// <param name="rfeid">RFEID or ECID of the hardware.</param>
    /// <param name="filename">The filename.</param>
    /// <param name="hardware">The hardware.</param>
    /// <param name="frameSize">Size of the frame.</param>
    /// <param name="framePeriodInUs">The frame period in us.</param>
    /// <param name="enableMsxv">The enable MSXV.</param>
    /// <param name="adaptSendRate">The adapt send rate.</param>
    /// <param name="isSatellitePresence">The is satellite presence.</param>
    public OTAStateMachine(DeviceConnection ethernetAdapter, byte[] rfeid, AddressValue filename,
            ProtocolEnums.HardwareType hardware, int frameSize, byte framePeriodInUs, bool enableMsxv, bool adaptSendRate,
            bool isSatellitePresence)
            : base(ethernetAdapter, rfeid, filename, hardware, framePeriodInUs, frameSize, enableMsxv, adaptSendRate, isSatellitePresence)
    {
        _oblaniaClient = ethernetAdapter;
        mLibTargetHardware = hardware;
    }

    /// <summary>
    /// OTAStateMachine constructor with mac address and message group.
    /// </summary>
    /// <param name="ethernetAdapter">The ethernet adapter.</param>
    /// <param name="macAddress">Mac address of the hardware.</param>
    /// <param name="filename">The filename.</param>
    /// <param name="hardware">The hardware.</param>
    /// <param name="frameSize">Size of the frame.</param>
    /// <param name="messageGroup">The message group.</param>
    /// <param name="framePeriodInUs">The frame period in us.</param>
    /// <param name="enableMsxv">The enable MSXV.</param>
    /// <param name="adaptSendRate">The adapt send rate.</param>
    /// <param name="isSatellitePresence">The is satellite presence.</param>
    public OTAStateMachine(DeviceConnection ethernetAdapter, string macAddress, AddressValue filename,
        ProtocolEnums.HardwareType hardware, int frameSize, uint messageGroup, byte framePeriodInUs, bool enableMsxv, bool adaptSendRate, bool isSatellitePresence)
        : base(ethernetAdapter, macAddress, filename, hardware, framePeriodInUs, frameSize, enableMsxv,
        adaptSendRate, isSatellitePresence)
    {
        _oblaniaClient = ethernetAdapter;
        _messageGroup = messageGroup;
        mLibTargetHardware = hardware;
    }

    /// <summary>
    /// OTAStateMachine constructor with mac address.
    /// </summary>
    /// <param name="ethernetAdapter">The ethernet adapter.</param>
    /// <param name="macAddress">Mac address of hardware.</param>
    /// <param name="filename">The filename.</param>
    /// <param name="hardware">The hardware.</param>
    /// <param name="frameSize">Size of the frame.</param>
    /// <param name="message">The message buffer.</param>
    /// <param name="framePeriodInUs">The frame period in us.</param>
    /// <param name="enableMsxv">To determine if MSXV is enable.</param>
    /// <param name="adaptSendRate">To determine if adaptive send rate enable or not.</param>
    /// <param name="isSatellitePresence">To determine if satellite is presence.</param>
    public OTAStateMachine(DeviceConnection ethernetAdapter, string macAddress, AddressValue filename,
            ProtocolEnums.HardwareType hardware, int frameSize, AsciiName message, byte framePeriodInUs, bool enableMsxv, bool adaptSendRate, bool isSatellitePresence)
        : base(ethernetAdapter, macAddress, filename, hardware, framePeriodInUs, frameSize, enableMsxv, adaptSendRate, isSatellitePresence)
    {
        _oblaniaClient = ethernetAdapter;
        mLibTargetHardware = hardware;
        _messageBuffer = message;
    }

    /// <summary>
    /// To start the stopwatch and the verification of the given target.
    /// </summary>
    /// <param name="target">The target hardware address.</param>
    public void BeginUpdate(DeviceAddress2 target)
    {
        _stopwatch = new System.Diagnostics.Stopwatch();
        _stopwatch.Start();

        _target = target;
        VerifyAsync(_target);
    }

    public override int ErrorCode
    {
        get
        {
            int percent = base.ErrorCode;
            // Non-satellite targets map the base percentage onto 0..95 and add up to 5 for
            // evaluation steps, so 100 is reached only after five steps. Example: a base of 100
            // and two steps give 95 + 2 = 97.
            if (mLibTargetHardware != ProtocolEnums.HardwareType.SATELLITE) // If the target hardware is anything other than satellite
            {
                // The cast truncates, so a base of 99 gives 94, not 94.05.
                int leftOver = (int)(percent * .95);
                return leftOver + (_stepCount > 5 ? 5 : _stepCount);
            }
            else
            {
                // Satellite progress is split in two halves: the transfer fills 0..50 until the
                // image reaches verification, then 50 plus the scaled attempt count fills the
                // rest.
                if (!_isSatelliteUpdateToVerificationStep)
                {
                    return (int)(percent * .5);
                }

                return 50 + ByteCodec.ScaleToPercent(_satelliteAttemptUpdateCount, _satelliteStepCount, !_satelliteUpdateFailed);
            }
        }
    }

    /// <summary>
    /// To evaluate the result of the update for the target hardware and report the final status.
    /// </summary>
    /// <param name="otaResponse"></param>
    protected override void OnStatusChanged(Oblania.Generated.OblaniaStatus otaResponse)
    {
        // Elapsed time is logged before evaluation; BeginUpdate must have run first, or _stopwatch
        // is null here and the call throws outside the try block.
        Logger.Instance.Write(StringTable.Resolve(31192) + _stopwatch.Elapsed.TotalMinutes +
            StringTable.Resolve(31279) + _stopwatch.Elapsed.TotalSeconds + StringTable.Resolve(31289));
        // Exception catching here to avoid crash
        try
        {
            // Signalling the countdown first lets other waiters proceed before this instance
            // blocks on the same countdown further down.
            if (Countdown != null)
            {
                Countdown.Signal();
            }

            // When the transfer did not reach the ready state, the result is reported as a
            // response timeout and no device evaluation is attempted.
            if (!IsReady)
            {
                Logger.Instance.Write(StringTable.Resolve(31287) + StatusText);
                Complete2(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OTAResponseTimeOut, (ushort)0));
                return;
            }

            // Waits until every participant has signalled, so evaluation of grouped devices starts
            // together.
            if (Countdown != null)
            {
                Countdown.Wait();
            }

            // TCONMAIN skips this option call; its result is judged by the page check further
            // down.
            if (Parameters.Hardware != ProtocolEnums.HardwareType.TCONMAIN)
            {
                SetOption(Countdown != null);
            }

            // A cancelled run is reported as success without evaluating the hardware.
            if (IsCancelled)
            {
                Logger.Instance.Write(StringTable.Resolve(31260));
                Complete2(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.Success, (ushort)0));
                return;
            }

            Logger.Instance.Write(StringTable.Resolve(31208));

            if (Parameters.Hardware == ProtocolEnums.HardwareType.MAIN || Parameters.Hardware == ProtocolEnums.HardwareType.SUPA)
            {
                Logger.Instance.Write(StringTable.Resolve(31333));
                // Up to 40 status reads are attempted; each SUPA reconnect with address 0 spends 7
                // of them, because it also waits a minute.
                int evaluateRetry = 40;
                _stepCount++;
                DeviceInfoHandler receiver = new DeviceInfoHandler();
                while (evaluateRetry > 0)
                {
                    evaluateRetry--;
                    // An address of 0 on SUPA means the device is reached by reconnecting: the
                    // connection is closed, left idle for 60 seconds while the device restarts,
                    // then reopened.
                    if (_target.Address == 0ul && Parameters.Hardware == ProtocolEnums.HardwareType.SUPA)
                    {
                        evaluateRetry -= 6;
                        Connection.Close();
                        Thread.Sleep(60000);
                        Connection.Open();
                        // A busy state after the reconnect is taken as the user having stopped the
                        // update.
                        if (IsBusy)
                        {
                            Complete2(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OTAUserStoppedUpdate, (ushort)0));
                            return;
                        }
                        // If reopening failed, this try is spent and the next retry reconnects
                        // again.
                        if (!Connection.IsOpen)
                        {
                            continue;
                        }
                    }
                    if (Parameters.Hardware == ProtocolEnums.HardwareType.MAIN)
                    {
                        receiver = Connection.ReadStatus(_target);
                    }
                    else
                    {
                        // SUPA status is read through the satellite interface. The routed message
                        // is sent in chunks after the send with timeout completes, and only then
                        // is the status read from it.
                        RoutedMessage fotaMessage = new RoutedMessage(_target, (ushort)0, (ushort)0,
                            MessageFactory.OBLANIA_MESSAGE_INTERFACE.SATELLITE);

                        AsyncOperation newMessage = Connection.SendWithTimeout(_target, _target.Group);
                        newMessage.WaitForCompletion();

                        ChunkedSendOperation updateRequests = Connection.SendInChunks(fotaMessage, null);
                        updateRequests.WaitForCompletion();

                        receiver = Connection.ReadStatus((IMessage)fotaMessage);
                    }
                    receiver.WaitForCompletion();
                    // No status yet: wait 3 seconds and retry, as long as retries remain.
                    if (!receiver.IsStatusPending)
                    {
                        Thread.Sleep(3000);
                        continue;
                    }

                    // Any status received ends the loop. A matching version is success; any other
                    // version is reported as a wrong version and is not retried.
                    if (VersionHelper.IsSameVersion(receiver.Record.Version, DeviceInfo))
                    {
                        Logger.Instance.Write(StringTable.Resolve(31407));
                        Complete2(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.Success, (ushort)0));
                        return;
                    }

                    StatusText = StringTable.Resolve(31365) + DeviceInfo + StringTable.Resolve(31467) +
                        VersionHelper.ToVersionString(receiver.Record.Version);
                    Complete2(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OTAAsyncTriggerEvaluateHasWrongNetworkIP, (ushort)0));
                    Logger.Instance.Write(StringTable.Resolve(31481));
                    return;
                }
                // When reached here no response was received for all retries.

                StatusText = StringTable.Resolve(31426);
                Logger.Instance.Write(StatusText);
                Complete2(receiver.Status);
            }
            else if (Parameters.Hardware == ProtocolEnums.HardwareType.SATELLITE)
            {
                throw new InvalidOperationException();
            }
            else if (Parameters.Hardware == ProtocolEnums.HardwareType.TEMPMONKETRAID)
            {
                Logger.Instance.Write(StringTable.Resolve(31537));
                Complete2(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.Success, (ushort)0));
            }
            else if (Parameters.Hardware == ProtocolEnums.HardwareType.USBDEBUGFW)
            {
                // USB debug firmware succeeds only when the stored message buffer is enabled;
                // _messageBuffer is set only by the constructor that takes a message.
                if (IsEnabled(_messageBuffer))
                {
                    Logger.Instance.Write(StringTable.Resolve(31512));
                    Complete2(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.Success, (ushort)0));
                    return;
                }
                Logger.Instance.Write(StringTable.Resolve(31604));
                Complete2(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.usbDebugStateErrorToTransfer, (ushort)0));
            }
            else if (Parameters.Hardware == ProtocolEnums.HardwareType.TCONMAIN)
            {
                // TCONMAIN uses the message group given to its constructor; with the other
                // constructors it stays 0.
                if (IsPageReady(_messageGroup))
                {
                    Logger.Instance.Write(StringTable.Resolve(31662));
                    Complete2(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.Success, (ushort)0));
                    return;
                }

                Logger.Instance.Write(StringTable.Resolve(31722));
                Complete2(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OTAUpdateFailed, (ushort)0));
            }
            else if (Parameters.Hardware == ProtocolEnums.HardwareType.AUXBOARD)
            {
                // Polls the aux board up to 15 times, 3 seconds apart, which gives about 45
                // seconds before a timeout is reported.
                int statusRetry = 15;
                while (statusRetry > 0)
                {
                    statusRetry--;
                    ErrorResponse response = Connection.QueryConfig(new RoutedMessage(_target));
                    response.WaitForCompletion();
                    if (response.IsStatusPending)
                    {
                        // Done counts as success only if major, minor and build all match the
                        // expected version; otherwise it is reported as a timeout.
                        if (response.Error.UpdateStatus == ProtocolEnums.TAuxBoardFWUpdateStatus.Done)
                        {
                            FirmwareVersion version = response.Error.Version;
                            if (DeviceInfo.Major == version.Major && DeviceInfo.Minor == version.Minor && DeviceInfo.Build == version.Build)
                            {
                                Complete2(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.Success, (ushort)0));
                            }
                            else
                            {
                                Complete2(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OTAResponseTimeOut, (ushort)0));
                            }
                            return;
                        }
                        if (response.Error.UpdateStatus == ProtocolEnums.TAuxBoardFWUpdateStatus.Failed)
                        {
                            Complete2(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OTAResponseTimeOut, (ushort)0));
                            return;
                        }
                    }
                    Thread.Sleep(3000);
                }
                Complete2(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OTAResponseTimeOut, (ushort)0));
            }
            else
            {
                // for all other, always success
                Complete2(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.Success, (ushort)0));
            }
        }
        catch (Exception ex)
        {
            // Every exception becomes a timeout status with the exception text kept in StatusText,
            // so the caller is always completed.
            StatusText = ex.ToString();
            Complete2(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OTAResponseTimeOut, (ushort)0));
        }
    }
}
