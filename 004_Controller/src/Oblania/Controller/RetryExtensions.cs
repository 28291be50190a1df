/*
 * Extension helpers that call a function producing an SDResult and wait for it to finish, either
 * on a chosen scheduler or repeated until it succeeds.
 */
using System;
using System.Threading.Tasks;

namespace Oblania.Controller
{
    public static class RetryExtensions
    {
        public static async Task<T> RunAsync<T>(this SDJob job, Func<T> f) where T : SDResult
        {
            T result = f();
            await result.Completion.Task;
            return result;
        }

        /// <summary>
        /// StartNew with an async delegate returns a task of a task, so two awaits are needed: the
        /// outer waits for the start on ts and the inner for the result. ct can only cancel the
        /// start, not the work once it runs.
        /// </summary>
        public static async Task<T> RunOnScheduler<T>(this SDJob job, Func<T> f, TaskScheduler ts, System.Threading.CancellationToken ct = default(System.Threading.CancellationToken)) where T : SDResult
        {
            Task<Task<T>> task = Task.Factory.StartNew<Task<T>>(() => job.RunAsync(f), ct, TaskCreationOptions.None, ts);
            return await (await task);
        }

        /// <summary>
        /// Calls f up to numTries times, stops at the first success and returns the last result.
        /// With numTries of zero or less it returns default. The delay also runs after the final
        /// failed try.
        /// </summary>
        public static async Task<T> RetryAsync<T>(this SDJob job, Func<T> f, int numTries = 3, int delayms = 0) where T : SDResult
        {
            T result = default(T);
            for (int i = 0; i < numTries; i++)
            {
                result = f();
                await result;
                if (result.IsSucceeded())
                {
                    break;
                }
                if (delayms > 0)
                {
                    await Task.Delay(delayms);
                }
            }
            return result;
        }

        /// <summary>
        /// Same loop, but each try first awaits the task that tf returns, then the result itself.
        /// </summary>
        public static async Task<T> RetryTaskAsync<T>(this SDJob job, Func<Task<T>> tf, int numTries = 3, int delayms = 0) where T : SDResult
        {
            T result = default(T);
            for (int i = 0; i < numTries; i++)
            {
                Task<T> task = tf();
                result = await task;
                await result;
                if (result.IsSucceeded())
                {
                    break;
                }
                if (delayms > 0)
                {
                    await Task.Delay(delayms);
                }
            }
            return result;
        }

    }
}
