public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on LampStateReply payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, LampStateReply response)
    {
    }
}
