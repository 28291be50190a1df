/*
 * Extension methods on IDeviceController that turn a factory producing a GenericHandler into an
 * awaitable result. Each method calls the factory and then waits for that handler to finish. One
 * variant runs this on a given TaskScheduler, and two variants repeat it until WasSuccessful
 * reports true.
 */
using Oblania.Controller.Response;
using System;
using System.Threading;
using System.Threading.Tasks;

public static class ControllerAsyncExtensions
{
	public static async Task<T> ExecuteAsync<T>(this IDeviceController ctrlr, Func<T> createResponseFunc)
		where T : GenericHandler
	{
		T result = createResponseFunc();
		await result.TaskCompletionSource.Task;
		return result;
	}

	public static async Task<T> ExecuteOnSchedulerAsync<T>(this IDeviceController ctrlr, Func<T> createResponseFunc,
															TaskScheduler scheduler, CancellationToken token = default(CancellationToken)  )
		where T : GenericHandler
	{
		Task<Task<T>> waiter = Task.Factory.StartNew(() => ctrlr.ExecuteAsync(createResponseFunc),
		token, TaskCreationOptions.None, scheduler);

		return await await waiter;
	}

	public static async Task<T> RetryAsync<T>(this IDeviceController ctrlr, Func<T> createResponseFunc, Int32 attempts = 3, Int32 delayBetweenAttemptsMs = 0)
		where T : GenericHandler
	{
		T initialResult = null;
		for (Int32 i = 0; i < attempts; i++)
		{
			initialResult = createResponseFunc();
			// The handler is awaited before its success is checked. A delay follows every failed
			// attempt, including the last.
			await initialResult;
			if (initialResult.WasSuccessful())
			{
				break;
			}
			// Add optional delay
			if (delayBetweenAttemptsMs > 0)
			{
				await Task.Delay(delayBetweenAttemptsMs);
			}
		}
		
		// Returns the last attempt's handler even if it failed. If attempts is zero or less, the
		// loop never runs and null is returned.
		return initialResult;
	}

	public static async Task<T> RetryTaskAsync<T>(this IDeviceController ctrlr, Func<Task<T>> createResponseFunc, Int32 attempts = 3, Int32 delayBetweenAttemptsMs = 0)
		where T : GenericHandler
	{
		T initialResult = null;
		for (Int32 i = 0; i < attempts; i++)
		{
			initialResult = await createResponseFunc();
			await initialResult;
			if (initialResult.WasSuccessful())
			{
				break;
			}
			if (delayBetweenAttemptsMs > 0)
			{
				await Task.Delay(delayBetweenAttemptsMs);
			}
		}

		return initialResult;
	}
}
