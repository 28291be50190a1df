/*
 * Holds the most recent ResultResp received, which starts as an empty ResultResp, and marks
 * success status through MarkResponseReceived.
 */
using Oblania.Controller.Response;

  public class ResultHandler2 : GenericHandlerWithResponse {
    private ResultResp _ResultResp;
    public ResultResp Result {
      get { return _ResultResp; }
      private set { _ResultResp = value; }
    }
    public ResultHandler2() {
      Result = new ResultResp();
    }

    internal override void HandleResponse(MessageHeader header, ResultResp response) {
      Result = response;
      MarkResponseReceived(GenericHandler.SuccessStatus);
    }
  }
