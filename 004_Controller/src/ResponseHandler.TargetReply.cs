public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for TargetReply payloads; empty by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, TargetReply response)
    {

    }
}
