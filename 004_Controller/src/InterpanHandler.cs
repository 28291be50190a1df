/*
 * Passes each InterpanAck's own ackType on as the received status, instead of a fixed success.
 */
using Oblania.Controller.Response;

  public class InterpanHandler : InterpanHandlerWithResponse {
    internal override void HandleResponse(MessageHeader header, InterpanAck response) {
      MarkResponseReceived(response.ackType);
    }
  }
