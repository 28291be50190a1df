public partial class ResponseHandler
{
    /// <summary>
    /// Selected at run time for DetailResponse payloads; does nothing by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, DetailResponse response)
    {
    }
}
