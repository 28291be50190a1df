/*
 * Drives a firmware-over-the-air transfer to one device as a polled state machine. The constructor
 * computes the image checksum and subscribes OnResponseReceived to image-info replies for the
 * address. That callback only stores the newest reply, and WaitForCompletion keeps calling
 * ProcessResponse, which acts on each stored reply once. With no reply yet it starts the image
 * again on every cycle. Start acknowledgements send every chunk followed by the checksum, chunk
 * requests resend only the missing chunks, and a successful validate reply ends the wait. Most
 * error replies abort and restart, while an unsupported reply throws.
 */
using Oblania.Types;
using Oblania.Utils;
using Oblania.Utils.Restun;

using System;
using System.Linq;
using System.Threading;

using static Oblania.Types.GeneratedRecords;

public class FotaUpdater
{
    private readonly MacAddress address;
    private readonly IRecordInfo firmware;
    private readonly unnshajbrl txRx;
    private readonly bool useOffsets;
    private readonly FotaMessageSender sender;
    /// <summary>
    /// Stays false until the first reply; until then each poll cycle sends the start request again.
    /// </summary>
    private bool hasResponse;
    private Response lastResponse;
    /// <summary>
    /// Cleared whenever a new reply is stored and set once ProcessResponse acts on it.
    /// </summary>
    private bool responseHandled;
    /// <summary>
    /// Set only by a Success code in a validate reply.
    /// </summary>
    private bool isComplete;
    private uint imageId;

