using Oblania.Data;
using Oblania.Data.Entities.Interfaces;
using Oblania.Data.Entities.ProductionEntities;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serializers;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Oblania.Sync;
using Endpoint = Oblania.Sync.Endpoint;

/// <summary>
/// Handler fo all calls to the Oblania Link API.
/// </summary>
public class ProductionApiClient
{
    /// <summary>
    /// The base oblania link url. This never changes.
    /// </summary>
    private readonly string _OblaniaLinkUrl;

    /// <summary>
    /// The API version. This is currently "v1".
    /// </summary>
    private readonly string _Version = "v1";

    /// <summary>
    /// The access token from the currently logged in user. Initially set to a blank string.
    /// </summary>
    private string _AccessToken = "";

    /// <summary>
    /// The client used to sign in and obtain access tokens.
    /// </summary>
    public AuthClient Executor;

    /// <summary>
    /// The client from which we create the requests
    /// </summary>
    protected RestClient Client;

    /// <summary>
    /// The settings for the Json serializer.
    /// </summary>
    protected JsonSerializerSettings SerializerSettings;

    /// <summary>
    /// Constructs an ApiHandler with the url in the current settings.
    /// </summary>
    public ProductionApiClient(Endpoint endpoint)
    {
        // The host uri is the same for all requests - just the commands themselves change.
        _OblaniaLinkUrl = EndpointUrls.Address(endpoint);
        // Every request built by CreateRequest is relative to this one base URL, so a client
        // instance is tied to the endpoint chosen at construction.
        Client = new RestClient(_OblaniaLinkUrl);
        // With the default handlers cleared, RestSharp picks no deserializer by content type;
        // ExecuteAsync parses the body itself with JsonConvert instead.
        Client.ClearHandlers();
        // The timeout is in milliseconds, so 150000 allows two and a half minutes per attempt, and
        // ExecuteAsync can make two attempts.
        Client.Timeout = 150000;

        // Settings for the Newtonsoft Json serializer
        SerializerSettings = new JsonSerializerSettings();
        // Replace makes deserialized collections and objects overwrite the defaults set by
        // constructors rather than being merged into them.
        SerializerSettings.ObjectCreationHandling = ObjectCreationHandling.Replace;
        // Properties that are null are left out of serialized output instead of being sent as
        // null.
        SerializerSettings.NullValueHandling = NullValueHandling.Ignore;

        // The sign-in client uses the same endpoint, so tokens come from the server that requests
        // will be sent to.
        Executor = new AuthClient(endpoint);
    }

    /// <summary>
    /// Sets the access token from the API Server from a username and password.
    /// </summary>
    /// <param name="username"></param>
    /// <param name="password"></param>
    /// <param name="scope"></param>
    /// <returns></returns>
    public string Authenticate(string username, string password, string scope)
    {
        // The returned token is stored before it is handed back, so later Create, Update and
        // GetAll calls use it without being passed it.
        AuthToken token = Executor.SignInWithScope(username, password, true, scope);
        _AccessToken = token.AccessToken;

        return token.AccessToken;
    }

    /// <summary>
    /// Sets the access token for the handler.
    /// </summary>
    /// <param name="accessToken"></param>
    public void SetAccessToken(string accessToken)
    {
        // Replaces any token obtained through Authenticate; an empty string is kept as it is and
        // sent as an empty access_token.
        _AccessToken = accessToken;
    }

    /// <summary>
    /// Sets up a request for the given type, using the resource given, and sets the correct return data format.
    /// The results will always be of the type that is passed into the generic input.
    /// </summary>
    /// <param name="method"></param>
    /// <param name="resource"></param>
    /// <param name="token"></param>
    /// <param name="parameters"></param>
    public RestRequest CreateRequest(Method method, string resource, string token, Dictionary<string, string> parameters = null)
    {
        // Create this Request
        RestRequest request = new RestRequest(method);
        request.JsonSerializer = JsonNetSerializer.DefaultInstance;
        // The token and parameters are added to the query string as they are, without URL
        // encoding, so values containing '&', '=' or spaces change the query.
        request.Resource = $"api/production/{_Version}/{resource}?access_token={token}";

        // Add our parameters
        if (parameters != null)
            foreach (KeyValuePair<string, string> parameter in parameters)
                request.Resource += $"&{parameter.Key}={parameter.Value}";

        // Parameters are appended in the dictionary's enumeration order after access_token, for
        // example "device_failures?access_token=abc&from=1".
        return request;
    }

