public partial class ResponseHandler
{
    /// <summary>
    /// Chosen for RecordData2 payloads; empty unless a subclass overrides it.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, RecordData2 response)
    {
    }
}
