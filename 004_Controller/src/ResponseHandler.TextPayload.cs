public partial class ResponseHandler
{
    /// <summary>
    /// Selected for TextPayload payloads; the empty body leaves handling to subclasses.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, TextPayload response)
    {
    }
}
