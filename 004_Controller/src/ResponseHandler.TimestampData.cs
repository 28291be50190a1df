public partial class ResponseHandler
{
    /// <summary>
    /// Chosen for TimestampData payloads; a no-op until overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, TimestampData response)
    {
    }
}
