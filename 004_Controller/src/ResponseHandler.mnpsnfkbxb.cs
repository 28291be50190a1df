public partial class ResponseHandler
{
    /// <summary>
    /// Selected for mnpsnfkbxb payloads; a no-op until a subclass overrides it.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkbxb response)
    {
    }
}
