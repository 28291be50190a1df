using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using com.oblania.API.Interfaces;
using com.oblania.IoC;

namespace com.oblania.API.Implementation
{
    /// <summary>
    /// The REST client DependencyFactory hands out in place of the SatelliteCloud one when
    /// UseLocalStorageRestAdapter is on: each resource (base address and path) is kept as a file in
    /// a local folder. GET reads it, POST/PUT/PATCH write the request body, DELETE removes it.
    /// </summary>
    public class LocalStorageRestClient : IRestClient
    {
        public LocalStorageRestClient()
        {
            StorageFolder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Oblania", "LocalStorageRest");
        }

        /// <summary>The folder that holds the stored resources.</summary>
        public string StorageFolder { get; set; }

        public string BaseUrl { get; set; }

        public string UserAgent { get; set; }

        public string AuthToken { get; set; }

        public Task<IHttpResponse> SendAsync(IHttpRequestSpec request, CancellationToken cancellationToken, int? timeout = null)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var response = new LocalStorageRestResponse();
            try
            {
                Directory.CreateDirectory(StorageFolder);
                // A resource is named by the client's base address and the request's path.
                string resource = ((BaseUrl ?? "").TrimEnd('/') + "/" + (request.Path ?? "").TrimStart('/')).Trim('/');
                string file = Path.Combine(StorageFolder, Uri.EscapeDataString(resource) + ".json");

                if (request.Method == HttpMethod.Get)
                {
                    bool found = File.Exists(file);
                    response.StatusCode = found ? HttpStatusCode.OK : HttpStatusCode.NotFound;
                    response.Body = found ? File.ReadAllText(file, Encoding.UTF8) : "";
                }
                else if (request.Method == HttpMethod.Delete)
                {
                    bool found = File.Exists(file);
                    if (found) File.Delete(file);
                    response.StatusCode = found ? HttpStatusCode.OK : HttpStatusCode.NotFound;
                    response.Body = "";
                }
                else
                {
                    var body = (request.Parameters ?? new List<Tuple<string, string, RequestParameterType>>())
                        .Where(p => p.Item3 == RequestParameterType.RequestBody)
                        .Select(p => p.Item2)
                        .FirstOrDefault() ?? "";
                    File.WriteAllText(file, body, Encoding.UTF8);
                    response.StatusCode = HttpStatusCode.OK;
                    response.Body = body;
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                response.StatusCode = HttpStatusCode.InternalServerError;
                response.Body = "";
                response.Error = ex;
            }
            return Task.FromResult<IHttpResponse>(response);
        }
    }

    /// <summary>A request to the local store: a method, a resource path and its parameters.</summary>
    public class LocalStorageRestRequest : IRestRequest
    {
        public LocalStorageRestRequest()
        {
            Method = HttpMethod.Get;
            Parameters = new List<Tuple<string, string, RequestParameterType>>();
        }

        public HttpMethod Method { get; set; }

        public string Path { get; set; }

        public List<Tuple<string, string, RequestParameterType>> Parameters { get; set; }

        public void AddParameter(string name, string value, RequestParameterType parameterType = RequestParameterType.GetOrPost)
        {
            Parameters.Add(Tuple.Create(name, value, parameterType));
        }
    }

    /// <summary>The local store's answer.</summary>
    public class LocalStorageRestResponse : IRestResponse
    {
        public HttpStatusCode StatusCode { get; set; }

        public string Body { get; set; }

        public Exception Error { get; set; }
    }
}
