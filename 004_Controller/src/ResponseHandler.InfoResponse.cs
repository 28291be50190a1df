public partial class ResponseHandler
{
    /// <summary>
    /// Selected for InfoResponse payloads; empty, so no action by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, InfoResponse response)
    {
    }
}
