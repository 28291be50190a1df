public partial class ResponseHandler
{
    /// <summary>
    /// Empty hook the dispatch picks for LimitsData payloads.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, LimitsData response)
    {
    }
}
