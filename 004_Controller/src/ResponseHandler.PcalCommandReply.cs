public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on PcalCommandReply payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, PcalCommandReply response)
    {
    }
}
