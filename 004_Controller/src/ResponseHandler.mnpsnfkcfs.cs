public partial class ResponseHandler
{
    /// <summary>
    /// Selected for mnpsnfkcfs payloads; does nothing by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkcfs response)
    {
    }
}
