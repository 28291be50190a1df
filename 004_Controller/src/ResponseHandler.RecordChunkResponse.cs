public partial class ResponseHandler
{
    /// <summary>
    /// Protected overload for RecordChunkResponse payloads, overridable only in subclasses; empty.
    /// </summary>
    protected virtual void HandleResponse(ResponseHeader header, RecordChunkResponse response)
    {
    }
}
