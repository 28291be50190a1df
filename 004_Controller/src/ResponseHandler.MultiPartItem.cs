public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on MultiPartItem payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, MultiPartItem response)
    {

    }
}
