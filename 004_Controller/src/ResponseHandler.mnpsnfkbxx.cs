public partial class ResponseHandler
{
    /// <summary>
    /// Empty hook the dispatch picks for mnpsnfkbxx payloads.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, mnpsnfkbxx response)
    {
    }
}
