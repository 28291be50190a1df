public partial class ResponseHandler
{
    /// <summary>
    /// Selected for TokenResponse payloads; empty unless a subclass overrides it.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, TokenResponse response)
    {
    }
}
