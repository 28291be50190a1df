public partial class ResponseHandler
{
	/// <summary>
	/// Dispatch target for ToggleData payloads; does nothing by default.
	/// </summary>
	internal virtual void HandleResponse(ResponseHeader header, ToggleData response)
	{

	}
}
