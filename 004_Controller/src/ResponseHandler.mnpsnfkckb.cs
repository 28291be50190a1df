public partial class ResponseHandler
{
	/// <summary>
	/// Selected for mnpsnfkckb payloads; does nothing unless overridden.
	/// </summary>
	internal virtual void HandleResponse(ResponseHeader header, mnpsnfkckb response)
	{

	}
}
