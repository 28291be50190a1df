using System.Threading.Tasks;
using Oblania.Data.Entities;

/// <summary>The scene editor's fade of a group to a scene state.</summary>
public partial interface ContentTargetProvider
{
    /// <summary>Fades the group's lamps to the scene state (LightingViewModel's).</summary>
    Task FadeGroupToSceneStateAsync(SceneState sceneState, Group group);
}

/// <summary>The scene editors' fade of a group to a scene state: each fades as FadeGroupToSceneStateAsync does.</summary>
public static class ContentTargetProviderNames
{
    public static Task saveStagedSceneState(this ContentTargetProvider provider, SceneState sceneState, Group group)
    {
        return provider.FadeGroupToSceneStateAsync(sceneState, group);
    }
}
