/*
 * Sends a firmware image to a device in pages of blocks and, after the device's final
 * end-of-transfer reply reports success, lets the caller tell the device to commit or reject it.
 * TransferAsync runs BeginSendHardwareTestImages on a thread-pool task. That method calls
 * TransferImage up to three times for a spoofer-specific image and once otherwise, then signals
 * completion through OnTransferComplete. TransferImage announces the image, then begins, fills and
 * ends each page, resending only the blocks the device's bitmap leaves unconfirmed. It then polls
 * the end-of-transfer request until verification finishes. IsImageReady, StatusMessage, LastStatus
 * and the progress counters are written during the transfer and read by callers, and CommitIfReady
 * acts only once IsImageReady is set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using Oblania.Controller.Response;
using Oblania.Generated;

/// <summary>
/// Transfers a firmware image to a device page by page and commits it once the transfer succeeded.
/// </summary>
public partial class FirmwareUpdater : GenericHandler
{
    #region ConstValues
    /// <summary>
    /// Size cap checked by the file-path constructor for EXTENTED_BLE images: 2 * 856 * 1024 =
    /// 1,753,088 bytes.
    /// </summary>
    private const int HW_OTA_TRANSFER_LIMIT = 2 * 856 * 1024;
    /// <summary>
    /// Starting value of bytesPerBlock, which both constructors with arguments replace with
    /// numBytesPerBlock.
    /// </summary>
    private const int MAX_BYTES_PER_BLOCK = 50;
    private const int MAX_BYTES_PER_BLOCK_BIG_IMAGE = 40;
    /// <summary>
    /// Serves as the length of the missing-block history, as the limit on consecutive failed block
    /// writes, and, halved by integer division to 5, as the cap on consecutive NO_RESPONSE replies
    /// while polling the final end-of-transfer.
    /// </summary>
    private const int MAX_CONSEC_MISSING_BLOCK_DUPLICATES = 10;
    private const int MANDATORY_SLEEP_IN_S_BETWEEN_PAGES_BIG_IMAGE = 5;
    #endregion

    #region Private
    /// <summary>
    /// Number of blocks to transfer.
    /// </summary>
    private int numPages;
    /// <summary>
    /// Number of blocks that have been transferred.
    /// </summary>
    private int numPagesCompleted;

    /// <summary>
    /// Every device request goes through this controller, and TransferImage lowers its shared
    /// Timeout while an attempt runs.
    /// </summary>
    protected DeviceController Transport;
    /// <summary>
    /// Holds the necessary parameters in order to begin the transfer.
    /// </summary>
    public TransferOptions Options;
    /// <summary>
    /// Its Major, Minor and Patch are sent as the three version bytes in BeginFirmwareFileTransfer.
    /// </summary>
    protected ConfigData2 FirmwareVersion;
    /// <summary>
    /// Page and block split of the image plus its CRC. It is built in the constructor and rebuilt
    /// by TransferImage with 64-byte blocks when the faster write path is chosen.
    /// </summary>
    private FirmwareFileTransferInfo fileInfo;
    private bool useLegacyZigbee;
    private bool spooferSpecificImage;
    private bool sendDelayBetweenTrials;
    private bool verbose;
    private int bytesPerBlock = MAX_BYTES_PER_BLOCK;
    #endregion

    #region Public
    /// <summary>
    /// Stores whether or not the current image was transferred successfully
    /// </summary>
    public bool IsImageReady
    {
        // Cleared at the start of every TransferImage attempt and set only when the final
        // end-of-transfer reply is SUCCESS; CommitIfReady checks it.
        get;
        private set;
    }

    /// <summary>
    /// Set to stop transfer
    /// </summary>
    public bool IsCancelled
    {
        // Set by Cancel and checked before each pass of the page loop and before each legacy block
        // write; it also stops the trial loop from retrying.
        get;
        protected set;
    }

    /// <summary>
    /// The error string recieved
    /// </summary>
    public string StatusMessage
    {
        get;
        protected set;
    }

    /// <summary>
    /// The status code recieved.
    /// </summary>
    public SetupStatusHandler.STATUS_CODE LastStatus
    {
        // Starts as SUCCESS and is overwritten with the status that ended a failed attempt.
        get;
        protected set;
    }

    public int SourceEndpoint
    {
        get;
        set;
    }

    /// <summary>
    /// Starting value for the wait threshold handed to WaitForCommands in the legacy path;
    /// TransferImage drops it to 1 after a failed write or when there is no usable destination.
    /// </summary>
    public int WindowSize
    {
        get;
        set;
    }

    /// <summary>
    /// The calculated CRC
    /// </summary>
    public int ImageCrc
    {
        // Recomputed from fileInfo.Crc32 whenever fileInfo is rebuilt, so it always matches the
        // block layout actually sent.
        get;
        private set;
    }

    public CountdownEvent PendingOperations
    {
        get;
        set;
    }

    /// <summary>
    /// True only while the task body started by TransferAsync is running.
    /// </summary>
    public bool IsRunning
    {
        get;
        private set;
    }

    /// <summary>
    /// Returns the task completed value as a precentage
    /// </summary>
    public virtual int Progress
    {
        get
        {
            // Counts blocks, not pages: numPages holds the image's total block count, and
            // numPagesCompleted holds the blocks sent, minus any queued for resend. Example: 100
            // of 400 gives (int)(0.25 * 100) = 25.
            if (numPagesCompleted == 0)
            return 0;

            double val = (double)numPagesCompleted / (double)numPages;

            return (int)(val * 100.0);
        }
    }
    #endregion

    public FirmwareUpdater() { }

    /// <summary>
    /// Reads the whole file into memory and delegates to the byte-array constructor, so the size
    /// check below runs after fileInfo has already been built from those bytes.
    /// </summary>
    public FirmwareUpdater(DeviceController comPort, string filePath, ConfigData2 newVersionNumberContainer,
        ProtocolEnums.HardwareType hwType, byte hwRevision, int numBytesPerBlock,
        bool useLegacyZigbee, bool spooferSpecificImage, bool sendDelayBetweenTrials)
        : this(comPort, File.ReadAllBytes(filePath), newVersionNumberContainer, hwType, hwRevision, numBytesPerBlock,
        useLegacyZigbee, spooferSpecificImage, sendDelayBetweenTrials)
    {
        var f = new FileInfo(filePath);
        if (hwType == ProtocolEnums.HardwareType.EXTENTED_BLE)
        {
            // For EXTENTED_BLE hardware, an image whose length recorded in fileInfo exceeds
            // HW_OTA_TRANSFER_LIMIT makes the constructor throw.
            if (fileInfo.Length > HW_OTA_TRANSFER_LIMIT)
            throw new Exception("OTA image too large!");
        }
    }

    /// <summary>
    /// Stores the image and transfer settings and splits the image into blocks of numBytesPerBlock
    /// bytes with its CRC. No device traffic happens here; DestinationAddress stays unset until a
    /// transfer begins.
    /// </summary>
    public FirmwareUpdater(DeviceController comPort, byte[] fileContent, ConfigData2 newVersionNumberContainer,
        ProtocolEnums.HardwareType hwType, byte hwRevision, int numBytesPerBlock,
        bool useLegacyZigbee, bool spooferSpecificImage, bool sendDelayBetweenTrials)
    {
        IsImageReady = false;
        IsRunning = false;
        SetCustomTimeout(int.MaxValue);

        this.useLegacyZigbee = useLegacyZigbee;

        Transport = comPort;
        Options = new TransferOptions();
        Options.ImageBytes = fileContent;
        Options.HardwareType = hwType;
        // The hardware revision is kept in Options.Channel and is later passed to
        // BeginFirmwareFileTransfer as hwRev.
        Options.Channel = hwRevision;
        bytesPerBlock = numBytesPerBlock;
        FirmwareVersion = newVersionNumberContainer;
        StatusMessage = "";
        SourceEndpoint = 0;
        // Default threshold for WaitForCommands: once the first block of a page has gone, a queued
        // write is not waited on while it is the only one pending.
        WindowSize = 2;
        LastStatus = SetupStatusHandler.STATUS_CODE.SUCCESS;

        this.spooferSpecificImage = spooferSpecificImage;
        this.sendDelayBetweenTrials = sendDelayBetweenTrials;

        fileInfo = new FirmwareFileTransferInfo(Options.ImageBytes, bytesPerBlock, this.useLegacyZigbee, Options.HardwareType);
        ImageCrc = (int)fileInfo.Crc32;
    }

    /// <summary>
    /// Flags the transfer to be stopped.
    /// </summary>
    public void Cancel()
    {
        // Only sets the flag, so a request already in flight still finishes before TransferImage
        // notices it at its next check.
        IsCancelled = true;
    }

    /// <summary>
    /// Tells the device whether to apply the new firmware, if the image was transferred successfully.
    /// </summary>
    public void CommitIfReady(bool isReceived)
    {
        // Does nothing unless the last attempt ended with SUCCESS. isReceived is forwarded
        // unchanged as the flag sent to the device.
        if ( IsImageReady )
        {
            Log("Committing new firmware...");

            CommitFirmware(Options.DestinationAddress, isReceived);
        }
    }

    /// <summary>
    /// Blocks on a GetAt request to the address stored by the last TransferImage and treats only
    /// OBLANIA_NO_ERROR as ready.
    /// </summary>
    public bool IsDeviceReady(uint forAddr)
    {
        var res = Transport.GetAt(Options.DestinationAddress, forAddr);
        res.WaitForComplete();

        if (res.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.OBLANIA_NO_ERROR)
            return false;

        return true;
    }

    /// <summary>
    /// Blocks on GetDetails for the stored destination; only a ReadyFlag of exactly 1 counts as
    /// ready.
    /// </summary>
    public bool IsRemoteReady(ChannelUpdate deviceVer)
    {
        var ret = Transport.GetDetails(Options.DestinationAddress, deviceVer);

        ret.WaitForComplete();

        return ret.DeviceInfo.ReadyFlag == 1;
    }

    /// <summary>
    /// Main Method to call when processing images
    /// </summary>
    public Task TransferAsync(DeviceAddress transmitDevice)
    {
        // Runs the whole transfer on a thread-pool task without a cancellation token, so stopping
        // goes through Cancel. A false result or any exception leads to Abort, and IsRunning is
        // set back to false after that.
        return Task.Factory.StartNew( () => {
            IsRunning = true;
            try
            {
                if (!BeginSendHardwareTestImages(transmitDevice))
                    Abort();
            }
            catch
            {
                Abort();
            }
            IsRunning = false;

        }, CancellationToken.None, TaskCreationOptions.DenyChildAttach, TaskScheduler.Default);
    }

    /// <summary>
    /// Writes only when verbose is set.
    /// </summary>
    private void Log( string s )
    {
        if(verbose)
            Diagnostics2.Logger.InfoFormat( s, new object[0] );
    }

    /// <summary>
    /// Blocks on the queued writes from position numImportantInConsecutiveSet - 1 onward. It then
    /// removes every finished write and reports whether any finished one was not sent over Zigbee.
    /// Example: with 3 pending and a value of 2, positions 1 and 2 are waited on while position 0
    /// may still run; a value of 0 or 1 waits on all of them.
    /// </summary>
    private bool WaitForCommands(List<GenericHandler> commands, int numImportantInConsecutiveSet)
    {
        var hasError = false;
        for (int i = 0; i < commands.Count; i++)
        {

            if (i + 1 >= numImportantInConsecutiveSet)
                commands[i].WaitForComplete();
        }

        // detect and clear out old commands.
        for(int i=0; i<commands.Count; ++i)
        {
            // Each removal restarts the scan at the front, because the list has shifted.
            // Unfinished writes stay in the list for the next call.
            if (commands[i].IsComplete)
            {
                if (!commands[i].MessageSentOverZigbee)
                    hasError = true;

                commands.RemoveAt(i);
                i = -1;
            }
        }

        return hasError;
    }

    private bool BeginSendHardwareTestImages( DeviceAddress transmitDevice )
    {
        var hasTransferSucceeded = false;
        // TransferImage sets Transport.Timeout to 1, so the value saved here is put back after all
        // trials, but only while the transport is still online.
        var originalWaitForCompleteTimeout = Transport.Timeout;
        var numTrials = spooferSpecificImage ? 3 : 1;
        for ( var trialIndex = 0; trialIndex < numTrials; ++trialIndex )
        {
            hasTransferSucceeded = TransferImage( transmitDevice );

            // Don't Retry the transfer if it succeeded or was aborted.
            if (hasTransferSucceeded || IsCancelled)
                break;

            if (sendDelayBetweenTrials)
            {
                // When enabled, a Discover request is sent and awaited between a failed trial and
                // the next one.
                var sleepCommand = Transport.Discover( 25, 0, null, null, null, null, 200, null, 0 );
                sleepCommand.Wait();
            }
        }

        if (Transport.IsOnline)
        {
            Transport.Timeout = originalWaitForCompleteTimeout;
        }

        // Completion is signalled with SuccessStatus whatever happened. The returned bool decides
        // whether TransferAsync calls Abort, and callers read IsImageReady, StatusMessage and
        // LastStatus for details.
        OnTransferComplete( GenericHandler.SuccessStatus );
        return hasTransferSucceeded;
    }

    /// <summary>
    /// Makes one attempt: optional switch to the faster layout, begin transfer, page loop, then the
    /// final verification poll. It returns true only when that poll ends in SUCCESS. Every failure
    /// except cancellation sets StatusMessage and LastStatus before returning false.
    /// </summary>
    private bool TransferImage( DeviceAddress transmitDevice )
    {
        // Restored by BeginSendHardwareTestImages after the trials end.
        Transport.Timeout = 1;
        IsImageReady = false;
        // Sliding history of the last ten missing-block counts from page ends, used to spot a page
        // that makes no progress. It is zeroed only when a page ends with a full count and status
        // 0.
        var commandSendStatus = new int[MAX_CONSEC_MISSING_BLOCK_DUPLICATES];
        for(var commandIndex = 0; commandIndex < MAX_CONSEC_MISSING_BLOCK_DUPLICATES; ++commandIndex)
        {
            commandSendStatus[commandIndex] = 0;
        }

        var numAllowableTransmissionErrors = WindowSize;
        // With no destination, or a destination whose tvtiittqqf is 0, every legacy write is
        // waited on individually.
        if (transmitDevice == null || transmitDevice.tvtiittqqf == 0)
            numAllowableTransmissionErrors = 1;

        DateTime transferBeginTime = DateTime.Now;
        Log("Dest ZB MAC: " + (transmitDevice != null ? transmitDevice.tvtiittqqf.ToString("X16") : "none") + "\n");
        Options.DestinationAddress = transmitDevice;
        Diagnostics2.Logger.InfoFormat("CRC: " + ImageCrc, new object[] {});
        var hasDeviceSentOTAIsPossible = false;
        // The faster path is probed only on UnsecuredConnection or CloudChannel links. If the
        // GetHardware query for IXLV_SK reports version 1.13 or later, the attempt switches to
        // 64-byte blocks sent through WriteRecords, and fileInfo and ImageCrc are rebuilt.
        // Example: 1.12 keeps the legacy path, while 1.13 or 2.0 switches.
        if (Transport.Status != null)
        {
            if (Transport.Status.Channel is UnsecuredConnection || Transport.Status.Channel is CloudChannel)
            {
                var query = Transport.GetHardware( ProtocolEnums.HardwareType.IXLV_SK );
                query.WaitForComplete();

                if (query.WasSuccessful())
                {
                    hasDeviceSentOTAIsPossible = query.Data.Major > 1 || ( query.Data.Major == 1 && query.Data.Minor >= 13 );

                    if (hasDeviceSentOTAIsPossible)
                    {
                        bytesPerBlock = 64;

                        fileInfo = new FirmwareFileTransferInfo( Options.ImageBytes, bytesPerBlock, 8192, useLegacyZigbee, Options.HardwareType );
                        ImageCrc = (int)fileInfo.Crc32;
                    }
                }
            }
        }

        // numPages receives the total number of blocks across all pages, which Progress divides
        // by.
        var totalBlocks = fileInfo.Pages.SelectMany( GetPageBlocks ).Count();
        
        numPages = totalBlocks;
        numPagesCompleted = 0;

        var testTimeMS = Stopwatch.StartNew();
        // begin image transfer.
        var beginFWTransferStatus = BeginFirmwareFileTransfer( fileInfo, transmitDevice, Options.HardwareType, Options.Channel );
        // A nonzero status from the begin request ends the attempt before any page is sent.
        if (beginFWTransferStatus.Status7 != 0)
        {
            StatusMessage = "Status " + beginFWTransferStatus.Status7 + " from BeginFirmwareFileTransfer";
            Log( StatusMessage );
            LastStatus = beginFWTransferStatus.Status7;
            return false;
        }

        Console.WriteLine("Start time: " + testTimeMS.ElapsedMilliseconds);
        // Main loop, loop through each page to transfer.
        for(int iPage=0; iPage<fileInfo.Pages.Length; ++iPage)
        {
            var currPage = fileInfo.Pages[iPage];

            // begin page.
            SetupStatusHandler beginPageStatus;
            // Repeats the page begin until it succeeds. BeginFirmwareFileTransferPage itself
            // already retries up to five times on NO_RESPONSE.
            while ( true )
            {
                beginPageStatus = BeginFirmwareFileTransferPage( currPage, transmitDevice );
                if ( beginPageStatus.Status7 == 0 )
                {
                    Log( "BeginFirmwareFileTransferPage succeeded for page " + currPage.Number );
                    break;
                }
                else if ( beginPageStatus.Status7 == SetupStatusHandler.STATUS_CODE.UNEXPECTED_PAGE && iPage > 0 )
                {
                    // UNEXPECTED_PAGE makes the loop step back one page and retry its begin. The
                    // outer loop's index moves too, so pages are then sent again in order from
                    // there. At page 0 there is no earlier page, so the transfer fails.
                    currPage = fileInfo.Pages[--iPage];
                    continue;
                }

                StatusMessage = "BeginFirmwareFileTransferPage failed for page " + currPage.Number + " with status " + beginPageStatus.Status7;
                Log( StatusMessage );
                LastStatus = beginPageStatus.Status7;
                return false;
            }

            // Working copy of the page's blocks. After a MISSING_BLOCKS reply it is trimmed to the
            // unconfirmed blocks, and the next pass sends only those.
            var pageBlocks = new List<FirmwareFileBlock>( currPage.Blocks );

            // Run through loop until all blocks are sent successfully.
            var hasSentAtLeastOneBlock = false;
            // Counts consecutive writes that WaitForCommands reported as failed; any clean write
            // resets it.
            var runLoopSets = 0;
            for ( ;; )
            {
                if (IsCancelled)
                    return false;

                if ( hasDeviceSentOTAIsPossible )
                {
                    // WriteRecords sends all remaining blocks in one call, every returned request
                    // is awaited, and progress then advances by the whole set at once.
                    var sendMultipleShortCommands = SendBlocks( pageBlocks, transmitDevice );

                    foreach ( var sendMultipleCommand in sendMultipleShortCommands )
                    {
                        sendMultipleCommand.WaitForComplete();
                    }

                    numPagesCompleted += pageBlocks.Count;
                }
                else
                {
                    var writeCommands = new List<GenericHandler>();

                    // Each block is queued and WaitForCommands runs at once. The first block sent
                    // for this page is waited on alone; later ones use
                    // numAllowableTransmissionErrors.
                    foreach (var block in pageBlocks)
                    {
                        if (IsCancelled)
                        return false;

                        var writeRQ = SendBlock( block, transmitDevice );
                        writeCommands.Add( writeRQ );

                        var shouldDelayForLostBlocks = WaitForCommands(writeCommands, hasSentAtLeastOneBlock ? numAllowableTransmissionErrors : 1);
                        hasSentAtLeastOneBlock = true;
                        if (shouldDelayForLostBlocks)
                        {
                            // Reset the number of allowable transmission failures.
                            // After the Write RQ has failed force a throttled transfer of the
                            // remaining commands.
                            numAllowableTransmissionErrors = 1;

                            ++runLoopSets;
                            // Up to ten failures in a row are tolerated, and the eleventh ends the
                            // attempt with NO_RESPONSE. A failed write still counts toward
                            // progress, and the loop moves on, leaving the page-end bitmap to
                            // report what the device lacks.
                            if (runLoopSets <= MAX_CONSEC_MISSING_BLOCK_DUPLICATES)
                            {
                                ++numPagesCompleted;
                                continue;
                            }

                            StatusMessage = "Too many consecutive block transfers failed.";
                            Log( StatusMessage );
                            LastStatus = SetupStatusHandler.STATUS_CODE.NO_RESPONSE;
                            return false;
                        }

                        runLoopSets = 0;
                        ++numPagesCompleted;
                    }

                    // we've sent all blocks, wait for all previous commands
                    // to complete.
                    WaitForCommands(writeCommands, 0);
                }

                // End page.
                ChecksumSetupHandler endPageStatus = EndFirmwareFileTransferPage( currPage, transmitDevice );

                // Checksum2 is compared against the page's block count. The page is done when it
                // reaches that count and the status is 0.
                if (endPageStatus.Checksum2 >= currPage.Blocks.Length && endPageStatus.Status7 == 0)
                {
                    Log( "EndFirmwareFileTransferPage succeeded for page " + currPage.Number );

                    // This page has completed successfully
                    Array.Clear( commandSendStatus, 0, MAX_CONSEC_MISSING_BLOCK_DUPLICATES );
                    break;
                }

                // Unlike the branch above, this path leaves the missing-block history as it is.
                if (endPageStatus.Status7 == SetupStatusHandler.STATUS_CODE.DUPLICATE)
                {
                    // The device reported that it had a duplicate block for this page which is equivalent to a successful completion.
                    Log("EndFirmwareFileTransferPage (duplicate) succeeded for page " + currPage.Number);

                    break;
                }
                // At page end UNEXPECTED_PAGE is fatal, whereas at page begin the loop steps back
                // a page.
                if (endPageStatus.Status7 == SetupStatusHandler.STATUS_CODE.UNEXPECTED_PAGE)
                {
                    StatusMessage = "EndFirmwareFileTransferPage reported Unexpected Page " + currPage.Number;
                    Log( StatusMessage );
                    LastStatus = SetupStatusHandler.STATUS_CODE.UNEXPECTED_PAGE;
                    return false;
                }
                
                if ( endPageStatus.Status7 == SetupStatusHandler.STATUS_CODE.MISSING_BLOCKS)
                {
                    // run resolution set - delay value - prev value and increment global count.
                    var differenceInEndPageStatus = currPage.Blocks.Length - (int)endPageStatus.Checksum2;
                    // Shifts the history left and appends the newest count, so the array holds the
                    // ten most recent counts, with zeros filling in until ten have arrived.
                    for(var prevEndPageStatusIndex=0; prevEndPageStatusIndex<MAX_CONSEC_MISSING_BLOCK_DUPLICATES - 1; ++prevEndPageStatusIndex)
                    {
                        commandSendStatus[prevEndPageStatusIndex] = commandSendStatus[prevEndPageStatusIndex + 1];
                    }

                    commandSendStatus[MAX_CONSEC_MISSING_BLOCK_DUPLICATES - 1] = differenceInEndPageStatus;

                    // after X iterations, abort the transfer if the set of blocks is exactly the same.
                    var hasCommandStatusNoChange = true;
                    // The attempt fails only when all ten entries equal the newest count. Example:
                    // a page stuck at 3 missing fails on its tenth such reply, while a count of 0
                    // matches a freshly zeroed history at once.
                    for(var prevCommandStatusIndex=0; prevCommandStatusIndex<MAX_CONSEC_MISSING_BLOCK_DUPLICATES; ++prevCommandStatusIndex)
                    {
                        if (differenceInEndPageStatus != commandSendStatus[prevCommandStatusIndex])
                        {
                            hasCommandStatusNoChange = false;
                            break;
                        }
                    }

                    if (hasCommandStatusNoChange)
                    {
                        StatusMessage = "Had to resend the same set of blocks too many times in a row! Something else is wrong.";
                        Log(StatusMessage);
                        LastStatus = SetupStatusHandler.STATUS_CODE.MISSING_BLOCKS;
                        return false;
                    }

                    Log("EndFirmwareFileTransferPage missing " + differenceInEndPageStatus + " blocks");

                    // resend missing block
                    for(var pageBlockIndex=0; pageBlockIndex < pageBlocks.Count; ++pageBlockIndex)
                    {
                        var currTransferBlock = pageBlocks[pageBlockIndex];

                        // Payload2 is a bitmap of received blocks, with block n at bit n % 8 of
                        // byte n / 8. Example: block 11 is bit 3 of byte 1. Confirmed blocks are
                        // removed, and the index steps back so the shifted entry is not skipped.
                        var hasIndexConfirmedReceived = (endPageStatus.Payload2[currTransferBlock.BlockNumber / 8] & (1 << currTransferBlock.BlockNumber % 8)) != 0;
                        if(hasIndexConfirmedReceived)
                        {
                            pageBlocks.RemoveAt( pageBlockIndex );
                            --pageBlockIndex;
                        }
                    }

                    // Progress is rolled back by the blocks still to resend, and the same number
                    // is added to Retries before the loop sends them again.
                    numPagesCompleted -= pageBlocks.Count;
                    Retries += pageBlocks.Count;

                    continue;
                }

                // error.
                StatusMessage = "No reply or unexpected response from EndFirmwareFileTransferPage.";
                // Any other page-end status, including NO_RESPONSE after five tries, ends the
                // attempt.
                Log( StatusMessage );
                LastStatus = SetupStatusHandler.STATUS_CODE.NO_RESPONSE;
                return false;
            }
        }


        // Counts consecutive NO_RESPONSE replies to the final end request.
        var errorSendingTransferCompleteMessage = 0;
        SetupStatusHandler transferCompleteStatus = EndFirmwareFileTransfer(transmitDevice);
        // Polls every 200 ms. VERIFICATION_IN_PROGRESS keeps waiting with no limit and resets the
        // no-reply count. NO_RESPONSE is retried until six arrive in a row, and any other status
        // ends the loop.
        while (true)
        {
            var shouldExitLoop = false;

            switch (transferCompleteStatus.Status7)
            {
                case SetupStatusHandler.STATUS_CODE.VERIFICATION_IN_PROGRESS:
                    errorSendingTransferCompleteMessage = 0;
                    shouldExitLoop = false;
                    break;

                case SetupStatusHandler.STATUS_CODE.NO_RESPONSE:
                    ++errorSendingTransferCompleteMessage;
                    shouldExitLoop = false;
                    break;

                default:
                    errorSendingTransferCompleteMessage = 0;
                    shouldExitLoop = true;
                    break;

            }

            if (errorSendingTransferCompleteMessage > MAX_CONSEC_MISSING_BLOCK_DUPLICATES / 2 || shouldExitLoop)
                break;

            System.Threading.Thread.Sleep(200);
            transferCompleteStatus = EndFirmwareFileTransfer(transmitDevice);
        }
 
        var transferEndTimems = DateTime.Now;

        var transferTimeMS = transferEndTimems - transferBeginTime;

        // Only SUCCESS marks the image ready. A poll that stopped after six NO_RESPONSE replies
        // reaches the else branch with that status.
        if (transferCompleteStatus.Status7 == SetupStatusHandler.STATUS_CODE.SUCCESS)
        {
            Log( "Transfer success!" );
            IsImageReady = true;
            return (IsImageReady);
        }
        else
        {
            StatusMessage = transferCompleteStatus.Status7 + " from EndFirmwareFileTransfer";
            LastStatus = transferCompleteStatus.Status7;
        }
        Log( StatusMessage );

        return false;
    }

    /// <summary>
    /// Virtual hook called at the end of BeginSendHardwareTestImages. An override that skips the
    /// base call leaves this handler unsignalled.
    /// </summary>
    protected virtual void OnTransferComplete(Oblania.Generated.OblaniaStatus status)
    {
        SignalComplete(status);
    }

    /// <summary>
    /// Sends SetFlag with the hardware type and the caller's flag to the given device and blocks
    /// until it completes, without inspecting the result.
    /// </summary>
    private void CommitFirmware( DeviceAddress forDevice, bool wasFirmwareApplicationSuccessful )
    {
        var hwType = (byte)(int)Options.HardwareType;
        var pageIdx = SourceEndpoint;
        GenericHandler res = Transport.SetFlag( forDevice, hwType, wasFirmwareApplicationSuccessful );
        res.WaitForComplete();
    }

    /// <summary>
    /// Announces the transfer with the hardware type, SourceEndpoint, revision, FirmwareVersion's
    /// Major, Minor and Patch as bytes, the image length, the CRC and the page count, then blocks
    /// for the reply. The page count is cast to ushort.
    /// </summary>
    private SetupStatusHandler BeginFirmwareFileTransfer( FirmwareFileTransferInfo fileTransferInfo, DeviceAddress destAddr, ProtocolEnums.HardwareType hwType, byte hwRev )
    {
        var pageIdx = (byte)SourceEndpoint;
        var newVer = (byte)FirmwareVersion.Major;
        var majorNewVer = (byte)FirmwareVersion.Minor;
        var minorNewVer = (byte)FirmwareVersion.Patch;

        ZigbeeSendSetupHandler res = Transport.SetSchedule( destAddr,
                                                (byte)hwType,
                                                pageIdx,
                                                hwRev,
                                                newVer,
                                                majorNewVer,
                                                minorNewVer,
                                                fileTransferInfo.Length,
                                                fileTransferInfo.Crc32,
                                                (ushort)fileTransferInfo.Pages.Length );
        res.WaitForComplete();
        return res;
    }

    /// <summary>
    /// Begins a page by sending its number and block count, retrying up to five times while the
    /// reply is NO_RESPONSE, and returns the last reply. The block count is cast to byte, so it is
    /// exact only up to 255 blocks.
    /// </summary>
    private SetupStatusHandler BeginFirmwareFileTransferPage(FirmwareFilePage ff, DeviceAddress destAddr)
    {
        var hwType = (byte)(int)Options.HardwareType;
        var pageIdx = (byte)SourceEndpoint;
        SetupStatusHandler res = null;

        for ( int cfg = 0; cfg < 5; ++cfg)
        {
            res = Transport.GetSchedule( destAddr,
                                                hwType,
                                                pageIdx,
                                                (ushort)ff.Number,
                                                (byte)(ff.Blocks.Length) );
            res.WaitForComplete();

            if (res.Status7 != SetupStatusHandler.STATUS_CODE.NO_RESPONSE)
                break;
        }

        return res;
    }

    /// <summary>
    /// Queues one block write without waiting. The caller keeps the handler, and WaitForCommands
    /// decides when to block on it.
    /// </summary>
    private GenericHandler SendBlock(FirmwareFileBlock currBlock, DeviceAddress destAddr)
    {
        var hwType = (byte)(int)Options.HardwareType;
        var pageIdx = (byte)SourceEndpoint;
        GenericHandler res = Transport.WriteBlock( destAddr,
                                                hwType,
                                                pageIdx,
                                                currBlock.PageNumber,
                                                currBlock.BlockNumber,
                                                currBlock.Offset,
                                                currBlock.Checksum,
                                                (ushort)currBlock.Data.Length,
                                                currBlock.Data );
        return res;
    }

    /// <summary>
    /// Hands every remaining block of the page to WriteRecords in one call; the caller waits on
    /// each returned handler.
    /// </summary>
    private IEnumerable<GenericHandler> SendBlocks(IEnumerable<FirmwareFileBlock> blocksToSend, DeviceAddress destAddr )
    {
        var blockWritesValid = Transport.WriteRecords(destAddr, (byte)(int)Options.HardwareType, (byte)SourceEndpoint, blocksToSend.ToArray());
        return blockWritesValid;
    }

    /// <summary>
    /// Ends a page by asking for its received-block status, retrying up to five times on
    /// NO_RESPONSE. The returned Checksum2 and Payload2 drive the page loop's decisions.
    /// </summary>
    private ChecksumSetupHandler EndFirmwareFileTransferPage(FirmwareFilePage forPage, DeviceAddress destAddr)
    {
        var hwType = (byte)(int)Options.HardwareType;
        var pageIdx = (byte)SourceEndpoint;
        ChecksumSetupHandler res = null;

        for (int cfg = 0; cfg < 5; ++cfg)
        {
            res = Transport.ReadBlock(destAddr,
                                                hwType,
                                                pageIdx,
                                                (ushort)forPage.Number);
            res.WaitForComplete();

            if (res.Status7 != SetupStatusHandler.STATUS_CODE.NO_RESPONSE)
                break;
        }

        return res;
    }

    /// <summary>
    /// Sends the final end-of-transfer request once and waits for it; polling and retrying happen
    /// in TransferImage.
    /// </summary>
    private SetupStatusHandler EndFirmwareFileTransfer(DeviceAddress destAddr)
    {
        var hwType = (byte)(int)Options.HardwareType;
        var pageIdx = (byte)SourceEndpoint;
        SetupStatusHandler res = Transport.ReadRegister(destAddr, hwType, pageIdx);
        res.WaitForComplete();
        return res;
    }

    /// <summary>
    /// Method group used with SelectMany to count the image's blocks.
    /// </summary>
    private static IEnumerable<FirmwareFileBlock> GetPageBlocks(FirmwareFilePage currPage)
    {
        return currPage.Blocks;
    }

    /// <summary>
    /// Filled by the constructor except DestinationAddress, which TransferImage sets at the start
    /// of each attempt. Because Options is a field, its members are updated in place.
    /// </summary>
    public struct TransferOptions
    {
        public byte[] ImageBytes;
        public DeviceAddress DestinationAddress;
        public ProtocolEnums.HardwareType HardwareType;
        public byte Channel;
    }
}
