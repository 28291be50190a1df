/*
 * Creates a task from a function or an action and starts it on the given TaskScheduler rather than
 * the default one, returning the started task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

public static class TaskSchedulerExtensions
{
    public static Task<T> StartTask<T>(this TaskScheduler scheduler, Func<T> function, CancellationToken cancellationToken = default(CancellationToken), TaskCreationOptions options = TaskCreationOptions.None)
    {
        Task<T> task = new Task<T>(function, cancellationToken, options);
        // If the token is already cancelled, the task is created cancelled and Start throws
        // InvalidOperationException.
        task.Start(scheduler);
        return task;
    }

    public static Task StartTask(this TaskScheduler scheduler, Action action, CancellationToken cancellationToken = default(CancellationToken), TaskCreationOptions options = TaskCreationOptions.None)
    {
        Task task = new Task(action, cancellationToken, options);
        task.Start(scheduler);
        return task;
    }
}
