public partial class ResponseHandler
{
    /// <summary>
    /// Selected for RawPayload payloads; ignores them unless overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, RawPayload response)
    {
    }
}
