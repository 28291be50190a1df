public partial class ResponseHandler
{
    /// <summary>
    /// Empty hook the dispatch picks for mnpsnfkchh payloads.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkchh response)
    {

    }
}
