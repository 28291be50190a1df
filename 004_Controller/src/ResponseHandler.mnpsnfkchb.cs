public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for mnpsnfkchb payloads; ignores them by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkchb response)
    {
    }
}
