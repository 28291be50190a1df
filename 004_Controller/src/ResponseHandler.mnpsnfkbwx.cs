public partial class ResponseHandler
{
    /// <summary>
    /// Chosen for mnpsnfkbwx payloads; does nothing by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkbwx response)
    {

    }
}
