/// <summary>
/// Replaces Configuration with the QoS buffer level response and reports success. Configuration
/// starts as a new record, so readers see a value before any reply, and only this handler can set
/// it.
/// </summary>
public class QosBufferLevelResponseHandler : ResponseHandler
{
    private TKETRAPacketQosBufferLevelResp configuration;
    public TKETRAPacketQosBufferLevelResp Configuration
    {
        get
        {
            return configuration;
        }

        private set
        {
            configuration = value;
        }
    }

    public QosBufferLevelResponseHandler() : base()
    {
        this.Configuration = new TKETRAPacketQosBufferLevelResp();
    }

    internal override void HandleResponse(ResponseHeader header,
        TKETRAPacketQosBufferLevelResp response)
    {
        this.Configuration = response;
        this.UpdateStatus(SuccessStatus);
    }
}
