/*
 * Stores each DetailsResp that arrives in Details, starting from an empty DetailsResp, and reports
 * success status through MarkResponseReceived each time.
 */
using Oblania.Controller.Response;

  public class DetailsHandler5 : GenericHandlerWithResponse {
    private DetailsResp _DetailsResp;
    public DetailsResp Details {
      get { return _DetailsResp; }
      private set { _DetailsResp = value; }
    }
    public DetailsHandler5() {
      Details = new DetailsResp();
    }

    internal override void HandleResponse(MessageHeader header, DetailsResp response) {
      Details = response;
      MarkResponseReceived(GenericHandler.SuccessStatus);
    }
  }
