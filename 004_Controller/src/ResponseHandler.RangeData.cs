public partial class ResponseHandler
{
    /// <summary>
    /// Chosen for RangeData payloads; a no-op until a subclass overrides it.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, RangeData response)
    {
    }
}
