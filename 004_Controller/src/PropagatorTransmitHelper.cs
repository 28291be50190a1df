using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ionic.Zlib;
using Oblania.Controller.Response;
using Oblania.Generated;
using Oblania.Utils;

public class PropagatorTransmitHelper : IMessageSender
{
    private IDeviceController parentController;
    /// <summary>
    /// This status is shared by all internally generated failures that have no device status of
    /// their own.
    /// </summary>
    private OblaniaStatus internalErrorStatus = new OblaniaStatus() { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.ERRKETRA_CONTROLLER_FAILURE, innerStatus = 0 };

    public PropagatorTransmitHelper(IDeviceController vh)
    {
        parentController = vh;
    }

    #region Publishing Propagator Helper Methods

    public Task<IEnumerable<IDeviceResult<Device>>> PropagateToSatellite(DeviceAddress address, List<CommandEntry> commands, ISet<DeviceAddress> targets, bool isRepeaterMessage, bool useRelay = false, bool includeOpcodes = false, int retries = 0, IProgress<int> progress = null, bool requestAck = true, bool skipDirectSend = false, bool verifyUpload = false)
    {
        // The wrapper is built with both numeric fields set to zero and the satellite interface.
        var message = new ClientDeviceWrapper(address, 0, 0, CommandFactory.OBLANIA_MESSAGE_INTERFACE.SATELLITE);
        return this.PropagateCommandsAsync(message, commands, targets, isRepeaterMessage, useRelay, includeOpcodes, progress, requestAck, skipDirectSend, verifyUpload);
    }

    public static PublishMessage BuildPublishMessage(ClientDeviceWrapper message, List<CommandEntry> commands, bool useRelay = false, bool includeOpcodes = false)
    {
        List<PublishBatch> batches = new List<PublishBatch>();
        foreach (var entry in commands)
        {
            // Only propagatable commands go into batches. Unpropagatable ones are handled by the
            // direct send.
            List<PublishCommand> publishCommands = entry.Commands.Where(packet => CommandHelper.IsPropagatable(packet)).Cast<PublishCommand>().ToList();
            batches.AddRange(BuildBatches(message, entry.Devices, publishCommands, useRelay, includeOpcodes));
        }

        // The message always carries at least one batch. An empty batch is used when no entry
        // produced any propagatable command or device.
        if (batches.Count == 0)
        {
            batches.Add(new PublishBatch());
        }

        return CreatePublishMessage(batches);
    }
    #endregion

    #region IMessageSender Methods

    public async Task<IEnumerable<IDeviceResult<Device>>> PropagateCommandsAsync(ClientDeviceWrapper message, List<CommandEntry> commands, ISet<DeviceAddress> targets, bool isRepeaterMessage, bool useRelay = false, bool includeOpcodes = false, IProgress<int> progress = null, bool requestAck = true, bool skipDirectSend = false, bool verifyUpload = false)
    {
        if (!skipDirectSend)
        {
            foreach (var command in commands)
            {
                // A single failed direct send cancels the whole propagation. The result is that
                // failure plus an error for every target, and nothing is uploaded.
                var failures = new HashSet<IDeviceResult<Device>>(await this.SendDirectAsync(command));
                if (failures.Any())
                {
                    failures.UnionWith(this.GenerateReportSetFromRepeaters(targets, "Canceled propagator because of failed direct send of unpropagatable command", internalErrorStatus));
                    return failures;
                }
            }
        }

        var publishMessage = BuildPublishMessage(message, commands, useRelay, includeOpcodes);

        string tempFilePath;
        try
        {
            // Save propagator as temp file.
            tempFilePath = Path.GetTempFileName();
            using (var tempStream = new FileStream(tempFilePath, FileMode.Create))
            {
                byte[] payload = publishMessage.GetBytes();
                // The written payload always has an even length. An odd-length payload gets one
                // zero byte appended, so 7 bytes are written as 8.
                if (payload.Length % 2 == 1)
                {
                    var paddedPayload = new byte[payload.Length + 1];
                    payload.CopyTo(paddedPayload, 0);
                    payload = paddedPayload;
                }
                await tempStream.WriteAsync(payload, 0, payload.Count());
            }
        }
        catch (Exception ex)
        {
            // A failure to create or write the temp file is reported against every target instead
            // of being thrown.
            Diagnostics2.Logger.Write("Exception while trying to write file for propagator transfer: " + ex.Message);
            return this.GenerateReportSetFromRepeaters(targets, "Exception trying to write file for propagator: " + ex.Message, internalErrorStatus);
        }

        // send temp file to start of propagator process.
        var status = await StartPropagatorAsync(publishMessage, tempFilePath, message, progress, requestAck, skipDirectSend, verifyUpload);

        // cleanup
        File.Delete(tempFilePath);

        if (status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.SSMKETRA_SUCCESS)
        {
            return this.GenerateReportSetFromRepeaters(targets, "Failed to start propagator", status);
        }

        return new HashSet<IDeviceResult<Device>>();
    }

