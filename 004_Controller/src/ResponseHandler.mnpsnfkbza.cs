public partial class ResponseHandler
{
    /// <summary>
    /// Selected for mnpsnfkbza payloads; ignores them unless overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkbza response)
    {
    }
}
