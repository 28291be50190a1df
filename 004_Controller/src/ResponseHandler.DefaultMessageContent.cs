public partial class ResponseHandler
{
    /// <summary>
    /// Selected for DefaultMessageContent payloads; a no-op until a subclass overrides it.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, DefaultMessageContent response)
    {

    }
}
