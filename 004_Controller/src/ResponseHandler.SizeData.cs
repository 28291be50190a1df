public partial class ResponseHandler
{
	/// <summary>
	/// Empty hook picked for SizeData payloads; override to handle them.
	/// </summary>
	internal virtual void HandleResponse(ResponseHeader header, SizeData response)
	{
	}
}
