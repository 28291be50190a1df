public partial class ResponseHandler
{
    /// <summary>
    /// Empty hook for ResultPayload payloads selected at run time.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, ResultPayload response)
    {
    }
}
