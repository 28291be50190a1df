/*
 * Defines an exception that can carry the HTTP status code and the full RestSharp response of a
 * failed remote call.
 */
using System;
using System.Net;
using RestSharp;

/// <summary>
/// An exception thrown by the Remote Service if anything goes wrong.
/// </summary>
public class ApiException : Exception
{
    private HttpStatusCode _httpCode;
    private IRestResponse _response;

    public HttpStatusCode StatusCode
    {
        get { return _httpCode; }
        set { _httpCode = value; }
    }

    public IRestResponse Response
    {
        get { return this._response; }
        private set { this._response = value; }
    }

    public ApiException()
    {
    }

    public ApiException(string message)
        : base(message)
    {
    }

    /// <summary>
    /// Reads the status code from the response, so the response must not be null.
    /// </summary>
    public ApiException(IRestResponse response)
    {
        this.Response = response;
        this.StatusCode = response.StatusCode;
    }
}
