/*
 * Sends device requests and collects their replies. Each public method builds a payload through
 * MessageFactory, passes it to SendRequest with a fresh response object, and awaits that object.
 * The windowed lamp and keypad methods chain two exchanges and send the second only when the first
 * returns ks_ok. The status, GUID and chunked methods loop or retry on their own reply objects,
 * and the last three methods hand their work to SendPayloadAsync.
 */
using Window = Oblania.Controller.Window;
using Oblania.Generated;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

public partial class DeviceController : DeviceControllerBase, IDisposable {
    public async Task<AckResponse> SetLampStateWithWindowAsync(
      IMessage address, 
      ushort                           targetId, 
      Window                            lampArea, 
      Range                 firstBlock, 
      Range                  secondBlock, 
      IMessage                       sourceAddress, 
      ushort                           levelValue, 
      DeviceId        lampOptions, 
      ushort                        fadeTime, 
      ByteData lampState) {
      // All three checks run before anything is sent, so a bad window or range stops the call
      // before the lamp state changes.
      this.ValidateWindow(lampArea);
      this.ValidateRange(firstBlock);
      this.ValidateRange(secondBlock);
      // The target is addressed as the WiFi interface at index targetId, and every lamp-state
      // option is applied.
      AckResponse sendRequest = this.SetLampState(address, new ChannelAddress {
            Interface = ProtocolEnums.InterfaceType.io_type_wifi,
            Index = targetId }, sourceAddress, levelValue, lampOptions, fadeTime, lampState, ProtocolEnums.SetLampStateOptions.All);
      await sendRequest;
      // If the first exchange fails, the window request is skipped, and the caller gets a new
      // AckResponse that carries only the failed status.
      if (sendRequest.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.ks_ok) {
        Logger.Instance.Write(StringTable.Resolve(29495), new object[0]);
        return new AckResponse(sendRequest.Status);
      }
      AckResponse ackRequest = new AckResponse();
      Packet2 ackPayload = MessageFactory.CreateWindowRequest(address, targetId, lampArea, firstBlock, secondBlock, this.Config);
      // The window request gets its own longer timeout, separate from the first exchange.
      ackRequest.SetCustomTimeout(10000);
      this.SendRequest(address, ackPayload, ackRequest);
      await ackRequest;
      return ackRequest;
    }

    public async Task<AckResponse> SendKeypadCommandWithWindowAsync(
      IMessage address, 
      ushort                           targetId, 
      Window                            lampArea, 
      Range                 firstBlock, 
      Range                  secondBlock, 
      IMessage                       sourceAddress, 
      ProtocolEnums.TKeypadCommand            command, 
      int                           commandIndex) {
      this.ValidateWindow(lampArea);
      this.ValidateRange(firstBlock);
      this.ValidateRange(secondBlock);
      // This follows the same two-step order as SetLampStateWithWindowAsync, except that the first
      // step is a keypad command instead of a lamp state.
      AckResponse sendRequest = this.SendKeypadCommand(address, new ChannelAddress {
            Interface = ProtocolEnums.InterfaceType.io_type_wifi,
            Index = targetId }, sourceAddress, command, commandIndex);
      await sendRequest;
      if (sendRequest.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.ks_ok) {
        Logger.Instance.Write(StringTable.Resolve(29495), new object[0]);
        return new AckResponse(sendRequest.Status);
      }
      AckResponse ackRequest = new AckResponse();
      Packet2 ackPayload = MessageFactory.CreateWindowRequest(address, targetId, lampArea, firstBlock, secondBlock, this.Config);
      ackRequest.SetCustomTimeout(10000);
      this.SendRequest(address, ackPayload, ackRequest);
      await ackRequest;
      return ackRequest;
    }

