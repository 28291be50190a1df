namespace Oblania.Controller.Response
{
/// <summary>
/// Base for replies that arrive in several messages. Each arriving message restarts the wait timer,
/// so the timeout bounds the gap between parts rather than the whole transfer.
/// </summary>
public class GenericMultiPartResponseHandler : GenericHandlerWithResponse
{
	protected void ResetTimeout()
	{
		// Stop comes before Start so the timer restarts from zero instead of keeping its elapsed
		// time.
		Stop();
		Start();
	}

	public override void HandleResponse(MessageHeader response)
	{
		// The timer is restarted before the typed handler runs, so a part that completes the reply
		// still restarts it just before completion is marked.
		ResetTimeout();
		base.HandleResponse(response);
	}
}
}
