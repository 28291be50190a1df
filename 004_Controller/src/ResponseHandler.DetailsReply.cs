public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on DetailsReply payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, DetailsReply response)
    {

    }
}
