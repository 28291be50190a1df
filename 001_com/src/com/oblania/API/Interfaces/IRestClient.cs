namespace com.oblania.API.Interfaces
{
    /// <summary>
    /// The hub SDK's REST client: 002's HTTP client service (SendAsync to a base address with an
    /// auth token).
    /// </summary>
    public interface IRestClient : IHttpClientService
    {
    }

    /// <summary>A request of the hub SDK: 002's HTTP request (method, path, parameters).</summary>
    public interface IRestRequest : IHttpRequestSpec
    {
    }

    /// <summary>A response of the hub SDK: 002's HTTP response (status code, body, error).</summary>
    public interface IRestResponse : IHttpResponse
    {
    }
}
