/// <summary>
/// Passes the status carried in the reply straight through as the handler's status.
/// </summary>
public class PassThroughHandler : ResponseHandler
{
    internal override void HandleResponse(ResponseHeader header, PassThroughStatusReply response)
    {
        UpdateStatus(response.Status);
    }
}
