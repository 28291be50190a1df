public partial class ResponseHandler
{
    /// <summary>
    /// Empty hook for OptionsData payloads picked at run time.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, OptionsData response)
    {
    }
}
