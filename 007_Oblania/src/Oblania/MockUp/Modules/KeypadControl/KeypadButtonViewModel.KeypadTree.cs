/*
 * Builds a tree for a keypad button. It creates the tree view model, adds the keypad's
 * organizational group as a child of the root, and loads that group's children. It then checks and
 * expands every loaded group that IsGroupSelected matches.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;
using Oblania.Types;
using System.Linq;
using GalaSoft.MvvmLight.Threading;


namespace Oblania.MockUp.Modules.KeypadControl
{
    public partial class KeypadButtonViewModel : ViewModelBase, IViewModel
    {
        public async Task CreateKeypadTreeAsync()
        {
            treeViewModel = await dialogService.CreateTreeViewModelAsync();
            treeViewModel.UsesScrollBar = true;
            treeViewModel.MinimalDisplay = true;

            var rootNode = treeViewModel.RootNode;
            var organizationalGroup = keypad.OrganizationalGroup;

            var groupItem = await dialogService.CreateEnhancedGroupTreeItemAsync(organizationalGroup, rootNode,
                true, LocationRules.GetCoordinates(keypad.Location));
            groupItem.StatusChanged += UpdateMasterGroupTargets;
            rootNode.AddChild(groupItem);

            // Children must be loaded first, because the selection pass below walks only
            // descendants that already exist.
            await groupItem.ReloadChildrenAsync();

            // If the button has no master group, or that group holds no groups, the tree stays as
            // it was loaded.
            if (button.MasterGroup != null && button.MasterGroup.Groups.Any())
            {
                foreach (var child in groupItem.GetSelfAndDescendants().Where(IsGroupSelected))
                {
                    (child as EnhancedGroupTreeItem).SetCheckedRecursive(true);
                    // Expanding the ancestors brings each checked group into view.
                    child.ExpandAncestors();
                }
            }
        }
    }
}
