public partial class ResponseHandler
{
    /// <summary>
    /// Selected for mnpsnfkbxs payloads; empty until a subclass overrides it.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, mnpsnfkbxs response)
    {
    }
}
