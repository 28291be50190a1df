using System.Net;
using System.Net.Http;
using com.oblania.IoC;

namespace com.oblania.IoC
{
	/// <summary>
    /// Identifies a request parameter type
    /// </summary>
	public enum RequestParameterType
	{
		Cookie,
		GetOrPost,
		UrlSegment,
		HttpHeader,
		/// <summary>
		/// Sent as the request body rather than as a named parameter; the other kinds place a name
		/// and value pair.
		/// </summary>
		RequestBody,
		QueryString
	}
}
