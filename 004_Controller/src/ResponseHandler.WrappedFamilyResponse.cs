public partial class ResponseHandler
{
	/// <summary>
	/// Chosen for WrappedFamilyResponse payloads; ignores them by default.
	/// </summary>
	internal virtual void HandleResponse(ResponseHeader data, WrappedFamilyResponse response)
	{

	}
}
