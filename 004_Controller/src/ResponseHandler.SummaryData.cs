public partial class ResponseHandler
{
    /// <summary>
    /// Chosen for SummaryData payloads; does nothing unless a subclass overrides it.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, SummaryData response)
    {
    }
}
