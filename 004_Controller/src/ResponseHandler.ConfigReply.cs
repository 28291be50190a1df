public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on ConfigReply payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, ConfigReply response)
    {
    }
}
