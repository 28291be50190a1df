public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on SettingsReply payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, SettingsReply response)
    {
    }
}
