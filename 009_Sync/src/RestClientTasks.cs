using RestSharp;
using System.Net;
using System.Threading.Tasks;

using Oblania.Data.Entities;

using Level = Oblania.Data.Entities.Level;
using Trigger = Oblania.Data.Entities.Trigger;

/// <summary>
/// Represents an error response returned by the REST API.
/// </summary>
public class ApiException : System.Exception
{
    private HttpStatusCode _StatusCode;
    private IRestResponse _Response;

    /// <summary>
    /// Gets the <see cref="HttpStatusCode"/> of the <see cref="HttpWebResponse"/>.
    /// </summary>
    public HttpStatusCode StatusCode
    {
        get
        {
            return this._StatusCode;
        }
        set
        {
            this._StatusCode = value;
        }
    }

    /// <summary>
    /// Gets the <see cref="IRestResponse"/> of the <see cref="HttpWebResponse"/>.
    /// </summary>
    public IRestResponse Response
    {
        get
        {
            return this._Response;
        }
        private set
        {
            this._Response = value;
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ApiException"/> class.
    /// </summary>
    public ApiException()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ApiException"/> class.
    /// </summary>
    /// <param name="message">A message regarding the cause of this exception.</param>
    public ApiException(string message) : base(message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ApiException"/> class.
    /// </summary>
    /// <param name="response">A <see cref="IRestResponse"/> that represents an error.</param>
    public ApiException(IRestResponse response)
    {
        this.Response = response;
        // Only the status code is copied out of the response; the message stays the base default,
        // so callers that need details read them from Response.
        this.StatusCode = response.StatusCode;
    }
}

/// <summary>
/// Provides extension methods to <see cref="RestClient"/>.
/// </summary>
public static class RestClientExtensions
{
    public static Task<T> ExecuteTaskAsync<T>(this IRestClient client, IRestRequest request) where T : new()
    {
        // The task completes only when the callback or the catch block sets the source; if neither
        // runs, awaiting callers wait with no timeout.
        var source = new TaskCompletionSource<T>();

        System.Threading.WaitCallback callback = (s) =>
            {
                try
                {
                    // Completes with response.Data only when the call completed with a non-error
                    // status; otherwise the task faults with an ApiException carrying the response.
                    client.ExecuteAsync<T>(request, (response, arg2) =>
                        {
                            if (response.ResponseStatus != ResponseStatus.Completed || (int)response.StatusCode >= 400)
                            {
                                source.SetException(new ApiException(response));
                            }
                            else
                            {
                                source.SetResult(response.Data);
                            }
                        } );
                }
                catch (System.Exception exception)
                {
                    // Catches only exceptions thrown while starting the call; errors reported
                    // inside the response never reach this block.
                    source.SetException(exception);
                }
            };

        return QueueWorkItem(callback, source);
    }

    /// <summary>
    /// Unlike ExecuteTaskAsync, this version hands back the whole response, so callers can check
    /// StatusCode and ErrorException themselves.
    /// </summary>
    public static Task<IRestResponse> ExecuteTaskAsync2(this IRestClient client, IRestRequest request)
    {
        var source = new TaskCompletionSource<IRestResponse>();

        System.Threading.WaitCallback callback = (s) =>
            {
                try
                {
                    client.ExecuteAsync(request, (response, arg2) => { source.SetResult(response); } );
                }
                catch (System.Exception exception)
                {
                    source.SetException(exception);
                }
            };

        return QueueWorkItem(callback, source);
    }

    private static Task<T> QueueWorkItem<T>(System.Threading.WaitCallback callback, TaskCompletionSource<T> source)
    {
        // The work item only starts the RestSharp call, so the pool thread is released before the
        // response arrives; the task is returned at once.
        System.Threading.ThreadPool.QueueUserWorkItem(callback);
        return source.Task;
    }
}
