/*
 * Wraps a scene entity as an MVVM Light view model, creating one SceneStateWrapper per scene state
 * at construction and writing them back into the entity on request. Name edits pass through a
 * helper that derives an allowed name from the names of the other scenes at the same location.
 * Equality and hashing defer to the wrapped scene, so two wrappers around the same entity compare
 * equal.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;

using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.Data.Services.Helpers;
using Oblania.MockUp.UI;

public partial class ControllerScene : ViewModelBase
{
    public Scene CurrentScene;

    /// <summary>The wrapped scene entity.</summary>
    public Scene Entity
    {
        get { return CurrentScene; }
    }

    public Scene ToEntity()
    {
        return CurrentScene;
    }

    private IMessenger Messenger;

    
    public string Name
    {
        get { return CurrentScene.Name; }
        set
        {
            if (value != CurrentScene.Name)
            {
                // This scene is left out of the name list, so keeping its current name does not
                // count as a clash with itself.
                CurrentScene.Name = StringHelpers.CreateAllowedNameFromTemplate(value, CurrentScene.Location.Scenes.Where(s => !s.Equals(CurrentScene)).Select(s => s.Name), true);
            }

            // Raised even when nothing was assigned, so bound views re-read the stored name, which
            // can differ from the typed text.
            RaisePropertyChanged(() => Name);
        }
    }

    private ObservableCollection<SceneStateWrapper> _sceneStates = new ObservableCollection<SceneStateWrapper>();
    public ObservableCollection<SceneStateWrapper> SceneStates
    {
        get { return _sceneStates; }
        protected set
        {
            _sceneStates = value;
            RaisePropertyChanged(() => SceneStates);
        }
    }
    

    public ControllerScene(IMessenger msgr, Scene sceneBasis, uint startFadeIn, ContentTargetProvider progress)
    {
        Messenger = msgr;

        // Checked before anything reads CurrentScene; wrappers are then created in the order of
        // the entity's states.
        if (sceneBasis == null)
            throw new ArgumentException("Value cannot be null", "sceneBasis");
        CurrentScene = sceneBasis;

        foreach (SceneState s in CurrentScene.SceneStates)
        {
            SceneStates.Add(new SceneStateWrapper(Messenger, this, s, startFadeIn, progress));
        }
    }

    public void SetFadeTime(uint defaultFade)
    {
        foreach (SceneStateWrapper state in _sceneStates)
        {
            state.SetFadeTimeLimit(defaultFade);
        }
    }

    public Scene ApplySceneStates()
    {
        // Converts each wrapper back into a SceneState and passes it to the entity's AddSceneState
        // in collection order, then returns the same entity instance.
        for (int i = 0; i < SceneStates.Count; i++)
        {
            SceneState state = SceneStates[i].ToSceneState();
            CurrentScene.AddSceneState(state);
        }

        return CurrentScene;
    }

    public override bool Equals(object obj)
    {
        ControllerScene wScene = obj as ControllerScene;

        if (wScene == null)
            return false;

        return CurrentScene.Equals(wScene.CurrentScene);
    }

    public override int GetHashCode()
    {
        return CurrentScene.GetHashCode();
    }

    public SceneStateWrapper FindSceneStateForGroup(Group g)
    {
        // The entity maps the group to a state, and the wrapper is matched by Id; null comes back
        // if either lookup finds nothing.
        SceneState state = CurrentScene.MapSceneState(g);
        if (state != null)
            return SceneStates.Where((ss) => ss.ToSceneState().Id == state.Id).FirstOrDefault();

        return null;
    }
}
