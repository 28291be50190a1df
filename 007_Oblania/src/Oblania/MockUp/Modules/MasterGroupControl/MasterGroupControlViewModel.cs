/*
 * Backs a screen for editing control groups with two trees: a list of groups, and a tree of groups
 * with check boxes that shows which groups are sub groups of the chosen one. InitializeAsync
 * creates the commands, then awaits loading the group list and after that the organization tree.
 * When exactly one GroupTreeItem is selected in the list, it becomes ControlGroup: every check in
 * the organization tree is cleared, and then that group's sub groups are checked and revealed.
 * SaveSubGroupChanges writes the checked set back as the group's sub groups. While
 * selectionTrackingEnabled is off, selection changes leave ControlGroup as it is.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using System.Linq;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;

namespace Oblania.MockUp.Modules.MasterGroupControl
{
    public partial class MasterGroupControlViewModel : ViewModelBase, IViewModel
    {

        #region events

        public event Action<bool> SelectionStateChanged;

        #endregion

        
        #region private members
        protected IMessenger messenger;
        protected Location location;
        protected IDialogService2 groupRepository;
        protected Group currentGroup;
        protected string filterText;
        /// <summary>
        /// Only ever cleared in this class; while true, RefreshSelectionAsync does nothing.
        /// </summary>
        protected bool isRefreshPending;
        
        protected string title;

        /// <summary>
        /// Starts false, so UpdateControlGroupFromSelection does nothing until ResetSelection has
        /// run once.
        /// </summary>
        protected bool selectionTrackingEnabled = false;
        private OverlayService groupSelectionModel;

        private FilterableTreeViewModel listTree;
        private FilterableTreeViewModel orgGroupTree;
        private bool isLoading;

        private ICommand createGroupCommand;
        private ICommand deleteItemsCommand;

        /// <summary>
        /// The selected list item; currentGroup keeps the Group it wraps.
        /// </summary>
        private GroupTreeItem _controlGroupItem;
        // The installation's connection the group tree items are made with, also read as _dataServiceConsumer.
        private AppContext _appContext;
        private AppContext _dataServiceConsumer { get { return _appContext; } set { _appContext = value; } }

        #endregion

        #region properties

        public ICommand DeleteSelectedItemsCommand
        {
            get { return deleteItemsCommand; }
        }

        public ICommand CreateNewMasterGroupCommand
        {
            get { return createGroupCommand; }
        }

        public bool IsRefreshPending
        {
            get { return isRefreshPending; }
        }


        // Data Source for the controlgroup list page 
        public FilterableTreeViewModel ListViewModel { get { return listTree; } }

        // Data Source for the organize Children page
        public FilterableTreeViewModel OrgGroupTreeViewModel { get { return orgGroupTree; } }


        // UI Flag to disable tree when nothing is selected
        public bool ItemSelected => _controlGroupItem != null;

        
        public GroupTreeItem ControlGroup
        {
            get { return _controlGroupItem; }
            set
            {
                // Only a new non-null item re-checks the organization tree; setting null leaves
                // the tree and currentGroup as they are.
                if (value != _controlGroupItem)
                {
                    _controlGroupItem = value;

                    if (_controlGroupItem != null)
                    {
                        currentGroup = value.Group;
                        // Order matters: all checks are cleared first, so groups from a previous
                        // selection stay unchecked once the new sub groups are checked.
                        CollapseRootNode();
                        ExpandSelectedSubGroups();
                    }
                }

                // Raised on every set, even when the value did not change.
                RaisePropertyChanged(() => ControlGroup);
                RaisePropertyChanged(() => ItemSelected);
            }
        }

        #endregion

        public MasterGroupControlViewModel()
        {

        }

        public MasterGroupControlViewModel(IMessenger messenger, IDialogService2 service, Location location, AppContext serviceConsumer)
        {
            this.messenger = messenger;
            groupRepository = service;
            _dataServiceConsumer = serviceConsumer;
            this.location = location;

        }

        /// <summary>
        /// The commands are created before the first await, so the command properties are set as
        /// soon as the call has started.
        /// </summary>
        public async Task InitializeAsync()
        {
            groupSelectionModel = new OverlayService();

            createGroupCommand = new RelayCommand(OnCreateExecuted);
            deleteItemsCommand = new RelayCommand(OnDeleteExecuted);

            title = "Control Group";


            await RefreshGroupsAsync();

            await LoadGroupTreeAsync();
        }

        /// <summary>
        /// Needs exactly one selection: with zero or with two or more selected items, ControlGroup
        /// becomes null, and a single item that is not a GroupTreeItem also gives null.
        /// </summary>
        private void UpdateControlGroupFromSelection()
        {
            if (!selectionTrackingEnabled) return;
            var allSelectedItems= listTree.GetSelectedItems();
            if (allSelectedItems.Count() < 1 || allSelectedItems.Count() > 1)
            {
                ControlGroup = null;
                return;
            }

            var masterGroupTreeItemList =
                allSelectedItems.FirstOrDefault();
            if (masterGroupTreeItemList != null && masterGroupTreeItemList is GroupTreeItem)
            {
                ControlGroup = masterGroupTreeItemList as GroupTreeItem;
            }
            else
            {
                ControlGroup = null;
            }
        }

        private void CollapseRootNode()
        {
            (orgGroupTree.RootNode as EnhancedGroupTreeItem).SetCheckedRecursive(false);
        }

        private void ExpandSelectedSubGroups()
        {
            var rootnode = (orgGroupTree.RootNode as EnhancedGroupTreeItem);

            // select the groups that are SubGroups to the selected Control Group
            if (currentGroup != null && currentGroup.SubGroups.Any())
            {
                var recGroups = (rootnode.GetSelfAndDescendants());

                foreach (var i in recGroups.Where(IsChildOfControlGroup))
                {
                    (i as EnhancedGroupTreeItem).SetCheckedRecursive(true);
                    // Each checked item's ancestors are expanded so that it shows in the tree.
                    i.ExpandAncestors();
                }
            }
        }
        
        /// <summary>
        /// Compares the checked groups with the current sub groups; for example, with sub groups
        /// {A, B} and checks on {B, C}, B is kept, A is removed and C is added.
        /// </summary>
        private void SaveSubGroupChanges()
        {
            if (currentGroup != null)
            {
                var previousSubGroups = currentGroup.SubGroups.ToArray();
                var selectedGroups =
                    (this.orgGroupTree.RootNode as EnhancedGroupTreeItem).GetCheckedGroups()
                        .ToList();

                foreach (var previousGroup in previousSubGroups)
                {
                    if (selectedGroups.Contains(previousGroup))
                    {
                        // Leaves in selectedGroups only the groups that still have to be added.
                        selectedGroups.Remove(previousGroup);
                    }
                    else
                    {
                        currentGroup.RemoveSubGroup(previousGroup);
                    }
                }

                foreach (var newGroup in selectedGroups)
                {
                    currentGroup.AddSubGroup(newGroup);
                }

                var ctrlGroup = listTree.GetSelectedItems().FirstOrDefault() as GroupTreeItem;
                // Tells the first selected list item, if it is a GroupTreeItem, that its sub item
                // count may have changed.
                ctrlGroup?.RaiseSubItemsCountChanged();

            }
        }

        /// <summary>
        /// The node leaves the list tree before its Group entity is deleted.
        /// </summary>
        private void RemoveGroupItem(GroupTreeItem groupToRemove)
        {
            listTree.RemoveNode(groupToRemove);

            groupToRemove.Group.Delete();
        }
        
        /// <summary>
        /// Tracking is switched off while items are deselected, so each deselection does not set
        /// ControlGroup to null. It ends switched on, even if it was off before the call.
        /// </summary>
        private void ResetSelection()
        {
            selectionTrackingEnabled = false;

            var listViewModelRootNodes = this.listTree.GetSelectedItems().ToArray();
            
            foreach (var listRootNode in listViewModelRootNodes)
            {
                listRootNode.IsSelected = false;
            }

            selectionTrackingEnabled = true;

        }

        /// <summary>
        /// Async void, so callers cannot await it. It clears ControlGroup, reloads the organization
        /// tree's children, clears the list selection, then selects the first top-level list item
        /// if there is one.
        /// </summary>
        public virtual async void RefreshSelectionAsync()
        {
            if (isRefreshPending) return;

            ControlGroup = null;

            await (orgGroupTree.RootNode as EnhancedGroupTreeItem).ReloadChildrenAsync();

            ResetSelection();


            var firstTreeItem = listTree.RootNode.Children.FirstOrDefault();

            if (firstTreeItem != null) firstTreeItem.IsSelected = true;
        }
        
        public void ClearRefreshPending()
        {
            if (!isRefreshPending) return;

            isRefreshPending = false;
        }

        public override void Cleanup()
        {
            // The pending flag is cleared before the base cleanup runs.
            ClearRefreshPending();
            base.Cleanup();
        }

        private void OnDeleteExecuted(object o)
        {
            DeleteSelectedItems();
        }

        private void OnCreateExecuted(object o)
        {
            CreateNewMasterGroup();
        }

        // The group list's work (the .2 file's methods), run by the commands and InitializeAsync.
        private async void CreateNewMasterGroup() { await CreateGroupAsync(); }

        private async void DeleteSelectedItems() { await DeleteSelectedGroupsAsync(); }

        private Task RefreshGroupsAsync() { return PopulateGroupsAsync(); }

        private Task LoadGroupTreeAsync() { return LoadOrganizationTreeAsync(); }

        /// <summary>
        /// Only called from ExpandSelectedSubGroups, after currentGroup has been checked for null.
        /// </summary>
        private bool IsChildOfControlGroup(FilterableTreeItem item)
        {
            return (currentGroup.SubGroups.Contains((item as EnhancedGroupTreeItem).Group));
        }
        
    }
}

/// <summary>The master group screen, made by the factory.</summary>
public partial interface IDialogService2
{
    /// <summary>The control groups tab's screen, loaded (ControlViewModel opens it).</summary>
    Task<Oblania.MockUp.Modules.MasterGroupControl.MasterGroupControlViewModel> CreateMasterGroupControlViewModel(Location location, AppContext appContext);
}
