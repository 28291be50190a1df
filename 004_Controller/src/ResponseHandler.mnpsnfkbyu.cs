public partial class ResponseHandler
{
    /// <summary>
    /// Empty hook the dispatch picks for mnpsnfkbyu payloads.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkbyu response)
    {
    }
}
