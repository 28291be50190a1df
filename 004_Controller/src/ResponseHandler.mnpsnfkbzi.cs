public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for mnpsnfkbzi payloads; empty by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkbzi response)
    {
    }
}
