public partial class ResponseHandler
{
    /// <summary>
    /// Runs for ColorPrimaries payloads; the body is empty, so nothing happens by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, ColorPrimaries response)
    {

    }
}
