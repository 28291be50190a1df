/*
 * Pushes firmware images to a device and tracks the linears update on a background task. The task
 * starts in the constructor and ends through Complete2 with one status code. It loads every image
 * file, then checks that the device's reported count matches its channel value. It then sends one
 * update command and polls progress, and finally checks each controller's CRC against the images
 * that were loaded. ErrorCode moves through 0–50 while images load and 50–100 while boards update.
 * Connect sets IsBusy, which Start reads as a cancel request at fixed points.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Oblania.Generated;
using System.Diagnostics;
using System.Threading.Tasks;

/**
 * @brief Loads a set of firmware images to a device and monitors the update of the linears.
 */
public class LinearUpdateTask : RequestBase, IDevice
{
    #region Members
    /// <summary>
    /// Used both as the limit on failed progress polls and as the number of status reads tried for
    /// each controller.
    /// </summary>
    private const int MAX_RETRIES = 3;

    private UDPConnection conn;
    private DeviceAddress2 address;
    private List<string> files;
    /// <summary>
    /// Number of images already loaded. It starts at 0 and feeds both the progress figure and each
    /// image's ASCII name.
    /// </summary>
    private int index;
    /// <summary>
    /// Selects the UPDATE_EMX opcode and skips the check of each controller.
    /// </summary>
    private bool emx;

    /// <summary>
    /// Set to 100 when an image load fails; Math.Max keeps it from going down during polling.
    /// </summary>
    public int ErrorCode { get; private set; }  //!< Progress as a percentage
    public StatusResponseHandler2.STATUS_CODE StatusCode { get; private set; }
    public string StatusText { get; private set; }
    /// <summary>
    /// Image count reported by the latest successful progress poll.
    /// </summary>
    public int CurrentOffset { get; private set; }
    /// <summary>
    /// Device count from the sync read, which also bounds the controller check loop.
    /// </summary>
    public int TotalLength { get; private set; }
    public bool IsWriting { get; private set; }
    /// <summary>
    /// True only after completion with SUCCESS; every failure or cancellation leaves it false.
    /// </summary>
    public bool IsReady
    {
        get { return IsCompleted && Status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.SUCCESS; }
    }
    /// <summary>
    /// Cancel flag: only Connect sets it and it is never cleared.
    /// </summary>
    public bool IsBusy { get; private set; }

