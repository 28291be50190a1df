/*
 * Holds one TimeTrigger and, after RunSceneBuilderAsync, a scene editor over the location's scenes
 * whose events keep Trigger.Scene in step with the edit. The create and change events copy the
 * editor's scene, after ApplySceneStates, onto the trigger, and the clear event sets it to null.
 * SaveChanges writes the scene back, reloads it and ends the edit session. Only
 * RunSceneBuilderAsync sets the editor, so ApplyTriggerScene and ReleaseDisplays need that call
 * first, and without it SaveChanges does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;

/// <summary>
/// Maintains the scene assignment of a time trigger
/// and drives the scene editor used to edit it
/// </summary>
public class TimeTriggerViewModelBase : ViewModelBase, IViewModel
{
    private SceneEditorViewModel2 sceneEditor;
    private DimmingCurveManager curveManager;
    private ControlContext context;
    readonly IMessenger messenger;
    readonly IKeypadLighting keypadLighting;
    readonly ContentTargetProvider contentTargets;
    readonly KeypadButtonContext buttonContext;
    IDialogService2 dialogService;
    Location location;
    TimeTrigger trigger;

    public TimeTrigger Trigger
    {
        get
        {
            return trigger;
        }
    }

    public SceneEditorViewModel2 SceneBuilderVM
    {
        get
        {
            return sceneEditor;
        }
    }

    public TimeTriggerViewModelBase(IMessenger aMessenger, ControlContext aContext,
        IDialogService2 aDialogService, Location aLocation,
        KeypadButtonContext aButtonContext, TimeTrigger aTimeTrigger)
    {
        messenger = aMessenger;
        context = aContext;
        // The curve manager, keypad lighting and content targets are all read from the context, so
        // this constructor needs a non-null context.
        curveManager = context.GroupLighting;
        keypadLighting = context.KeypadLighting;
        contentTargets = context.SceneLighting;
        buttonContext = aButtonContext;
        dialogService = aDialogService;
        location = aLocation;
        trigger = aTimeTrigger;
    }

    /// <summary>
    /// Sets only the trigger and leaves messenger, context, location and editor unset, so the
    /// scene-editing members have none of the objects they use.
    /// </summary>
    public TimeTriggerViewModelBase(TimeTrigger aTimeTrigger)
    {
        trigger = aTimeTrigger;
    }

    public async Task RunSceneBuilderAsync()
    {
        // Each call builds a new editor and replaces the field. The editor is initialized before
        // its scene list is filtered and before the handlers are attached.
        sceneEditor = new SceneEditorViewModel2(messenger, dialogService, context, 6000u,
            location, buttonContext.ColorDirectorDisplay, null, null, false);
        await sceneEditor.InitializeAsync();

        List<Scene> sortedScenes = new List<Scene>(location.Scenes.OrderBy(x => x.Name));
        sceneEditor.InShowBuilder = true;
        sceneEditor.FilterAvailableScenes(sortedScenes);

        // Creating or changing a scene copies it onto the trigger, and clearing removes the
        // trigger's scene. Data changes and deleted states look up the dimming curve of the
        // selected state.
        sceneEditor.SceneCreated += On_UseSelectedCurve;
        sceneEditor.SceneCleared += On_TriggerSelect;
        sceneEditor.SceneChanged += On_Home;
        sceneEditor.DataChanged += On_DataChanged;
        sceneEditor.SceneStateDeleted += On_SceneStateDeleted;

        PopulateContentTargets();
        // If the trigger has no scene, the editor starts with nothing loaded.
        if (trigger.Scene != null)
        {
            sceneEditor.LoadScene(trigger.Scene);
        }
    }

    public void ApplyTriggerScene()
    {
        // Reloads the trigger's scene into the editor, which must already exist from
        // RunSceneBuilderAsync.
        sceneEditor.LoadScene(trigger.Scene);
    }

    public virtual void SaveChanges()
    {

        if (SceneBuilderVM != null)
        {
            // if SceneBuilder SceneLighting set, copy to targeted TimeTrigger
            if (SceneBuilderVM.Scene != null)
            {
                // Stores the result of ApplySceneStates on the trigger and then reloads the editor from
                // the trigger. After saving, the editor shows exactly what the trigger now holds.
                Trigger.Scene = SceneBuilderVM.Scene.ApplySceneStates();
                sceneEditor.LoadScene(Trigger.Scene);
            }
            PopulateContentTargets();
        }
        // clear commands history as well, so they are not shared anytime
        if (sceneEditor != null)
        {
            // Runs even when the editor has no scene, so each save ends the current edit session.
            sceneEditor.CompleteSceneEdit();
        }
    }

    public virtual void ReleaseDisplays()
    {
        // The display is deactivated before the editor disconnects; both steps go through the
        // editor, so RunSceneBuilderAsync must have run.
        sceneEditor.ColorDirectorDisplay.Deactivate();
        sceneEditor.Disconnect();
    }

    void PopulateContentTargets()
    {
        // Collects hardware in a fixed order. First come groups by logical address. Then, for each
        // provisioned satellite, come its DMX output fixtures by slot and its output analog IO
        // configurations by first port. Last come the dimmers of provisioned keypads and
        // distributed controllers by logical address, skipping any without a dimmer.
        List<ContentTarget> hardware = new List<ContentTarget>();

        //populate Fixtures, SpeedDials, Aios and other channel types
        IEnumerable<Group> groups = location.OrgGroups.OrderBy(x => x.LogicalAddress);
        hardware.AddRange(groups);
        IEnumerable<Satellite> satellites = location.Satellites.Where(cvw => cvw.IsProvisioned).OrderBy(x => x.LogicalAddress);
        foreach (Satellite satellite in satellites)
        {
            IOrderedEnumerable<DmxOutFixture> dmxOutFixtures = satellite.DMXOutFixtures.OrderBy(x => x.DMXSlot);
            hardware.AddRange(dmxOutFixtures);
            var dmxAios = satellite.AnalogIoConfigurations.Where(x => x.IsOutput).OrderBy(port => port.FirstPortNumber);
            hardware.AddRange(dmxAios);
        }

        // populate Controller Keypads
        IEnumerable<Keypad> keypads = location.Keypads.Where(x => x.IsProvisioned).Where(cky => cky.Dimmer != null).OrderBy(x => x.LogicalAddress);
        foreach (Keypad keypad in keypads)
        {
            hardware.Add(keypad.Dimmer);
        }

        // populate Controller Distributed Controllers
        IEnumerable<DistributedController> distributedControllers = location.DistributedControllers.Where(x => x.IsProvisioned).
            Where(cky => cky.Dimmer != null).OrderBy(x => x.LogicalAddress);
        foreach (DistributedController dc in distributedControllers)
        {
            hardware.Add(dc.Dimmer);
        }
    }

    void On_Home()
    {
        CopySceneToTrigger();
    }

    void On_UseSelectedCurve()
    {
        CopySceneToTrigger();
    }

    private void On_TriggerSelect()
    {
        ClearTriggerScene();
    }

    private void On_DataChanged()
    {
        if (Trigger.Scene != null)
        {
            // Acts only when the editor's selected state, converted with ToSceneState, holds
            // dimming-curve content; nothing happens while the trigger has no scene.
            SceneState aState = sceneEditor.SelectedSceneState.ToSceneState();
            if (aState != null && aState.Content != null &&
                aState.Content.ContentType == LightContent.ContentTypes.DimmingCurve)
            {
                //preserve the selected curve content.
                curveManager.GetDimmingCurve(aState.Content);
            }
        }
    }

    private void On_SceneStateDeleted(SceneState aScene)
    {
        if (Trigger.Scene != null)
        {
            // Checks the editor's currently selected state, not the aScene passed in.
            SceneState aState = sceneEditor.SelectedSceneState.ToSceneState();
            if (aState != null && aState.Content != null &&
                aState.Content.ContentType == LightContent.ContentTypes.DimmingCurve)
            {
                //preserve the selected curve content.
                curveManager.GetDimmingCurve(aState.Content);
            }
        }
    }

    void CopySceneToTrigger()
    {
        // With no scene in the editor, the trigger keeps its previous scene; only
        // ClearTriggerScene, run on SceneCleared, sets it to null.
        if (sceneEditor.Scene != null)
        {
            Scene newScene = sceneEditor.Scene.ApplySceneStates();
            Trigger.Scene = newScene;
        }
    }


    void ClearTriggerScene()
    {
        Trigger.Scene = null;
    }
}
