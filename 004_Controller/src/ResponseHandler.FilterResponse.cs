public partial class ResponseHandler
{
    /// <summary>
    /// Chosen when the payload is a FilterResponse; a no-op until overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, FilterResponse response)
    {
    }
}
