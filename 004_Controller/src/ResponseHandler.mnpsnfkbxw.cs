public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for mnpsnfkbxw payloads; empty by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, mnpsnfkbxw response)
    {
    }
}
