public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for SignatureData payloads; empty unless overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, SignatureData response)
    {
    }
}
