public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for SampleData payloads; no action by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, SampleData response)
    {
    }
}