    public async Task<IEnumerable<IDeviceResult<Device>>> PollPropagatorStatusAsync(DeviceAddress deviceAddress, List<CommandEntry> commands, ISet<DeviceAddress> targets, bool isRepeaterMessage, IProgress<int> progress = null)
    {
        var collected = new List<IDeviceResult<Device>>();
        int pollCount = 0;

        // Requery the device until it tells us it is finished
        while (true)
        {
            // A fresh wrapper is built on each pass, and the last one is reused for the error
            // queries.
            var message = new ClientDeviceWrapper(deviceAddress, 0, 0, CommandFactory.OBLANIA_MESSAGE_INTERFACE.SATELLITE);
            var statusResponse = this.parentController.GetCount(message);
            await statusResponse.Task;

            if (statusResponse.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.SSMKETRA_SUCCESS)
            {
                // The counter is never reset by a successful poll. The whole poll therefore gives
                // up on the third failed status query, with 3 seconds between failed attempts. It
                // then reports every target with the failing status.
                if (++pollCount == 3)
                {
                    return this.GenerateReportSetFromRepeaters(targets, "Querying propagator for status failed", statusResponse.Status);
                }
                await Task.Delay(3000);
                continue;
            }

            switch (statusResponse.Status5.PropagatorStatus)
            {
                case ProtocolEnums.PublishingPropagatorStatus.NotStarted:
                    Diagnostics2.Logger.Write("Propagator reported not started; it may have reset");
                    return this.GenerateReportSetFromRepeaters(targets, "Propagator reported not started; it may have reset", internalErrorStatus);
                case ProtocolEnums.PublishingPropagatorStatus.Succeeded:
                    Diagnostics2.Logger.Write("Publishing propagator succeeded");
                    return collected;
                case ProtocolEnums.PublishingPropagatorStatus.Failed:
                    Diagnostics2.Logger.Write("Propagator reported failure");
                    // On Failed, one error is queried per reported count. If the threshold flag is
                    // set, a report for every target is added on top of those per-error results.
                    collected.AddRange(await this.QueryErrorsAsync(message, statusResponse.Status5.ErrorInfo.ErrorCount, commands));
                    if (statusResponse.Status5.ErrorInfo.ThresholdReached != 0)
                    {
                        collected.AddRange(this.GenerateReportSetFromRepeaters(targets, "Error threshold reached by propagator", statusResponse.Status));
                    }
                    return collected;
                case ProtocolEnums.PublishingPropagatorStatus.Cancelled:
                    Diagnostics2.Logger.Write("Propagator reported that it was cancelled");
                    return this.GenerateReportSetFromRepeaters(targets, "Propagator reported that it was cancelled", internalErrorStatus);
                case ProtocolEnums.PublishingPropagatorStatus.Running:
                    Diagnostics2.Logger.Write("Publishing propagator still running");
                    break;
                default:
                    Diagnostics2.Logger.Write("Publishing propagator reported an unexpected status of " + statusResponse.Status5.PropagatorStatus.ToString());
                    return this.GenerateReportSetFromRepeaters(targets, "Unexpected status for propagator: " + statusResponse.Status5.PropagatorStatus.ToString(), internalErrorStatus);
            }

            // While the propagator reports Running, it is polled every 500 ms with no overall
            // limit. Only a terminal status or three failed queries end the loop.
            await Task.Delay(500);
        }
    }
    #endregion

