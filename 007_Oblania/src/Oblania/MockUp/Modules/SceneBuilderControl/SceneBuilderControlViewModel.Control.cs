using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.LightContentControl;

namespace Oblania.MockUp.Modules.SceneBuilderControl
{
    /// <summary>The scene builder's calls into its base editor, each over the member its summary names.</summary>
    public partial class SceneBuilderControlViewModel
    {
        /// <summary>The group the editor shows (its current group).</summary>
        private Group SelectedTarget
        {
            get { return CurrentGroup; }
        }

        /// <summary>The delete-state command: the base editor's DeleteSceneState.</summary>
        private void DeleteSelectedSceneState()
        {
            DeleteSceneState();
        }

        /// <summary>The add-state command: the base editor's EditSelectedSceneStateAsync (the state staged for the group).</summary>
        private void ClearStagedStatesAsync()
        {
            EditSelectedSceneStateAsync();
        }

        /// <summary>The scene state tree rebuilt (the base editor's InitializeTree).</summary>
        private async void BeginRefreshAsync()
        {
            await InitializeTree();
        }
    }
}

/// <summary>The scene builder's dialogs and trees, each made by the factory.</summary>
public static class SceneBuilderFactoryNames
{
    public static Task<ContentViewModel> QueueLightContentControlAsync(this IDialogService2 factory) => factory.CreateContentViewModel();

    public static Task<FilterableTreeViewModel> QueueFilterableTreeViewService(this IDialogService2 factory) => factory.CreateFilterableTreeViewAsync();

    public static Task<SceneTreeItem> QueueCreateSceneAsync(this IDialogService2 factory, ControllerScene scene, FilterableTreeItem parent) => factory.GetSceneTreeItemAsync(scene, parent);

    public static Task<OperationErrorViewModel> QueueConfirmationAsync(this IDialogService2 factory, string title, string line1, string line2, string first, string second)
        => factory.CreateOperationErrorAsync(title, line1, line2, first, second);

    public static Task<GeneralErrorViewModel> QueueGeneralErrorAsync(this IDialogService2 factory) => factory.CreateGeneralErrorAsync();

    public static Task<GeneralSuccessViewModel> QueueGeneralSuccessAsync(this IDialogService2 factory, string title, string line1, string line2, System.Action action)
        => factory.CreateGeneralSuccessAsync(title, line1, line2, action);
}
