public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for mnpsnfkbxi payloads; ignores them by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, mnpsnfkbxi response)
    {
    }
}