    #region PublishingPropagator Helper Methods

    private async Task<OblaniaStatus> StartPropagatorAsync(PublishMessage publishMessage, string filePath, ClientDeviceWrapper message, IProgress<int> progress = null, bool retryOnFailure = true, bool compress = false, bool skipSend = false)
    {
        int payloadSize = 0;
        if (!compress)
        {
            var address = new DeviceAddress();
            address.Id = message.DeviceId;
            var uploadResult = await SendUpdaterAsync(address, filePath, retryOnFailure, false);
            if (uploadResult.Item1.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.SSMKETRA_SUCCESS)
            {
                return uploadResult.Item1;
            }
            payloadSize = uploadResult.Item2;
        }

        // With skipSend set, success is returned after any upload, without starting the
        // propagator.
        if (skipSend)
        {
            return GenericHandler.SuccessStatus;
        }

        if (compress)
        {
            var compressedAddress = new DeviceAddress();
            compressedAddress.Id = message.DeviceId;
            var compressedResult = await SendUpdaterAsync(compressedAddress, filePath, retryOnFailure, true);
            payloadSize = compressedResult.Item2;
        }

        Diagnostics2.Logger.Write("Starting publishing propagator.");
        // The size passed to the start command is the second value from the upload. The upload
        // path returns the image CRC in that slot, and the skip path returns a computed CRC there.
        var startResponse = this.parentController.GetByIndex(message, payloadSize);
        await startResponse;
        if (startResponse.Status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.SSMKETRA_SUCCESS)
        {
            return GenericHandler.SuccessStatus;
        }

        // If the start command fails, a stop request is sent before returning. The start status,
        // not the stop status, is what the caller sees.
        var stopResponse = this.parentController.GetFirst(message);
        await stopResponse.Task;
        return startResponse.Status;
    }

    private void CompressFile(string sourcePath, string targetPath)
    {
        using (FileStream source = new FileInfo(sourcePath).OpenRead())
        {
            using (FileStream target = File.Create(targetPath))
            {
                // The final false closes the target stream when the compressor is disposed.
                // Disposing the compressor flushes the zlib trailer.
                using (ZlibStream compressor = new ZlibStream(target, CompressionMode.Compress, CompressionLevel.Default, false))
                {
                    source.CopyTo(compressor);
                }
            }
        }
    }

    private async Task<Tuple<OblaniaStatus, int>> SendUpdaterAsync(DeviceAddress address, string filePath, bool compress, bool skipSend)
    {
        string uploadPath = filePath;
        uint compressionRatio = 1;
        if (compress)
        {
            uploadPath = filePath + ".gz";
            CompressFile(filePath, uploadPath);
            uint uncompressedSize = GetFileSize(filePath);
            uint compressedSize = GetFileSize(uploadPath);
            // The ratio is integer division plus one, so it always rounds up to at least 2 once
            // compression runs. For example, 1000 bytes compressed to 300 gives 1000 / 300 + 1 =
            // 4. The updater receives this value instead of 1.
            compressionRatio = uncompressedSize / compressedSize + 1;
            Diagnostics2.Logger.Write("Uncompressed Size: " + uncompressedSize + "\nCompressed Size: " + compressedSize + "\nGot a compression ratio of " + compressionRatio + "!");
        }

        byte updateFlags = 0;
        Tuple<OblaniaStatus, int> result;
        if (skipSend)
        {
            // When skipping the send, nothing is transferred. Only the CRC of the file is computed
            // so the caller still gets a value.
            uint crc = new FirmwareImage(File.ReadAllBytes(uploadPath), 40, false, ProtocolEnums.HardwareType.Propagator).Crc;
            result = new Tuple<OblaniaStatus, int>(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.SSMKETRA_SUCCESS, 0), (int)crc);
        }
        else
        {
            // The transfer runs with a window size of 3, and its status and image CRC become the
            // result.
            var updater = new PropagatorFileUpdater(this.parentController, uploadPath, new ConfigData2(), ProtocolEnums.HardwareType.Propagator, 48, compressionRatio, updateFlags, false, false, false);
            updater.WindowSize = 3;
            updater.StartTransfer(address);
            await updater.Task;
            Diagnostics2.Logger.Write("Updater complete.");
            int resultCode = updater.ImageCrc;
            result = new Tuple<OblaniaStatus, int>(updater.Status, resultCode);
        }

