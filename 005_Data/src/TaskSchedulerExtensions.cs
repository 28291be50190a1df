/*
 * Extension methods that create a task and start it on the given scheduler instead of the default
 * one, returning the started task.
 */
using System;
using System.Threading.Tasks;
using System.Threading;

public static class TaskSchedulerExtensions
{
    public static Task<T> RunOnSchedulerWithResult<T>(this TaskScheduler scheduler, Func<T> function, CancellationToken cancellationToken = default(CancellationToken), TaskCreationOptions options = TaskCreationOptions.None)
    {
        // Created unstarted so that Start can queue it on this scheduler; the token and options go
        // to the constructor.
        Task<T> task = new Task<T>(function, cancellationToken, options);
        task.Start(scheduler);
        return task;
    }

    public static Task RunOnScheduler(this TaskScheduler scheduler, Action action, CancellationToken cancellationToken = default(CancellationToken), TaskCreationOptions options = TaskCreationOptions.None)
    {
        Task task = new Task(action, cancellationToken, options);
        task.Start(scheduler);
        return task;
    }
}
