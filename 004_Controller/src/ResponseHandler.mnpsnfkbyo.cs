public partial class ResponseHandler
{
    /// <summary>
    /// Selected for mnpsnfkbyo payloads; empty unless overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkbyo response)
    {
    }
}
