/*
 * Holds the REST client, request identity and Json.NET settings that the API clients share, all
 * built from an endpoint in the constructor. Requests go out through ExecuteRequest,
 * ExecuteAndDeserialize or ExecuteAsync, which check the HTTP status, retry once in some cases and
 * parse the body into the wanted type. Execute instead returns the raw response untouched.
 * Failures are raised as ApiException.
 */
using System;
using System.Reflection;
using System.Net;
using System.Threading.Tasks;

using RestSharp;

using Newtonsoft.Json;

using Oblania.Data;

public abstract class S3ClientBase
{
    public const string S3BaseAddress = "https://s3.amazonaws.com/";

    public string BaseUrl;
    public string Host, ServicePath;

    protected RestClient Client;
    protected RequestBuilder Identity;
    private JsonSerializerSettings serializerSettings;

    /// <summary>
    /// Falls back to the text "null" when there is no entry assembly, so the identity always gets a
    /// string.
    /// </summary>
    private readonly string applicationVersion = Assembly.GetEntryAssembly() != null
        ? Assembly.GetEntryAssembly().GetName().Version.ToString () 
        : "null";

    protected S3ClientBase(Endpoint endpoint = Endpoint.QA)
    {
        switch (endpoint)
        {
            case Endpoint.DEV_AT_HOME:
                this.Host = "nixunite.com";
                this.ServicePath = "/api/Xuite/";
                break;
            case Endpoint.DEV_AT_MCLARENS:
                this.Host = "adapter-web-phil2.azurewebsites.net";
                this.ServicePath = "/api/qubz-tls12/";
                break;
            case Endpoint.QA:
                this.Host = "adapter-web-phil2.azurewebsites.net";
                this.ServicePath = "/api/qubz-tls12/";
                break;
            // Any other endpoint leaves Host and ServicePath empty.
            default:
                this.Host = "";
                this.ServicePath = "";
                break;
        }

        // The client is built from this name, not from Host and ServicePath.
        this.BaseUrl = EndpointNames.ToEndpointName(endpoint);

        this.Client = new RestClient(BaseUrl);
        // ClearHandlers removes RestSharp's built-in content deserializers, and the execute
        // methods parse bodies themselves with Json.NET.
        this.Client.ClearHandlers();
        this.Client.Timeout = 150 * 1000; // 2.5 minutes

        this.Identity = new RequestBuilder(applicationVersion);

        // Newtonsoft Json.NET specific settings
        this.serializerSettings = new JsonSerializerSettings();
        // Replace makes deserialization build new collections and objects rather than fill
        // existing ones, Ignore skips null values, and Objects reads and writes $id/$ref reference
        // markers.
        this.serializerSettings.ObjectCreationHandling = ObjectCreationHandling.Replace;
        this.serializerSettings.NullValueHandling = NullValueHandling.Ignore;
        this.serializerSettings.PreserveReferencesHandling = PreserveReferencesHandling.Objects;
    }

    /// <summary>
    /// Installs the callback on the static ServicePointManager, so it applies to every HTTPS
    /// connection in the process; the callback accepts a certificate only when there are no SSL
    /// policy errors.
    /// </summary>
    public void DisableCertificateValidation()
    {
        // Required for SSL handling
        ServicePointManager.ServerCertificateValidationCallback =
            ValidateCertificate;
    }

    // Definition of function necessary for SSL operation
    private bool ValidateCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors errors)
    {
        return errors == System.Net.Security.SslPolicyErrors.None;
    }

    protected IRestResponse Execute(IRestRequest request)
    {
        // No status check, retry or parsing happens here.
        return this.Client.Execute(request);
    }

    public ApiResult ExecuteRequest(IRestRequest request)
    {
        // Blocks on the async call, so the calling thread waits up to the 150 second timeout for
        // each attempt.
        var task = RestClientExtensions.ExecuteResponseAsync(this.Client, request);
        task.Wait();

        // Only a timeout is retried, and only once; any other non-OK status throws at once with
        // the response text.
        if (task.Result.StatusCode != HttpStatusCode.OK)
        {
            // If there was a timeout, try it again.
            if (task.Result.ResponseStatus == ResponseStatus.TimedOut) // Timeout
            {
                task = RestClientExtensions.ExecuteResponseAsync(this.Client, request);
                task.Wait();

                if (task.Result.StatusCode != HttpStatusCode.OK)
                {
                    throw new ApiException(task.Result.ToString());
                }
            }
            else
            {
                throw new ApiException(task.Result.ToString());
            }
        }

        var postResponse = JsonConvert.DeserializeObject<ApiResult>(task.Result.Content, this.serializerSettings);
        postResponse.Response = task.Result;

        return postResponse;
    }

    public T ExecuteAndDeserialize<T>(IRestRequest request) where T : new()
    {
        var task = RestClientExtensions.ExecuteResponseAsync(this.Client, request);
        task.Wait();

        if (task.Result.StatusCode != HttpStatusCode.OK)
        {
            // If there was a timeout, try it again.
            if (task.Result.ResponseStatus == ResponseStatus.TimedOut) // Timeout
            {
                task = RestClientExtensions.ExecuteResponseAsync(this.Client, request);
                task.Wait();

                if (task.Result.StatusCode != HttpStatusCode.OK)
                {
                    // Unlike ExecuteRequest, the exception carries the whole response object
                    // rather than its text.
                    throw new ApiException(task.Result);
                }
            }
            else
            {
                throw new ApiException(task.Result);
            }
        }

        // For location lookups the body is read first with untyped content, so an error sent as a
        // plain string in Content with an OK status becomes an exception. "Unknown device" and
        // "Invalid secret" both become "Invalid App Id". Non-string content gives null and passes
        // on to normal parsing.
        if (typeof (T) == typeof (ApiResponse<Location>))
        {
            var wrapper = JsonConvert.DeserializeObject<ApiResponse<object>>(task.Result.Content, this.serializerSettings);

            var content = wrapper.Content as string;
            if (content == "Unknown device" || content == "Invalid secret")
            {
                throw new ApiException("Invalid App Id");
            }
            if (content == "Database Transaction Timeout")
            {
                throw new ApiException("Database Transaction Timeout");
            }
        }

        var response = JsonConvert.DeserializeObject<T>(task.Result.Content, this.serializerSettings);

        return response;
    }

    public async Task<T> ExecuteAsync<T>(IRestRequest request) where T : new()
    {
        var response = await this.Client.ExecuteTaskAsync(request);

        // Unlike the blocking methods, any non-OK status is retried once, not just timeouts, and
        // the exception does not carry the response.
        if (response.StatusCode != HttpStatusCode.OK)
        {
            // If the request failed, try it again.
            response = await this.Client.ExecuteTaskAsync(request);

            if (response.StatusCode != HttpStatusCode.OK)
            {
                throw new ApiException("Failure after retry");
            }
        }

        // Parsed with Json.NET defaults, not the shared serializer settings.
        var retVal = JsonConvert.DeserializeObject<T>(response.Content);

        return retVal;
    }
}
