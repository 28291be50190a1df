using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using E = Oblania.Data.Entities;

/// <summary>
/// The lighting state of an open installation that the control screens share (LightingViewModel is the one the
/// detail screen opens through InstallationDetailProvider): the current group and device, the location's light
/// content and time triggers, and the previews. Callers in other files may add the members they call with another
/// <c>partial interface ControlContext</c>.
/// </summary>
public partial interface ControlContext
{
    E.Location Location { get; }

    /// <summary>The location, as the satellite, analog IO, DMX, keypad and content screens read it for its rules.</summary>
    E.Location Controller { get; }

    E.Location Satellite { get; }

    E.Location AccessRights { get; }

    E.Group CurrentGroup { get; }

    E.Group SelectedGroup { get; }

    IEnumerable<E.LightContentCategory> LightContentCategories { get; }

    HashSet<E.TimeTriggerEntry> TimeTriggerEntries { get; }

    ContentTargetProvider SceneLighting { get; }

    event Action<E.LightContent> LightContentChanged;

    event Action<E.LightContent> OnLightContentChanged;

    event Action<E.LightContent> LampContentPreviewing;

    void SetDevice(E.Device device);

    void SetSelectedKeypad(E.Keypad keypad);

    void SetCurrentGroup(E.Group group);

    void SetLocationGroupMembership(E.Group group);

    void Refresh();

    void ReloadState();

    void PreviewContent(E.LightContent content);

    void SelectContent(E.LightContent content);

    void SetCurrentLightContent(E.LightContent content);

    void UpdateColorDirectorAnimation();

    Task PreviewSceneAsync(E.Scene scene, ushort fadeSeconds);

    Task DeleteContentAsync(E.LightContent content);

    Task SaveBookmarkAsync(E.LightContent content, bool isBookmarked);
}
