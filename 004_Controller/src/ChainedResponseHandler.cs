/// <summary>
/// Base for handlers whose reply comes in several parts; the timer is restarted as each part comes
/// in.
/// </summary>
public class ChainedResponseHandler : ResponseHandler {
    /// <summary>
    /// Stops and restarts the timer. Called once when a response is handled.
    /// </summary>
    protected void ClearPending() {
        Stop();
        Start();
    }
    /// <summary>
    /// Restarts the timer, then handles the response as the base handler does.
    /// </summary>
    /// <param name="response"></param>
    public override void HandleResponse(ResponseHeader response)
    {
        // Restarts the timer first so that handling a part does not run into the previous timeout.
        ClearPending();
        base.HandleResponse(response);
    }
}
