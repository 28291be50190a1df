public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for StatusReport payloads; ignores them unless overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, StatusReport response)
    {
        
    }
}
