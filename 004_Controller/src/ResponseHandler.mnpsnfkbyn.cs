public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for mnpsnfkbyn payloads; a no-op by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkbyn response)
    {
    }
}
