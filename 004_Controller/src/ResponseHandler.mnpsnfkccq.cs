public partial class ResponseHandler
{
    /// <summary>
    /// Selected for mnpsnfkccq payloads; a no-op unless overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, mnpsnfkccq response)
    {
    }
}
