/*
 * Satisfies ControlContext without any lighting behaviour: every method either does nothing,
 * returns a completed task, or returns null. The provider properties Groups, LightContents and
 * Scenes build a fresh object on each read, while the location, group, trigger, content and
 * category properties yield null. No call order is required, since the class keeps no state
 * besides the Tracker property and event subscriptions.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Oblania.Data.Entities;

#endregion

/// <summary>
///     Stand-in lighting service; every request does nothing and returns empty data.
/// </summary>
public class MockLightingService : ControlContext
{
    public Task LoadAsync()
    {
        // Returns a completed task, as do SetLightContentPowerAsync, TurnOnAsync and
        // ApplySceneAsync. Callers that await the result continue at once.
        return Task.FromResult(0);
    }

    /// <summary>
    /// None of these events is raised anywhere in the class, so handlers attached to them are
    /// stored but never invoked.
    /// </summary>
    public event Action Changed;
    public event Action<Group, LightContent> GroupLightContentChanged;
    public event Action<Lamp> LampChanged;
    public event Action<LightContent, int> LightContentLevelChanged;
    public event Action<LightContent> LightContentAdded;
    public event Action<LightContent> LightContentRemoved;
    public event Action<LightContent> LightContentUpdated;

    public Location CurrentLocation => null;

    /// <summary>
    /// Each read constructs a new NoOpTaskProvider, so repeated reads of Groups return different
    /// instances; LightContents and Scenes behave the same way.
    /// </summary>
    public ContentTargetProvider Groups => new NoOpTaskProvider();

    public DimmingCurveManager LightContents => new DefaultDimmingCurveProvider();

    public IKeypadLighting Scenes => new LightContentNotifier();

    /// <summary>
    /// Nothing in the class reads Tracker, so assigning it changes no behaviour.
    /// </summary>
    public ILightingService Tracker { get; set; }

    public void SelectGroup(Group group)
    {
        //Nothing to do for mockup
    }

    public void ApplyKeypad(Keypad keypad)
    {
        //Nothing to do for mockup
    }

    public void ApplyDevice(Device device)
    {
    }

    public HashSet<TimeTriggerEntry> TimeTriggers => null;

    public Group CurrentGroup => null;

    public Task SetLightContentPowerAsync(LightContent lightContent, bool fade)
    {
        return Task.FromResult(0);
    }

    public Task TurnOnAsync(LightContent lightContent)
    {
        return Task.FromResult(0);
    }

    public void ToggleLightContent(LightContent lightContent)
    {
    }

    public Task ApplySceneAsync(Scene scene, ushort fade)
    {
        return Task.FromResult(0);
    }

    public void SetLevel(LightContent lightContent, float fade = 0f)
    {
    }

    public void RemoveLightContent(LightContent lightContent)
    {
    }

    public void SetGroupLightLevel(Group group, LightContent lightContent, float fade = 0f)
    {
    }

    public IEnumerable<LightContent> AllLightContents => null;

    public List<LightContentCategory> Categories => null;

    public void AddLightContent(LightContent lightContent)
    {
    }

    public void Refresh()
    {
    }

    public void ResetState()
    {
    }

    public void SaveState()
    {
    }

    /// <summary>
    /// Yields null for any argument, so a caller that dereferences the returned curve gets a
    /// NullReferenceException.
    /// </summary>
    public DimmingCurve GetDimmingCurve(LightContent lightContent)
    {
        return null;
    }

    public void Disconnect()
    {
    }
}
