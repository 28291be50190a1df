public partial class ResponseHandler
{
    /// <summary>
    /// Empty hook the dispatch picks for ThresholdData payloads.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, ThresholdData response)
    {

    }
}
