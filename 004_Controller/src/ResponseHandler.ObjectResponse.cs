public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for ObjectResponse payloads; empty, so they are ignored.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, ObjectResponse response)
    {
    }
}
