public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for mnpsnfkbxz payloads; ignores them by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, mnpsnfkbxz response)
    {
    }
}
