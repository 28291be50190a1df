public partial class ResponseHandler
{
	/// <summary>
	/// Dispatch target for WrappedTargetResponse payloads; empty until overridden.
	/// </summary>
	internal virtual void HandleResponse(ResponseHeader header, WrappedTargetResponse response)
	{

	}
}
