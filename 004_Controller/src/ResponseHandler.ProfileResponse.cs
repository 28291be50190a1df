public partial class ResponseHandler
{
    /// <summary>
    /// Selected for ProfileResponse payloads; does nothing unless overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, ProfileResponse response)
    {
    }
}
