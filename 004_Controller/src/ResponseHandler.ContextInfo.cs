public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch lands here for ContextInfo payloads; no action by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, ContextInfo response)
    {
    }
}
