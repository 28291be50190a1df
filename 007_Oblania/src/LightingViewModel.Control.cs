using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Oblania.Data.Entities;

/// <summary>
/// LightingViewModel as the control screens use it (ControlContext): the members below hand on its own state and
/// calls. The location, under several names; the current group (SetCurrentGroup) as the lamp, scene and
/// keypad screens select it; the selected keypad and device; the private content (ActiveContents, AddLightContentAsync,
/// DeleteLightContentAsync) and the public categories; applying (ApplyLightContent), previewing (PreviewLightContent),
/// pushing (PushLightContent) and fading (FadeSceneAsync) content, and the events those raise.
/// </summary>
public partial class LightingViewModel
{
    Location ControlContext.Controller => location;

    public Location Satellite => location;

    public Location AccessRights => location;

    /// <summary>The lamp service the detail screen's remote switch hands the control screens.</summary>
    public ILightControl LightingService { get; set; }

    public Group SelectedGroup => selectedGroup;

    public IEnumerable<LightContentCategory> LightContentCategories => categoryList;

    public ContentTargetProvider TheOpenSessionAPI => SceneLighting;

    /// <summary>The user's own presets (the colour director's bookmarks).</summary>
    public IEnumerable<LightContent> SelectedUserCloudScenes => ActiveContents;

    /// <summary>
    /// The white the colour director's picker is chosen by: the current group's default chromaticity (the first
    /// group of the location's while none is selected).
    /// </summary>
    public Point CieXyWhiteValuePoint
    {
        get
        {
            var group = selectedGroup ?? location.OrgGroups.FirstOrDefault();
            return group == null ? new Point() : new Point(group.DefaultChromaticityX, group.DefaultChromaticityY);
        }
    }

    /// <summary>Content applied to the current group (ApplyLightContent's ContentApplied).</summary>
    public event Action<LightContent> LightContentChanged
    {
        add { ContentApplied += value; }
        remove { ContentApplied -= value; }
    }

    public event Action<LightContent> OnLightContentChanged
    {
        add { ContentApplied += value; }
        remove { ContentApplied -= value; }
    }

    public event Action<LightContent> LightContentPatternApplied
    {
        add { ContentApplied += value; }
        remove { ContentApplied -= value; }
    }

    /// <summary>Content previewed on the current group (PreviewLightContent's ContentPreviewed).</summary>
    public event Action<LightContent> LampContentPreviewing
    {
        add { ContentPreviewed += value; }
        remove { ContentPreviewed -= value; }
    }

    /// <summary>Content pushed to the current group's lamps (PushLightContent's Pushed2).</summary>
    public event Action LightContentSceneApplied
    {
        add { Pushed2 += value; }
        remove { Pushed2 -= value; }
    }

    /// <summary>A preset saved (AddLightContentAsync's SceneContentChanged).</summary>
    public event Action<LightContent, int> OnNewLightContent
    {
        add { SceneContentChanged += value; }
        remove { SceneContentChanged -= value; }
    }

    public event Action<LightContent> OnLightContentDeleted
    {
        add { ContentDeleted += value; }
        remove { ContentDeleted -= value; }
    }

    public void SetDevice(Device device) => SetSelectedDevice(device);

    /// <summary>The scene builder's activation: no group selected.</summary>
    public void ClearSelection() => SetCurrentGroup(null);

    public void SetLocationGroupMembership(Group group) => SetCurrentGroup(group);

    public void Refresh() => RefreshInstallation();

    /// <summary>The lamp screen's activation: groups and emitters back to their default content.</summary>
    public void ReloadState() => ResetToDefaultContent();

    public void PreviewContent(LightContent content) => PreviewLightContent(content);

    public void SelectContent(LightContent content) => ApplyLightContent(content);

    public void SetCurrentLightContent(LightContent content) => ApplyLightContent(content);

    public void RecallCustomBookmark(LightContent content) => ApplyLightContent(content);

    /// <summary>The time trigger screen's show times changed: the current group's state is sent again.</summary>
    public void UpdateColorDirectorAnimation()
    {
        if (selectedGroup != null)
            ApplyGroupDefault(selectedGroup);
    }

    /// <summary>The colour director's power off: the current group's devices deactivated.</summary>
    public void DisableAnimation() => DeactivateGroupDevices();

    public void EnableAnimation() => ActivateGroupDevices();

    public void SetCurrentPosition(LightContent content, int position) => PushLightContent(content, position);

    public void SetGroupPosition(Group group, LightContent content, int position) => PreviewSceneContent(group, content, position);

    /// <summary>The time trigger preview: the scene faded over the step's seconds (FadeSceneAsync takes ms).</summary>
    public Task PreviewSceneAsync(Scene scene, ushort fadeSeconds)
    {
        return FadeSceneAsync(scene, (ushort)Math.Min(ushort.MaxValue, fadeSeconds * 1000));
    }

    public Task DeleteContentAsync(LightContent content) => DeleteLightContentAsync(content);

    public Task SaveBookmarkAsync(LightContent content, bool isPreset) => AddLightContentAsync(content, isPreset);

    /// <summary>An unstarted task that fades the group to the scene state when started.</summary>
    public Task CreateEmptyTask(SceneState scene, Group group)
    {
        return new Task(() => FadeGroupToSceneStateAsync(scene, group).GetAwaiter().GetResult());
    }

    public Task CreateIdleTask(SceneState scene, Group group)
    {
        return new Task(() => FadeGroupToSceneStateAsync(scene, group).GetAwaiter().GetResult());
    }
}
