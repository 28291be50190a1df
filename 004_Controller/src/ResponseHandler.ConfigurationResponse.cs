public partial class ResponseHandler
{
    /// <summary>
    /// Empty hook chosen at run time for ConfigurationResponse payloads.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, ConfigurationResponse response)
    {
    }
}
