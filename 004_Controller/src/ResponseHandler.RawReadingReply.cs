public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on RawReadingReply payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, RawReadingReply response)
    {
    }
}
