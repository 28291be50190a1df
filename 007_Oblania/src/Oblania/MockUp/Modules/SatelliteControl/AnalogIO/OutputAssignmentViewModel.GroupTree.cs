using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Oblania.MockUp.Modules.SatelliteControl.AnalogIO
{
    /// <summary>
    /// View model that shows the groups of the location as a tree and marks those assigned to the master group.
    /// </summary>
    public partial class OutputAssignmentViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        /// <summary>
        /// Builds the group tree and checks the groups that are assigned to the master group.
        /// </summary>
        public async Task Initialize()
        {
            treeViewModel = await dialogService.InitializeTree();
            treeViewModel.UsesScrollBar = true;
            treeViewModel.MinimalDisplay = true;
            var node = treeViewModel.RootNode;
            var analogGroup = trigger.Location.RootGroup;

            // Both flags are passed as true; the branch is built from the location's root group
            // and hung under the tree's root node.
            var branch = await dialogService.InitializeContentGroupChildren(analogGroup, node, true, true);
            // Attached before the existing assignments are checked below, so checking them also
            // raises SaveMasterGroupTargets.
            branch.StatusChanged += new Action(SaveMasterGroupTargets);
            node.AddChild(branch);

            // Children must be loaded before the search below, or GetSelfAndDescendants finds
            // nothing to check.
            await branch.ReloadChildrenAsync();
            // Check and reveal every group that is already assigned to the master group
            if (trigger.MasterGroup != null && trigger.MasterGroup.Groups.Any())
            {
                // Each match is checked along with its subtree and its ancestors are expanded, so
                // assigned groups start visible.
                foreach (var item in branch.GetSelfAndDescendants().Where(IsAssignedToMaster))
                {
                    (item as EnhancedGroupTreeItem).SetCheckedRecursive(true);
                    item.ExpandAncestors();
                }
            }
        }
    }
}
