public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for ProfileData payloads; override to act on them.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, ProfileData response)
    {
    }
}