    /// <summary>
    /// This is a generic method for executing requests and deserialising the JSON results to the generic type given.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="request"></param>
    /// <returns></returns>
    public async Task<T> ExecuteAsync<T>(IRestRequest request)
    {
        // Execute the Request in our client.
        IRestResponse response = await Client.ExecuteTaskAsync(request);
        // Any 2xx status, such as 200 or 201, counts as success.
        if ((int)response.StatusCode >= 200 && (int)response.StatusCode < 300)
            return JsonConvert.DeserializeObject<T>(response.Content);

        // A 500 is thrown at once without a retry.
        if (response.StatusCode == HttpStatusCode.InternalServerError)
            throw new Exception("Something unexpected happened. Please contact Oblania Support.");

        // Only a GET is tried once more; a POST or PUT may already have reached the server.
        if (request.Method != Method.GET)
            throw new Exception("Please check the Internet connection and try again. If the problem persists contact Oblania Support.");

        // Try the request once more before giving up.
        response = await Client.ExecuteTaskAsync(request);
        // The second attempt sends the same request object again.
        if ((int)response.StatusCode < 200 || (int)response.StatusCode >= 300)
            throw new Exception("Please check the Internet connection and try again. If the problem persists contact Oblania Support.");

        return JsonConvert.DeserializeObject<T>(response.Content);
    }

    /// <summary>
    /// Get the API resource name for the given type.
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    protected string GetResourceName(Type type)
    {
        // DeviceFailure is the only mapped type; any other T throws before a request is built.
        if (type == typeof(DeviceFailure))
            return "device_failures";

        // Because this throws, CreateAsync, UpdateAsync and GetAllAsync fail for an unmapped type
        // without any network call.
        throw new NotImplementedException("No API Resource string defined for this type of object!");
    }

    #region POST

    /// <summary>
    /// Make any POST request to our API and return the object posted.
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public virtual async Task<T> CreateAsync<T>(T obj)
    {
        // The object posted here is the value returned to the caller only if the server echoes it
        // in a 200 response.
        RestRequest request = CreateRequest(Method.POST, GetResourceName(typeof(T)), _AccessToken);
        request.AddJsonBody(obj);

        return await ExecuteAsync<T>(request);
    }

    #endregion POST

    #region PUT

    /// <summary>
    /// Make any PUT request to our API and return the updated object.
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public virtual async Task<T> UpdateAsync<T>(T obj) where T : IProductionAPISyncable
    {
        // The Id goes into the path, for example "device_failures/42".
        RestRequest request = CreateRequest(Method.PUT, GetResourceName(typeof(T)) + '/' + obj.Id, _AccessToken);
        request.AddJsonBody(obj);

        return await ExecuteAsync<T>(request);
    }

    #endregion PUT

    #region GET

    /// <summary>
    /// Make any GET request to our API and return the list of objects requested.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="parameters"></param>
    /// <returns></returns>
    public virtual async Task<List<T>> GetAllAsync<T>(Dictionary<string, string> parameters = null)
    {
        RestRequest request = CreateRequest(Method.GET, GetResourceName(typeof(T)), _AccessToken, parameters);
        // The body must be a JSON array; a null body deserializes to null rather than an empty
        // list.
        List<T> objectList = await ExecuteAsync<List<T>>(request);
        return objectList;
    }

    #endregion Get
}

/// <summary>
/// The Json serializer RestSharp needs.
/// </summary>
public class JsonNetSerializer : ISerializer
{
    private readonly Newtonsoft.Json.JsonSerializer _concreteSerializer;

    private string _dateFormat;

    private string _namespace;

    private string _rootElement;

    public JsonNetSerializer(Newtonsoft.Json.JsonSerializer serializer)
    {
        _concreteSerializer = serializer;
    }

    public string ContentType
    {
        get { return "application/json"; }
        // The setter ignores its value, so the content type always stays application/json.
        set { }
    }

    public string DateFormat
    {
        get { return _dateFormat; }
        set { _dateFormat = value; }
    }

    public string Namespace
    {
        get { return _namespace; }
        set { _namespace = value; }
    }

    public string RootElement
    {
        get { return _rootElement; }
        set { _rootElement = value; }
    }

    public string Serialize(object obj)
    {
        using (System.IO.StringWriter stringWriter = new System.IO.StringWriter())
        {
            using (Newtonsoft.Json.JsonTextWriter jsonTextWriter = new Newtonsoft.Json.JsonTextWriter(stringWriter))
            {
                _concreteSerializer.Serialize(jsonTextWriter, obj);
                // The string is read inside the writer's using block, after Serialize has written
                // to it.
                return stringWriter.ToString();
            }
        }
    }

    public T Deserialize<T>(IRestResponse response)
    {
        string content = response.Content;
        using (System.IO.StringReader stringReader = new System.IO.StringReader(content))
        {
            using (Newtonsoft.Json.JsonTextReader jsonTextReader = new Newtonsoft.Json.JsonTextReader(stringReader))
            {
                return _concreteSerializer.Deserialize<T>(jsonTextReader);
            }
        }
    }

    /// <summary>
    /// Each read builds a new serializer, so changing one instance's settings does not affect other
    /// requests.
    /// </summary>
    public static JsonNetSerializer DefaultInstance
    {
        get
        {
            Newtonsoft.Json.JsonSerializer serializer = new Newtonsoft.Json.JsonSerializer();
            serializer.NullValueHandling = NullValueHandling.Ignore;
            return new JsonNetSerializer(serializer);
        }
    }
}
