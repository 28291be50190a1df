/*
 * Wraps one RestClient per endpoint, plus an AccountClient for logins. Login or SetToken stores a
 * token that BuildRequest formats into every request's resource, so one of them should run before
 * CreateAsync, UpdateAsync or GetListAsync, which otherwise send an empty token. Each of those
 * three maps T to a resource name, builds the request and passes it to ExecuteRequestAsync. That
 * method checks the status, retries a failed GET once and deserializes the body into the result
 * type.
 */
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serializers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Oblania.Data;
using System.Net;

public class RestApiClient
{
    /// <summary>
    /// BuildRequest's format places this ahead of every resource name.
    /// </summary>
    private readonly string                  resourcePrefix = StringLookup.GetString(12064);
    private readonly string                  baseUrl;
    private          string                  token = "";
    protected        RestClient              client;
    protected        JsonSerializerSettings  serializerSettings;
    public           AccountClient   Auth;

    public RestApiClient(Endpoint endpoint)
    {
        this.baseUrl = EndpointNames.ToEndpointName(endpoint);
        this.client = new RestClient(this.baseUrl);
        // Removes RestSharp's built-in content handlers; response bodies are turned into objects
        // by JsonConvert in ExecuteRequestAsync instead.
        this.client.ClearHandlers();
        // The value is in milliseconds, so each request may take up to 150 seconds.
        this.client.Timeout              = 150000;
        this.serializerSettings                      = new JsonSerializerSettings();
        // Replace makes deserialization create fresh objects and lists instead of filling existing
        // ones; Ignore skips null values.
        this.serializerSettings.ObjectCreationHandling = ObjectCreationHandling.Replace;
        this.serializerSettings.NullValueHandling      = NullValueHandling.Ignore;

        this.Auth = new AccountClient(endpoint);
    }

    /// <summary>
    /// Keeps the returned token for all later requests and also returns it to the caller.
    /// </summary>
    public string Login(string username, string password, string scope)
    {
        var r = this.Auth.RequestAccessTokenWithScope(username, password, true, scope);
        this.token = r.AccessToken;
        return r.AccessToken;
    }

    public void SetToken(string newToken)
    {
        this.token = newToken;
    }

    /// <summary>
    /// The prefix, resource name and requestToken are combined by one looked-up format. Each query
    /// entry then appends one more formatted fragment, in the dictionary's enumeration order, and a
    /// null query appends nothing.
    /// </summary>
    public RestRequest BuildRequest(Method method, string resource, string requestToken, Dictionary<string, string> query = null)
    {
        var restRequest = new RestRequest(method);
        restRequest.JsonSerializer = JsonRestSerializer.Default;
        restRequest.Resource = string.Format(StringLookup.GetString(11470), this.resourcePrefix, resource, requestToken);
        if (query != null)
        {
            foreach (KeyValuePair<string, string> current in query)
            {
                restRequest.Resource += string.Format(StringLookup.GetString(11414), current.Key, current.Value);
            }
        }
        return restRequest;
    }

    /// <summary>
    /// A 500 fails at once with no retry; any other status outside 2xx is retried exactly once
    /// for a GET, and a second failure throws.
    /// </summary>
    public async Task<T> ExecuteRequestAsync<T>(IRestRequest request)
    {
        IRestResponse restResponse = await this.client.ExecuteTaskAsync(request);
        if (restResponse.StatusCode == HttpStatusCode.InternalServerError)
        {
            throw new Exception(StringLookup.GetString(11768));
        }
        // Any 2xx status, such as 200 or 201, counts as success; only a GET is tried once more,
        // as a POST or PUT may already have reached the server.
        if ((int)restResponse.StatusCode < 200 || (int)restResponse.StatusCode >= 300)
        {
            if (request.Method != Method.GET)
            {
                throw new Exception(StringLookup.GetString(11285));
            }
            // The same request object is sent once more, and its response replaces the first one.
            restResponse = await this.client.ExecuteTaskAsync(request);
            if ((int)restResponse.StatusCode < 200 || (int)restResponse.StatusCode >= 300)
            {
                throw new Exception(StringLookup.GetString(11285));
            }
        }
        return JsonConvert.DeserializeObject<T>(restResponse.Content);
    }

    /// <summary>
    /// Only PrimaryModel has a resource name; any other type throws NotImplementedException, so the
    /// CRUD methods below fail before sending anything for other T.
    /// </summary>
    protected string GetResourceName(Type type)
    {
        if (type == typeof(PrimaryModel))
        {
            return StringLookup.GetString(11423);
        }
        throw new NotImplementedException(StringLookup.GetString(11407));
    }

    public virtual async Task<T> CreateAsync<T>(T item)
    {
        RestRequest restRequest = this.BuildRequest(Method.POST, this.GetResourceName(typeof(T)), this.token, null);
        restRequest.AddJsonBody(item);
        return await this.ExecuteRequestAsync<T>(restRequest);
    }

    public virtual async Task<T> UpdateAsync<T>(T item) where T: EntityBase2
    {
        // Appends a slash and the entity's Id to the resource name, giving name/Id, so the PUT
        // addresses that one record.
        RestRequest restRequest = this.BuildRequest(Method.PUT, this.GetResourceName(typeof(T)) + '/' + item.Id, this.token, null);
        restRequest.AddJsonBody(item);
        return await this.ExecuteRequestAsync<T>(restRequest);
    }

    /// <summary>
    /// Query entries become extra fragments of the resource through BuildRequest, and the body is
    /// read as a list of T.
    /// </summary>
    public virtual async Task<List<T>> GetListAsync<T>(Dictionary<string, string> query = null)
    {
        RestRequest restRequest = this.BuildRequest(Method.GET, this.GetResourceName(typeof(T)), this.token, query);
        return await this.ExecuteRequestAsync<List<T>>(restRequest);
    }
}