    public async Task<ResponseAssembler> FetchStatusAsync(
      RoutedMessage     address, 
      ResponseAssembler previous) {
      ResponseAssembler request;
      // When previous is given, its state is copied and no new status request is sent, so the call
      // only follows up on the parts that are still missing.
      if (previous != null) {
        request = new ResponseAssembler(previous);
      } else {
        request = new ResponseAssembler();
      }
      request.SetCustomTimeout(6000);
      if (previous == null) {
        Packet2 statusPayload = MessageFactory.CreateStatusRequest(address, this.Config);
        this.SendRequest(address, statusPayload, request);
        await request;
      }
      // Because && binds tighter than ||, a fresh request that returns ks_ok is returned at once
      // even if parts are missing. Otherwise the call returns when nothing is missing or no
      // retries remain. For example, with previous holding 2 missing parts and RetriesLeft at 1,
      // one follow-up asks for those 2 parts.
      if (request.Status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.ks_ok && previous == null || (request.GetMissing().Count == 0 || request.RetriesLeft <= 0)) {
        return request;
      }
      Logger.Instance.Write(StringTable.Resolve(29151) + request.GetMissing().Count, new object[0]);
      Packet2 resultPayload = MessageFactory.CreateFollowUpRequest(address, request.GetMissing(), this.Config);
      // Only one follow-up round runs per call. Passing the result back in as previous starts
      // another round.
      ResponseAssembler nextRequest = new ResponseAssembler(request);
      this.SendRequest(address, resultPayload, nextRequest);
      await nextRequest;
      return nextRequest;
    }

    public async Task<AckResponse> SendGuidBatchesAsync(
      RoutedMessage    address, 
      List<Guid> guidIds) {
      AckResponse batchRequest = new AckResponse();
      // An empty list skips the loop, so this already completed ok response is returned without
      // sending anything.
      if (guidIds.Count == 0) {
        batchRequest.Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.ks_ok, (ushort)0));
      }
      for (int batchOffset = 0; batchOffset < guidIds.Count; batchOffset += 3) {
        // The long arithmetic keeps batchOffset + 3 from overflowing. For example, 7 GUIDs give
        // offsets 0, 3 and 6. At offset 6, 6 + 3 > 7, so the last batch holds 1 GUID.
        bool isFinalBatch = (long)batchOffset + 3L > (long)guidIds.Count;
        int batchCount = isFinalBatch ? guidIds.Count - batchOffset : 3;
        Packet2 batchPayload = MessageFactory.CreateGuidBatchRequest(address, guidIds.GetRange(batchOffset, batchCount), this.Config);
        // Each batch gets its own response object, so the status reflects the last batch
        // sent; the loop stops at the first batch that is not ok.
        batchRequest = new AckResponse();
        this.SendRequest(address, batchPayload, batchRequest);
        await batchRequest;
        if (batchRequest.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.ks_ok) {
          return batchRequest;
        }
      }
      return batchRequest;
    }

    public async Task<StatusHandler> SendInstructionGroupChunkedAsync(
            RoutedMessage address, 
            Address  target, 
            InstructionGroup contentSource) {
      StatusHandler response = new StatusHandler();
      // The factory splits the serialized group into packets. They are sent one at a time, and
      // each gets a fresh handler, so the result reflects the last packet sent.
      List<Packet2> contentItems = MessageFactory.CreateContentPackets(address, target, ProtocolEnums.ContentType.Instructions, contentSource.ToBytes(), this.Config);
      foreach (Packet2 currentItem in contentItems) {
        response = new StatusHandler();
        response.SetCustomTimeout(8000);
        this.SendRequest(address, currentItem, response);
        await response;
        // The first packet that fails ends the loop, and the remaining packets are not sent. If
        // the factory returns no packets, the handler created above is returned without ever being
        // sent.
        if (response.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.ks_ok) {
          return response;
        }
      }
      return response;
    }

    public async Task<StatusHandler> SendInstructionGroupAsync(
            IMessage address, 
            Address  target, 
            InstructionGroup contentSource) {
      // Unlike the chunked version, this routes by target.Channel and target.Device and leaves the
      // packet splitting to SendPayloadAsync.
      return await this.SendPayloadAsync(address, target.Channel, target.Device, contentSource.ToBytes(), ProtocolEnums.ContentType.Instructions);
    }

    public async Task<StatusHandler> SendPairInstructionAsync(
            IMessage address, 
            Address  target, 
            PairInstruction contentSource) {
      // This differs from SendInstructionGroupAsync only in the payload type and the Pairs content
      // tag.
      return await this.SendPayloadAsync(address, target.Channel, target.Device, contentSource.ToBytes(), ProtocolEnums.ContentType.Pairs);
    }

    public async Task<StatusHandler> SendTextAsync(
            IMessage address, 
            Address  target, 
            TextBody contentSource) {
      // Text bodies use the same SendPayloadAsync path, tagged as Text.
      return await this.SendPayloadAsync(address, target.Channel, target.Device, contentSource.ToBytes(), ProtocolEnums.ContentType.Text);
    }
}
