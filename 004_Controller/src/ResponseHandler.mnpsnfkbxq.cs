public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for mnpsnfkbxq payloads; does nothing by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, mnpsnfkbxq response)
    {
    }
}
