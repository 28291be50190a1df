public partial class ResponseHandler
{
    /// <summary>
    /// Empty hook picked for ProfileData2 payloads; no action by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, ProfileData2 response)
    {
    }
}
