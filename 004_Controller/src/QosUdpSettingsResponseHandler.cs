/// <summary>
/// Keeps the QoS UDP settings response in Record and reports success after replacing it. The
/// constructor sets Record to a new record so it has a value before any reply arrives.
/// </summary>
public class QosUdpSettingsResponseHandler : ResponseHandler
{
    private TKETRAPacketQosUdpSettingsResp qosUdpSettingsResponse;
    public TKETRAPacketQosUdpSettingsResp Record
    {
        get
        {
            return qosUdpSettingsResponse;
        }

        private set
        {
            qosUdpSettingsResponse = value;
        }
    }

    public QosUdpSettingsResponseHandler() : base()
    {
        this.Record = new TKETRAPacketQosUdpSettingsResp();
    }

    internal override void HandleResponse(ResponseHeader header,
        TKETRAPacketQosUdpSettingsResp response)
    {
        this.Record = response;
        
        this.UpdateStatus(SuccessStatus);
    }
}
