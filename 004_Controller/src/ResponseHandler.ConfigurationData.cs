public partial class ResponseHandler
{
	/// <summary>
	/// Selected for ConfigurationData payloads; does nothing unless overridden in a subclass.
	/// </summary>
	internal virtual void HandleResponse(ResponseHeader header, ConfigurationData response)
	{

	}
}
