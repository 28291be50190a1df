/// <summary>
/// Response handler for the resume data.
/// </summary>
public class PayloadHandler : ResponseHandler
{
    /// <summary>
    /// Starts as an empty value, so it is never null before a reply arrives.
    /// </summary>
    public TResumeData Payload = new TResumeData();
    public PayloadHandler() : base()
    {
    }

    internal override void HandleResponse(ResponseHeader header,
       TResumeData response)
    {
        this.Payload = response;

        this.UpdateStatus(SuccessStatus);
    }
}
