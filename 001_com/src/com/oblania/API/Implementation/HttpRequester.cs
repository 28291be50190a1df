/*
 * Carries a base URL and a user name and password pair, with no behaviour.
 */
namespace com.oblania.API.Implementation
{
	internal class HttpRequester : IRequester
	{
		public HttpRequester()
		{
		}

		public string BaseUrl { get; set; }

		public string UserName { get; set; }

		public string Password { get; set; }
	}
}
