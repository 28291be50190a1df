using System;
using System.Threading;
using System.Threading.Tasks;
using RestSharp;

/// <summary>
/// An extension class for RestClient which adds asynchronous tasks instead of callback functions for endpoint requests.
/// </summary>
public static class RestClientExtensions
{
    /// <summary>
    /// Executes a request asynchronously.
    /// </summary>
    /// <typeparam name="T">The data type that should be returned by this request.</typeparam>
    /// <param name="client">A reference to the RestClient to use.</param>
    /// <param name="request">A reference to the RestRequest to use.</param>
    public static Task<T> ExecuteTaskAsync<T>(this IRestClient client, IRestRequest request) where T : new()
    {
        // The task finishes only when SetResult or SetException is called. If the callback never
        // fires, the task never completes.
        var completion = new TaskCompletionSource<T>();

        // Runs on a thread-pool thread, so the caller's thread is not blocked while the request is
        // issued.
        WaitCallback callback = delegate
        {
            try
            {
                // Transport and HTTP errors reach this callback as a response, not an exception,
                // so the task faults with an ApiException carrying the response in those cases.
                client.ExecuteAsync<T>(request, (response, asyncHandle) =>
                {
                    if (response.ResponseStatus != ResponseStatus.Completed || (int)response.StatusCode >= 400)
                        completion.SetException(new ApiException(response));
                    else
                        completion.SetResult(response.Data);
                });
            }
            catch (Exception ex)
            {
                // Only exceptions thrown while starting the request are caught here. Errors inside
                // the callback are not.
                completion.SetException(ex);
            }
        };

        return ExecuteTaskAsync(callback, completion);
    }

    /// <summary>
    /// Executes a request asynchronously.
    /// </summary>
    /// <param name="client">A reference to the RestClient to use.</param>
    /// <param name="request">A reference to the RestRequest to use.</param>
    public static Task<IRestResponse> ExecuteResponseAsync(this IRestClient client, IRestRequest request)
    {
        // Completes with the raw response, so callers can inspect the status code and error
        // details themselves. For example, they can wrap the response in ApiException.
        var completion = new TaskCompletionSource<IRestResponse>();

        WaitCallback callback = delegate
        {
            try
            {
                // Failed calls still complete normally with the response. This task does not fault
                // on an HTTP error status.
                client.ExecuteAsync(request, (response, asyncHandle) => completion.SetResult(response));
            }
            catch (Exception ex)
            {
                completion.SetException(ex);
            }
        };

        return ExecuteTaskAsync(callback, completion);
    }

    /// <summary>
    /// Hands back the completion source's task right away. The request itself starts only after the
    /// queued work item runs.
    /// </summary>
    private static Task<T> ExecuteTaskAsync<T>(WaitCallback executeCallback, TaskCompletionSource<T> taskCompletionSource)
    {
        ThreadPool.QueueUserWorkItem(executeCallback);

        return taskCompletionSource.Task;
    }
}
