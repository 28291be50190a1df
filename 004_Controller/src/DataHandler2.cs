/*
 * Keeps the latest DataResp received, starting from an empty DataResp, and marks the response as
 * received with success status.
 */
using Oblania.Controller.Response;

  public class DataHandler2 : GenericHandlerWithResponse {
    private DataResp _DataResp;
    public DataResp Data {
      get { return _DataResp; }
      private set { _DataResp = value; }
    }
    public DataHandler2() {
      Data = new DataResp();
    }

    internal override void HandleResponse(MessageHeader header, DataResp response) {
      Data = response;
      MarkResponseReceived(GenericHandler.SuccessStatus);
    }
  }
