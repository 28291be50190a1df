public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for mnpsnfkchq payloads; does nothing by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkchq response)
    {

    }
}
