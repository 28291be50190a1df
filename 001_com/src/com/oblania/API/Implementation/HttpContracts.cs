namespace com.oblania.API.Implementation
{
	/// <summary>
	/// The SDK's HTTP request, base address with credentials, and response (HttpRequest, HttpRequester,
	/// HttpResponse); nothing calls a member through these types.
	/// </summary>
	internal interface IRequest
	{
	}

	internal interface IRequester
	{
	}

	internal interface IResponse
	{
	}
}
