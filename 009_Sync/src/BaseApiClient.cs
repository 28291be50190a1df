/*
 * Wraps a RestSharp client for one server endpoint and turns its responses into deserialized
 * objects, raising ApiException on failure. The constructor picks a key pair and base address from
 * the endpoint, then builds the client, the request builder and the JSON settings that the
 * synchronous methods share. The synchronous methods block on the request task, retry once only
 * when the first attempt timed out, and throw on any other non-OK status. ExecuteAsync instead
 * retries once on any non-OK status. Subclasses build requests and pass them to these methods.
 */
using System;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using Oblania.Data;
using Oblania.Data.Entities;
using Newtonsoft.Json;
using RestSharp;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Diagnostics;
using System.Threading;
using Oblania.Sync;
using Endpoint = Oblania.Sync.Endpoint;

public abstract class BaseApiClient
{
    public string BaseUrl;
    public const string S3BaseUrl = "https://s3.amazonaws.com/";
    /// <summary>
    /// Uses the entry assembly's version, or "development" when GetEntryAssembly returns null.
    /// </summary>
    private readonly string version = Assembly.GetEntryAssembly() != null
                       ? Assembly.GetEntryAssembly().GetName().Version.ToString()
                       : "development";

    public string PublicKey;
    public string SecretKey;
    protected RestClient ApiClient;
    protected ApiRequestBuilder UserAgent;
    private JsonSerializerSettings serializerSettings;

    [DebuggerNonUserCode]
    protected BaseApiClient(Endpoint endpoint = Endpoint.Staging)
    {
        // Staging reuses the production key pair. Any endpoint value outside the three named cases
        // gets empty keys, but its base address is still resolved below.
        switch (endpoint)
        {
            case Endpoint.Development:
                this.PublicKey = "YOUR_DEVELOP_PUBLIC_KEY";
                this.SecretKey = "YOUR_DEVELOP_SECRET_KEY";
                break;
            case Endpoint.Production:
                this.PublicKey = "YOUR_PRODUCTION_PUBLIC_KEY";
                this.SecretKey = "YOUR_PRODUCTION_SECRET_KEY";
                break;
            case Endpoint.Staging:
                this.PublicKey = "YOUR_PRODUCTION_PUBLIC_KEY";
                this.SecretKey = "YOUR_PRODUCTION_SECRET_KEY";
                break;
            default:
                this.PublicKey = "";
                this.SecretKey = "";
                break;
        }

        this.BaseUrl = EndpointUrls.Address(endpoint);
        this.ApiClient = new RestClient(this.BaseUrl);
        // With the content handlers cleared, RestSharp does not deserialize responses itself; the
        // methods here parse Content with JsonConvert instead.
        this.ApiClient.ClearHandlers();

        this.ApiClient.Timeout = 150000; // 150 seconds.
        this.UserAgent = new ApiRequestBuilder(this.version);
        this.serializerSettings = new JsonSerializerSettings();
        // Replace makes deserialization overwrite collections and objects created by constructors
        // instead of adding to them. Objects lets payloads carry $id/$ref pairs, so a shared
        // object resolves to one instance.
        this.serializerSettings.ObjectCreationHandling = ObjectCreationHandling.Replace;
        this.serializerSettings.NullValueHandling = NullValueHandling.Ignore;
        this.serializerSettings.PreserveReferencesHandling = PreserveReferencesHandling.Objects;
    }

    public void TrustAllCertificates()
    {
        // ServicePointManager is process-wide, so this callback affects every HTTPS connection in
        // the process, not just this client. It accepts a certificate only when there are no SSL
        // policy errors.
        ServicePointManager.ServerCertificateValidationCallback =
            new RemoteCertificateValidationCallback(this.ValidateServerCertificate);
    }

    private bool ValidateServerCertificate(
        object sender,
        X509Certificate certificate,
        X509Chain chain,
        SslPolicyErrors sslPolicyErrors)
    {
        return sslPolicyErrors == SslPolicyErrors.None;
    }

    protected IRestResponse ExecuteRequest(IRestRequest request)
    {
        return this.ApiClient.Execute(request);
    }

    public ApiResult ExecuteAndDeserialize(IRestRequest request)
    {
        var task = RestClientExtensions.ExecuteTaskAsync2(this.ApiClient, request);
        // Wait() blocks the caller, and any exception thrown inside the task surfaces wrapped in
        // an AggregateException.
        task.Wait();

        if (task.Result.StatusCode != HttpStatusCode.OK)
        {
            if (task.Result.ResponseStatus == ResponseStatus.TimedOut)
            {
                // Request timed out, retry once. If this continues to time out, let the error
                // bubble up so the operation can be retried later by the user
                task = RestClientExtensions.ExecuteTaskAsync2(this.ApiClient, request);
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

        var response = JsonConvert.DeserializeObject<ApiResult>(task.Result.Content,
                                                                  this.serializerSettings);
        // The raw response is attached so callers can read its status and headers alongside the
        // parsed result.
        response.Response = task.Result;
        return response;
    }

    public T ExecuteDeserialized<T>(IRestRequest request) where T : new()
    {
        var task = RestClientExtensions.ExecuteTaskAsync2(this.ApiClient, request);

        task.Wait();

        if (task.Result.StatusCode != HttpStatusCode.OK)
        {
            if (task.Result.ResponseStatus == ResponseStatus.TimedOut)
            {
                // Request timed out, retry once. If this continues to time out, let the error
                // bubble up so the operation can be retried later by the user
                task = RestClientExtensions.ExecuteTaskAsync2(this.ApiClient, request);
                task.Wait();
                if (task.Result.StatusCode != HttpStatusCode.OK)
                {
                    // Unlike ExecuteAndDeserialize, this exception carries the response object
                    // rather than its ToString text.
                    throw new ApiException(task.Result);
                }
            }
            else
            {
                throw new ApiException(task.Result);
            }
        }

        // A single-location response is first read as ApiResponse<object> to look for a string
        // marker in Content. For example, Content "No Sync Needed" or "Does not exist on server"
        // throws ApiException("No sync needed"). Non-string Content leaves strresponse null and
        // falls through to the typed parse.
        if (typeof(T) == typeof(ApiResponse<Location>))
        {
            var json = JsonConvert.DeserializeObject<ApiResponse<object>>(task.Result.Content,
                                                                          this.serializerSettings);
            var strresponse = json.Content as string;
            if (strresponse == "Does not exist on server" || strresponse == "No Sync Needed")
            {
                throw new ApiException("No sync needed");
            }

            if (strresponse == "Still Processing")
            {
                throw new ApiException("Still Processing");
            }
        }

        return JsonConvert.DeserializeObject<T>(task.Result.Content, this.serializerSettings);
    }

    public async Task<T> ExecuteAsync<T>(IRestRequest request) where T : new()
    {
        var httpResponse = await this.ApiClient.ExecuteTaskAsync(request);
        if (httpResponse.StatusCode != HttpStatusCode.OK)
        {
            // The retry follows any non-OK status, not only a timeout, and the result is parsed
            // with Json.NET's default settings.
            httpResponse = await this.ApiClient.ExecuteTaskAsync(request);
            if (httpResponse.StatusCode != HttpStatusCode.OK)
            {
                throw new ApiException("Check Internet connection and try again");
            }
        }

        return JsonConvert.DeserializeObject<T>(httpResponse.Content);
    }
}
