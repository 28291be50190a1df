public partial class ResponseHandler
{
    /// <summary>
    /// Empty hook the dispatch picks for RecordPayload payloads.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, RecordPayload response)
    {
    }
}
