/// <summary>
/// Stores the with-params start reply in Update by writing the backing field directly.
/// IsStatusPending is set first, so the flag is already set by the time Complete2 runs with
/// success.
/// </summary>
public class StartFpMqttStackWithParamsResponseHandler : ResponseHandler
{
    private TStartFpMqttStackWithParamsResponse startFpMqttStackWithParamsResponse;
    public TStartFpMqttStackWithParamsResponse Update
    {
        get
        {
            return startFpMqttStackWithParamsResponse;
        }

        private set
        {
            startFpMqttStackWithParamsResponse = value;
        }
    }

    internal override void HandleResponse(ResponseHeader header, 
        TStartFpMqttStackWithParamsResponse response)
    {
        IsStatusPending = true;
        startFpMqttStackWithParamsResponse = response;

        Complete2(SuccessStatus);
    }
}
