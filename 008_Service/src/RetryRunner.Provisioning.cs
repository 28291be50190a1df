using System;
using System.Threading.Tasks;
using Oblania.Controller.Response;

/// <summary>
/// The same retry (RunAsync) under other names.
/// </summary>
public static partial class RetryRunner
{
    public static Task<T> LiftAsync<T>(DeviceController controller, Func<T> request, int attempts = 3, int delayMs = 0) where T : GenericHandler
    {
        return RunAsync(controller, request, attempts, delayMs);
    }

    public static Task<T> RunWithRetriesAsync<T>(DeviceController controller, Func<T> request, int attempts = 3, int delayMs = 0) where T : GenericHandler
    {
        return RunAsync(controller, request, attempts, delayMs);
    }

    public static Task<T> RetryAsync<T>(DeviceController controller, Func<T> request, int attempts = 3, int delayMs = 0) where T : GenericHandler
    {
        return RunAsync(controller, request, attempts, delayMs);
    }

    public static Task<T> Retry<T>(DeviceController controller, Func<T> request, int attempts = 3, int delayMs = 0) where T : GenericHandler
    {
        return RunAsync(controller, request, attempts, delayMs);
    }
}
