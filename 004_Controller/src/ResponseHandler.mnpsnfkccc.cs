public partial class ResponseHandler
{
    /// <summary>
    /// Selected for mnpsnfkccc payloads; empty unless overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, mnpsnfkccc response)
    {
    }
}
