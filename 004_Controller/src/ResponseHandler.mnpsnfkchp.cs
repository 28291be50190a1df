public partial class ResponseHandler
{
    /// <summary>
    /// Selected for mnpsnfkchp payloads; empty unless a subclass overrides it.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkchp response)
    {
    }
}
