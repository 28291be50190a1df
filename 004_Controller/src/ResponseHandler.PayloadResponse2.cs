public partial class ResponseHandler
{
    /// <summary>
    /// Chosen for PayloadResponse2 payloads; the empty body ignores them.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, PayloadResponse2 response)
    {
        
    }
}
