public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch lands here for ErrorData payloads; the empty body ignores them.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, ErrorData response)
    {
        
    }
}
