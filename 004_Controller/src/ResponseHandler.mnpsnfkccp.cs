public partial class ResponseHandler
{
    /// <summary>
    /// Empty hook the dispatch picks for mnpsnfkccp payloads.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkccp response)
    {
    }
}
