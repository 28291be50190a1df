/*
 * Declares an HTTP client contract: an IHttpRequestSpec gives method, path and parameters, each a
 * name, value and RequestParameterType, and IHttpClientService sends it with its BaseUrl, user
 * agent and token, returning an IHttpResponse with status, body and Error.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using com.oblania.IoC;

/// <summary>Describes a single HTTP request</summary>
public interface IHttpRequestSpec
{
	HttpMethod Method { get; set; }

	String Path { get; set; }

	void AddParameter(String name, String value, RequestParameterType parameterType = RequestParameterType.GetOrPost);

	List<Tuple<String, String, RequestParameterType>> Parameters { get; set; }
}

/// <summary>Sends HTTP requests to a base address</summary>
public interface IHttpClientService
{
	String BaseUrl { get; set; }

	String UserAgent { get; set; }

	String AuthToken { get; set; }

	/// <summary>
	/// The token has no default, so callers must pass one, CancellationToken.None if they never
	/// cancel; timeout defaults to null.
	/// </summary>
	Task<IHttpResponse> SendAsync
		( IHttpRequestSpec request
		, CancellationToken cancellationToken
		, Int32? timeout = null);
}

/// <summary>Result of an HTTP request</summary>
public interface IHttpResponse
{
	HttpStatusCode StatusCode { get; set; }

	String Body { get; set; }

	Exception Error { get; set; }
}
