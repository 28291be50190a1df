public partial class ResponseHandler
{
    /// <summary>
    /// Empty hook picked for DescriptorResponse payloads; override to handle them.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, DescriptorResponse response)
    {
        
    }
}
