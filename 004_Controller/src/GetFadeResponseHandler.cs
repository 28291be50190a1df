/// <summary>
/// Copies the TFade1D reply into Reply unchanged and reports success through UpdateStatus.
/// </summary>
public class GetFadeResponseHandler : ResponseHandler
{
    public TFade1D Reply;
    public GetFadeResponseHandler() : base()
    {
    }

    internal override void HandleResponse(ResponseHeader data,
        TFade1D response)
    {
        this.Reply = response;

        this.UpdateStatus(SuccessStatus);
    }
}
