using System.Threading.Tasks;
using Oblania.Data.Entities;

/// <summary>
/// Makes the task that brings a group to a scene state (ControllerScene, SceneStateWrapper and the scene editor
/// hold one; NoOpTaskProvider is the one whose tasks do nothing).
/// </summary>
public partial interface ContentTargetProvider
{
    Task CreateEmptyTask(SceneState scene, Group group);
    Task CreateIdleTask(SceneState scene, Group group);
}
