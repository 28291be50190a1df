public partial class ResponseHandler
{
    /// <summary>
    /// Protected overload for LegacyResponse payloads; subclasses may override it; empty.
    /// </summary>
    protected virtual void HandleResponse(ResponseHeader header, LegacyResponse response)
    {
    }
}
