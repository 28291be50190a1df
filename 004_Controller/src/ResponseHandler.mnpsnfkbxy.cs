public partial class ResponseHandler
{
    /// <summary>
    /// Selected for mnpsnfkbxy payloads; does nothing unless overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, mnpsnfkbxy response)
    {
    }
}
