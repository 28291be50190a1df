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

    Task<Oblania.MockUp.Modules.ZigbeePrompt.ZigbeePromptViewModel> StartZigbeeAsync(ILampGateway lampGateway);
}

/// <summary>
/// The time trigger settings' names for the factory's calls: its show list is the factory's filterable tree, a show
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
        return factory.CreateDestructiveConfirmationAsync(title, message, confirmText, cancelText, isDestructive);
    }
}
