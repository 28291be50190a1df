/*
 * Builds and refreshes two filterable trees from the current location. The organization tree is
 * rooted at the location's root group, and its status changes go to SaveSubGroupChanges. The list
 * tree shows the location's control groups, and its selection changes go to
 * UpdateControlGroupFromSelection. Both trees are kept in fields: each is created on the first
 * call and only cleared and refilled on later calls. Creating and deleting groups add or remove
 * list-tree nodes, so PopulateGroupsAsync must have created listTree before either runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using NHibernate.Linq;
using Oblania.Data.Entities;
using Oblania.Data;
using Oblania.MockUp.Common;
using Oblania.Data.Services.Helpers;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.Organization;

namespace Oblania.MockUp.Modules.MasterGroupControl
{
    public partial class MasterGroupControlViewModel : GalaSoft.MvvmLight.ViewModelBase, IViewModel
    {
        #region Private

        private async Task LoadOrganizationTreeAsync()
        {
            // When the tree already exists, its root's children are emptied and loaded again.
            if (orgGroupTree != null)
            {
                orgGroupTree.RootNode.ClearChildren();
                await (orgGroupTree.RootNode as EnhancedGroupTreeItem).ReloadChildrenAsync();
                ExpandSelectedSubGroups();
                return;
            }

            // The scroll bar and minimal display settings are applied only here, when the tree is
            // first built.
            orgGroupTree = await groupRepository.CreateFilterableTreeViewAsync();
            orgGroupTree.UsesScrollBar = true;
            orgGroupTree.MinimalDisplay = true;

            Group rootGroup = location.RootGroup;
            // Without a root group, the new tree gets no root node here and nothing is loaded.
            if (rootGroup != null)
            {
                EnhancedGroupTreeItem root = await groupRepository.CreateEnhancedGroupTreeItemAsync(rootGroup, null, true, true);
                // The handler is attached only when the tree is first built, because the reload
                // path above returns early, so reloading never subscribes it twice.
                root.StatusChanged += SaveSubGroupChanges;
                orgGroupTree.RootNode = root;

                await root.ReloadChildrenAsync();
                ExpandSelectedSubGroups();
            }
        }

        private async Task PopulateGroupsAsync()
        {
            // Reusing the existing tree keeps its single SelectionChanged subscription.
            if (listTree != null)
            {
                listTree.RootNode.ClearChildren();
            }
            else
            {
                listTree = await groupRepository.CreateFilterableTreeViewAsync();
                listTree.SelectionChanged += UpdateControlGroupFromSelection;
            }

            // Groups are sorted by name and added one at a time, each awaited, so the nodes appear
            // in that order.
            var groups = from @group in location.ControlGroups
                         orderby @group.Name
                         select @group;
            foreach (var group in groups)
            {
                await AddGroupNodeAsync(group);
            }

            // After filling, the first node is selected if there is one. An empty location leaves
            // nothing selected.
            FilterableTreeItem firstRoot = listTree.RootNode.Children.FirstOrDefault();
            if (firstRoot != null)
            {
                firstRoot.IsSelected = true;
            }
        }

        private async Task<GroupTreeItem> AddGroupNodeAsync(Group group)
        {
            // The node's parent is listTree.RootNode, so listTree must already exist.
            var tvm = await groupRepository.CreateGroupTreeItemAsync(group, _appContext, listTree.RootNode, false, true);
            listTree.AddNode(tvm);
            return tvm;
        }

        private async Task DeleteSelectedGroupsAsync()
        {
            // The query is deferred, so GetSelectedItems runs again for Count and for the foreach
            // below. Items that are not GroupTreeItem become null through the as cast.
            IEnumerable<GroupTreeItem> groups = from item in listTree.GetSelectedItems()
                                                select item as GroupTreeItem;

            if (groups.Count() > 0)
            {
                OperationErrorViewModel confirmation = await groupRepository.CreateOperationErrorAsync("Are you sure?", 
                    "Selected control groups will be permenently deleted.", "",
                    "Delete", "Cancel");
                ConfirmationResult result = await confirmation.AwaitOperationAsync();
                if (result == ConfirmationResult.Confirmed)
                {
                    messenger.Send(new MessageDefinitions.FlagMessage());
                }
                else
                {
                    foreach (GroupTreeItem group in groups)
                    {
                        RemoveGroupItem(group);
                    }

                    // If nodes remain but none is selected after removal, the first one is
                    // selected.
                    if (listTree.RootNode.Children.Count() > 0 && 
                        listTree.RootNode.Children.Any(fti => fti.IsSelected) == false)
                    {
                        listTree.RootNode.Children.FirstOrDefault().IsSelected = true;
                    }
                }
            }
        }
        
        private async Task CreateGroupAsync()
        {
            Group group = null;
            try
            {
                // If CreateNewGroup throws, the exception is sent through the messenger and group
                // stays null, so the error dialog below is shown.
                group = location.CreateNewGroup();
            }
            catch (Exception ex)
            {
                messenger.Send(new MessageDefinitions.ExceptionMessage(){Error = ex});
            }

            if (group != null)
            {
                group.GroupType = GroupType.Control;
                // The name starts from title and is checked against the names of every other group
                // in the location, leaving out the new group itself.
                group.Name = StringHelpers.CreateAllowedNameFromTemplate(title,
                    (from g in location.Groups
                     where g != @group
                     select g.Name), true);

                location.RootGroup.AddSubGroup(group);

                var node = await AddGroupNodeAsync(group);

                // Other selections are cleared first, so the new node ends up selected.
                ResetSelection();
                node.IsSelected = true;
            }
            else
            {
                await groupSelectionModel.ShowErrorAsync("Cannot Create Group", 
                    "Group Limit Reached", 
                    "You have reached the maximum number of groups allowed. You will not be able to create any more groups until you remove some of your existing groups.");
            }
        }

        #endregion
    }
}
