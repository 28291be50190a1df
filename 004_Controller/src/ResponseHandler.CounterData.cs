public partial class ResponseHandler
{
    /// <summary>
    /// Chosen for CounterData payloads; empty, so the reply is ignored unless overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, CounterData response)
    {
    }
}
