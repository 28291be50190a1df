public partial class ResponseHandler
{
	/// <summary>
	/// Chosen for SessionResponse payloads; does nothing by default.
	/// </summary>
	internal virtual void HandleResponse(ResponseHeader header, SessionResponse response)
	{

	}
}
