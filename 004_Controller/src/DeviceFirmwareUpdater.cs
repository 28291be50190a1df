/*
 * Runs one firmware image transfer through the FirmwareUpdater base class, then picks the final
 * status with a check chosen by hardware type. StartTransfer starts a stopwatch, stores the target
 * address and calls the base TransferAsync. The overridden OnTransferComplete logs elapsed time
 * from that stopwatch, so StartTransfer has to run first. OnTransferComplete then coordinates with
 * other updaters through PendingOperations, commits where applicable, and polls the device for its
 * version or readiness. Each of its paths ends in a SignalComplete call, exceptions included,
 * while Progress rescales the base percentage to leave room for the post-transfer phase.
 */
using System;
using System.Threading;

using Oblania.Controller.Response;
using Oblania.Generated;

public class DeviceFirmwareUpdater : FirmwareUpdater, DeviceOperation
{
    /// <summary>
    /// Stored by StartTransfer and queried by the checks after the transfer. A DeviceId of 0 on a
    /// ProcessorBoard selects the router wait path.
    /// </summary>
    private DeviceAddress targetAddress;
    private IDeviceController controller;
    /// <summary>
    /// Set only by the propagator constructor and otherwise 0. It is passed to IsDeviceReady when
    /// the hardware is CommamdPropagator.
    /// </summary>
    private uint propagatorId;
    /// <summary>
    /// Switches K1500Series progress from the transfer half to the stage counters below it.
    /// </summary>
    private bool secondStageStarted;
    private int stageProgress;
    private int stageTotal;
    private bool stageDone;
    /// <summary>
    /// Set only by the ChannelUpdate constructor and handed to IsRemoteReady for iMXBridgeBoard
    /// hardware.
    /// </summary>
    private ChannelUpdate channelUpdate;
    private System.Diagnostics.Stopwatch transferStopwatch;
    /// <summary>
    /// Read only by Progress. OnTransferComplete branches on Options.HardwareType instead.
    /// </summary>
    private ProtocolEnums.HardwareType hardwareType;
    /// <summary>
    /// Counts A19Series/ProcessorBoard verification rounds. Progress adds one point per round,
    /// capped at 5.
    /// </summary>
    private int commitAttempts = 0;
    private bool skipVerification = false;

    public DeviceFirmwareUpdater()
    { }

    /// <summary>
    /// Channel goes to the base before timing, the reverse of this constructor's parameter order;
    /// every constructor here does the same.
    /// </summary>
    public DeviceFirmwareUpdater(IDeviceController controller, string imagePath, ConfigData2 config,
        ProtocolEnums.HardwareType hardwareType, int timing, byte channel, bool firstOption, bool secondOption, bool thirdOption)
        : base(controller, imagePath, config, hardwareType, channel, timing, firstOption, secondOption, thirdOption)
    {
        this.controller = controller;
        this.hardwareType = hardwareType;
    }

    public DeviceFirmwareUpdater(IDeviceController controller, byte[] imageData, ConfigData2 config,
        ProtocolEnums.HardwareType hardwareType, int timing, byte channel, bool firstOption, bool secondOption, bool thirdOption)
        : base(controller, imageData, config, hardwareType, channel, timing, firstOption, secondOption, thirdOption)
    {
        this.controller = controller;
        this.hardwareType = hardwareType;
    }

    public DeviceFirmwareUpdater(IDeviceController controller, string imagePath, ConfigData2 config,
        ProtocolEnums.HardwareType hardwareType, int timing, uint propagatorId, byte channel, bool firstOption, bool secondOption, bool thirdOption)
        : base(controller, imagePath, config, hardwareType, channel, timing, firstOption, secondOption, thirdOption)
    {
        this.controller = controller;
        this.propagatorId = propagatorId;
        this.hardwareType = hardwareType;
    }

