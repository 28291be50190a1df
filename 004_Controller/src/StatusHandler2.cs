/*
 * Saves the latest IsOtpLoadedResp as Status6 and sets IsReady only when its loaded field equals
 * 1, then reports success.
 */
using Oblania.Controller.Response;

  public class StatusHandler2 : GenericHandlerWithResponse {
    private bool _boolOtpLoaded;
    private IsOtpLoadedResp _IsOtpLoadedResp;
    public bool IsReady {
      get { return _boolOtpLoaded; }
      private set { _boolOtpLoaded = value; }
    }
    public IsOtpLoadedResp Status6 {
      get { return _IsOtpLoadedResp; }
      private set { _IsOtpLoadedResp = value; }
    }
    public StatusHandler2() {
      IsReady = false;
    }

    internal override void HandleResponse(MessageHeader header, IsOtpLoadedResp response) {
      Status6 = response;
      // Any other value, such as 0 or 2, leaves IsReady false even though the reply is still
      // marked successful.
      IsReady = response.loaded == 1;
      MarkResponseReceived(GenericHandler.SuccessStatus);
    }
  }
