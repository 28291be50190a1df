/// <summary>
/// Keeps the fade data response in Acknowledgement, which holds its default value until a response
/// arrives, then reports success.
/// </summary>
public class GetFadeDataResponseHandler : ResponseHandler
{
    public TFadeData Acknowledgement;
    public GetFadeDataResponseHandler() : base()
    {
    }

    internal override void HandleResponse(ResponseHeader data,
        TFadeData response)
    {
        this.Acknowledgement = response;

        this.UpdateStatus(SuccessStatus);
    }
}
