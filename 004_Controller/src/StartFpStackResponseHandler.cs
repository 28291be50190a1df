/// <summary>
/// Sets IsStatusPending, records the active flag reply in Outcome and derives IsAvailable from it,
/// then completes with success.
/// </summary>
public class StartFpStackResponseHandler : ResponseHandler
{
    private bool isAvailable;
    private ActiveFlagData outcome;

    public bool IsAvailable
    {
        get
        {
            return isAvailable;
        }

        private set
        {
            isAvailable = value;
        }
    }

    public ActiveFlagData Outcome
    {
        get
        {
            return outcome;
        }

        private set
        {
            outcome = value;
        }
    }

    public StartFpStackResponseHandler()
    {
        this.IsAvailable = false;
    }

    internal override void HandleResponse(ResponseHeader header, 
        ActiveFlagData response)
    {
        IsStatusPending = true;
        Outcome = response;
        // Any nonzero activeFlag, such as 1 or 255, makes IsAvailable true. Only 0 gives false,
        // which is also the value before any reply arrives.
        IsAvailable = !(response.activeFlag == 0);

        Complete2(SuccessStatus);
    }
}
