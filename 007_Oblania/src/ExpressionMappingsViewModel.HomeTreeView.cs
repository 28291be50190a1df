/*
 * Builds the home tree and decides what it shows. A tree model comes from TreeBuilder, and one
 * scene-state item for the target group is hung under its root. That item's children are loaded
 * before the item or its matching descendants are selected against the selected master group.
 * Scene states, read-only state and the filter are then refreshed before the root is expanded.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Threading;

using Oblania.MockUp.Modules.Common;

using DataService = Oblania.Data.Services;
using Entities = Oblania.Data.Entities;

/// <content>
/// Defines the Home and View Models tree.
/// </content>
public partial class SceneEditorViewModel2 : SceneEditorViewModel, IViewModel
{
    /// <summary>
    /// Initialize the data in the <see cref="HomeTreeViewModel"/>.
    /// </summary>
    /// <returns>An asynchronous task that completes when the data is ready.</returns>
    public async Task LoadHomeTreeAsync()
    {
        this.homeTreeViewModel = await this.TreeBuilder.CreateHomeTreeAsync();

        this.homeTreeViewModel.UsesScrollBar = true;
        this.homeTreeViewModel.MinimalDisplay = true;

        var rootNode = this.homeTreeViewModel.RootNode;
        var contentTarget = this.targetGroup;
        // The item is read-only when the location is read-only or the view is embedded.
        SceneStateTreeItem sceneItem = await this.TreeBuilder.CreateSceneStateTreeItemAsync(contentTarget,
            this.DataContext,
            rootNode,
            null,
            true,
            (LocationRules.IsReadOnly(this.Location) || this.isEmbedded));
        sceneItem.StatusChanged += this.SyncMasterGroupTargets;
        rootNode.AddChild(sceneItem);

        // Children must be loaded first, or the descendant walk below would find only the item
        // itself.
        await sceneItem.ReloadChildrenAsync();

        if (this.selectedMasterGroup != null && this.selectedMasterGroup.Groups.Any())
        {
            // If the whole target group is in the master group, only the top item is selected.
            if (this.selectedMasterGroup.Groups.Contains(contentTarget))
            {
                // Select the loaded tree item
                sceneItem.SetIsSelected(true);
            }
            else
            {
                foreach (var sceneState in sceneItem.GetSelfAndDescendants().Where(this.IsInSelectedMasterGroup))
                {
                    // Select the scene states of the master group
                    (sceneState as SceneStateTreeItem).SetIsSelected(true);
                    // Expanding ancestors keeps each selected descendant visible.
                    sceneState.ExpandAncestors();
                }
            }
        }

        if (this.Scene != null)
        {
            this.RefreshSceneStates(sceneItem);
        }
        this.MakeSceneStatesReadOnly(rootNode);
        this.RefreshTreeFilter(rootNode);

        this.ExpandRootNode();

        // Bindings are notified only after the tree is fully set up.
        this.RaisePropertyChanged(() => this.HomeTreeViewModel);
    }
}
