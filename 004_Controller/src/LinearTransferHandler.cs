/*
 * Runs a linear firmware update on a background task and lets the caller watch progress, read
 * status and request cancellation. DoFota works in three phases: send each image file to the
 * device, which fills Progress from 0 to 50; read the interface list until the linear count
 * settles; then start the update and poll its state until it stops. For an immediate update, it
 * finally checks every linear's reported version against the image files. Each path out of DoFota
 * ends in one SignalComplete call, and a fault thrown by DoFota ends the operation as CANCELLED.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Oblania.Controller.Response;
using Oblania.Generated;
using Oblania.Utils;
using System.Threading.Tasks;


/// <summary>
/// This class instance is created and returned to the user for each linear update request.
/// All it does is provide an interface for the user to check on the operation, wait for completion and get final status.
/// </summary>
public class LinearTransferHandler : GenericHandler, DeviceOperation
{
    /// <summary>
    /// The number of seconds slept after the update is started and before the first status poll.
    /// </summary>
    private const int STATUS_HACK_WAIT_SECS = 20; // Status will be wrong until the updater is ready (see code below for more info).

    private IDeviceController myController;
    private DeviceAddress myAddress;
    /// <summary>
    /// Image config files to send. The device type of each file's first entry must be unique,
    /// because it keys the version lookup.
    /// </summary>
    private List<string> myBasenames;
    /// <summary>
    /// The count of files already sent. It feeds the progress formula and numbers the stored image
    /// name.
    /// </summary>
    private int numBasenamesComplete;
    /// <summary>
    /// When set, the linears copy the image to staging instead of updating immediately, and the
    /// final version check is skipped.
    /// </summary>
    private bool myCopyToStaging;

    private int percentDone;
    private SetupStatusHandler.STATUS_CODE oblaniaStatus;
    private string statusDescription;

    private int numLinearsUpdated;
    private int numLinears;
    private bool updateActive;

    /// <summary>
    /// Written by Cancel on the caller's thread and read by DoFota only at its check points.
    /// </summary>
    private bool m_Cancelled;


    public int Progress
    {
        get { return percentDone; }

        private set { percentDone = value; }
    }


    public SetupStatusHandler.STATUS_CODE UpdateStatus
    {
        get { return oblaniaStatus; }
        private set { oblaniaStatus = value; }
    }

    /// <summary>
    /// Return the current file status text from the instance. Only valid after transfer is complete.
    /// </summary>
    public string StatusMessage
    {
        get { return statusDescription; }
        private set { statusDescription = value; }
    }

    /// <summary>
    /// Number of linears reported as updated.
    /// </summary>
    public int LinearsUpdated
    {
        get { return numLinearsUpdated; }
        private set { numLinearsUpdated = value; }
    }

    /// <summary>
    /// Number of linears attached to the device.
    /// </summary>
    public int LinearCount
    {
        get { return numLinears; }
        private set { numLinears = value; }
    }

    /// <summary>
    /// True once the update of the linears has been started.
    /// </summary>
    public bool UpdateActive
    {
        get { return updateActive; }
        private set { updateActive = value; }
    }

    public bool IsSuccessful
    {
        // True only after completion with a PASS status. A cancelled, failed or still-running
        // operation reads false.
        get { return IsComplete && (Status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.PASS); }
    }

    public bool CancelRequested
    {
        get { return m_Cancelled; }
        private set { m_Cancelled = value; }
    }


    public LinearTransferHandler(IDeviceController controller, DeviceAddress address, List<string> basenames, bool copyToStaging = false)
    {
        myController = controller;
        myAddress = address; 
        myBasenames = basenames;
        myCopyToStaging = copyToStaging;

        // The continuation runs only when DoFota throws. It turns the exception into a status
        // message and completes the operation as CANCELLED.
        Task.Factory.StartNew(() => DoFota()).ContinueWith(task =>
        {
            StatusMessage = "Linear transfer failed: " + task.Exception.GetBaseException().Message;
            Diagnostics2.Logger.LogError(StatusMessage);
            SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.CANCELLED, 0));
        }, TaskContinuationOptions.OnlyOnFaulted);

        statusDescription = "";
        LinearsUpdated = 0;
        LinearCount = 0;
        UpdateActive = false;
    }


    /// <summary>
    /// Only raises the flag. During the file phase it cancels the current send, and during polling
    /// it clears the binary. The interface-reading phase never checks it.
    /// </summary>
    public void Cancel()
    {
        m_Cancelled = true;
    }


    private void DoFota()
    {
        // Cache enums :)
        Dictionary<ushort, ConfigData2> UID2ENUM = new Dictionary<ushort, ConfigData2>();
        // Dictionary.Add throws if two files share a device type. That faults the task, so the
        // operation ends through the CANCELLED continuation.
        foreach (string basename in myBasenames)
        {
            var decoded = DeviceConverter.LoadConfigFile(basename);
            UID2ENUM.Add((ushort)decoded.Entries[0].DeviceType, decoded.Config);
        }

        // First transfer all kimages to the lights
        var tEnumInfo = myController.GetBinary(myAddress);
        tEnumInfo.WaitForComplete();

        foreach (var basename in myBasenames)
        {
            var basenameEnum = DeviceConverter.LoadConfigFile(basename);

            // Step 1 of fota is getting the kimage to the lights. 
            var tMessageSentOK = myController.SetTextVersionLegacy(myAddress, basename, basenameEnum.Config, DeviceConverter.CreateFixedName(numBasenamesComplete + ".kimg"));
            // Polls every 2 seconds until the send reports complete. A cancel is forwarded to the
            // send, but the loop still waits for the send to finish.
            while (!tMessageSentOK.IsComplete)
            {
                if (m_Cancelled)
                {
                    tMessageSentOK.Cancel();
                }
                
                // This phase maps onto 0 to 50 percent. With 2 files, 1 already sent and the
                // current send at 40, the value is 0.5 × (50 + 20) = 35.
                Progress = (int)(0.5 * (((double)numBasenamesComplete / myBasenames.Count * 100.0) + (tMessageSentOK.Progress / myBasenames.Count)));
                System.Threading.Thread.Sleep(2000);
            }

            // A cancelled send ends the whole operation here, before its status is looked at.
            if (m_Cancelled)
            {
                SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.CANCELLED, 0));
                return;
            }

            // The first failing send stops the operation with that send's own status, and the
            // remaining files are never sent.
            if (tMessageSentOK.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.PASS)
            {
                Progress = 100;
                StatusMessage = "Initial transfer to satellite of linear image failed with status " + tMessageSentOK.LastStatus + " " + tMessageSentOK.StatusMessage;
                SignalComplete(tMessageSentOK.Status);
                return;
            }

            numBasenamesComplete++;
        }

        // Second - find out the number of linears. 
        int gphyLinears = 0;
        bool interfacesRead = false;
        OblaniaStatus interfaceStatus = null;
        LinearCount = 0; // Count the split kets in the satellite.
        // Makes up to 30 reads, 2 seconds apart. It stops early only when the attached count
        // equals the green PHY count and provisioning has run at least once. Otherwise the values
        // from the last successful read are used below.
        for (int attempt = 0; attempt < 30; ++attempt) // Loop to wait for slow satellites...
        {
            var t = myController.GetInterfaces(myAddress);
            t.WaitForComplete();
            interfaceStatus = t.Status;
            if (t.Status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.PASS)
            {
                interfacesRead = true;
                // A device whose reply lacks the extra fields cannot report linear counts, so the
                // operation stops at once with INVALID_IMX_VERSION.
                if (t.hasExtraFields)
                {
                    LinearCount = t.AttachedDevices.Length;
                    gphyLinears = t.greenPhyDevices;
                    if (LinearCount == gphyLinears && t.provisionRunCount > 0)
                    {
                        break; //Got valid linear info
                    }
                } 
                else 
                {
                    Diagnostics2.Logger.LogInfo("This iMX is too old! Update it first.");
                    SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.INVALID_IMX_VERSION, 0));
                    return;
                }
            }
            System.Threading.Thread.Sleep(2000);
        }

        // This is reached only if no read passed at all. The status reported is the one from the
        // final attempt.
        if (!interfacesRead)
        {
            StatusMessage = "Could not read the attached linears from the device.";
            Diagnostics2.Logger.LogInfo(StatusMessage);
            SignalComplete(interfaceStatus);
            return;
        }

        // Having no linears counts as success, and nothing is transferred.
        if (LinearCount == 0)
        {
            Diagnostics2.Logger.LogInfo("This device has no linears attached. Skipping linear transfer...");
            SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.PASS, 0));
            return;
        }
        else
        {
            // This mismatch can remain only when all 30 attempts ran without the counts agreeing.
            if (LinearCount != gphyLinears)
            {
                Diagnostics2.Logger.LogInfo("TotalLinears != gphyLinears. Failing...");
                SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.UPGRADE_FW_LINEAR_MISMATCH, 0));
                return;
            }
        }

        // Third - transfer to linears. 
        var stopwatch = new System.Diagnostics.Stopwatch();
        stopwatch.Start();
        Diagnostics2.Logger.LogInfo("Starting linear transfer to " + LinearCount + " devices...");
        bool taskIsDone = false;

        UpdateActive = true;
        // Addresses the satellite interface of the device and is reused for every status poll
        // below.
        ClientDeviceWrapper transferUpdateToSatelliteTask = new ClientDeviceWrapper(myAddress, 0, 0, CommandFactory.OBLANIA_MESSAGE_INTERFACE.SATELLITE);

        var updateOpcode = myCopyToStaging ? ProtocolEnums.TUpdateLinearsWithStoredImageOpcode.COPY_TO_STAGING : ProtocolEnums.TUpdateLinearsWithStoredImageOpcode.UPDATE_IMMEDIATELY;
        var transferTask = myController.UpdateLinears(myAddress, updateOpcode);
        transferTask.WaitForComplete();


        // Poll for completion or timeout.
        Diagnostics2.Logger.LogInfo("Transfer started! Wait " + STATUS_HACK_WAIT_SECS + " before polling status so updater has time to discover devices!");
        System.Threading.Thread.Sleep(STATUS_HACK_WAIT_SECS * 1000); // Wait for the updater to definitely have count for this file.
        List<int> waiting = new List<int>();
        int noResponseCount = 0;
        // Makes up to 300 polls with a 10-second sleep after each poll that is not done. That
        // bounds this phase at roughly 50 minutes after the initial wait.
        for (int attempts = 0; attempts < 300; attempts++)
        {
            // Cancelling here clears the binary on the device before completing as CANCELLED.
            if (m_Cancelled)
            {
                var cancelTask = myController.ClearBinary(myAddress);
                cancelTask.WaitForComplete();

                SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.CANCELLED, 0));
                return;
            }

            Diagnostics2.Logger.LogInfo("Polling devices! Try #" + attempts);
            taskIsDone = false;
            var statusRequestTask = myController.GetBinaryInfo(transferUpdateToSatelliteTask);
            statusRequestTask.WaitForComplete();
            if (statusRequestTask.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.PASS)
            {
                Diagnostics2.Logger.LogInfo("No response! The device may be resetting...");
                
                // There are a few cases when we won't get a response, e.g. if the updater
                // has just been setup if this is the first linear update.
                // Check the response a few times in case that happens.
                if(++noResponseCount == 3)
                {
                    taskIsDone = true;
                }
            }
            else
            {
                bool taskHasStopped = statusRequestTask.Value.fotaActive != 1;
                LinearsUpdated = statusRequestTask.Value.devicesComplete;
                double percentCompletedDiscrete = ((double)LinearsUpdated / (double)LinearCount);

                // This phase maps onto 50 to 100 percent. With 4 linears and 1 complete, 50 +
                // (int)(0.25 × 50) = 62. Max keeps the value from ever going down, and a stopped
                // update jumps to 100.
                Progress = System.Math.Max((taskHasStopped == true) ? (int)100 : System.Math.Min(50 + (int)(percentCompletedDiscrete * 50), 100), Progress);

                Diagnostics2.Logger.LogInfo(LinearsUpdated + " linears reported as complete!");
                if (statusRequestTask.Value.fotaActive == 1)
                {
                    Diagnostics2.Logger.LogInfo("FOTA is still running!");
                } else if(LinearsUpdated == LinearCount) {
                    Diagnostics2.Logger.LogInfo("FOTA is still running, but all linears have been updated. Stopping FOTA task and continuing...");
                    
                    var stopTask = myController.ClearBinary(myAddress);
                    stopTask.WaitForComplete();
                    
                    taskIsDone = true;
                } else {
                    Diagnostics2.Logger.LogInfo("FOTA reports it's no longer running!!!");
                    taskIsDone = true;
                }
            }

            if (taskIsDone)
            {
                Diagnostics2.Logger.LogInfo("FOTA task is done! But, we should check they upgraded OK anyway.");
                // Collects the indexes of linears that fail the version check.
                waiting.Clear();
                // For a staging copy the check is skipped, so waiting stays empty and the result
                // is PASS.
                if (!myCopyToStaging)
                {
                    for (ushort checkLinear = 0; checkLinear < LinearCount; ++checkLinear)
                    {
                        // Each linear is addressed by its index through the green PHY interface.
                        var queryVersionMsg = new ClientDeviceWrapper(myAddress, checkLinear, 0, CommandFactory.OBLANIA_MESSAGE_INTERFACE.GREEN_PHY);

                        var t = new VersionInfoHandler();
                        
                        // Retry a few times so a single dropped response doesn't mark a correct unit as broken.
                        for (int attempt = 0; attempt < 3; ++attempt)
                        {
                            // Asks up to 3 times, 2 seconds apart, keeping the last reply.
                            t = myController.GetSensorByPath(queryVersionMsg);
                            t.WaitForComplete();
                            if (t.Status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.PASS)
                            {
                                break;
                            }
                            System.Threading.Thread.Sleep(2000);
                        }

                        // A linear fails if it never answered, if its device type has no loaded
                        // image, or if its hash does not match that image's config.
                        // Short-circuiting means VersionInfo is read only after a PASS.
                        if (t.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.PASS ||
                            !UID2ENUM.ContainsKey(t.VersionInfo.devKetId) ||
                            !VersionFormatter.IsMatch(t.VersionInfo.hashLiteral, UID2ENUM[t.VersionInfo.devKetId]))
                        {
                            waiting.Add(checkLinear);
                            if (t.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.PASS)
                            {
                                Diagnostics2.Logger.LogInfo("Device " + checkLinear + " did not respond to getVersion!");
                            }
                            else if (!UID2ENUM.ContainsKey(t.VersionInfo.devKetId))
                            {
                                Diagnostics2.Logger.LogInfo("Device " + checkLinear + " has device type " + t.VersionInfo.devKetId + " with no matching image!");
                            }
                            else
                            {
                                Diagnostics2.Logger.LogInfo("Device " + checkLinear + " failed version check (got " + t.VersionInfo.hashLiteral + ", expected " + UID2ENUM[t.VersionInfo.devKetId] + "!");
                            }
                        }
                        else
                        {
                            Diagnostics2.Logger.LogInfo("Device " + checkLinear + " passed version check!");
                        }
                    } // Job check


                }

                Diagnostics2.Logger.LogInfo("Time: " + stopwatch.ElapsedMilliseconds);
                if (waiting.Count == 0)
                {
                    SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.PASS, 0));
                    return;
                }
                else
                {
                    // Appends to any earlier text and lists the failing indexes one per line, then
                    // completes with READ_VERSION_FAILED.
                    StatusMessage += Environment.NewLine + "Version check failed for: " + Environment.NewLine;
                    foreach (var num in waiting)
                    {
                        StatusMessage += num + Environment.NewLine;
                    }
                    Diagnostics2.Logger.LogError(StatusMessage);
                    SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.READ_VERSION_FAILED, 0));
                    return;
                }
            }
            else
            {
                Diagnostics2.Logger.LogInfo("Not done yet! Wait 10s and try again!");
                System.Threading.Thread.Sleep(10000);
            }
        }

        // Reached when 300 polls pass without a done state. The device is restarted and the
        // operation ends as CANCELLED.
        StatusMessage = "Software timeout during linear update after " + LinearCount + " linears completed.";
        Diagnostics2.Logger.LogInfo(StatusMessage);
        myController.Restart(myAddress);
        SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.CANCELLED, 0));

    } // DoFota()
} // class LinearTransferHandler
