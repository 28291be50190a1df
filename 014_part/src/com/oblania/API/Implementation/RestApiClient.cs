/*
 * Executes REST calls through RestSharp, converting an IApiRequest into a RestRequest and the
 * RestSharp result into an ApiResponse. The static constructor runs once: it loads two embedded
 * certificates and adds a process-wide server-certificate check that accepts chains anchored in
 * them. Each ExecuteTaskAsync call resets authentication, sets the base address from the stored
 * string, copies the method and the parameter tuples, and applies a timeout. It then sends the
 * request and may retry it up to three times. Callers must set BaseUrl before executing; Username
 * and Password are optional.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using com.oblania.API.Implementation;
using com.oblania.API.Interfaces;
using com.oblania;
using System.Net.Http;
using RestSharp;
using com.oblania.IoC;
using System.Net.NetworkInformation;
using System.Net;
using System.Threading;
using System.Security.Cryptography.X509Certificates;

namespace com.oblania.API.Implementation;

class RestApiClient : RestClient, IRestApiClient
{
    /// <summary>
    /// Encoded certificates that are decoded once in the static constructor and compared
    /// byte-for-byte with each element of a built chain.
    /// </summary>
    private const string rootCertificateBase64Encoded = "MIICWjCCAgGgAwIBAgIJALqKvfzHP1sLMAoGCCqGSM49BAMCMIGQMQswCQYDVQQGEwJVUzEOMAwGA1UECAwFVGV4YXMxDzANBgNVBAcMBkF1c3RpbjEOMAwGA1UECgwFS2V0cmExLzAtBgNVBAMMJktldHJhIEVtYmVkZGVkIERldmljZSBSb290IENlcnRpZmljYXRlMR8wHQYJKoZIhvcNAQkBFhBpbmZvQGdva2V0cmEuY29tMB4XDTE1MDIxMzE1NDgxNVoXDTQ1MDIwNTE1NDgxNVowgZAxCzAJBgNVBAYTAlVTMQ4wDAYDVQQIDAVUZXhhczEPMA0GA1UEBwwGQXVzdGluMQ4wDAYDVQQKDAVLZXRyYTEvMC0GA1UEAwwmS2V0cmEgRW1iZWRkZWQgRGV2aWNlIFJvb3QgQ2VydGlmaWNhdGUxHzAdBgkqhkiG9w0BCQEWEGluZm9AZ29rZXRyYS5jb20wWTATBgcqhkjOPQIBBggqhkjOPQMBBwNCAASFgDiK9aoZDyePEFyhkNccv8Qtyn2yQ63weTR5adDHQc7K4c53SuSuAqTRgGisugqKM5+oE7pYwTYiXpUnQ7flo0IwQDAOBgNVHQ8BAf8EBAMCAQYwDwYDVR0TAQH/BAUwAwEB/zAdBgNVHQ4EFgQUqq7AZw9qCo7CL3Df/xr9Qu3Y4CgwCgYIKoZIzj0EAwIDRwAwRAIgBEj4jjSia3LNDSCPn91VYyRcXKBe6SXvBdSHzR7EjdICIEp7uachLYvPKLEuDIFqeTW0RCE5fH2fNtLy9abt7ZXj";
    private const string intermediateCertificateBase64Encoded = "MIIDszCCApugAwIBAgIJAOTEkLTM6oL5MA0GCSqGSIb3DQEBCwUAMHcxCzAJBgNVBAYTAlVTMQ4wDAYDVQQIDAVUZXhhczEPMA0GA1UEBwwGQXVzdGluMQ4wDAYDVQQKDAVLZXRyYTESMBAGA1UEAwwJa2V0cmEuY29tMSMwIQYJKoZIhvcNAQkBFhRzb2Z0d2FyZUBnb2tldHJhLmNvbTAeFw0xNTA1MTIxNDE3MDFaFw00NTA1MDQxNDE3MDFaMHcxCzAJBgNVBAYTAlVTMQ4wDAYDVQQIDAVUZXhhczEPMA0GA1UEBwwGQXVzdGluMQ4wDAYDVQQKDAVLZXRyYTESMBAGA1UEAwwJa2V0cmEuY29tMSMwIQYJKoZIhvcNAQkBFhRzb2Z0d2FyZUBnb2tldHJhLmNvbTCCASIwDQYJKoZIhvcNAQEBBQADggEPADCCAQoCggEBAKWMRq4/XllKkQDSJfqVxSti5aD2qVZljZ+LPJ5uYkFrDsUpA5Fwf/6nx0UhBHJd6pG5hcZaZujzrUvPAIxqsaQEJhK5y2u6lO9X0AZSakPjflksTFS6iZIlsG386+CyZgceYFdxI9gFmVchMxIVx3pyLYYpH5AS8tDN6U6by4wN3JgIG1iaZ3wTXF8kBGHMga5nTZ7AJsh39+eKgAZ79/BryF+H3yMyuzw75cq2jpA45ZPjew4+jJ8KHS0iQ72Cts5Gh5hvPChC3L57vd7JWAFtaLXnbb2PvZSJ6Puzw8L6A048EcScyKTm0UbabpEuam+PmqLu0TD7yNqFim45IisCAwEAAaNCMEAwDgYDVR0PAQH/BAQDAgEGMA8GA1UdEwEB/wQFMAMBAf8wHQYDVR0OBBYEFJSo5LWdG3uYFS9yMDg8s5ozvW4SMA0GCSqGSIb3DQEBCwUAA4IBAQBD/7wkD2WCMcCyAXRyWcSIRbNWD2Urgws65zRiew7BDljX8AXFB1gW8R9Yk/Zppafk2TfUepPluE2syvP71L4wNFKNiMf/7vywI7brukvwhjBda72LPYujNMqNiRbhIogXi+AE6R00mc2aTcnpfboRx80W3kxlCBUDUTVJM2f8pZGRBpSFeF38PQ6TqtUu2yTokX40yzrHEHOMLCl6XQAqZKCnYkuTPxOMmM98XamBUiguR/RtIjDTBLDPy4rWAtQg43nPnnp4W4M6p/HLEuJzYHgCkbri2RifOhBrpLIelImweEPQ55viBNiIc+h7Ug6uedYr+feY9kR4cu/X9qRG";

    private static X509Certificate2 _rootCertificate;
    private static X509Certificate2 _intermediateCertificate;

    /// <summary>
    /// Plain settings read on every ExecuteTaskAsync call; nothing here checks them when they are
    /// set.
    /// </summary>
    private string _baseUrl;
    private string _username;
    private string _password;

    /// <summary>
    /// The callback is attached to the static ServicePointManager, so it applies to every HTTPS
    /// connection in the process, not only those made by this client.
    /// </summary>
    static RestApiClient()
    {
        _rootCertificate = new X509Certificate2(Convert.FromBase64String(rootCertificateBase64Encoded));
        _intermediateCertificate = new X509Certificate2(Convert.FromBase64String(intermediateCertificateBase64Encoded));

        ServicePointManager.ServerCertificateValidationCallback += (s, cert, chain, sslPolicyErrors) =>
        {
            // Certificates the platform already accepts pass unchanged; the pinned checks below
            // run only when there are policy errors.
            if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
                return true;

            // The two pinned certificates go into ExtraStore so that the chain can be built
            // through them even when they are not installed on the machine.
            X509Chain certChain = new X509Chain();
            certChain.ChainPolicy.ExtraStore.Add(_rootCertificate);
            certChain.ChainPolicy.ExtraStore.Add(_intermediateCertificate);
            certChain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;

            // This lets Build succeed with an untrusted root; the byte comparisons below decide
            // whether that root is acceptable.
            certChain.ChainPolicy.VerificationFlags = X509VerificationFlags.AllowUnknownCertificateAuthority;

            bool isChainValid = certChain.Build(cert as X509Certificate2);
            if (!isChainValid)
                return false;

            var rootIsGood = false;
            var intermediateIsGood = false;
            var endpointIsGood = false;
            // One pass sets three flags; the order of the elements in the chain does not matter.
            foreach (var element in certChain.ChainElements)
            {
                if (element.Certificate.RawData.SequenceEqual(_rootCertificate.RawData))
                    rootIsGood = true;
                if (element.Certificate.RawData.SequenceEqual(_intermediateCertificate.RawData))
                    intermediateIsGood = true;
                if (element.Certificate.SubjectName.Name.Contains("ketragiftcostic.com"))
                    endpointIsGood = true;
            }

            // Accepted if the pinned root appears anywhere in the built chain, compared by exact
            // encoded bytes rather than by name, and the certificate matches the requested host.
            if (rootIsGood && (sslPolicyErrors & System.Net.Security.SslPolicyErrors.RemoteCertificateNameMismatch) == 0)
                return true;

            // A second way to be accepted: the pinned intermediate is in the chain and some
            // element's subject contains the fixed host fragment. This path does not test the
            // name-mismatch flag.
            if (intermediateIsGood && endpointIsGood)
                return true;
            
            return false;            
        };
    }

    /// <summary>
    /// Each new instance sets the process-wide protocol to TLS 1.2 only, which affects other
    /// connections as well.
    /// </summary>
    public RestApiClient()
    {
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
    }

    /// <summary>
    /// Hides RestClient.BaseUrl with a string; it is turned into a Uri on each call, so a null or
    /// relative value throws there.
    /// </summary>
    public new string BaseUrl
    {
        get { return _baseUrl; }
        set { _baseUrl = value; }
    }

    public string Username
    {
        get { return _username; }
        set { _username = value; }
    }

    public string Password
    {
        get { return _password; }
        set { _password = value; }
    }

    public async Task<IApiResponse> ExecuteTaskAsync(IApiRequest request, CancellationToken CancellationToken, int? timeout = null)
    {
        //throw exception in case the cancellation token has already been cancelled
        CancellationToken.ThrowIfCancellationRequested();

        // Cleared first so credentials from an earlier call are not reused; basic auth is applied
        // only when both Username and Password are non-null.
        this.Authenticator = null;
        if (Password != null && Username != null)
        {
            this.Authenticator = new RestSharp.Authenticators.HttpBasicAuthenticator(this.Username, this.Password);
        }

        base.BaseUrl = new Uri(BaseUrl);

        // Matches the HttpMethod text, for example "GET", to the RestSharp Method name while
        // ignoring case.
        Method pMethod = (Method)Enum.Parse(typeof(Method), request.Method.ToString(), true);
        RestRequest restRequest = new RestRequest(pMethod);

        foreach (var parameter in request.Parameters)
        {
            // This parse is case-sensitive, so the RequestParameterType name must exactly match a
            // RestSharp ParameterType name or Enum.Parse throws ArgumentException.
            var _parameterType = (RestSharp.ParameterType)Enum.Parse(typeof(RestSharp.ParameterType), parameter.Item3.ToString());

            restRequest.AddParameter(parameter.Item1, parameter.Item2, _parameterType);
        }

        restRequest.Resource = request.Resource;

        // A process-wide setting that closes idle pooled connections after 8000 ms.
        System.Net.ServicePointManager.MaxServicePointIdleTime = 8000; // 8 sec

        //if timeout is not specified, execute with a default 30 second timeout
        var timeoutValue = 30000;
        if (timeout.HasValue)
        {
            timeoutValue = timeout.Value;
        }
        // The same value, in milliseconds, limits both the connection and the read/write; timeout
        // 5000 gives 5000 for both, and null gives 30000.
        restRequest.Timeout = restRequest.ReadWriteTimeout = timeoutValue;

        //make the request asynchronously, on a different thread. 
        //if the request times out based on CancellationToken, immediately free up resources and terminate the connection

        var t = Task.Run(() => this.ExecuteTaskAsync(restRequest, CancellationToken), CancellationToken);

        // The call below resolves to RestClient's own ExecuteTaskAsync(IRestRequest,
        // CancellationToken) overload, not to this method.
        RestSharp.IRestResponse finalResponse = await t;

        var tryCount = 0;
        // Retries on a transport exception or a 408 status. tryCount stops the loop after three
        // retries, so at most four requests are sent in total.
        while ((finalResponse.ErrorException != null || finalResponse.StatusCode == System.Net.HttpStatusCode.RequestTimeout) && tryCount < 3)
        {
            tryCount++;

            //ping the server to see if it's reachable
            try
            {
                // Hosts that contain the fixed domain fragment skip the ping and are retried
                // directly; other hosts must answer a ping within 1000 ms.
                if (!base.BaseUrl.DnsSafeHost.Contains("oblania.cloud"))
                {
                    PingReply pingResponse = await new System.Net.NetworkInformation.Ping().SendPingAsync(base.BaseUrl.DnsSafeHost, 1000);

                    if (pingResponse.Status != System.Net.NetworkInformation.IPStatus.Success)
                        break;
                }
            }
            catch
            {
                // A failed ping or a ping exception ends the retries, and the last failed response
                // is returned.
                break;
            }

            finalResponse = await Task.Run(() => this.ExecuteTaskAsync(restRequest, CancellationToken), CancellationToken);
        }


        // Only the content, status code and exception are copied back; headers and other response
        // data are dropped.
        var _response = new ApiResponse();
        _response.Content = finalResponse.Content;
        _response.StatusCode = finalResponse.StatusCode;
        _response.ErrorException = finalResponse.ErrorException;

        return _response;
    }
}

/// <summary>
/// A mutable holder filled by ExecuteTaskAsync; when the request failed at the transport level,
/// ErrorException is set.
/// </summary>
class ApiResponse : IApiResponse
{
    private System.Net.HttpStatusCode _statusCode;
    private string _content;
    private System.Exception _errorException;

    public System.Net.HttpStatusCode StatusCode
    {
        get { return _statusCode; }
        set { _statusCode = value; }
    }

    public string Content
    {
        get { return _content; }
        set { _content = value; }
    }


    public System.Exception ErrorException
    {
        get { return _errorException; }
        set { _errorException = value; }
    }
}

class ApiRequest : IApiRequest
{
    HttpMethod _MethodType;
    string _Url;
    string _jsonBody;
    List<Tuple<string, string, RequestParameterType>> _parameters;

    /// <summary>
    /// Starts with an empty list so AddParameter works immediately; assigning null to Parameters
    /// later would break both AddParameter and ExecuteTaskAsync.
    /// </summary>
    public ApiRequest()
    {
        this.Parameters = new List<Tuple<string, string, RequestParameterType>>();
    }

    public HttpMethod Method
    {
        get { return _MethodType; }
        set { _MethodType = value; }
    }

    public string Resource
    {
        get { return _Url; }
        set { _Url = value; }
    }

    public string Body
    {
        get { return _jsonBody; }
        set { _jsonBody = value; }
    }

    /// <summary>
    /// Item1 is the name, Item2 the value and Item3 the type, in the order ExecuteTaskAsync reads
    /// them; duplicate names are kept and sent as separate parameters.
    /// </summary>
    public void AddParameter(string Name, string Value, RequestParameterType Type)
    {
        this.Parameters.Add(new Tuple<string, string, RequestParameterType>(Name, Value, Type));
    }

    public List<Tuple<string, string, RequestParameterType>> Parameters
    {
        get { return _parameters; }
        set { _parameters = value; }
    }
}
