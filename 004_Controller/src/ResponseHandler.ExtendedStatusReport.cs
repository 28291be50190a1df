public partial class ResponseHandler
{
	/// <summary>
	/// Dispatch target for ExtendedStatusReport payloads; empty by default.
	/// </summary>
	internal virtual void HandleResponse(ResponseHeader header, ExtendedStatusReport response)
	{

	}
}
