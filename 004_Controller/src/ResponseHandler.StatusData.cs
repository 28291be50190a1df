public partial class ResponseHandler
{
    /// <summary>
    /// Selected for StatusData payloads; a no-op by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, StatusData response)
    {
    }
}
