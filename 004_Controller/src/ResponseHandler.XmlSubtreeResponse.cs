public partial class ResponseHandler
{
	/// <summary>
	/// Empty hook for XmlSubtreeResponse payloads selected at run time.
	/// </summary>
	internal virtual void HandleResponse(ResponseHeader header, XmlSubtreeResponse response)
	{
	}
}
