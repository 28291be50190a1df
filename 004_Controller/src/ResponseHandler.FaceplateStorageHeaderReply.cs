public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on FaceplateStorageHeaderReply payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, FaceplateStorageHeaderReply response)
    {
    }
}
