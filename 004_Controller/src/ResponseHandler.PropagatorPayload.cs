public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch lands here for PropagatorPayload payloads; empty by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, PropagatorPayload response)
    {
    }
}
