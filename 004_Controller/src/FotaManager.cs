/*
 * Runs a firmware-over-the-air update to one device by reacting to its Fota replies on a message
 * bus. The constructor checks the bootloader version against the image, computes the image CRC and
 * subscribes HandlePacket, which keeps only the newest reply. WaitForCompletion then polls that
 * reply on the calling thread and sends chunks, offset, commit or region/write commands through a
 * FotaInstaller. This continues until a Finish Ok sets updateSuccess or time runs out. Replies
 * that arrive between polls overwrite each other, so each poll acts only on the latest one.
 */
using System;
using System.Threading;
using System.Linq;

	public class FotaManager {
		private readonly MacAddress2 transmitter;
		private readonly FirmwareImage image;
		private readonly MessageBus session;
		private readonly bool isDualBankPresent;
		private readonly FotaInstaller appRunner;
		/// <summary>
		/// Stays false until the first reply arrives; until then every poll resends the start
		/// command.
		/// </summary>
		private bool latestValid;
		private FotaResponse latestResponse;
    private bool updateSuccess;
    private uint bootloaderVersion;

    /// <summary>
    /// Optional overrides for the dual-bank start and metadata addresses that HandleRestartResponse
    /// otherwise derives from the bootloader version.
    /// </summary>
    private Nullable<uint> metadataAddress;
    private Nullable<uint> shadowMetadataAddress;
    private uint imageCrc32;

    public FotaManager(MacAddress2 transmitter, FirmwareImage image, MessageBus session, uint readBootloaderVersion, bool presentDualBank = false, uint? metadataAddress = null, uint? shadowMetadataAddress = null) {
      this.transmitter = transmitter;
      this.image = image;
      this.isDualBankPresent = presentDualBank;
      this.latestValid = false;
      this.updateSuccess = false;
      this.session = session;
      this.bootloaderVersion = readBootloaderVersion;
      // For example, bootloader 1 with an image minFotaVersion of 2 throws here, before anything
      // is subscribed.
      if ( bootloaderVersion < image.minFotaVersion ) {
        throw new ArgumentException(string.Format("Incompatible bootloader. Version read is {0} while image has min: {1}", bootloaderVersion, image.minFotaVersion));
      }
      this.imageCrc32 = ImageExtensions.ComputeChecksum(image);
      this.appRunner = new FotaInstaller(this.session, this.transmitter);
      // From here on, Fota replies from this transmitter are delivered to HandlePacket.
      session.Subscribe(ProtocolEnums.Opcode.Fota, this.transmitter, HandlePacket);
      this.metadataAddress = metadataAddress;
      this.shadowMetadataAddress = shadowMetadataAddress;
    }
    /// <summary>
    /// Reads the bootloader version from the device with FirmwareVersionProbe first, and leaves
    /// both address overrides null.
    /// </summary>
    public FotaManager(MacAddress2 transmitter, FirmwareImage image, MessageBus session, IDeviceController controller, bool presentDualBank = false) :this(transmitter, image, session, new FirmwareVersionProbe(transmitter, session, controller).GetBootloaderVersion(), presentDualBank, null, null) {
    }

    /// <summary>
    /// maxSecondsSilent limits total time since the call, not time since the last reply; each pass
    /// handles the latest reply, then sleeps outerLoopGranularityInSeconds, so 0.25 gives 250 ms.
    /// </summary>
    public bool WaitForCompletion(uint maxSecondsSilent = uint.MaxValue, double outerLoopGranularityInSeconds = 0.25) {
      var start = DateTime.Now;
      Diagnostics2.Logger.Info(string.Concat("Bootloader version = ", bootloaderVersion));
		  while( (DateTime.Now - start).TotalSeconds < maxSecondsSilent && !updateSuccess ) {
				ProcessLatestResponse();
				Thread.Sleep((int)(outerLoopGranularityInSeconds*1000));
			}
      if( updateSuccess ) {
        Diagnostics2.Logger.Info("Success!");
      }
      else {
        // latestResponse is read only if a reply was ever stored; otherwise the message ends with
        // an empty string.
        Diagnostics2.Logger.Info("Timed out. Last response received = " + (latestValid ? latestResponse.ToString() : ""));
      }
      return updateSuccess;
    }

    /// <summary>
    /// If the buffer is too short for the parser, it parses again with 128 zero bytes appended, so
    /// fields past the end read as zero.
    /// </summary>
    private void HandlePacket(object notused, BusEventArgs update) {
      FotaResponse response;
      try {
        response = FotaResponse.From(update.Bytes, update.BytesOffset);
      } catch (IndexOutOfRangeException) {
        var protectedBytes = update.Bytes.Concat(Enumerable.Repeat((byte)0x00, 128)).ToArray();
        response = FotaResponse.From(protectedBytes, update.BytesOffset);
      }
      if (latestValid) {
        // Once a reply exists, the swap happens under a lock on the current reply object, the same
        // object ProcessLatestResponse locks while acting on it.
        lock(latestResponse) latestResponse = response;
      } else {
        latestResponse = response;
        latestValid = true;
      }
    }

    /// <summary>
    /// The stored reply is not cleared after handling, so the same reply is acted on again each
    /// poll until a newer one replaces it; Abort does nothing.
    /// </summary>
    private void ProcessLatestResponse() {
      if (latestValid) {
        lock (latestResponse) switch (latestResponse.respType) {
            case FotaProtocol.FotaRespType.Ready: HandleReadyResponse(latestResponse.respCode); break;
            case FotaProtocol.FotaRespType.Finish: HandleFinishResponse(latestResponse.respCode); break;
            case FotaProtocol.FotaRespType.Continue: HandleContinueResponse(latestResponse.continueResp); break;
            case FotaProtocol.FotaRespType.Resume: HandleResumeResponse(latestResponse.respCode); break;
            case FotaProtocol.FotaRespType.Restart: HandleRestartResponse(); break;
            case FotaProtocol.FotaRespType.Abort: break;
        }
      } else {
        // With no reply yet, the start command is sent again on each poll.
        HandleRestartResponse();
      }
    }

    /// <summary>
    /// Ok and Yes both send every chunk and then the offset command; No sends the start command
    /// again.
    /// </summary>
    private void HandleReadyResponse(FotaProtocol.FotaRespCode readyResponse) {
      switch (readyResponse) {
        case FotaProtocol.FotaRespCode.Ok:
          HandleResendImageResponse();
          HandleBeginResponse();
          break;
        case FotaProtocol.FotaRespCode.Yes:
          HandleResendImageResponse();
          HandleBeginResponse();
          break;
        case FotaProtocol.FotaRespCode.No:
          HandleRestartResponse();
          break;
      }
    }

    private void HandleFinishResponse(FotaProtocol.FotaRespCode finishResponse) {
      switch (finishResponse) {
        case FotaProtocol.FotaRespCode.Ok:
          updateSuccess = true; // Confirm.
          break;
        case FotaProtocol.FotaRespCode.No:
          HandleBeginResponse();
          break;
        case FotaProtocol.FotaRespCode.Reset:
          // Reset syncing and next cycle Begin will ask/reply appropriately.
          HandleResetImageResponse();
          break;
        case FotaProtocol.FotaRespCode.Invalid:
          HandleRestartResponse();
          break;
      }
    }

    /// <summary>
    /// AddressError propagates out of WaitForCompletion; Invalid restarts, and every other code
    /// commits and then restarts.
    /// </summary>
    private void HandleResumeResponse(FotaProtocol.FotaRespCode resumeResponse) {
      switch (resumeResponse) {
        case FotaProtocol.FotaRespCode.Invalid:
          HandleRestartResponse();
          break;
        case FotaProtocol.FotaRespCode.AddressError:
          throw new Exception("Address error during firmware update; Someone's memory regions are defined wrong!");
        case FotaProtocol.FotaRespCode.No:
          HandleResetImageResponse();
          break;
        default:
          HandleResetImageResponse();
          break;
      }
    }

    /// <summary>
    /// Resends each chunk whose bit is clear, setting that bit after sending, then sends the offset
    /// again; for example, clear bits 1 and 4 resend chunks 1 and 4.
    /// </summary>
    private void HandleContinueResponse(BitMap missingChunks) {
      while (!BitMapExtensions.AllBitsSet(missingChunks)) {
        uint index = BitMapExtensions.FindFirstClearBit(missingChunks);
        HandleResendChunksResponse((int)index);
        BitMapExtensions.SetBit(missingChunks, index);
        System.Threading.Thread.Sleep(50);
      }
      HandleBeginResponse();
    }

    private void HandleRestartResponse() {
      if (bootloaderVersion > 0) {
        // Dual bank uses 0x3E000/0x3F000 above version 1 and 0x1F000/0x1F800 at version 1, and
        // single bank uses 0 for both; for example, dual bank at version 2 gives start 0x3E000 and
        // metadata 0x3F000.
        uint derivedStartAddress = (uint)(isDualBankPresent ? (bootloaderVersion > 1 ? 0x3E000 : 0x1F000) : 0);
        uint derivedMetadataAddress = (uint)(isDualBankPresent ? (bootloaderVersion > 1 ? 0x3F000 : 0x1F800) : 0);
        // Caller-supplied addresses replace the derived ones, but only when dual bank is present.
        if( isDualBankPresent && metadataAddress != null ) {
          derivedStartAddress = metadataAddress.Value;
        }
        if( isDualBankPresent && shadowMetadataAddress != null ) {
          derivedMetadataAddress = shadowMetadataAddress.Value;
        }
        appRunner.SendImageWriteChunk(image, (uint)image.chunks.Count(), derivedStartAddress, derivedMetadataAddress);
      } else {
        // Bootloader version 0 instead gets a region command that carries only the dual-bank flag.
        appRunner.SendImageRegionCommand(image, (uint)image.chunks.Count(), isDualBankPresent);
      }
      Diagnostics2.Logger.Info("Waiting for Begin Confirmation");
      System.Threading.Thread.Sleep(200);
    }

    private void HandleBeginResponse() {
      appRunner.SendOffsetCommand(imageCrc32);
      Diagnostics2.Logger.Info("Waiting for Finish Confirmation");
      System.Threading.Thread.Sleep(500);
    }

    /// <summary>
    /// Sends every chunk in order with its index, pausing 50 ms between chunks.
    /// </summary>
    private void HandleResendImageResponse() {
      Diagnostics2.Logger.Info("Sending image");
      var iChunk = 0;
      foreach (var c in image.chunks){
        appRunner.SendDataBlock(iChunk++, c);
        System.Threading.Thread.Sleep(50);
      }
    }

    /// <summary>
    /// unsynced is an index into image.chunks, taken from the bitmap position in
    /// HandleContinueResponse.
    /// </summary>
    private void HandleResendChunksResponse(int unsynced) {
      appRunner.SendDataBlock(unsynced, image.chunks.ElementAt(unsynced));
    }

    private void HandleCommitRequest() {
      appRunner.SendCommitRequest();
    }

    /// <summary>
    /// Sends commit first and then the start command, for both the Finish Reset path and the Resume
    /// path.
    /// </summary>
    private void HandleResetImageResponse() {
      HandleCommitRequest();
      HandleRestartResponse();
    }
  }
