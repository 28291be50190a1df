public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for mnpsnfkccy payloads; empty by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkccy response)
    {
    }
}
