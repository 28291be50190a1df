/*
 * Edits a lighting scene as a list of SceneStateWrapper items and shows them in one of two views:
 * a tag-based group tree (ShowTree) or a flat state list. A selection in either view goes through
 * UpdateSelectionFromTree into SelectedSceneState and SelectGroup, which feed the
 * ColorDirectorViewModel and the staged light content. EditSelectedSceneStateAsync may create a
 * new wrapper for the selected group, copies the staged values into it, then calls
 * RefreshSceneStates to work out again which wrapper each tree item resolves to and which links
 * are broken. Messenger messages keep other editors of the same scene in step when states are
 * added or deleted. The empty constructor leaves the services, ColorDirector, StateFactory and
 * tree view models unset, so subclasses must assign them before these members run.
 */
using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.LampControl;
using Oblania.MockUp.Modules.LightContentControl;
using Oblania.MockUp.UI;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

/// <summary>
/// Provides a foundation for additional SceneControlViewModels.
/// </summary>
/// <remarks>
/// This class provides the base implementation for all child SceneControl view models. In addition
/// to required metadata, this viewmodel includes code for data binding a scene to an external
/// control display, as well as providing command stubs which are required for most scene controls.
/// </remarks>
public abstract partial class SceneEditorViewModel : ViewModelBase
{
    /// <summary>
    /// Invoked through RaiseDataChanged when a subscribed wrapper reports unsaved data while a
    /// state is selected, and after ApplyLightContentToSceneState. Because this is a plain delegate
    /// field, assigning to it replaces any earlier handler.
    /// </summary>
    public Action DataChanged;

    /// <summary>
    /// Raised with the underlying SceneState only after the user confirms a deletion in
    /// DeleteSceneStateAsync.
    /// </summary>
    public Action<SceneState> SceneStateDeleted;

    /// <summary>
    /// Sends the deletion broadcast and is handed to the confirmation dialogs and to each new
    /// SceneStateWrapper.
    /// </summary>
    protected IMessenger Messenger;

    /// <summary>
    /// The location where this lamp controller is controlling lights.
    /// </summary>
    protected Location Location;

    /// <summary>
    /// Its CreateFilterableTreeViewAsync builds the flat state list in LoadStateListAsync.
    /// </summary>
    protected IDialogService2 TreeBuilder;

    /// <summary>
    /// SelectGroup reports each non-null group selection to it.
    /// </summary>
    protected ControlContext GroupSelection;

    /// <summary>
    /// Service for persisting, updating, and deleting Standar Devices.
    /// </summary>
    protected IPersistenceService PersistenceService;

    /// <summary>
    /// The currently selected group within the lamp control view.
    /// </summary>
    protected Group CurrentGroup;

    /// <summary>
    /// This viewpmodel contains the slider controls for setting channels for either single emitters or RGBW lights.
    /// </summary>
    protected ColorDirectorViewModel ColorDirector;

    protected ICommand CreateNewSceneCommandBacking;

    /// <summary>
    /// Command for deleting all the scene state currently loaded.
    /// </summary>
    protected ICommand ClearSceneCommandBacking;

    /// <summary>
    /// This command adds a Scene State to the scene by capturing the intended target and the currently staged light content.
    /// </summary>
    protected ICommand AddSceneStateCommandBacking;

    protected ICommand DeleteSceneStateCommandBacking;

    protected ICommand SaveSceneCommandBacking;

    protected ICommand PreviewSceneCommandBacking;

    protected ICommand ExitCommand;

    protected ICommand SwitchTreeViewCommandBacking;

    /// <summary>
    /// This variable controls whether or not a delete controller is shown on the view.
    /// </summary>
    protected bool IsDeletingBacking;
    protected bool IsClearingBacking;
    /// <summary>
    /// Chooses which of the two tree view models drives selection, editing, preview and group
    /// fades.
    /// </summary>
    protected bool ShowTreeBacking;
    /// <summary>
    /// When true, SelectGroup loads the group's content into the staged view model and the editor.
    /// </summary>
    protected bool ApplyOnSelect;
    protected bool HasAnalogOutputsBacking;
    protected uint RefreshInterval;
    /// <summary>
    /// Fades groups to scene states during preview and state requests, and is passed to every
    /// wrapper created in SyncSceneStateForItem.
    /// </summary>
    protected ContentTargetProvider StateFactory;
    /// <summary>
    /// Replace this only through SetScene, so that this view model's handlers are detached from the
    /// old scene's wrappers.
    /// </summary>
    protected ControllerScene SceneBacking;
    /// <summary>
    /// Set this through SelectedSceneState, so that the TargetChanged subscription moves from the
    /// old wrapper to the new one.
    /// </summary>
    protected SceneStateWrapper SelectedSceneStateBacking;

    /// <summary>
    /// This is the viewmodel representing the primary display for groups formed by tags.
    /// </summary>
    protected FilterableTreeViewModel TreeViewModelBacking;

    /// <summary>
    /// This is the secondary organization structure that displays all of the scene states in a flat view
    /// </summary>
    protected FilterableTreeViewModel StateListViewModelBacking;

    protected bool IsLoading;
    /// <summary>
    /// Remembers an on/off flag for each group for IsOn. A group that has no entry counts as on and
    /// is added as on the first time IsOn is read.
    /// </summary>
    protected Dictionary<Group, bool> GroupOnStates;

    protected ContentViewModel StagedLightContentViewModelBacking;

    /// <summary>
    /// Held false while PreviewSceneAsync runs.
    /// </summary>
    protected bool PreviewSceneBacking = true;

    /// <summary>
    /// This is the text to be applied to a new scene. 
    /// </summary>
    protected string NewSceneNameBacking = string.Empty;

    protected SceneEditorViewModel()
    {
    }

    /// <summary>
    /// Read-only for bindings; SetScene changes it.
    /// </summary>
    public ControllerScene Scene
    {
        get { return SceneBacking; }
    }

