using System.Threading.Tasks;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;

/// <summary>
/// The control screens' makers: a scene's row in a tree (the factory's); the ZigBee prompt the installation screen
/// starts, following the dongle.
/// </summary>
public partial interface IDialogService2
{
    Task<SceneTreeItem> GetSceneTreeItemAsync(ControllerScene scene, FilterableTreeItem parent);

    /// <summary>A scene state's tag row in the scene editor's state list (the factory's).</summary>
    Task<TagTreeItem> CreateTagTreeItemAsync(AppContext appContext, FilterableTreeItem parent, Oblania.MockUp.UI.SceneStateWrapper sceneState, bool isSelectable = true);

    Task<Oblania.MockUp.Modules.ZigbeePrompt.ZigbeePromptViewModel> StartZigbeeAsync(ILampGateway lampGateway);
}

/// <summary>
/// The time trigger settings' makers, each a factory call: its show list is the factory's filterable tree, a show
/// group's row is the factory's scene row, and its delete question is the factory's destructive confirmation.
/// </summary>
public static class TimeTriggerSettingsNames
{
    public static Task<FilterableTreeViewModel> ObtainTree(this IDialogService2 factory)
    {
        return factory.CreateFilterableTreeViewAsync();
    }

    public static Task<SceneTreeItem> UpdateScene(this IDialogService2 factory, ControllerScene scene, FilterableTreeItem parent)
    {
        return factory.GetSceneTreeItemAsync(scene, parent);
    }

    public static Task<DestructiveConfirmationViewModel> ShowDialog(this IDialogService2 factory, string title, string message, string cancelText, string confirmText, bool isDestructive)
    {
        return factory.CreateDestructiveConfirmationAsync(title, message, cancelText, confirmText, isDestructive);
    }

    /// <summary>The scene editor's group tree and home tree: an empty filterable tree.</summary>
    public static Task<FilterableTreeViewModel> InitializeTree(this IDialogService2 factory)
    {
        return factory.CreateFilterableTreeViewAsync();
    }

    public static Task<FilterableTreeViewModel> CreateHomeTreeAsync(this IDialogService2 factory)
    {
        return factory.CreateFilterableTreeViewAsync();
    }

    /// <summary>The scene editor's branch of a group and its children (CreateSceneStateTreeItemAsync).</summary>
    public static Task<SceneStateTreeItem> InitializeContentGroupChildren(this IDialogService2 factory, Oblania.Data.Entities.Group group, AppContext appContext, FilterableTreeItem parent, Oblania.MockUp.UI.SceneStateWrapper sceneState, bool showChildren, bool isSelectable)
    {
        return factory.CreateSceneStateTreeItemAsync(group, appContext, parent, sceneState, showChildren, isSelectable);
    }

    /// <summary>The analog output's group tree branch, checkable (CreateEnhancedGroupTreeItemAsync).</summary>
    public static Task<EnhancedGroupTreeItem> InitializeContentGroupChildren(this IDialogService2 factory, Oblania.Data.Entities.Group group, FilterableTreeItem parent, bool showChildren, bool isSelectable)
    {
        return factory.CreateEnhancedGroupTreeItemAsync(group, parent, showChildren, isSelectable);
    }

    /// <summary>The scene editor's tag row of a scene state (CreateTagTreeItemAsync).</summary>
    public static Task<TagTreeItem> InitializeTagTreeChildren(this IDialogService2 factory, AppContext appContext, FilterableTreeItem parent, Oblania.MockUp.UI.SceneStateWrapper sceneState, bool isSelectable)
    {
        return factory.CreateTagTreeItemAsync(appContext, parent, sceneState, isSelectable);
    }

    /// <summary>The scene editor's staged light content view (CreateContentViewModel).</summary>
    public static Task<Oblania.MockUp.Modules.LightContentControl.ContentViewModel> ToViewModel(this IDialogService2 factory)
    {
        return factory.CreateContentViewModel();
    }

    /// <summary>The confirmation the scene editor asks from the main window (OperationError).</summary>
    public static Task<OperationErrorViewModel> OperationErrorMainWindow(this IDialogService2 factory, string title, string line1, string line2, string first, string second)
    {
        return factory.OperationError(title, line1, line2, first, second);
    }
}

/// <summary>The control screen's dialogs, each made by the factory.</summary>
public static class ControlScreenDialogs
{
    /// <summary>
    /// The hubs' status after the control screen's hub check (VerifyHubs): Organization's twin check shows the same
    /// dialog (ShowDeviceStatusAsync) over the installation's hubs.
    /// </summary>
    public static Task<GalaSoft.MvvmLight.ViewModelBase> FilterEventsAsync(this IDialogService2 factory, bool allAvailable,
        Oblania.Data.Entities.Location location, System.Collections.Generic.IEnumerable<Oblania.Data.Entities.SatelliteCloud> hubs)
    {
        return factory.ShowDeviceStatusAsync(allAvailable, location, hubs);
    }
}
