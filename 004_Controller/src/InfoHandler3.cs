/*
 * Stores each SendNeuronOtpResp it receives in Info, which starts as an empty response, and
 * signals success status after each one.
 */
using Oblania.Controller.Response;

  public class InfoHandler3 : GenericHandlerWithResponse {
    private SendNeuronOtpResp sendNeuronOtpResponse ;
    public SendNeuronOtpResp Info {
      get
      {
        return sendNeuronOtpResponse;
      }
      private set
      {
        sendNeuronOtpResponse = value;
      }
    }

    public InfoHandler3() {
      Info = new SendNeuronOtpResp() ;
    }

    internal override void HandleResponse(MessageHeader header, SendNeuronOtpResp response) {
      Info = response;
      MarkResponseReceived(GenericHandler.SuccessStatus);
    }
  }
