public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on FaceplateReply payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, FaceplateReply response)
    {
    }
}
