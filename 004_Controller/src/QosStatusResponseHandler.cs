/// <summary>
/// Stores the QoS status response in Details and marks the request successful. Details starts as a
/// new, empty record and can be written only from inside this handler.
/// </summary>
public class QosStatusResponseHandler : ResponseHandler
{
    private TKETRAPacketQosStatusResp details;
    public TKETRAPacketQosStatusResp Details
    {
        get
        {
            return details;
        }

        private set
        {
            details = value;
        }
    }

    public QosStatusResponseHandler() : base()
    {
        this.Details = new TKETRAPacketQosStatusResp();
    }

    internal override void HandleResponse(ResponseHeader header,
        TKETRAPacketQosStatusResp response)
    {
        this.Details = response;
        this.UpdateStatus(SuccessStatus);
    }
}
