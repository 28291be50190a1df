public partial class ResponseHandler
{
    /// <summary>
    /// Selected when the payload is a PayloadResponse; empty unless overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, PayloadResponse response)
    {
    }
}
