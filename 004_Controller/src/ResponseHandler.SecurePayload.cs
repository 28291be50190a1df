public partial class ResponseHandler
{
    /// <summary>
    /// Selected for SecurePayload payloads; empty until a subclass overrides it.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, SecurePayload response)
    {
        
    }
}
