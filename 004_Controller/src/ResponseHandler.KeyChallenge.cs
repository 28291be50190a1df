public partial class ResponseHandler
{
    /// <summary>
    /// Chosen for KeyChallenge payloads; the empty body leaves handling to a subclass.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, KeyChallenge response)
    {
    }
}
