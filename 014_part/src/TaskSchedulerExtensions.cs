/*
 * Creates a task for an action, starts it at once on the given scheduler and returns it; the
 * optional token is passed to the Task constructor.
 */
using System.Threading.Tasks;

public static class TaskSchedulerExtensions
{
    public static Task StartTask(this TaskScheduler scheduler, System.Action action, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
    {
        var task = new Task(action, cancellationToken);

        task.Start(scheduler);

        return task;
    }
}
