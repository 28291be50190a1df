public partial class ResponseHandler
{
    /// <summary>
    /// Protected overload for StatusReport2 payloads, reachable only from subclasses; empty.
    /// </summary>
    protected virtual void HandleResponse(ResponseHeader header, StatusReport2 response)
    {
    }
}
