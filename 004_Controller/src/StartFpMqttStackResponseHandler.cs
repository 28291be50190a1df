/// <summary>
/// Keeps the reply's active flag data in Result, sets IsStatusPending, then completes with success.
/// Result holds its default value until a reply arrives.
/// </summary>
public class StartFpMqttStackResponseHandler : ResponseHandler
{
    private ActiveFlagData result;
    public ActiveFlagData Result
    {
        get
        {
            return result;
        }

        private set
        {
            result = value;
        }
    }

    internal override void HandleResponse(ResponseHeader header, 
        ActiveFlagData response)
    {
        IsStatusPending = true;
        result = response;
        
        Complete2(SuccessStatus);
    }
}
