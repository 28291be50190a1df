public partial class ResponseHandler
{
	/// <summary>
	/// Dispatch target for mnpsnfkcin payloads; a no-op by default.
	/// </summary>
	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkcin response)
	{
	}
}
