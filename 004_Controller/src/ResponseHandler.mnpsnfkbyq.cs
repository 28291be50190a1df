public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for mnpsnfkbyq payloads; empty until overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkbyq response)
    {
    }
}