    public bool IsSceneSelected
    {
        get
        {
            // Calls ApplySceneStates on every read and tests the type of the scene it returns. The
            // result is false when there is no scene or when that type is ShowEnable.
            return SceneBacking != null && SceneBacking.ApplySceneStates().SceneType != Oblania.Data.Entities.Scene.SceneTypes.ShowEnable;
        }
    }

    public SceneStateWrapper SelectedSceneState
    {
        get { return SelectedSceneStateBacking; }
        // Unsubscribes the old wrapper first so that it can no longer trigger
        // UpdateSceneStateForTarget. A non-null value activates the director and loads content for
        // its current target before subscribing. A null value only clears the selection and leaves
        // the director as it was.
        set
        {
            if (SelectedSceneStateBacking != null)
            {
                SelectedSceneStateBacking.TargetChanged -= OnTargetChanged;
            }
            SelectedSceneStateBacking = value;
            if (SelectedSceneStateBacking != null)
            {
                ColorDirector.Activate();
                UpdateSceneStateForTarget();
                SelectedSceneStateBacking.TargetChanged += OnTargetChanged;
            }
            RaisePropertyChanged(() => SelectedSceneState);
        }
    }

    public virtual string NewSceneName
    {
        get { return NewSceneNameBacking; }
        set
        {
            NewSceneNameBacking = value;
            RaisePropertyChanged(() => NewSceneName);
        }
    }

    public bool IsDeleting
    {
        get { return IsDeletingBacking; }
        set
        {
            IsDeletingBacking = value;
            RaisePropertyChanged(() => IsDeleting);
        }
    }

    public bool IsClearing
    {
        get { return IsClearingBacking; }
        set
        {
            IsClearingBacking = value;
            RaisePropertyChanged(() => IsClearing);
        }
    }

    public bool EnablePreviewScene
    {
        get { return PreviewSceneBacking; }
        set
        {
            PreviewSceneBacking = value;
            RaisePropertyChanged(() => EnablePreviewScene);
        }
    }

    public ICommand SwitchTreeViewCommand
    {
        get { return SwitchTreeViewCommandBacking; }
    }

    public ICommand CreateNewSceneCommand
    {
        get { return CreateNewSceneCommandBacking; }
        set { CreateNewSceneCommandBacking = value; }
    }

    public ICommand ClearSceneCommand
    {
        get { return ClearSceneCommandBacking; }
        set { ClearSceneCommandBacking = value; }
    }

    public ICommand AddSceneStateCommand
    {
        get { return AddSceneStateCommandBacking; }
        set { AddSceneStateCommandBacking = value; }
    }

    public ICommand DeleteSceneStateCommand
    {
        get { return DeleteSceneStateCommandBacking; }
        set { DeleteSceneStateCommandBacking = value; }
    }

    public ICommand SaveSceneCommand
    {
        get { return SaveSceneCommandBacking; }
        set { SaveSceneCommandBacking = value; }
    }

    public ICommand PreviewSceneCommand
    {
        get { return PreviewSceneCommandBacking; }
        set { PreviewSceneCommandBacking = value; }
    }

    public ColorDirectorViewModel ColorDirectorDisplay
    {
        get { return ColorDirector; }
    }

    public FilterableTreeViewModel TreeViewModel
    {
        get { return TreeViewModelBacking; }
    }

    public FilterableTreeViewModel StateListViewModel
    {
        get { return StateListViewModelBacking; }
    }

    public bool ShowTree
    {
        get { return ShowTreeBacking; }
        // The order matters: the director shows all third-party attributes only in list view, and
        // the bindings for SwapButtonText and ShowTree are notified around the view switch.
        set
        {
            ShowTreeBacking = value;
            ColorDirector.DisplayAll3rdPartyAttributes = !value;
            RaisePropertyChanged(() => SwapButtonText);
            if (ShowTreeBacking)
            {
                // The first child of the tree's root node is treated as the top SceneStateTreeItem
                // throughout. Switching to the tree resolves the states again from that item and
                // then opens the branches where the states differ.
                RefreshSceneStates(TreeViewModelBacking.RootNode.Children.FirstOrDefault() as SceneStateTreeItem);
                ExpandRootNode();
            }
            else
            {
                // Switching to the list resets the scene and clears CurrentGroup without touching
                // the director.
                ResetSceneAsync();
                SelectGroup(null);
            }
            RaisePropertyChanged(() => ShowTree);
        }
    }

    public string SwapButtonText
    {
        // The text names the view that the button switches to, not the one being shown.
        get
        {
            if (ShowTree)
            {
                return "Swap to Template View";
            }
            return "Return to Tree View";
        }
    }

    public ContentViewModel StagedLightContentViewModel
    {
        get { return StagedLightContentViewModelBacking; }
        set
        {
            StagedLightContentViewModelBacking = value;
            RaisePropertyChanged(() => StagedLightContentViewModel);
        }
    }

    public bool IsOn
    {
        // Reading this has a side effect: a selected group with no entry is stored as on. With no
        // group, the result is true.
        get
        {
            if (CurrentGroup != null)
            {
                if (GroupOnStates.Keys.Contains(CurrentGroup))
                {
                    return GroupOnStates[CurrentGroup];
                }
                GroupOnStates.Add(CurrentGroup, true);
                return true;
            }
            return true;
        }
        // Starts the lamp change through SetGroupOnAsync before recording the flag. Without a
        // group nothing happens, and no change notification is raised here.
        set
        {
            if (CurrentGroup != null)
            {
                SetGroupOnAsync(value);
                if (GroupOnStates.Keys.Contains(CurrentGroup))
                {
                    GroupOnStates[CurrentGroup] = value;
                    return;
                }
                GroupOnStates.Add(CurrentGroup, value);
            }
        }
    }