    public LinearUpdateTask(UDPConnection c, DeviceAddress2 addr, List<string> f, bool emx = false)
    {
        conn = c;
        address = addr;
        files = f;
        this.emx = emx;
        // Any exception thrown from Start, such as a bad file or a missing image id, is logged and
        // ends the task with FIRMWARE_UPDATE_ERROR.
        Task.Factory.StartNew(() => {
            try {
                Start();
            } catch (Exception e) {
                Logger.Instance.WriteError(e.ToString());
                Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.FIRMWARE_UPDATE_ERROR, 0));
            }
        });
        StatusText = "";
        CurrentOffset = 0;
        TotalLength = 0;
        IsWriting = false;
    }
    #endregion

    private void Start()
    {
        // Load the id of each image
        Dictionary<ushort, AddressValue> imageTable = new Dictionary<ushort, AddressValue>();
        foreach(var name in files) {
            var image = ByteCodec.LoadFromFile(name);
            imageTable.Add((ushort) image.tableEntry[0].Id, image.folderEntry);
        }

        // Waited on before any image is sent.
        var prepare = conn.PrepareImageLoad(address);
        prepare.WaitForCompletion();

        // Send the text image load to each image
        foreach (var file in files) {

            // Open the file and check for errors
            var systemImage = ByteCodec.LoadFromFile(file);
            var status = conn.LoadTextImage(address, file, systemImage.folderEntry, ByteCodec.CreateAsciiName(index.ToString() + StringTable.Resolve(26430)));
            // Polls every 2 s. A pending cancel is passed on by calling Connect on the running
            // load.
            while (!status.IsCompleted) {
                if (IsBusy) {
                    status.Connect();
                }
                // Example: 2 files, index 1 and load progress 40 give 0.5 × (50 + 20) = 35.
                ErrorCode = (int) (0.5 * ((double) index / (double) files.Count * 100.0 + status.ErrorCode / files.Count));
                Thread.Sleep(2000);
            }

            // Cancel?
            if (IsBusy) {
                var stat2 = new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.CANCELLED, 0);
                Complete2(stat2);
                return;
            }

            // Was there an error loading the file?
            if (status.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.SUCCESS) {
                // A failed load ends the task with that load's own status and a prefixed message.
                ErrorCode = 100;
                StatusText = StringTable.Resolve(26416) + status.StatusCode + ": " + status.StatusText;
                Complete2(status.Status);
                return;
            }

            // Advance and go to next image
            index++;
        }

        // We start the countdown until we're sure that a linears update started
        TotalLength = 0;
        // A value of -1 means no sync read has succeeded yet.
        int expectedCount = -1;
        // Up to 30 reads, 2 s apart. The loop stops early once the device count equals Channel and
        // Sequence is positive; a read reporting not ready aborts with DEVICE_NOT_READY.
        for (int attempt = 0; attempt < 30; attempt++) {
            var syncRead = conn.SendInterfaceTypeDefault(address);
            syncRead.WaitForCompletion();
            if (syncRead.Status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.SUCCESS) {
                if (!syncRead.IsReady) {
                    Logger.Instance.Write(StringTable.Resolve(26486));
                    Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.DEVICE_NOT_READY, 0));
                    return;
                }
                TotalLength = syncRead.Devices.Length;
                expectedCount = syncRead.Channel;
                if (TotalLength == expectedCount && syncRead.Sequence > 0) {
                    break;
                }
            }
            Thread.Sleep(2000);
        }

        // Zero devices after a good read ends with SUCCESS. A mismatch, including no good read at
        // all (0 against -1), ends with an error. Equal counts go on to the update, even if
        // Sequence never rose above 0.
        if (TotalLength == 0 && expectedCount != -1) {
            Logger.Instance.Write("LinearsMagic is zero as expected");
            Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.SUCCESS, 0));
            return;
        } else if (TotalLength != expectedCount) {
            Logger.Instance.Write("LinearsMagic is wrong. It should be zero.");
            Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.FIRMWARE_UPDATE_ERROR, 0));
            return;
        } else {
            var sw = new Stopwatch();
            sw.Start();
            // Trigger the loading of the images to the boards
            {
            Logger.Instance.Write(StringTable.Resolve(26567) + TotalLength + StringTable.Resolve(24610));
            bool retry = false;
            IsWriting = true;
            // Routed to SATELLITE with ids 0, 0 and reused for every progress poll.
            var message = new RoutedMessage(address, 0, 0, MessageFactory.OBLANIA_MESSAGE_INTERFACE.SATELLITE);
            var opcode = emx ? ProtocolEnums.TUpdateLinearsWithStoredImageOpcode.UPDATE_EMX : ProtocolEnums.TUpdateLinearsWithStoredImageOpcode.UPDATE_ALL;
            // Send the update command
            var syncUpdateLinears = conn.UpdateLinearsWithStoredImage(address, opcode);
            syncUpdateLinears.WaitForCompletion();
            Logger.Instance.Write(StringTable.Resolve(24638));
            // Fixed 20 s wait before the first poll.
            Task.Delay(20000).Wait();

            // Start watching for the updates across all the boards
            int retries = 0;
            // Up to 300 polls, about 10 s apart.
            for (int i = 0; i < 300; i++) {
                // On cancel, SsReset is sent before completing as CANCELLED.
                if (IsBusy) {
                    var stat3 = conn.SsReset(address);
                    stat3.WaitForCompletion();
                    Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.CANCELLED, 0));
                    return;
                }

                Logger.Instance.Write("Checking progress "+i);
                retry = false;
                var syncRead = conn.PollabilityImageProgress(message);
                syncRead.WaitForCompletion();
                if (syncRead.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.SUCCESS) {
                    Logger.Instance.Write("Polling error");
                    // Failures add up across polls and are never reset; the third failure forces
                    // the controller check.
                    retries++;
                    if (retries >= MAX_RETRIES) {
                        retry = true;
                    }
                } else {
                    bool allSent = syncRead.Reply.State != 1;
                    CurrentOffset = syncRead.Reply.ImagesLoaded;
                    double fraction = (double)CurrentOffset / (double)TotalLength;
                    // State 1 gives 50 + fraction × 50, so 3 of 10 gives 65; any other state gives
                    // 100.
                    ErrorCode = Math.Max(allSent ? 100 : Math.Min(50 + (int)(fraction * 50.0), 100), ErrorCode);
                    Logger.Instance.Write(CurrentOffset + StringTable.Resolve(24730));

                    // State 1 keeps polling. Otherwise SsReset is sent first if every image was
                    // counted, and either way the controller check follows.
                    if (syncRead.Reply.State == 1) {
                        Logger.Instance.Write(" Finished image load");
                    } else if (CurrentOffset == TotalLength) {
                        Logger.Instance.Write(" Load complete - assuming all images were sent");
                        {
                        var reset = conn.SsReset(address);
                        reset.WaitForCompletion();
                        retry = true;
                        }
                    } else {
                        Logger.Instance.Write(" Not linears loaded yet");
                        retry = true;
                    }
                }

                if (retry) {
                    Logger.Instance.Write("Checking that all boards are alive");
                    List<int> deadControllers = new List<int>();

                    // With emx the list stays empty, so this path always ends in SUCCESS.
                    if (!emx) {
                        for (int c = 0; c < TotalLength; c++) {
                            var thisAddress = new RoutedMessage(address, (ushort)c, 0, MessageFactory.OBLANIA_MESSAGE_INTERFACE.GREEN_PHY);
                            var status = new DeviceInfoHandler();
                            for (int j = 0; j < MAX_RETRIES; j++) {
                                status = conn.ReadStatus(thisAddress);
                                status.WaitForCompletion();
                                if (status.Status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.SUCCESS) {
                                    break;
                                }
                                Thread.Sleep(2000);
                            }
                            // A controller counts as dead if no status read succeeded or its CRC
                            // does not match the image for the id it reports. An id missing from
                            // the table throws and ends as FIRMWARE_UPDATE_ERROR.
                            if (status.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.SUCCESS || !UdpConnectionManager.EqualsByte(status.Record.CrcData, imageTable[status.Record.UpdatedControllerId]))
                            {
                                deadControllers.Add(c);

                                if (status.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.SUCCESS)
                                {
                                    Logger.Instance.Write(StringTable.Resolve(24965) + c + ". Failed to confirm controller received firmware.");
                                } else {
                                    Logger.Instance.Write(StringTable.Resolve(24965) + c + StringTable.Resolve(25085)
                                        + status.Record.CrcData
                                        + StringTable.Resolve(25049) + imageTable[status.Record.UpdatedControllerId] + "].");
                                }
                            } else {
                                Logger.Instance.Write(StringTable.Resolve(24965) + c + StringTable.Resolve(25045));
                            }
                        }
                    }
                    Logger.Instance.Write("Load wall clock time ms: " + sw.ElapsedMilliseconds);

                    if (deadControllers.Count == 0) {
                        Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.SUCCESS, 0));
                        return;
                    } else {
                        // The index of each dead controller is appended to StatusText, one per
                        // line.
                        StatusText = StatusText + Environment.NewLine + "Failed to communicate with the following attached controllers:" + Environment.NewLine;
                        foreach (var deadController in deadControllers) {
                            StatusText = StatusText + deadController + Environment.NewLine;
                        }
                        Logger.Instance.WriteError(StatusText);
                        Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.TOO_FEW_DEVICES_IN_CHAIN, 0));
                        return;
                    }
                }
                // Reached only while State is 1, or after a poll failure under the retry limit.
                Logger.Instance.Write("Trying again in 10 seconds");
                Task.Delay(10000).Wait();
            }
            // After 300 undecided polls, the device is sent a message and the task completes as
            // CANCELLED.
            StatusText = "Failed to determine controllers loaded after " + TotalLength + " iterations";
            Logger.Instance.Write(StatusText);
            conn.Send(address);
            Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.CANCELLED, 0));
            }
        }
    }

    /// <summary>
    /// Sets the flag only. Start acts on it at its next check, during an image load or at the start
    /// of a progress poll.
    /// </summary>
    public void Connect()
    {
        IsBusy = true;
    }
}
