public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for GuidResponse payloads; ignores them unless a subclass overrides it.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, GuidResponse response)
    {

    }
}