    public DeviceFirmwareUpdater(IDeviceController controller, string imagePath, ConfigData2 config,
        ProtocolEnums.HardwareType hardwareType, int timing, ChannelUpdate channelUpdate, byte channel, bool firstOption, bool secondOption, bool thirdOption)
        : base(controller, imagePath, config, hardwareType, channel, timing, firstOption, secondOption, thirdOption)
    {
        this.controller = controller;
        this.hardwareType = hardwareType;
        this.channelUpdate = channelUpdate;
    }

    /// <summary>
    /// When true, OnTransferComplete reports Success right after the commit step and skips every
    /// version and readiness check below it.
    /// </summary>
    public bool SkipVerification
    {
        get
        {
            return this.skipVerification;
        }
        set
        {
            this.skipVerification = value;
        }
    }

    public void StartTransfer(DeviceAddress address)
    {
        // Start a stopwatch.
        transferStopwatch = new System.Diagnostics.Stopwatch();
        transferStopwatch.Start();

        // Stored before the transfer starts because the post-transfer checks read it.
        this.targetAddress = address;
        base.TransferAsync(this.targetAddress);     // Start the transfer.
    }

    public override int Progress
    {
        get
        {
            // For every type except K1500Series, the base percentage is scaled to 95 and up to 5
            // points come from commit attempts. For example, base 80 with one attempt gives
            // (int)76.0 + 1 = 77, and base 100 with six attempts gives 95 + 5 = 100.
            int pctCmplt = base.Progress;
            if (hardwareType != ProtocolEnums.HardwareType.K1500Series)
            {
                int mult = (int)(pctCmplt * 0.95);
                return mult + (commitAttempts > 5 ? 5 : commitAttempts);
            }

            // For K1500Series the transfer fills 0 to 50 until the second stage starts, so base 60
            // shows 30.
            if (!this.secondStageStarted)
            {
                return (int)(pctCmplt * 0.5);
            }

            return 50 + DeviceConverter.ComputePercent(this.stageProgress, this.stageTotal, !this.stageDone);
        }
    }

    /// <summary>
    /// Any exception inside the try becomes TransferFailed, with the exception text as
    /// StatusMessage.
    /// </summary>
    protected override void OnTransferComplete(OblaniaStatus status)
    {
        //**********AFTER TRANSFER**********//
        Diagnostics2.Logger.Info("File Xfer Time: " + this.transferStopwatch.Elapsed.TotalMinutes +
            " minutes, or " + this.transferStopwatch.Elapsed.TotalSeconds + " seconds."); 

        try
        {
            // Signal the barrier.
            if (PendingOperations != null)
            {
                // Signalling comes before the IsImageReady check, so a failed transfer still
                // signals and does not hold back updaters waiting on PendingOperations.
                PendingOperations.Signal();
            }

            if (!this.IsImageReady)
            {
                Diagnostics2.Logger.Info("Transfer did not succeed: " + this.StatusMessage);
                // A failed transfer ends here, without waiting on PendingOperations or committing.
                this.SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.TransferFailed));
                return;
            }

            // Wait for the other stack's barrier.
            if (PendingOperations != null)
            {
                // The commit below runs only after this shared wait returns.
                PendingOperations.Wait();
            }

            // Don't do the version check in the case of the propagator.
            if (this.Options.HardwareType != ProtocolEnums.HardwareType.CommamdPropagator)
            {
                // The argument tells CommitIfReady whether a shared PendingOperations is in use.
                this.CommitIfReady(PendingOperations != null);
            }

