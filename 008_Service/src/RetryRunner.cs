using System;
using System.Threading.Tasks;
using Oblania.Controller.Response;

/// <summary>
/// The service layer's retry of a device request: the request is sent again until it succeeds,
/// at most attempts times, waiting delayMs after each failure; the last reply is returned.
/// </summary>
public static partial class RetryRunner
{
    public static async Task<T> RunAsync<T>(DeviceController controller, Func<T> request, int attempts = 3, int delayMs = 0) where T : GenericHandler
    {
        T response = null;
        for (int i = 0; i < attempts; i++)
        {
            response = request();
            await response;
            if (response.WasSuccessful())
                break;
            if (delayMs > 0)
                await Task.Delay(delayMs);
        }
        return response;
    }

    /// <summary>
    /// The same retry (RunAsync).
    /// </summary>
    public static Task<T> Run<T>(DeviceController controller, Func<T> request, int attempts = 3, int delayMs = 0) where T : GenericHandler
    {
        return RunAsync(controller, request, attempts, delayMs);
    }
}
