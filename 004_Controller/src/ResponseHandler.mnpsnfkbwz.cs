public partial class ResponseHandler
{
    /// <summary>
    /// Empty hook the dispatch picks for mnpsnfkbwz payloads.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkbwz response)
    {

    }
}
