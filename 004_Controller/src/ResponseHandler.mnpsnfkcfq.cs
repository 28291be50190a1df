public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for mnpsnfkcfq payloads; empty unless overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkcfq response)
    {

    }
}
