public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on ProfileReply payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, ProfileReply response)
    {
        
    }
}
