public partial class ResponseHandler
{
    /// <summary>
    /// Selected for RecordSet payloads; a no-op until overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, RecordSet response)
    {
    }
}
