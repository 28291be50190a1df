using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using com.oblania.API.Implementation.Entities;

using com.oblania.IoC;

using Newtonsoft.Json;

using Sync = Oblania.Sync;

namespace com.oblania.API.Implementation
{
    public class OblaniaSyncResponse<T>
    {
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("error")]
        public string Error { get; set; }

        [JsonProperty("content")]
        public T Content { get; set; }

        /// <summary>
        /// Carries no JsonProperty, so it is filled by the client after deserializing rather than
        /// from the reply body.
        /// </summary>
        public IRestResponse RestResponse { get; set; }
    }

    public class OblaniaSyncResponse
    {
        [JsonProperty("success")]
        public bool Success { get; set; }
        [JsonProperty("error")]
        public string Error { get; set; }

        public IRestResponse RestResponse { get; set; }
    }

    public class OblaniaSyncCloudKeys
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        [JsonProperty("expires_in")]
        public string Expires { get; set; }
    }

    public abstract class OblaniaSyncRestClient
    {
        #region Fields
        /// <summary>
        /// Replaced by every SetEndpoint call.
        /// </summary>
        public string BearerToken;
        public string APIVersion;
        public string ResourceDomain;

        public Sync.Endpoint RestEndpoint;

        protected IRestClient restClient;
        protected OblaniaSyncRestClientRequestFactory requestFactory;

        private JsonSerializerSettings jsonConvertOptions;
        #endregion Fields

        protected OblaniaSyncRestClient(Sync.Endpoint endpoint = Sync.Endpoint.Production)
        {
            SetEndpoint(endpoint);
        }

        //Utility methods to make the methods below more concise
        protected void SetEndpoint(Sync.Endpoint endpoint)
        {
            RestEndpoint = endpoint;

            //Use the appropriate RepAPI endpoint
            switch (endpoint)
            {
                // Test and Production set domain, version and token together; keep the three in
                // step when adding a server.
                case Sync.Endpoint.Test:
                    ResourceDomain = "https://api-test.sync.example/rep";
                    APIVersion = "v1.2.0";
                    BearerToken = "<TEST_BEARER_TOKEN>";
                    break;
                case Sync.Endpoint.Production:
                    ResourceDomain = "https://api.sync.example/rep";
                    APIVersion = "v1.2.0";
                    BearerToken = "<PRODUCTION_BEARER_TOKEN>";
                    break;
                // An unknown endpoint blanks the domain and version but leaves BearerToken from
                // any earlier call, and that token is still handed to the new client below.
                default:
                    APIVersion = "";
                    ResourceDomain = "";
                    break;
            }
            //Make a new client and hand it the bearer token
            restClient = DependencyFactory.CreateRestClient(DependencyFactory.RestServerType.OblaniaSync);
            restClient.BearerToken = BearerToken;

            //Create the request factory so we can make requests
            requestFactory = new OblaniaSyncRestClientRequestFactory(APIVersion);

            jsonConvertOptions = new JsonSerializerSettings();
            // Replace makes deserialization build fresh collections and objects instead of merging
            // into ones the constructor already made.
            jsonConvertOptions.ObjectCreationHandling = ObjectCreationHandling.Replace;
        }

        protected async Task<IRestResponse> ExecuteAsync(IRestRequest request, CancellationToken token)
        {
            // Fails fast before any network work when the token is already cancelled.
            token.ThrowIfCancellationRequested();
            return await restClient.ExecuteAsync(request, token);
        }

        public async Task<OblaniaSyncResponse> Post(IRestRequest request, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            var response = await restClient.ExecuteAsync(request, token);

            // Any status other than 200 throws, including other 2xx codes; the message is the
            // response's ToString.
            if (response.StatusCode != HttpStatusCode.OK)
            {
                throw new OblaniaSyncException(response.ToString());
            }

            //We need to deserialize the JSON
            var str = response.Content;
            // A null or empty body deserializes to null, and the next line then throws
            // NullReferenceException.
            var ksResponse = JsonConvert.DeserializeObject<OblaniaSyncResponse>(str, jsonConvertOptions);

            ksResponse.RestResponse = response;
            return ksResponse;
        }

        /// <summary>
        /// Unlike Post, only a 401 throws here; other error statuses are still deserialized and
        /// returned.
        /// </summary>
        public async Task<T> Get<T>(IRestRequest request, CancellationToken token, int? timeoutOverride = null) where T : new()
        {
            token.ThrowIfCancellationRequested();
            //Poke the rest request.
            var response = await restClient.ExecuteAsync(request, token, timeoutOverride);

            if ((int)response.StatusCode == 401)
            {
                throw new UnauthorizedTokenException("Unauthorized Access Token " + response.Content);
            }

            //We need to deserialize the JSON
            var str = response.Content;
            // Returns default(T) (null for classes) when the body is empty.
            var ret = JsonConvert.DeserializeObject<T>(str, jsonConvertOptions);

            return ret;
        }
    }

    public abstract class OblaniaSyncRestClient<T> : OblaniaSyncRestClient where T : class
    {
        public OblaniaSyncRestClient(Sync.Endpoint endpoint) :base(endpoint){}

        /// <summary>
        /// Checks ket-sync for atleast one item with a modify date
        /// newer than the lastSync datestamp.  We don't care which item 
        /// has a date newer than the last sync... so it returns
        /// the first item it finds who's modify date is newer
        /// </summary>
        /// <param name="lastSync"></param>
        /// <returns></returns>
        public abstract OblaniaSyncResponse<List<T>> CheckForUpdates(DateTime lastSync);

        /// <summary>
        /// Pushes items to the sync service
        /// </summary>
        /// <param name="items"></param>
        /// <param name="lastSync"></param>
        /// <returns></returns>
        public abstract OblaniaSyncResponse<List<Guid>> PushUpdates(List<T> items, DateTime lastSync);
    }

    /// <summary>
    /// The message-only constructor, which Post uses, leaves StatusCode at its default and
    /// RestResponse null.
    /// </summary>
    public class OblaniaSyncException : Exception
    {
        public HttpStatusCode StatusCode { get; set; }
        public IRestResponse RestResponse { get; private set; }

        public OblaniaSyncException() { }
        public OblaniaSyncException(string message) : base(message) { }
        /// <summary>
        /// Takes the status from r directly, so r must not be null.
        /// </summary>
        public OblaniaSyncException(IRestResponse r)
        {
            this.RestResponse = r;
            this.StatusCode = r.StatusCode;
        }
    }

    public class OblaniaSyncRestClientRequestFactory
    {
        private readonly string _UserAgent;
        private readonly string _ContentType = "application/json";

        public OblaniaSyncRestClientRequestFactory(string version)
        {
            _UserAgent = version;
        }

        private static IRestRequest CreateRestRequest(HttpMethod method, string resource)
        {
            var request = DependencyFactory.CreateRestRequest(DependencyFactory.RestServerType.OblaniaSync);
            request.Method = method;
            request.Resource = resource;

            return request;
        }

        public IRestRequest Create(HttpMethod method, string resource)
        {
            var request = CreateRestRequest(method, resource);

            return request;
        }

        public IRestRequest CreateVersioned(HttpMethod method, string resource)
        {
            // Prefixes the resource with the API version, e.g. "devices" becomes
            // "v1.2.0/devices".
            var request = CreateRestRequest(method, string.Format("{0}/{1}", _UserAgent, resource));

            // The header value is whatever string the factory was built with.
            request.AddParameter("x-oblania-api-version", _UserAgent, RequestParameterType.HttpHeader);

            return request;
        }

        public IRestRequest CreatePlain(HttpMethod method, string resource)
        {
            var request = CreateRestRequest(method, resource);

            return request;
        }

        public IRestRequest Create(HttpMethod method, string resource, string accessToken) // takes a third argument that is the access token
        {
            // Placeholder {1} receives the resource and {2} the access token; the content type at
            // {0} is not used.
            var uri = string.Format("v1/devices/{1}?access_token={2}", _ContentType, resource, accessToken);
            var request = CreateRestRequest(method, uri);

            return request;
        }

        public IRestRequest Create(HttpMethod method, string resource, string accessToken, DateTime lastSync) // takes the last time we synced
        {
            // Here {1} is the resource, {2} the access token and {3} the sync time, formatted to the
            // millisecond, e.g. 2-Mar-2021 14:05:09.123 becomes 20210302140509123; the content type
            // is not used.
            var uri = string.Format("v1/devices/{1}?access_token={2}&lastSync={3}", _ContentType, resource, accessToken, lastSync.ToString("yyyyMMddHHmmssfff"));

            var request = CreateRestRequest(method, uri);

            return request;
        }
    }
}