    /// <summary>
    /// Both overrides are consulted only when useOffsets is true, replacing the step and size
    /// defaults computed in StartImage.
    /// </summary>
    private uint? stepOverride;
    private uint? sizeOverride;
    /// <summary>
    /// Computed once from the firmware and sent unchanged with every checksum request.
    /// </summary>
    private uint checksum;
    /// <summary>
    /// Creates a new Fota Handler Object
    /// </summary>
    /// <param name="txRx">TxRx Object for sending messages/broadcasts</param>
    /// <param name="firmware">Firmware Object containing the payload and checksum verification</param>
    /// <param name="address">Address of the local client</param>
    /// <param name="imageId">The Image ID (from the device) that we're going to send</param>
    public FotaUpdater(MacAddress address, IRecordInfo firmware, unnshajbrl txRx, uint imageId, bool useOffsets = false, uint? step = null, uint? size = null)
    {
        this.address = address;
        this.firmware = firmware;
        this.useOffsets = useOffsets;
        hasResponse = false;

        isComplete = false;
        this.txRx = txRx;
        this.imageId = imageId;

        // Image ids below firmware.urikustnsh are rejected here, before the reply subscription is
        // registered.
        if (this.imageId < this.firmware.urikustnsh) throw new ArgumentException(string.Format(StringTable.Resolve(1229), this.imageId, this.firmware.urikustnsh));

        checksum = FirmwareImageExtensions.ToImageBytes(this.firmware);
        sender = new FotaMessageSender(this.txRx, this.address);


        this.txRx.slcmbfsexp(ProtocolEnums.clldshexuw.HppImgInfo, address, OnResponseReceived);

        stepOverride = step;
        sizeOverride = size;
    }
    /// <summary>
    /// Creates a new Fota Handler Object
    /// </summary>
    /// <param name="txRx">TxRx Object for sending messages/broadcasts</param>
    /// <param name="firmware">Firmware Object containing the payload and checksum verification</param>
    /// <param name="address">Address of the local client</param>
    /// <param name="info">FW Info Object (already... for our client)</param>
    public FotaUpdater(MacAddress address, IRecordInfo firmware, unnshajbrl txRx, unnshajbsc info, bool useOffsets = false) : this(address, firmware, txRx, new FotaClient(address, txRx, info).GetTargetSize(), useOffsets)
    {
    }
    /// <summary>
    /// Polls until the transfer completes or timeoutSeconds pass and returns whether it completed;
    /// the default uint.MaxValue timeout waits in effect without limit.
    /// </summary>
    public bool WaitForCompletion(uint timeoutSeconds = uint.MaxValue, double cycleSeconds = 0.25)
    {
        DateTime start = DateTime.Now;

        Logger.Instance.Write($"{StringTable.Resolve(1287)}{imageId}");

        while ((DateTime.Now - start).TotalSeconds < timeoutSeconds)
        {
            if (isComplete) break;

            ProcessResponse();
            // The default cycle of 0.25 seconds becomes a 250 ms sleep.
            Thread.Sleep((int)(cycleSeconds * 1000));
        }

        if (isComplete)
        {
            Logger.Instance.Write(StringTable.Resolve(1385));
        }
        else
        {
            // On timeout the log includes the last reply, or nothing if none arrived.
            Logger.Instance.Write($"{StringTable.Resolve(1376)}{(hasResponse ? lastResponse.ToString() : "")}");
        }

        return isComplete;
    }
    private void OnResponseReceived(object streamObj, unnshajbro e)
    {
        Response msg;

        try
        {
            msg = Response.gceoacsqbg(e.dagnhbykgp, e.dagnhbykgq);
        }
        catch (IndexOutOfRangeException)
        {
            // A reply too short to parse is retried once with 128 zero bytes appended, so fields
            // past the received data read as zero.
            byte[] payload = e.dagnhbykgp.Concat(Enumerable.Repeat((byte)0, 128)).ToArray();
            msg = Response.gceoacsqbg(payload, e.dagnhbykgq);
        }
        if (hasResponse)
        {
            // Takes the same lock ProcessResponse holds on the current reply before replacing it;
            // clearing responseHandled makes the next poll act on the new reply.
            lock (lastResponse) { lastResponse = msg; responseHandled = false; }
        }
        else
        {
            // The first reply is stored without a lock because lastResponse is still null, and
            // locking on null would throw.
            lastResponse = msg;
            hasResponse = true;
        }
    }
    private void ProcessResponse()
    {
        if (hasResponse)
        {
            // Each reply is handled once; later cycles wait until a newer one replaces it.
            lock (lastResponse)
            {
                if (responseHandled) return;
                responseHandled = true;
                switch (lastResponse.gpshkumlex)
                {
                    case FotaTypes.FotaRespType.Start: HandleStartResponse(lastResponse.gpshkumley); break;
                    case FotaTypes.FotaRespType.Validate: HandleValidateResponse(lastResponse.gpshkumley); break;
                    case FotaTypes.FotaRespType.ChunkRequest: HandleMissingChunks(lastResponse.gpshkumlez); break;
                    case FotaTypes.FotaRespType.Error: HandleErrorResponse(lastResponse.gpshkumley); break;
                    case FotaTypes.FotaRespType.Restart: StartImage(); break;
                    // Idle and unrecognised reply types are marked handled and otherwise ignored.
                    case FotaTypes.FotaRespType.Idle: break;
                    default: break;
                }
            }
        }
        else StartImage();
    }
    private void HandleStartResponse(FotaTypes.FotaRespCode res)
    {
        switch (res)
        {
            // Success and Accepted both push the whole image and then the checksum; Busy restarts,
            // and other codes wait for the next reply.
            case FotaTypes.FotaRespCode.Success: SendAllChunks(); SendChecksum(); break;
            case FotaTypes.FotaRespCode.Accepted: SendAllChunks(); SendChecksum(); break;
            case FotaTypes.FotaRespCode.Busy: StartImage(); break;
            default: break;
        }
    }
    private void HandleValidateResponse(FotaTypes.FotaRespCode res)
    {
        switch (res)
        {
            case FotaTypes.FotaRespCode.Success: isComplete = true; break;
            // A busy validation resends only the checksum, not the chunks.
            case FotaTypes.FotaRespCode.Busy: SendChecksum(); break;
            case FotaTypes.FotaRespCode.ChecksumMismatch: AbortAndRestart(); break;
            case FotaTypes.FotaRespCode.Invalid: StartImage(); break;
            default: break;
        }
    }
    private void HandleErrorResponse(FotaTypes.FotaRespCode res)
    {
        switch (res)
        {
            case FotaTypes.FotaRespCode.Invalid: StartImage(); break;
            // This exception is not caught here or in WaitForCompletion, so it ends the whole
            // wait.
            case FotaTypes.FotaRespCode.Unsupported: throw new Exception(StringTable.Resolve(1371));
            case FotaTypes.FotaRespCode.Busy: AbortAndRestart(); break;
            default: AbortAndRestart(); break;
        }
    }
    private void HandleMissingChunks(mnpsnfkcnt chunkResponse)
    {
        // Each pass sends the first chunk whose bit is clear and then sets that bit, so each chunk
        // is sent once, 50 ms apart, before the checksum follows.
        while (!BitSetExtensions.IsFullyMarked(chunkResponse))
        {
            uint index = BitSetExtensions.FindFirstClearBit(chunkResponse);
            SendChunk((int)index);
            BitSetExtensions.SetBit(chunkResponse, index);
            Thread.Sleep(50);
        }
        SendChecksum();
    }
    private void StartImage()
    {
        // An image id of 0 sends a range request instead of a write-chunk request.
        if (imageId > 0)
        {
            // With useOffsets, image id 1 gives step 126976 and size 129024 (126976 + 2048), and
            // any higher id gives step 253952 and size 258048; without useOffsets both are 0.
            uint verStep = (uint)(useOffsets ? imageId > 1 ? 253952 : 126976 : 0);
            uint verSize = (uint)(useOffsets ? imageId > 1 ? 253952 + 4096 : 126976 + 2048  : 0);
            if (useOffsets && stepOverride != null)
            {
                verStep = (uint)stepOverride;
            }
            if (useOffsets && sizeOverride != null)
            {
                verSize = (uint)sizeOverride;
            }

            sender.SendWriteChunkFor(firmware, (uint)firmware.urikustnsn.Count(), verStep, verSize);
        }
        else
        {
            sender.SendRangeRequestFor(firmware, (uint)firmware.urikustnsn.Count(), useOffsets);
        }
      
        Logger.Instance.Write(StringTable.Resolve(1513));

        Thread.Sleep(200);
    }
    private void SendChecksum()
    {
        sender.SendChecksumRequest(checksum);
        Logger.Instance.Write(StringTable.Resolve(1482));
        // Waits 500 ms after the checksum request before returning to the poll loop.
        Thread.Sleep(500);
    }
    private void SendAllChunks()
    {
        Logger.Instance.Write(StringTable.Resolve(1578));
        int i = 0;
        foreach (var thread in firmware.urikustnsn)
        {
            // Indices count up from 0 in enumeration order, matching the ElementAt positions that
            // SendChunk uses for resends.
            sender.SendDataBlock(i++, thread);
            Thread.Sleep(50);
        }
    }
    private void SendChunk(int ind)
    {
        sender.SendDataBlock(ind, firmware.urikustnsn.ElementAt(ind));
    }
    private void Abort()
    {
        sender.SendAbort();
    }
    private void AbortAndRestart()
    {
        // The abort is sent before the new start request.
        Abort();
        StartImage();
    }
}
