public partial class ResponseHandler
{
    /// <summary>
    /// Empty hook the dispatch picks for CalibrationData; override to use the data.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, CalibrationData response)
    {
    }
}
