/*
 * Starts tasks on a caller-chosen TaskScheduler rather than the default one: each method creates
 * the task with the given cancellation token and options, then starts it, so callers get a task
 * already queued to that scheduler.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

// https://devblogs.microsoft.com/pfxteam/task-run-vs-task-factory-startnew/
public static class TaskSchedulerExtensions
{
    /// <summary>
    /// Returns the started task, whose Result carries the function's return value.
    /// </summary>
    public static Task<TResult> StartOn<TResult>(this TaskScheduler scheduler, Func<TResult> function, CancellationToken cancellationToken = default(CancellationToken), TaskCreationOptions creationOptions = TaskCreationOptions.None)
    {
        Task<TResult> task = new Task<TResult>(function, cancellationToken, creationOptions);
        task.Start(scheduler);
        return task;
    }

    // for tasks that don't return a value and don't take a parameter.
    public static Task StartOn(this TaskScheduler scheduler, Action action, CancellationToken cancellationToken = default(CancellationToken), TaskCreationOptions creationOptions = TaskCreationOptions.None)
    {
        Task task = new Task(action, cancellationToken, creationOptions);
        task.Start(scheduler);
        return task;
    }
}
