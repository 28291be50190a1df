public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on ByteSequenceReply payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, ByteSequenceReply response)
    {
    }
}
