/// <summary>The calls the scene editor makes on the scene it edits.</summary>
public partial class ControllerScene
{
    /// <summary>The wrapped scene entity.</summary>
    public Oblania.Data.Entities.Scene GetScene()
    {
        return CurrentScene;
    }

    /// <summary>Starts an edit of the scene: its states take the editor's fade time limit (SetFadeTime).</summary>
    public void Edit(uint fadeTimeLimit)
    {
        SetFadeTime(fadeTimeLimit);
    }

    /// <summary>Tells the bindings that a state was added to SceneStates.</summary>
    public void OnSceneStateAdded()
    {
        RaisePropertyChanged(() => SceneStates);
    }

    /// <summary>The wrapped scene entity, as ToEntity gives it.</summary>
    public Oblania.Data.Entities.Scene ToScene()
    {
        return ToEntity();
    }

    /// <summary>
    /// The scene builder's save: the states take the given fade time limit (SetFadeTime) and are written into the
    /// scene (ApplySceneStates).
    /// </summary>
    public void Apply(uint fadeTimeLimit)
    {
        SetFadeTime(fadeTimeLimit);
        ApplySceneStates();
    }
}