        // Only the compressed copy is deleted here. The uncompressed temp file belongs to the
        // caller, which deletes it after the start attempt.
        if (compress)
        {
            File.Delete(uploadPath);
        }
        return result;
    }

    private async Task<IEnumerable<IDeviceResult<Device>>> QueryErrorsAsync(ClientDeviceWrapper message, byte errorCount, List<CommandEntry> commands)
    {
        var failures = new List<IDeviceResult<Device>>();
        // The index is a byte, matching the byte error count, so at most 255 errors are queried.
        for (byte errorIndex = 0; errorIndex < errorCount; errorIndex++)
        {
            var queryResponse = this.parentController.GetByType(message, errorIndex);
            await queryResponse;
            if (queryResponse.Status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.SSMKETRA_SUCCESS)
            {
                string description = queryResponse.Status5.ToString() + DescribeFailedCommand(queryResponse, commands);
                // A successfully queried error is attributed to the device address reported in
                // that error, not to the relay.
                failures.Add(new DeviceError<Device>(new ClientDeviceWrapper(queryResponse.Status5.LastError.Origin.Address), description, "", "", "", ""));
            }
            else
            {
                // A failed query is recorded against the relay itself, so the list always holds
                // one result per error index.
                failures.Add(new DeviceError<Device>(message, "Query for error " + errorIndex + " on device " + message + " failed.", queryResponse.Status));
            }
        }
        return failures;
    }

    private string DescribeFailedCommand(SubscriptionResponseHandler response, List<CommandEntry> commands)
    {
        byte entryIndex = response.Status5.LastError.Origin.Position.EntryIndex;
        byte commandIndex = response.Status5.LastError.Origin.Position.CommandIndex;
        // The origin indices reported by the device are bounds-checked and null-checked against
        // the command entries. If they do not match, the description gets no opcode suffix.
        if (commands.Count > entryIndex && commands[entryIndex] != null && commands[entryIndex].Commands.Count > commandIndex && commands[entryIndex].Commands[commandIndex] != null)
        {
            CommandPacket command = commands[entryIndex].Commands[commandIndex];
            return "Opcode = " + CommandHelper.GetOpcode(command).ToString();
        }
        return "";
    }
    #endregion

    private IEnumerable<IDeviceResult<Device>> GenerateReportSetFromRepeaters(ISet<DeviceAddress> targetRepeaters, string status, OblaniaStatus oblaniaStatus)
    {
        HashSet<DeviceError<Device>> reportSet = new HashSet<DeviceError<Device>>();
        // One error is produced per target, all sharing the same text and status. An empty target
        // set yields an empty result.
        foreach (var repeater in targetRepeaters)
        {
            reportSet.Add(new DeviceError<Device>(new ClientDeviceWrapper(repeater), status, oblaniaStatus));
        }
        return reportSet;
    }

    private uint GetFileSize(string path)
    {
        FileInfo info = new FileInfo(path);
        // The length is cast to uint, so file sizes are treated as fitting in 32 bits.
        return (uint)info.Length;
    }

    private async Task<IEnumerable<IDeviceResult<Device>>> SendDirectAsync(CommandEntry commandEntry)
    {
        var failures = new HashSet<DeviceError<Device>>();

        // Commands that can't be propagated are sent to every device directly.
        foreach (var currentOpcode in commandEntry.Commands)
        {
            // Propagatable commands are skipped here because they go into the published file
            // instead.
            if (CommandHelper.IsPropagatable(currentOpcode))
            {
                continue;
            }

            Diagnostics2.Logger.Write("Sending unpropagatable " + CommandHelper.GetOpcode(currentOpcode) + " command directly over ZigBee");
            foreach (var currentDevice in commandEntry.Devices)
            {
                var sendResponse = this.parentController.Respond(currentDevice, currentOpcode, CommandHelper.GetResponseHandler(currentOpcode));
                await sendResponse.Task;
                if (sendResponse.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.SSMKETRA_SUCCESS)
                {
                    var report = new DeviceError<Device>(currentDevice, "PropagatorTransmitHelper direct send failed for " + CommandHelper.GetOpcode(currentOpcode) + sendResponse.Status.ToString(), sendResponse.Status);
                    failures.Add(report);
                    Diagnostics2.Logger.Write(report.Describe());
                    // Sending stops at the first device that fails, so at most one failure is
                    // returned per entry. Devices and commands after it are not sent.
                    return failures;
                }
            }
        }

        return failures;
    }

    private static PublishMessage CreatePublishMessage(List<PublishBatch> batches)
    {
        PublishMessage message = new PublishMessage();
        PublishHeader header = new PublishHeader();
        header.Payload = new PayloadData();
        header.Version = 1;
        header.Flags = 0;
        message.Header = header;
        message.Batches = batches.ToArray();
        // BatchCount is a byte cast of the batch list length.
        message.BatchCount = (byte)batches.Count;
        return message;
    }

    private static List<PublishBatch> BuildBatches(ClientDeviceWrapper message, IEnumerable<Device> devices, List<PublishCommand> commands, bool useRelay, bool includeOpcodes)
    {
        List<PublishBatch> batches = new List<PublishBatch>();
        // A command list longer than 100 is split into chunks of at most 100, and each chunk is
        // batched on its own. Each chunk is then split again by devices in groups of at most 250.
        // For example, 230 commands for 600 devices give chunks of 100, 100 and 30, each with 3
        // device groups, so 9 batches. These limits keep TargetCount and CommandCount within a
        // byte.
        if (commands.Count > 100)
        {
            for (int commandStart = 0; commandStart < commands.Count; commandStart += 100)
            {
                batches.AddRange(BuildBatches(message, devices, commands.GetRange(commandStart, Math.Min(100, commands.Count - commandStart)), useRelay, includeOpcodes));
            }
            return batches;
        }

        for (int deviceStart = 0; deviceStart < devices.Count(); deviceStart += 250)
        {
            PublishBatch batch = new PublishBatch();
            batch.Targets = DeviceMessageBuilder.BuildTargets(message, devices.Skip(deviceStart).Take(250)).ToArray();
            batch.TargetCount = (byte)batch.Targets.Length;
            batch.Commands = BuildCommandEntries(commands, useRelay, includeOpcodes).ToArray();
            batch.CommandCount = (byte)batch.Commands.Length;
            batches.Add(batch);
        }
        return batches;
    }

    private static List<PublishCommandEntry> BuildCommandEntries(List<PublishCommand> commands, bool useRelay, bool includeOpcodes)
    {
        List<PublishCommandEntry> entries = new List<PublishCommandEntry>();
        ProtocolEnums.EPublishCmdOptions options;
        foreach (PublishCommand command in commands)
        {
            options = ProtocolEnums.EPublishCmdOptions.None;
            // Option flags are only set for commands that need an acknowledgement. DirectAck takes
            // precedence over RelayAck, so RelayAck is used only when direct acknowledgement is
            // unsupported and relaying is on. ReportOpcode additionally needs an opcode response
            // and includeOpcodes.
            if (CommandHelper.RequiresAck(command))
            {
                options |= ProtocolEnums.EPublishCmdOptions.Acknowledge;
                if (CommandHelper.SupportsDirectAck(command))
                {
                    options |= ProtocolEnums.EPublishCmdOptions.DirectAck;
                }
                else if (useRelay)
                {
                    options |= ProtocolEnums.EPublishCmdOptions.RelayAck;
                }
                if (CommandHelper.HasOpcodeResponse(command))
                {
                    if (includeOpcodes)
                    {
                        options |= ProtocolEnums.EPublishCmdOptions.ReportOpcode;
                    }
                }
            }
            entries.Add(new PublishCommandEntry(options, command));
        }
        return entries;
    }
}
