public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for mnpsnfkccb payloads; does nothing by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, mnpsnfkccb response)
    {
    }
}
