/// <summary>
/// Stores an MQTT stack start-with-id response and sets IsStatusPending before completing with
/// success. Report has no constructor default, so it is unset until a reply arrives.
/// </summary>
public class ReportHandler2 : ResponseHandler
{
    private TStartFpMqttStackWithIdResponse startFpMqttStackWithIdResponse;
    public TStartFpMqttStackWithIdResponse Report
    {
        get
        {
            return startFpMqttStackWithIdResponse;
        }

        private set
        {
            startFpMqttStackWithIdResponse = value;
        }
    }

    internal override void HandleResponse(ResponseHeader header, 
        TStartFpMqttStackWithIdResponse response)
    {
        IsStatusPending = true;
        startFpMqttStackWithIdResponse = response;

        Complete2(SuccessStatus);
    }
}
