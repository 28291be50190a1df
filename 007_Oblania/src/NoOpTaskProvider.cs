using System.Threading.Tasks;
using Oblania.Data.Entities;

/// <summary>
/// A content target provider whose tasks do nothing.
/// </summary>
public class NoOpTaskProvider : ContentTargetProvider
{
    /// <summary>
    /// Creates an unstarted task that does nothing.
    /// </summary>
    public Task CreateEmptyTask(SceneState scene, Group group)
    {
        // The task is created but never started; awaiting it without calling Start would never
        // complete.
        Task task = new Task(() => { });
        return task;
    }

    /// <summary>
    /// Creates an unstarted task that does nothing.
    /// </summary>
    public Task CreateIdleTask(SceneState scene, Group group)
    {
        // Same as the empty task: the caller must call Start, or an await on it never finishes.
        Task task = new Task(() => { });
        return task;
    }

    /// <summary>Fades nothing: the returned task is already complete.</summary>
    public Task FadeGroupToSceneStateAsync(SceneState sceneState, Group group)
    {
        return Task.FromResult(0);
    }
}