    public bool HasAnalogOutputs
    {
        get { return HasAnalogOutputsBacking; }
        set
        {
            HasAnalogOutputsBacking = value;
            RaisePropertyChanged(() => HasAnalogOutputs);
        }
    }

    /// <summary>
    /// Ignores its own broadcasts (Tag equals this) and scenes with another Name, and finds the
    /// local wrapper by SceneState Id because the message carries another editor's object.
    /// DeleteSceneStateAsync sends the view model itself as Tag, so for those messages originItem
    /// is null and the wrapper is only removed. A SceneStateTreeItem Tag also refreshes the tree
    /// from that item and reloads the director if the item belongs to the current group.
    /// </summary>
    protected virtual void HandleSceneStateDeleted(MessageDefinitions.SceneStateWrapperOriginReplyMessage message)
    {
        if (!this.Equals(message.Tag) && Scene != null && Scene.Name == message.Origin.Name)
        {
            SceneStateWrapper wrapper = Scene.SceneStates.Where(w => w.ToSceneState().Id == message.Wrapper.ToSceneState().Id).FirstOrDefault();
            if (wrapper != null)
            {
                wrapper.SceneStateDataNeedsSave -= OnSceneStateDataNeedsSave;
                Scene.SceneStates.Remove(wrapper);
                SceneStateTreeItem originItem = message.Tag as SceneStateTreeItem;
                if (originItem != null)
                {
                    RefreshSceneStates(originItem);
                    if (originItem.Group == CurrentGroup)
                    {
                        SceneStateWrapper sceneState = originItem.SceneState;
                        if (sceneState != null && CurrentGroup != null)
                        {
                            ColorDirectorDisplay.LoadLightContent(CurrentGroup, sceneState.GetLightContent(), false, false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Matches scenes by CurrentScene.Id, not by Name as the delete handler does. It adds the
    /// sender's own wrapper object, so both editors then hold and listen to the same instance.
    /// </summary>
    protected void HandleSceneStateAdded(MessageDefinitions.SceneStateWrapperOriginMessage message)
    {
        if (!this.Equals(message.Tag) && Scene != null && Scene.CurrentScene.Id == message.Origin.CurrentScene.Id)
        {
            Scene.SceneStates.Add(message.Wrapper);
            message.Wrapper.SceneStateDataNeedsSave += OnSceneStateDataNeedsSave;
        }
    }

    /// <summary>
    /// Requests that arrive before the tree view model exists are dropped.
    /// </summary>
    public async void OnSceneStateRequest(MessageDefinitions.SceneStateRequest request)
    {
        if (TreeViewModelBacking == null)
        {
            return;
        }
        await ApplySceneStateToGroupsAsync(request.State);
    }

    /// <summary>
    /// Only the tree view yields groups: it picks every tree item whose wrapper holds this exact
    /// SceneState instance. In list view the list stays empty and nothing fades. Fades run one
    /// group at a time, in tree order.
    /// </summary>
    protected async Task ApplySceneStateToGroupsAsync(SceneState sceneState)
    {
        List<Group> groups = new List<Group>();
        if (ShowTree)
        {
            groups = TreeViewModelBacking.RootNode.AllDescendants
                .Select(item => item as SceneStateTreeItem)
                .Where(item => item.SceneState != null && item.SceneState.sceneState == sceneState)
                .Select(item => item.Group)
                .ToList();
        }
        foreach (Group group in groups)
        {
            await StateFactory.FadeGroupToSceneStateAsync(sceneState, group);
        }
    }

    /// <summary>
    /// Takes the first selected item of whichever view is active. A selection re-targets the state
    /// and the director, and lamp updates stay off until the new content is in place. With no
    /// selection, the director is left deactivated with lamp updates off.
    /// </summary>
    protected void UpdateSelectionFromTree()
    {
        FilterableTreeItem selectedItem;
        if (ShowTree)
        {
            selectedItem = TreeViewModelBacking.GetSelectedItems().FirstOrDefault();
        }
        else
        {
            selectedItem = StateListViewModelBacking.GetSelectedItems().FirstOrDefault();
        }
        if (selectedItem != null)
        {
            ColorDirector.AllowLampUpdates = false;
            // When the new value is non-null, the SelectedSceneState setter calls Activate again,
            // so only AllowLampUpdates = false holds through the steps below.
            ColorDirector.Deactivate();
            if (ShowTreeBacking)
            {
                SelectedSceneState = (selectedItem as SceneStateTreeItem).SceneState;
                SelectGroup((selectedItem as SceneStateTreeItem).Group);
                if (SelectedSceneState != null)
                {
                    // Ties the state to the group just selected, so later target-driven loads use
                    // that group.
                    SelectedSceneState.Target = (selectedItem as SceneStateTreeItem).Group;
                }
            }
            else
            {
                SelectedSceneState = (selectedItem as TagTreeItem).SceneState;
                // List items carry no group, so the content is loaded with a null group.
                ColorDirector.LoadLightContent(null, SelectedSceneState.GetLightContent(), false, false);
            }
            if (SelectedSceneState != null)
            {
                ColorDirector.IsOn = SelectedSceneState.IsOn;
                SelectedSceneState.UpdateThirdPartyAttributes();
                ColorDirector.SetSceneState(SelectedSceneState);
            }
            ColorDirector.AllowLampUpdates = true;
            ColorDirector.Activate();
        }
        else
        {
            ColorDirector.AllowLampUpdates = false;
            ColorDirector.Deactivate();
        }
        RaisePropertyChanged(() => IsSceneSelected);
    }

    /// <summary>
    /// Builds the flat list and hooks its root node's selection and status events before notifying
    /// bindings. Until the await completes, StateListViewModelBacking keeps its previous value,
    /// which may be null.
    /// </summary>
    protected async void LoadStateListAsync()
    {
        StateListViewModelBacking = await TreeBuilder.CreateFilterableTreeViewAsync();
        StateListViewModelBacking.UsesScrollBar = true;
        StateListViewModelBacking.MinimalDisplay = true;
        FilterableTreeItem rootNode = StateListViewModelBacking.RootNode;
        rootNode.SelectionChanged += UpdateSelectionFromTree;
        rootNode.StatusChanged += ApplyRootNodeLightAsync;
        RaisePropertyChanged(() => StateListViewModel);
    }

    /// <summary>
    /// Indexes every tree item under its ancestor path, then adds to each path's list the siblings
    /// whose descriptors are a strict superset of the item at that path. Each item's
    /// UnlinkedChildren becomes the list for its own path, which always contains the item itself.
    /// For example, if A at path p has descriptors {a} and sibling B has {a,b}, then p maps to [A,
    /// B]. A's count is then 2, and EditSelectedSceneStateAsync warns before editing A.
    /// </summary>
    protected void MarkConflictingGroups()
    {
        Stopwatch stopwatch = new Stopwatch();
        stopwatch.Reset();
        stopwatch.Start();
        Dictionary<string, List<SceneStateTreeItem>> itemsByPath = new Dictionary<string, List<SceneStateTreeItem>>();
        SceneStateTreeItem root = TreeViewModelBacking.RootNode.Children.FirstOrDefault() as SceneStateTreeItem;
        IndexTreeItemsByTag(root, itemsByPath);
        FindConflictingTagGroups(root, itemsByPath);
        // The indexer cannot miss, because IndexTreeItemsByTag has already added a key for every
        // item's path.
        root.UnlinkedChildren = itemsByPath[root.GetAncestorPath()];
        foreach (SceneStateTreeItem item in root.AllDescendants.Select(descendant => descendant as SceneStateTreeItem))
        {
            item.UnlinkedChildren = itemsByPath[item.GetAncestorPath()];
        }
        stopwatch.Stop();
        Console.WriteLine("Marking all groups with conflicting tags, elapsed time::" + stopwatch.ElapsedMilliseconds);
    }

    /// <summary>
    /// Compares each unordered pair of siblings once, then recurses into the children. For {a}
    /// against {a,b}, the shared set has 1 element, the lengths differ, and {a} is fully shared, so
    /// B is recorded under A's path. Equal sets skip the block. Overlapping sets where neither
    /// contains the other, such as {a,c} against {a,b}, leave path empty and record nothing.
    /// </summary>
    protected void FindConflictingTagGroups(SceneStateTreeItem item, Dictionary<string, List<SceneStateTreeItem>> itemsByPath)
    {
        SceneStateTreeItem[] children = item.Children.Select(child => child as SceneStateTreeItem).ToArray();
        for (int i = 0; i < children.Count(); i++)
        {
            for (int j = i + 1; j < children.Count(); j++)
            {
                string[] firstDescriptors = children[i].Group.Descriptors.ToArray();
                string[] secondDescriptors = children[j].Group.Descriptors.ToArray();
                string[] sharedDescriptors = firstDescriptors.Intersect(secondDescriptors).ToArray();
                string path = "";
                SceneStateTreeItem conflictingItem = null;
                if (sharedDescriptors.Length != firstDescriptors.Length || sharedDescriptors.Length != secondDescriptors.Length)
                {
                    if (sharedDescriptors.Length == firstDescriptors.Length)
                    {
                        path = children[i].GetAncestorPath();
                        conflictingItem = children[j];
                    }
                    if (sharedDescriptors.Length == secondDescriptors.Length)
                    {
                        path = children[j].GetAncestorPath();
                        conflictingItem = children[i];
                    }
                    // An empty path means no subset was found, so a subset sibling whose ancestor
                    // path is itself empty is also not recorded.
                    if (path != "")
                    {
                        if (itemsByPath.ContainsKey(path))
                        {
                            itemsByPath[path].Add(conflictingItem);
                        }
                        else
                        {
                            itemsByPath[path] = new List<SceneStateTreeItem> { conflictingItem };
                        }
                    }
                }
            }
        }
        foreach (SceneStateTreeItem child in children)
        {
            FindConflictingTagGroups(child, itemsByPath);
        }
    }

    /// <summary>
    /// Pre-order walk; items with the same ancestor path end up in one shared list.
    /// </summary>
    protected void IndexTreeItemsByTag(SceneStateTreeItem item, Dictionary<string, List<SceneStateTreeItem>> itemsByPath)
    {
        string path = item.GetAncestorPath();
        if (itemsByPath.ContainsKey(path))
        {
            itemsByPath[path].Add(item);
        }
        else
        {
            itemsByPath[path] = new List<SceneStateTreeItem> { item };
        }
        foreach (SceneStateTreeItem child in item.Children.Select(c => c as SceneStateTreeItem))
        {
            IndexTreeItemsByTag(child, itemsByPath);
        }
    }

    protected virtual void ExpandRootNode()
    {
        if (ShowTree && TreeViewModelBacking != null)
        {
            SceneStateTreeItem root = TreeViewModelBacking.RootNode.Children.FirstOrDefault() as SceneStateTreeItem;
            ExpandTreeItems(root);
        }
    }

    /// <summary>
    /// Each item is collapsed first and opened again, together with its ancestors, only if some
    /// child resolves to a different wrapper instance. The tree therefore opens down to the points
    /// where the state changes, and every branch is visited.
    /// </summary>
    protected void ExpandTreeItems(SceneStateTreeItem item)
    {
        item.IsExpanded = false;
        if (item.Children.Select(child => child as SceneStateTreeItem).Any(child => child.SceneState != item.SceneState))
        {
            item.IsExpanded = true;
            item.ExpandAncestors();
        }
        foreach (SceneStateTreeItem child in item.Children.Select(c => c as SceneStateTreeItem))
        {
            ExpandTreeItems(child);
        }
    }

    /// <summary>
    /// Builds a map from group to wrapper for preview, in which a group appears only where its
    /// state differs from what its recorded ancestors give it.
    /// </summary>
    protected Dictionary<Group, SceneStateWrapper> GetGroupSceneStates(SceneStateTreeItem root)
    {
        Dictionary<Group, SceneStateWrapper> groupStates = new Dictionary<Group, SceneStateWrapper>();
        return CollectGroupSceneStates(root, groupStates);
    }

    /// <summary>
    /// Ancestors are checked in descending HierarchyLevel order. A group is recorded if none of its
    /// ancestors is in the map, or if any recorded ancestor holds a different wrapper. For example,
    /// root R with S1 is recorded; child C with S1 is not; grandchild G with S2 is recorded because
    /// R holds S1. The pre-order recursion makes sure ancestors are decided first. Null wrappers
    /// are recorded too.
    /// </summary>
    private Dictionary<Group, SceneStateWrapper> CollectGroupSceneStates(SceneStateTreeItem item, Dictionary<Group, SceneStateWrapper> groupStates)
    {
        SceneStateWrapper sceneState = item.SceneState;
        Group group = item.Group;
        bool hasNoAssignedAncestor = true;
        IEnumerable<SceneStateTreeItem> ancestors = item.AllAncestors
            .Where(ancestor => ancestor is SceneStateTreeItem)
            .Select(ancestor => ancestor as SceneStateTreeItem);
        foreach (SceneStateTreeItem ancestor in ancestors.OrderByDescending(ancestor => ancestor.Group.HierarchyLevel))
        {
            if (groupStates.ContainsKey(ancestor.Group))
            {
                hasNoAssignedAncestor = false;
                if (groupStates[ancestor.Group] != sceneState)
                {
                    groupStates[group] = sceneState;
                    break;
                }
            }
        }
        if (hasNoAssignedAncestor)
        {
            groupStates[group] = sceneState;
        }
        foreach (SceneStateTreeItem child in item.Children.Select(c => c as SceneStateTreeItem))
        {
            CollectGroupSceneStates(child, groupStates);
        }
        return groupStates;
    }

    /// <summary>
    /// Does nothing without a scene or a tree. Otherwise the items are resolved again between two
    /// calls to Scene.ApplySceneStates.
    /// </summary>
    protected void RefreshSceneStates(SceneStateTreeItem item)
    {
        if (Scene == null || TreeViewModelBacking == null)
        {
            return;
        }
        Scene.ApplySceneStates();
        UpdateSceneStatesInParallel(item);
        Scene.ApplySceneStates();
    }

    /// <summary>
    /// Resolves the given item first, then its descendants in parallel. Exceptions are collected,
    /// so one failing group does not stop the others and keeps its previous SceneState, and they
    /// are logged once as an AggregateException. The broken-link pass then runs in sequence: it
    /// clears the flags and marks any parent whose wrapper differs from one of its children's.
    /// </summary>
    private void UpdateSceneStatesInParallel(SceneStateTreeItem item)
    {
        if (item != null)
        {
            item.SceneState = Scene.FindSceneStateForGroup(item.Group);
            IEnumerable<SceneStateTreeItem> descendants = item.AllDescendants.Select(descendant => descendant as SceneStateTreeItem);
            ConcurrentQueue<Exception> errors = new ConcurrentQueue<Exception>();
            Parallel.ForEach(descendants, descendant =>
            {
                try
                {
                    descendant.SceneState = Scene.FindSceneStateForGroup(descendant.Group);
                }
                catch (Exception ex)
                {
                    errors.Enqueue(ex);
                }
            });
            if (errors.Count > 0)
            {
                PersistenceService.CreateExceptionEvent(new AggregateException(errors), Location, "", null);
            }
            item.IsBrokenLink = false;
            foreach (SceneStateTreeItem descendant in descendants)
            {
                descendant.IsBrokenLink = false;
                SceneStateTreeItem parent = descendant.Parent as SceneStateTreeItem;
                if (parent != null && parent.SceneState != descendant.SceneState)
                {
                    parent.IsBrokenLink = true;
                }
            }
        }
    }

    /// <summary>
    /// True only when both a scene and a selected state exist.
    /// </summary>
    public bool HasSelectedSceneState()
    {
        return Scene != null && SelectedSceneStateBacking != null;
    }

    public bool IsNotDeleting()
    {
        return !IsDeleting;
    }

    /// <summary>
    /// The guard checks only the flat list's selection, but the wrapper deleted is
    /// SelectedSceneStateBacking. Only an Acknowledged result proceeds. The handler is detached,
    /// and the wrapper is removed from the wrapper list, from the scene that ApplySceneStates
    /// returns and from the list node. Then listeners are told and the deletion is broadcast with
    /// Tag = this, so this instance's own handler ignores it.
    /// </summary>
    public virtual async Task DeleteSceneStateAsync()
    {
        if (StateListViewModelBacking.GetSelectedItems().Count() < 1)
        {
            return;
        }
        OperationErrorViewModel confirmation = new OperationErrorViewModel("Are you sure?", "This will delete the selected setting from the scene.", "Deleting this scene state may change the content groups of lamps recieve.", "Delete", "Cancel", Messenger);
        await confirmation.RunNoOpAsync();
        ConfirmationResult result = await confirmation.AwaitOperationAsync();
        if (result == ConfirmationResult.Acknowledged)
        {
            SceneStateWrapper wrapper = SelectedSceneStateBacking;
            SelectedSceneState.SceneStateDataNeedsSave -= OnSceneStateDataNeedsSave;
            Scene.SceneStates.Remove(wrapper);
            Scene.ApplySceneStates().RemoveSceneState(wrapper.ToSceneState());
            StateListViewModelBacking.RemoveNode(StateListViewModelBacking.GetSelectedItems().FirstOrDefault());
            RaiseSceneStateDeleted(wrapper.ToSceneState());
            Messenger.Send(new MessageDefinitions.SceneStateWrapperOriginReplyMessage
            {
                Wrapper = wrapper,
                Origin = Scene,
                Tag = this
            });
        }
    }

    /// <summary>
    /// Requires both CurrentGroup and SelectedSceneState. It stages the group's default
    /// chromaticity, intensity and white spectrum as switched-on Scene content, and clears the
    /// state's target.
    /// </summary>
    public void ResetStagedToGroupDefaults()
    {
        StagedLightContentViewModel.XYPoint = new Point(CurrentGroup.DefaultChromaticityX, CurrentGroup.DefaultChromaticityY);
        StagedLightContentViewModel.Intensity = CurrentGroup.DefaultIntensity;
        StagedLightContentViewModel.WhiteSpectrum = (int)CurrentGroup.DefaultWhiteSpectrum;
        StagedLightContentViewModel.LightContent.IsOn = true;
        StagedLightContentViewModel.LightContent.ContentType = LightContent.ContentTypes.Scene;
        SelectedSceneState.Target = null;
    }

    /// <summary>
    /// Any wrapper subscribed here raises DataChanged, but only while some state is selected.
    /// </summary>
    protected void OnSceneStateDataNeedsSave(object sender, EventArgs e)
    {
        if (SelectedSceneState != null)
        {
            RaiseDataChanged();
        }
    }

    protected void OnTargetChanged(object sender, EventArgs e)
    {
        UpdateSceneStateForTarget();
    }

    /// <summary>
    /// In tree view, each mapped group is faded in ascending HierarchyLevel order, one at a time,
    /// skipping null or disabled wrappers. Each enabled wrapper is then applied again to every tree
    /// item that carries it. In list view both passes find no groups. EnablePreviewScene stays
    /// false for the whole run.
    /// </summary>
    public virtual async void PreviewSceneAsync()
    {
        EnablePreviewScene = false;
        Dictionary<Group, SceneStateWrapper> groupStates = new Dictionary<Group, SceneStateWrapper>();
        if (ShowTree)
        {
            groupStates = GetGroupSceneStates(TreeViewModelBacking.RootNode.Children.FirstOrDefault() as SceneStateTreeItem);
        }
        foreach (Group group in groupStates.Keys.OrderBy(g => g.HierarchyLevel))
        {
            SceneStateWrapper wrapper = groupStates[group];
            if (wrapper == null || !wrapper.IsEnabled)
            {
                continue;
            }
            await StateFactory.FadeGroupToSceneStateAsync(wrapper.ToSceneState(), group);
        }
        foreach (SceneStateWrapper stateWrapper in Scene.SceneStates.Where(w => w.IsEnabled))
        {
            await ApplySceneStateToGroupsAsync(stateWrapper.sceneState);
        }
        EnablePreviewScene = true;
    }

    /// <summary>
    /// Detaches the handler while the four values and the Content are written, so those writes do
    /// not reach this view model. It then reattaches the handler and raises DataChanged once.
    /// Reattaching adds the handler even if the wrapper had none before.
    /// </summary>
    internal void ApplyLightContentToSceneState(LightContent content)
    {
        SelectedSceneState.SceneStateDataNeedsSave -= OnSceneStateDataNeedsSave;
        SelectedSceneState.ChromaticityX = content.XValue;
        SelectedSceneState.ChromaticityY = content.YValue;
        SelectedSceneState.Intensity = content.Intensity;
        SelectedSceneState.WhiteSpectrum = content.WhiteSpectrum;
        // Content titled "Manual Control" or "Last Published State" clears Content and keeps only
        // the numbers. Other content replaces Content only when there is none or the title
        // differs, so content with the same title keeps the existing object.
        if (content.Title != "Manual Control" && content.Title != "Last Published State")
        {
            if (SelectedSceneState.Content == null)
            {
                SelectedSceneState.Content = content;
            }
            else if (content.Title != SelectedSceneState.Content.Title)
            {
                SelectedSceneState.Content = content;
            }
        }
        else
        {
            SelectedSceneState.Content = null;
        }
        SelectedSceneState.SceneStateDataNeedsSave += OnSceneStateDataNeedsSave;
        RaiseDataChanged();
    }

    protected void RaiseDataChanged()
    {
        // Copying the delegate to a local means a handler removed between the null check and the
        // call cannot cause a null invocation.
        Action handler = DataChanged;
        if (handler != null)
        {
            handler();
        }
    }

    protected virtual void RaiseSceneStateDeleted(SceneState sceneState)
    {
        Action<SceneState> handler = SceneStateDeleted;
        if (handler != null)
        {
            handler(sceneState);
        }
    }

    protected void ToggleTreeView()
    {
        ShowTree = !ShowTree;
    }

    protected bool HasScene()
    {
        return Scene != null;
    }

    protected bool SceneHasStates()
    {
        // Returns false only for a loaded scene with zero states; with no scene it returns true.
        if (Scene != null && Scene.SceneStates.Count() == 0)
        {
            return false;
        }
        return true;
    }

    protected void SetScene(ControllerScene scene)
    {
        // Detaches this view model from every wrapper of the old scene. The new scene's wrappers
        // are not subscribed here.
        if (SceneBacking != null)
        {
            for (int i = 0; i < SceneBacking.SceneStates.Count; i++)
            {
                SceneBacking.SceneStates[i].SceneStateDataNeedsSave -= OnSceneStateDataNeedsSave;
            }
        }
        SceneBacking = scene;
        RaisePropertyChanged(() => Scene);
    }

    protected virtual void UpdateSceneStateForTarget()
    {
        // Emitter targets load the state's content into the director for that group. DMXOut, Port
        // and Dimmer targets each call the wrapper's matching refresh. Any other type, or a
        // missing target, does nothing.
        if (SelectedSceneState != null && SelectedSceneState.Target != null)
        {
            switch (SelectedSceneState.Target.GroupType)
            {
                case GroupType.Emitter:
                    ColorDirectorDisplay.LoadLightContent(SelectedSceneState.Target as Group, SelectedSceneState.GetLightContent(), false, false);
                    break;
                case GroupType.DMXOut:
                    SelectedSceneState.SceneStateChanged_DMX();
                    break;
                case GroupType.Port:
                    SelectedSceneState.SceneStateChanged_Analog();
                    break;
                case GroupType.Dimmer:
                    SelectedSceneState.SceneStateChanged_Dimmer();
                    break;
            }
        }
    }

    /// <summary>
    /// Uses the first selected item of the active view. In tree view it makes sure the item has its
    /// own wrapper and stages the group's current content; in list view it stages the director's
    /// content. It then enables the state, copies the on flag and the staged values into it,
    /// refreshes, and marks CurrentGroup as on.
    /// </summary>
    protected virtual async void EditSelectedSceneStateAsync()
    {
        if (TreeViewModelBacking == null)
        {
            return;
        }
        FilterableTreeItem selectedItem;
        if (ShowTree)
        {
            selectedItem = TreeViewModelBacking.GetSelectedItems().FirstOrDefault();
        }
        else
        {
            selectedItem = StateListViewModelBacking.GetSelectedItems().FirstOrDefault();
        }
        if (selectedItem == null)
        {
            return;
        }
        bool skipEdit = false;
        bool hasNewDescriptor = false;
        SceneStateTreeItem sceneStateItem = selectedItem as SceneStateTreeItem;
        // More than one entry means other siblings share this item's path as supersets, so an edit
        // here would also reach them.
        if (sceneStateItem != null && sceneStateItem.UnlinkedChildren.Count() > 1)
        {
            string title = "Warning!";
            string message = "Editing this group will make changes to other groups.";
            string listHeader = "The following groups will be affected by this edit:";
            string instructions = "Enter a tag in to the text box below to edit only this group, or click continue to edit all affected groups.";
            string cancelText = "Cancel Edit";
            string continueText = "Continue";
            ResolveAmbiguityViewModel resolveViewModel = new ResolveAmbiguityViewModel(title, message, listHeader, instructions, cancelText, continueText, sceneStateItem.UnlinkedChildren.Select(child => child.Group.Name), Messenger);
            await resolveViewModel.RunNoOpAsync();
            ConfirmationResult result = await resolveViewModel.AwaitOperationAsync();
            // Confirming with a tag adds the trimmed tag to the group, recomputes the conflicts
            // and forces a new wrapper. Confirming with an empty box still edits, but the refresh
            // then starts from the top of the tree. Any other result restores the selection
            // display and stops.
            if (result == ConfirmationResult.Confirmed)
            {
                if (resolveViewModel.NewEntityName != "")
                {
                    sceneStateItem.Group.AddDescriptor(resolveViewModel.NewEntityName.Trim());
                    hasNewDescriptor = true;
                    MarkConflictingGroups();
                }
                else
                {
                    skipEdit = true;
                }
            }
            else
            {
                UpdateSelectionFromTree();
                return;
            }
        }
        if (ShowTreeBacking)
        {
            // Ensures the tree item has a wrapper of its own before any values are written into
            // SelectedSceneState.
            SyncSceneStateForItem(selectedItem as SceneStateTreeItem, hasNewDescriptor);
            SetStagedLightContent(CurrentGroup.GetCurrentLightContent());
        }
        else
        {
            SetStagedLightContent(ColorDirector.CurrentContent);
        }
        SelectedSceneState.IsEnabled = true;
        SelectedSceneState.IsOn = ColorDirector.IsOn;
        CopyStagedToSceneState();
        if (ShowTreeBacking)
        {
            if (!skipEdit)
            {
                // A plain edit refreshes only the edited branch, while the empty-tag path
                // refreshes the whole tree.
                RefreshSceneStates(selectedItem as SceneStateTreeItem);
            }
            else
            {
                RefreshSceneStates(TreeViewModelBacking.RootNode.Children.FirstOrDefault() as SceneStateTreeItem);
            }
        }
        else
        {
            ResetSceneAsync();
        }
        // The lamps now show the edited state, so the group is recorded as on and IsOn bindings
        // are notified.
        if (CurrentGroup != null)
        {
            if (GroupOnStates.Keys.Contains(CurrentGroup))
            {
                GroupOnStates[CurrentGroup] = true;
            }
            else
            {
                GroupOnStates.Add(CurrentGroup, true);
            }
            RaisePropertyChanged(() => IsOn);
        }
    }

    /// <summary>
    /// A new wrapper is made when the item's resolved wrapper has descriptors other than the
    /// group's AncestorDescriptors, when one is forced, or when nothing is selected. For example, a
    /// wrapper with {a} under a group with {a,b} shares 1 descriptor; 1 ≠ 2, so the item gets its
    /// own state. The new wrapper takes the group's descriptors and the parent's FadeRate, is added
    /// and subscribed, becomes the selection and is given to the director.
    /// </summary>
    private void SyncSceneStateForItem(SceneStateTreeItem item, bool forceNewState)
    {
        if (item != null)
        {
            SceneStateTreeItem parent = item.Parent as SceneStateTreeItem;
            bool descriptorsDiffer = false;
            if (item.SceneState != null)
            {
                int sharedCount = item.SceneState.Descriptors.Intersect(item.Group.AncestorDescriptors).Count();
                descriptorsDiffer = sharedCount != item.SceneState.Descriptors.Count() || sharedCount != item.Group.AncestorDescriptors.Count();
            }
            if (descriptorsDiffer || forceNewState || SelectedSceneState == null)
            {
                // The parent now differs from this child, so it is marked as a broken link
                // straight away.
                if (parent != null)
                {
                    parent.IsBrokenLink = true;
                }
                SceneStateWrapper wrapper = new SceneStateWrapper(Messenger, Scene, 6000u, StateFactory, Location);
                foreach (string descriptor in item.Group.AncestorDescriptors)
                {
                    wrapper.AddDescriptor(descriptor);
                }
                if (parent != null && parent.SceneState != null)
                {
                    wrapper.FadeRate = parent.SceneState.FadeRate;
                }
                // The enabled flag comes from the parent when the selection is the parent's state,
                // otherwise from the selection if there is one. Without a parent it is false.
                if (parent != null && SelectedSceneState == parent.SceneState)
                {
                    wrapper.IsEnabled = parent.Enabled;
                }
                else if (parent != null && SelectedSceneState != parent.SceneState)
                {
                    // SelectedSceneState may be null when it was the trigger for making a new
                    // state; the parent item's enabled flag is used then.
                    wrapper.IsEnabled = SelectedSceneState != null ? SelectedSceneState.IsEnabled : parent.Enabled;
                }
                else
                {
                    wrapper.IsEnabled = false;
                }
                Scene.SceneStates.Add(wrapper);
                wrapper.SceneStateDataNeedsSave += OnSceneStateDataNeedsSave;
                SelectedSceneState = wrapper;
                item.SceneState = wrapper;
                SelectedSceneState.setGroup(item.Group);
                SelectedSceneState.UpdateThirdPartyAttributes();
                ColorDirector.SetSceneState(SelectedSceneState);
            }
        }
    }

    /// <summary>
    /// Null clears only CurrentGroup; the director and GroupSelection keep the previous group. With
    /// ApplyOnSelect, the group's default content is shown when no state is selected and its
    /// current content otherwise, without applying it straight away. Reading IsOn here also adds
    /// the group to GroupOnStates.
    /// </summary>
    public void SelectGroup(Group group)
    {
        if (group == null)
        {
            CurrentGroup = null;
            return;
        }
        ColorDirector.SetCurrentGroup(group);
        CurrentGroup = group;
        GroupSelection.SetCurrentGroup(CurrentGroup);
        if (ApplyOnSelect)
        {
            LightContent content;
            if (SelectedSceneState == null)
            {
                content = CurrentGroup.GetDefaultLightContent();
            }
            else
            {
                content = CurrentGroup.GetCurrentLightContent();
            }
            SetStagedLightContent(content);
            ShowLightContentInEditor(content, false);
            RaisePropertyChanged(() => IsOn);
            if (CurrentGroup.AnalogOutputs.Count() > 0)
            {
                HasAnalogOutputs = true;
                return;
            }
            HasAnalogOutputs = false;
        }
    }

    private void CopyStagedToSceneState()
    {
        // Stores the staged LightContent object itself, and also takes the point, white spectrum
        // and intensity from the staged view model.
        SelectedSceneState.Content = StagedLightContentViewModel.LightContent;
        SelectedSceneState.ChromaticityX = StagedLightContentViewModel.XYPoint.X;
        SelectedSceneState.ChromaticityY = StagedLightContentViewModel.XYPoint.Y;
        SelectedSceneState.WhiteSpectrum = StagedLightContentViewModel.WhiteSpectrum;
        SelectedSceneState.Intensity = StagedLightContentViewModel.Intensity;
    }

    private void SetStagedLightContent(LightContent content)
    {
        StagedLightContentViewModel.LightContent = content;
    }

    protected void ApplyLightContentToSelection(LightContent content)
    {
        // Forces the director on and loads the content. In list view there is no group, so the
        // director's resulting content is also stored on the selected state.
        StagedLightContentViewModel.LightContent = content;
        ColorDirector.IsOn = true;
        ColorDirector.LoadLightContent(CurrentGroup, content, false, true);
        if (!ShowTree)
        {
            SelectedSceneState.Content = ColorDirector.CurrentContent;
        }
    }

    protected void ShowLightContentInEditor(LightContent content, bool applyImmediately = false)
    {
        StagedLightContentViewModel.LightContent = content;
        StagedLightContentViewModel.Title = content.Title;
        ColorDirector.LoadLightContent(CurrentGroup, content, applyImmediately, false);
    }

    private bool AreLightContentsEqual(LightContent first, LightContent second)
    {
        // Returns false when either side is null, even if both are. Otherwise it compares white
        // spectrum, x, y and intensity exactly, ignoring Title and IsOn.
        if (first == null || second == null)
        {
            return false;
        }
        return first.WhiteSpectrum == second.WhiteSpectrum && first.XValue == second.XValue && first.YValue == second.YValue && first.Intensity == second.Intensity;
    }

    protected void ApplyLightContent(LightContent content)
    {
        ApplyLightContentToSelection(content);
    }

    /// <summary>
    /// Builds a new LightContent from the staged one, with the intensity set to 0 when switching
    /// off. The staged intensity, or 0, is then sent to the group through IdentifyLight. The wait
    /// cursor is shown until that call returns.
    /// </summary>
    protected async void SetGroupOnAsync(bool isOn)
    {
        if (CurrentGroup == null)
        {
            return;
        }
        LightContent content = new LightContent(StagedLightContentViewModel.LightContent);
        content.Intensity = isOn ? StagedLightContentViewModel.LightContent.Intensity : 0.0;
        content.IsOn = isOn;
        Mouse.OverrideCursor = Cursors.Wait;
        if (isOn)
        {
            await ApplicationContext.IdentifyLight.SetGroupLevelAsync(CurrentGroup, content.Intensity, isOn, false, 0, 3u);
        }
        else
        {
            await ApplicationContext.IdentifyLight.SetGroupLevelAsync(CurrentGroup, 0.0, isOn, false, 0, 3u);
        }
        Mouse.OverrideCursor = null;
    }
}
