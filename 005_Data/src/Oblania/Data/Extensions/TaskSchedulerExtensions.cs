/*
 * Creates a task from a delegate and starts it on the given scheduler instead of the default one,
 * returning the started task. The token and creation options go straight to the Task constructor.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Oblania.Data.Extensions
{
    public static class TaskSchedulerExtensions
    {
        public static Task<T> RunTask<T>(this TaskScheduler scheduler, Func<T> action, CancellationToken token = default, TaskCreationOptions taskCreationOptions = TaskCreationOptions.None)
        {
            Task<T> t = new Task<T>(action, token, taskCreationOptions);
            // If the token is already cancelled, the task is created cancelled and Start throws
            // InvalidOperationException.
            t.Start(scheduler);
            return t;
        }

        public static Task RunTask(this TaskScheduler scheduler, Action action, CancellationToken token = default, TaskCreationOptions taskCreationOptions = TaskCreationOptions.None)
        {
            Task t = new Task(action, token, taskCreationOptions);
            t.Start(scheduler);
            return t;
        }
    }
}
