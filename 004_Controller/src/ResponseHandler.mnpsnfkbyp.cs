public partial class ResponseHandler
{
    /// <summary>
    /// Chosen for mnpsnfkbyp payloads; does nothing by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkbyp response)
    {
    }
}