            // Allow the user to skip the version check.
            if (this.SkipVerification) 
            {
                Diagnostics2.Logger.Info("Skipping verification!");
                // This runs after the commit, so the device is committed but its version is never
                // read back.
                this.SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.Success));
                return;
            }

            // K1500 cannot looped back, and the bootloader doesn't send a 
            // version check back the way the application does. Basically,
            // the version check of K1500 and later are completely different.
            Diagnostics2.Logger.Info("Transfer success!");
            // A19Series and ProcessorBoard are verified by reading back the running firmware
            // version and comparing it with FirmwareVersion.
            if (this.Options.HardwareType == ProtocolEnums.HardwareType.A19Series ||
                this.Options.HardwareType == ProtocolEnums.HardwareType.ProcessorBoard)
            {
                Diagnostics2.Logger.Info("Commit and wait for the device to come back online...");

                // Wait for device to come back online.
                int remainingTime = 40;
                // This happens once per completed transfer on this branch and lifts Progress by
                // one point.
                this.commitAttempts++;

                // Created before the loop because its Status is what gets reported if no pass
                // obtains a version.
                VersionInfoHandler prescanResp = new VersionInfoHandler();
                // remainingTime is a pass budget. A normal pass costs 1 and sleeps 3 s on no
                // reply, allowing up to 40 tries. A router pass costs 7 and sleeps 60 s, so the
                // budget runs 40, 33, 26, 19, 12, 5, giving at most six passes.
                while (remainingTime > 0)
                {
                    remainingTime--;

                    //*****DEVICE IS ACTING AS A ROUTER*****//
                    if (this.targetAddress.DeviceId == 0 &&
                        this.Options.HardwareType == ProtocolEnums.HardwareType.ProcessorBoard)
                    {
                        // The extra 6 units charge the 60 s wait below against the same budget.
                        remainingTime -= 6;

                        // Make sure we don't connect to the wrong thing
                        this.Transport.Shutdown();

                        // Wait for a minute before trying a prescan
                        System.Threading.Thread.Sleep(60000);

                        // Enable hot-plug events
                        this.Transport.Flush();

                        // Check for device rebooting
                        if (this.IsCancelled)
                        {
                            // Good. Device has booted up, assume that the update is successful
                            this.SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.DeviceBooting));
                            return;
                        }

                        // If no device is available, keep waiting
                        if (!this.Transport.IsOnline)
                        {
                            // While offline, the pass is spent without querying and without the 3
                            // s sleep.
                            continue;
                        }
                    }

                    if (this.Options.HardwareType == ProtocolEnums.HardwareType.A19Series)
                    {
                        // A19Series is asked for its version directly at the target address.
                        prescanResp = this.Transport.GetSensor(targetAddress);
                    }
                    else
                    {
                        // ProcessorBoard commits with SetGroup, sends the prescan through
                        // SetDevices, then requests the version by path. Each call is awaited, so
                        // the steps go out in this order.
                        ClientDeviceWrapper prescanMsg = new ClientDeviceWrapper(this.targetAddress,
                            (ushort)0, (ushort)0, CommandFactory.OBLANIA_MESSAGE_INTERFACE.SATELLITE);

                        //*****COMMIT*****//
                        GenericHandler resp = this.Transport.SetGroup(targetAddress,
                            this.targetAddress.GroupId);
                        resp.WaitForComplete();

                        //*****SEND PRESCAN TO PROP*****//
                        StatusHandler3 outgoingmsgend = this.Transport.SetDevices(prescanMsg, null);
                        outgoingmsgend.WaitForComplete();

                        prescanResp = this.Transport.GetSensorByPath(prescanMsg);
                    }

                    // Wait for the response
                    prescanResp.WaitForComplete();

                    // Check if we got a response. If not, it's not usually an error
                    if (!prescanResp.ResponseReceived)
                    {
                        // No reply is normal while the device reboots, so wait 3 s and spend
                        // another pass.
                        Thread.Sleep(3000);
                        continue;
                    }

                    var ver = prescanResp.VersionInfo;
                    // The first reply decides the result: a match gives Success, anything else
                    // gives VersionMismatch, with no further retries.
                    if (VersionFormatter.VersionsMatch(ver.Version, this.FirmwareVersion))
                    {
                        Diagnostics2.Logger.Info("Version check succeeded! Upgrade success!");
                        this.SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.Success));
                        return;
                    }
                    else
                    {
                        this.StatusMessage = "Expected version " + this.FirmwareVersion +
                            " but saw version " + VersionFormatter.ToVersionString(ver.Version);
                        this.SignalComplete(new OblaniaStatus(
                            ProtocolEnums.OblaniaStatusCode.VersionMismatch, 0));
                        Diagnostics2.Logger.Info("Versions do not match!");
                        return;
                    }
                }

                // The budget is spent with no reply, so the last handler's status is reported with
                // this message.
                this.StatusMessage = "Device did not respond to firmware version check";
                Diagnostics2.Logger.Info(this.StatusMessage);
                this.SignalComplete(prescanResp.Status);

            }
            // K1500 version check is handled differently
            else if (this.Options.HardwareType == ProtocolEnums.HardwareType.K1500Series)
            {
                throw new InvalidOperationException();
            }
            else if (this.Options.HardwareType == ProtocolEnums.HardwareType.K3150Series)
            {
                Diagnostics2.Logger.Info("A K3150 check goes here!");
                this.SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.Success));
            }
            else if (this.Options.HardwareType == ProtocolEnums.HardwareType.iMXBridgeBoard)
            {
                // Success here depends only on IsRemoteReady for the stored channelUpdate; no
                // version is compared.
                if (IsRemoteReady(this.channelUpdate))
                {
                    Diagnostics2.Logger.Info(
                        "Propagatable image transfer to iMX success!");
                    this.SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.Success));
                }
                else
                {
                    Diagnostics2.Logger.Info("Firmware image saving to file failed!");
                    this.SignalComplete(new OblaniaStatus(
                        ProtocolEnums.OblaniaStatusCode.ImageSigningFailed));
                }
            }
            else if (this.Options.HardwareType == ProtocolEnums.HardwareType.CommamdPropagator)
            {
                if (this.IsDeviceReady(this.propagatorId))
                {
                    Diagnostics2.Logger.Info("PublishingPropagator image decompression/saving successful!");
                    this.SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.Success));
                }
                else
                {
                    Diagnostics2.Logger.Info("PublishingPropagator image decompression/saving failed!");
                    this.SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.ImageCheckFailed));
                }
            }
            else if (this.Options.HardwareType == ProtocolEnums.HardwareType.FortyThreeMultiSwitch)
            {
                //BEST EFFORT ATTEMPT TO CHECK
                int availableTimes = 15;
                // Post-decrement from 15 allows exactly 15 polls, each followed by a 3 s sleep
                // while undecided.
                while (availableTimes-- > 0)
                {
                    //GET RESPONSE
                    ReadinessResponseHandler response = this.Transport.GetZone(
                        new ClientDeviceWrapper(this.targetAddress));
                    response.WaitForComplete();

                    if (response.ResponseReceived)
                    {
                        //READ MSG
                        if (response.ReadinessPayload.UpdateStatus == ProtocolEnums.TAuxBoardFWUpdateStatus.TAuxFWUpdateSuccess)
                        {
                            // The board reports success, but the result is Success only if Major,
                            // Minor and Patch all equal FirmwareVersion. Any other version counts
                            // as TransferFailed.
                            AuxFirmwareStatus fw = response.ReadinessPayload.FirmwareStatus;

                            //***SUCCESS***//
                            if (this.FirmwareVersion.Major == fw.Major &&
                                this.FirmwareVersion.Minor == fw.Minor &&
                                this.FirmwareVersion.Patch == fw.Patch)
                            {
                                this.SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.Success));
                            }
                            //***DIDN'T TAKE***//
                            else
                            {
                                this.SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.TransferFailed));
                            }
                            return;
                        }
                        //***FAILED***//
                        else if (response.ReadinessPayload.UpdateStatus == ProtocolEnums.TAuxBoardFWUpdateStatus.TAuxFWUpdateFailure)
                        {
                            // An explicit failure ends polling at once. Any other status, or no
                            // reply, leads to another poll.
                            this.SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.TransferFailed));
                            return;
                        }
                    }

                    Thread.Sleep(3000);
                }

                //Version check failed
                this.SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.TransferFailed));
            }
            else
            {
                // Hardware types not listed above finish with Success and no post-transfer check.
                this.SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.Success));
            }
        }
        catch (Exception e)
        {
            // The full exception text, stack trace included, becomes the status message.
            this.StatusMessage = e.ToString();
            this.SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.TransferFailed));
        }
    }
}
