public partial class ResponseHandler
{
	/// <summary>
	/// Dispatch target for PayloadData payloads; does nothing by default.
	/// </summary>
	internal virtual void HandleResponse(ResponseHeader data, PayloadData response)
	{

	}
}
