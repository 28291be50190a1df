/*
 * Drives a two-page scene editor. On the settings page the user picks create, copy or use and a
 * name. On the builder page a scene's states are edited on a group tree. Creating, copying or
 * using a scene wraps the Scene entity in a ControllerScene, stores it in SceneBacking, refreshes
 * the trees, switches LayoutIndex to 1 and raises SceneCreated. InitializeAsync must run after
 * construction: it builds the commands and registers messenger handlers that keep the shared scene
 * list and modal state in step with other editors. CompleteSceneEdit subscribes tree refreshes to
 * GroupSelection and ColorDirector events, and Disconnect removes them again.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services.Helpers;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.LampControl;
using Oblania.MockUp.UI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

public partial class SceneEditorViewModel2 : SceneEditorViewModel, IViewModel
{
    /// <summary>
    /// Content shown in the modal overlay. OnModalOpened sets it and OnModalClosed sets it back to
    /// null.
    /// </summary>
    private ViewModelBase modalContent;
    private bool isModal;
    /// <summary>
    /// Current page index behind LayoutIndex: 0 is the settings page, 1 is the builder page.
    /// </summary>
    private int currentPage;
    /// <summary>
    /// The copy, use and create flags do not clear one another. NextButtonEnabled and
    /// NavigateToSceneStates therefore test them in their own fixed order.
    /// </summary>
    private bool isCopyChecked;
    private bool isUseChecked;
    private bool isTreeLoaded;
    private bool isEmbedded;
    /// <summary>
    /// Group the root scene state is built for. The constructor replaces it with Location.RootGroup
    /// when no group is given.
    /// </summary>
    private Group targetGroup;
    /// <summary>
    /// When set, this limits which groups a preview sends and which tree nodes UpdateGroupTargets
    /// checks.
    /// </summary>
    private MasterGroup selectedMasterGroup;
    /// <summary>
    /// Group tree whose first root child is treated as the root SceneStateTreeItem by preview,
    /// target updates and UpdateRootSceneState.
    /// </summary>
    private FilterableTreeViewModel homeTreeViewModel;
    private Scene selectedScene;
    private OverlayService overlayService;
    private bool inShowBuilder;
    /// <summary>
    /// Starts true, so a fresh editor can move on with nothing but a name.
    /// </summary>
    private bool isCreateChecked = true;
    /// <summary>
    /// Master list of scenes. AvailableScenes reads it, and the messenger handlers add to it and
    /// remove from it.
    /// </summary>
    private ObservableCollection<Scene> allScenes = new ObservableCollection<Scene>();

    #region Commands

    /// <summary>
    /// Bound to the settings page's next step; it runs NavigateToSceneStates.
    /// </summary>
    public System.Windows.Input.ICommand ToSceneStatesCommand { get; set; }
    public System.Windows.Input.ICommand ClearSceneFromMainWindowCommand { get; set; }

    public ViewModelBase ModalContent
    {
        get { return modalContent; }
        set
        {
            modalContent = value;
            RaisePropertyChanged(() => ModalContent);
        }
    }

    public bool IsModal
    {
        get { return isModal; }
        set
        {
            isModal = value;
            RaisePropertyChanged(() => IsModal);
        }
    }

    #endregion Commands

    #region Back End Composition
    /// <summary>
    /// Has no setter, so the methods that change the tree raise its change notification by hand.
    /// </summary>
    public FilterableTreeViewModel HomeTreeViewModel
    {

        get { return homeTreeViewModel; }
    }

    /// <summary>
    /// Raises no change notification; bindings are not told when it is replaced.
    /// </summary>
    public MasterGroup SelectedMasterGroup { get { return selectedMasterGroup; } set { selectedMasterGroup = value; } }
    #endregion Back End Composition

    #region delegates

    /// <summary>
    /// Public delegate fields fired through OnSceneCreated, OnSceneCleared and OnSceneChanged. Each
    /// is called with a null check, so having no subscriber is allowed.
    /// </summary>
    public System.Action SceneCreated;
    public System.Action SceneCleared;
    public System.Action SceneChanged;

    #endregion delegates

    /// <summary>
    /// Only stores collaborators. minTemp is kept as RefreshInterval and handed to every
    /// ControllerScene and to Scene.Edit. syncManager becomes GroupSelection, and its
    /// TheOpenSessionAPI becomes StateFactory. The commands are not built until InitializeAsync.
    /// </summary>
    public SceneEditorViewModel2(
        GalaSoft.MvvmLight.Messaging.IMessenger messenger,
        IDialogService2 asyncCoordinationService,
        ControlContext syncManager,
        uint minTemp,
        Location location,
        ColorDirectorViewModel colorDirectorViewModel,
        Group currentGroup = null,
        MasterGroup currentMasterGroup = null,
        bool isEmbedded = false)
    {
        this.Messenger = messenger;
        this.Location = location;
        this.ColorDirector = colorDirectorViewModel;
        this.RefreshInterval = minTemp;
        this.GroupSelection = syncManager;
        this.StateFactory = GroupSelection.TheOpenSessionAPI;
        this.TreeBuilder = asyncCoordinationService;
        this.ShowTreeBacking = true;
        this.targetGroup = currentGroup;
        this.selectedMasterGroup = currentMasterGroup;
        this.isEmbedded = isEmbedded;
        this.overlayService = new OverlayService();

        if (targetGroup == null)
            targetGroup = this.Location.RootGroup;
    }

    /// <summary>
    /// Must run once before the view uses the commands. It awaits TreeBuilder for the staged light
    /// content and registers this instance as the messenger recipient.
    /// </summary>
    public async Task InitializeAsync()
    {
        CreateNewSceneCommand = new RelayCommand(o => CreateNewScene(), o => CanCreateNewScene());
        DeleteSceneStateCommand = new RelayCommand(o => DeleteSceneState(), o => CanDeleteSceneState());
        AddSceneStateCommand = new RelayCommand(o => EditSelectedSceneStateAsync(), o => CanAddSceneState());
        SaveSceneCommand = new RelayCommand(o => EditScene(), o => HasActiveScene());
        ClearSceneCommand = new RelayCommand(o => ClearScene(), o => HasScene2());
        ClearSceneFromMainWindowCommand = new RelayCommand(o => ClearSceneFromMainWindow(), o => HasScene2());
        // Preview can run only while the scene has states; PreviewSceneAsync also turns
        // EnablePreviewScene off while it runs.
        PreviewSceneCommand = new RelayCommand(o => PreviewSceneAsync(), o => SceneHasStates());
        ToSceneStatesCommand = new RelayCommand(o => NavigateToSceneStates());
        SwitchTreeViewCommandBacking = new RelayCommand(o => ToggleTreeView());

        PreviewSceneBacking = true;

        // A new dictionary on each call, so calling InitializeAsync again drops earlier group
        // on-states.
        GroupOnStates = new Dictionary<Group, bool>();

        StagedLightContentViewModel = await TreeBuilder.ToViewModel();
        ColorDirector.AllowLampUpdates = true;

        // A scene selected elsewhere is taken out of this list and a deselected one is put back.
        // Any ViewModelMessage opens the modal, and any FlagMessage closes it whatever its Flag.
        Messenger.Register<MessageDefinitions.SceneStateWrapperOriginMessage>(this, HandleSceneStateAdded);
        Messenger.Register<MessageDefinitions.SceneStateWrapperOriginReplyMessage>(this, HandleSceneStateDeleted);
        Messenger.Register<MessageDefinitions.SceneSelectedMessage>(this, OnSceneRemoved);
        Messenger.Register<MessageDefinitions.SceneDeselectedMessage>(this, OnSceneAdded);
        Messenger.Register<MessageDefinitions.ViewModelMessage>(this, OnModalOpened);
        Messenger.Register<MessageDefinitions.FlagMessage>(this, OnModalClosed);
        Messenger.Register<MessageDefinitions.SceneStateRequest>(this, HandleSceneStateRequest);
    }

    /// <summary>
    /// Messages tagged with this instance are ignored for the list. HomeTreeViewModel is still
    /// re-raised in every case.
    /// </summary>
    private void OnSceneRemoved(MessageDefinitions.SceneSelectedMessage obj)
    {
        if (!this.Equals(obj.Tag))
        {
            allScenes.Remove(obj.Scene);
            RaisePropertyChanged(() => AvailableScenes);
        }
        RaisePropertyChanged(() => HomeTreeViewModel);
    }

    /// <summary>
    /// Skips this instance's own messages and scenes already listed, so the list gets no
    /// duplicates. For example, CreateNewScene sends this message tagged with itself and then adds
    /// the new scene to allScenes directly.
    /// </summary>
    private void OnSceneAdded(MessageDefinitions.SceneDeselectedMessage obj)
    {
        if (!this.Equals(obj.Tag))
        {
            if (!allScenes.Contains(obj.Scene))
            {
                allScenes.Add(obj.Scene);
                RaisePropertyChanged(() => AvailableScenes);
            }
        }
    }

    private void OnModalOpened(MessageDefinitions.ViewModelMessage obj)
    {
        ModalContent = obj.ViewModel;
        IsModal = true;
    }

    private void OnModalClosed(MessageDefinitions.FlagMessage obj)
    {
        ModalContent = null;
        IsModal = false;
    }

    /// <summary>
    /// Besides firing the delegate, each of these helpers re-raises IsSceneSelected, because a
    /// scene was just set or cleared.
    /// </summary>
    protected virtual void OnSceneCleared()
    {
        SceneCleared?.Invoke();
        RaisePropertyChanged(() => IsSceneSelected);
    }

    protected virtual void OnSceneCreated()
    {
        SceneCreated?.Invoke();
        RaisePropertyChanged(() => IsSceneSelected);
    }

    protected virtual void OnSceneChanged()
    {
        SceneChanged?.Invoke();
        RaisePropertyChanged(() => IsSceneSelected);
    }

    /// <summary>
    /// Pushes staged scene states to StateFactory and then updates the content of every state in
    /// the current scene. When ShowTree is false the dictionary stays empty, so only the content
    /// updates run.
    /// </summary>
    public override async void PreviewSceneAsync()
    {
        EnablePreviewScene = false;

        Dictionary<Group, SceneStateWrapper> toBeSent = new Dictionary<Group, SceneStateWrapper>();

        if (ShowTree)
            toBeSent = UpdateDictionaryWithSceneState(homeTreeViewModel.RootNode.Children.FirstOrDefault() as SceneStateTreeItem);

        // Groups are sent lowest HierarchyLevel first.
        foreach (var groupKey in toBeSent.Keys.OrderBy(x => x.HierarchyLevel))
        {
            // With a master group set, a group is skipped unless it is one of the master group's
            // Groups or AllDescendantGroups. A group outside both is never sent.
            if (SelectedMasterGroup != null && !SelectedMasterGroup.AllDescendantGroups.Contains(groupKey) && !SelectedMasterGroup.Groups.Contains(groupKey))
                continue;

            var sceneStateWrapper = toBeSent[groupKey];
            // Null or disabled wrappers are not saved.
            if (sceneStateWrapper != null && sceneStateWrapper.IsEnabled)
            {
                await
                    StateFactory.saveStagedSceneState(sceneStateWrapper.ToSceneState(), groupKey);
            }
        }
        foreach (var sceneState in Scene.SceneStates)
        {
            await
                UpdateSceneStateContent(sceneState.sceneState);
        }
        EnablePreviewScene = true;
    }

    /// <summary>
    /// The scene is reset only when the confirmation comes back Acknowledged. The FlagMessage is
    /// sent either way, and this instance's OnModalClosed then closes the modal.
    /// </summary>
    public async void ClearScene()
    {
        var errorViewModel = await TreeBuilder.OperationError("Are you sure?", "This will remove the scene from the trigger.", "", "Clear", "Cancel");
        var result = await errorViewModel.AwaitOperationAsync();
        if (result == ConfirmationResult.Acknowledged)
        {
            ResetToDefaults();
        }
        Messenger.Send(new MessageDefinitions.FlagMessage() { Flag = true });
    }

    /// <summary>
    /// Same flow as ClearScene but with the main-window dialog. The FlagMessage carries no Flag,
    /// which OnModalClosed does not read.
    /// </summary>
    public async void ClearSceneFromMainWindow()
    {
        var errorViewModel = await TreeBuilder.OperationErrorMainWindow("Are you sure?", "This will remove the scene from the trigger.", "", "Clear", "Cancel");
        var result = await errorViewModel.AwaitOperationAsync();
        if (result == ConfirmationResult.Acknowledged)
        {
            ResetToDefaults();
        }
        Messenger.Send(new MessageDefinitions.FlagMessage());
    }

    /// <summary>
    /// Returns to the settings page with no scene. Scene is raised by hand because SceneBacking is
    /// written directly. SceneCleared fires last.
    /// </summary>
    private void ResetToDefaults()
    {
        ShowTree = true;
        LayoutIndex = 0;
        SelectedSceneState = null;
        SceneBacking = null;
        SelectedSceneFromList = null;
        RaisePropertyChanged(() => Scene);
        OnSceneCleared();
    }

    /// <summary>
    /// Same test as HasActiveScene; it gates both clear commands.
    /// </summary>
    public bool HasScene2()
    {
        return Scene != null;
    }

    #region Scene Management

    /// <summary>
    /// NextButtonEnabled depends on the name, so it is re-raised on every change.
    /// </summary>
    public override string NewSceneName
    {
        get { return base.NewSceneName; }
        set
        {
            base.NewSceneName = value;
            RaisePropertyChanged(() => NextButtonEnabled);
        }
    }

    /// <summary>
    /// Choosing a scene copies its name into NewSceneName, which also re-evaluates
    /// NextButtonEnabled. Choosing null leaves the name as it is.
    /// </summary>
    public Scene SelectedSceneFromList
    {
        get { return selectedScene; }
        set
        {
            selectedScene = value;
            if (value != null)
            {
                NewSceneName = value.Name;
            }

            RaisePropertyChanged(() => SelectedSceneFromList);
        }
    }

    /// <summary>
    /// In the show builder this returns the live allScenes. Otherwise each get builds a new
    /// collection of Normal scenes only, so changes to that returned collection never reach
    /// allScenes.
    /// </summary>
    public ObservableCollection<Scene> AvailableScenes
    {
        get
        {
            if (InShowBuilder)
            {
                return allScenes;
            }
            else
            {
                var scenesSource = allScenes
                    .Where(x => x.SceneType == Oblania.Data.Entities.Scene.SceneTypes.Normal);
                return new ObservableCollection<Scene>(scenesSource);
            }
        }
        // Replaces the whole master list, not just the filtered view.
        set
        {
            allScenes = value;
            RaisePropertyChanged(() => AvailableScenes);
        }
    }

    /// <summary>
    /// Raises no notification, and AvailableScenes is not re-raised when it changes.
    /// </summary>
    public bool InShowBuilder
    {
        get { return inShowBuilder; }
        set
        {
            inShowBuilder = value;
        }
    }

    /// <summary>
    /// Each of the three option setters re-raises the enablement properties that read the option
    /// flags.
    /// </summary>
    public bool IsCreateChecked
    {
        get { return isCreateChecked; }
        set
        {
            isCreateChecked = value;
            RaisePropertyChanged(() => IsCreateChecked);
            RaisePropertyChanged(() => SceneNameComboBoxEnabled);
            RaisePropertyChanged(() => SceneNameTextBoxEnabled);
            RaisePropertyChanged(() => NextButtonEnabled);
        }
    }

    public bool IsCopyChecked
    {
        get { return isCopyChecked; }
        set
        {
            isCopyChecked = value;
            RaisePropertyChanged(() => IsCopyChecked);
            RaisePropertyChanged(() => SceneNameComboBoxEnabled);
            RaisePropertyChanged(() => SceneNameTextBoxEnabled);
            RaisePropertyChanged(() => NextButtonEnabled);
        }
    }

    public bool IsUseChecked
    {
        get { return isUseChecked; }
        set
        {
            isUseChecked = value;
            RaisePropertyChanged(() => IsUseChecked);
            RaisePropertyChanged(() => SceneNameComboBoxEnabled);
            RaisePropertyChanged(() => SceneNameTextBoxEnabled);
            RaisePropertyChanged(() => NextButtonEnabled);
        }
    }

    /// <summary>
    /// A copy or use choice counts only with a scene selected, and a create choice needs no scene;
    /// the name must also differ from "". For example, copy checked with no scene gives false, and
    /// create checked with the name "Hall" gives true.
    /// </summary>
    public bool NextButtonEnabled
    {
        get
        {
            bool copyCheck = IsCopyChecked && SelectedSceneFromList != null;
            bool useCheck = IsUseChecked && SelectedSceneFromList != null;
            bool createCheck = IsCreateChecked;

            return (copyCheck || useCheck || createCheck) &&
                   NewSceneName != "";
        }
    }

    /// <summary>
    /// The name can be typed when creating or copying, and a scene can be picked from the list when
    /// using or copying.
    /// </summary>
    public bool SceneNameTextBoxEnabled
    {
        get
        {
            return IsCreateChecked || IsCopyChecked;
        }
    }

    public bool SceneNameComboBoxEnabled
    {
        get
        {
            return IsUseChecked || IsCopyChecked;
        }
    }

    /// <summary>
    /// Setting the page also re-raises both page flags. A value other than 0 or 1 shows neither
    /// page.
    /// </summary>
    public int LayoutIndex
    {
        get { return currentPage; }
        set
        {
            currentPage = value;
            RaisePropertyChanged(() => LayoutIndex);
            RaisePropertyChanged(() => ShowSceneSettingsPage);
            RaisePropertyChanged(() => ShowSceneBuilderPage);
        }
    }

    public bool ShowSceneSettingsPage
    {
        get { return currentPage == 0; }
    }

    public bool ShowSceneBuilderPage
    {
        get { return currentPage == 1; }
    }

    /// <summary>
    /// Stops with the scene-limit overlay when Location refuses one more scene. The overlay call is
    /// not awaited.
    /// </summary>
    public void CreateNewScene()
    {
        if (!Location.CanAddNewScene(1))
        {
            overlayService.ShowSceneLimitAsync(Location);
            return;
        }

        ShowTreeBacking = true;

        SelectGroup(Location.RootGroup);

        var newScene = new Scene(Location);
        // Makes the name unique against the location's other scene names, leaving the new scene
        // itself out of the comparison.
        newScene.Name = StringHelpers.CreateAllowedNameFromTemplate(NewSceneName, Location.Scenes
            .Where(x => !x.Equals(newScene))
            .Select(x => x.Name), true);
        newScene.LogicalIdentifier = Location.GetNextSceneId();

        if (InShowBuilder)
        {
            newScene.SceneType = Oblania.Data.Entities.Scene.SceneTypes.ShowOnly;
        }
        var newSceneWrapper = new ControllerScene(Messenger, newScene, RefreshInterval, StateFactory);

        // SceneBacking must be set before CreateRootSceneState, because that method adds the root
        // state to SceneBacking.SceneStates.
        SceneBacking = newSceneWrapper;

        CreateRootSceneState();

        Messenger.Send<MessageDefinitions.SceneDeselectedMessage>(new MessageDefinitions.SceneDeselectedMessage()
        {
            Tag = this,
            Scene = newScene
        });

        UpdateSceneStateForTarget();
        RefreshTreeState();

        // Reads the tree that RefreshTreeState has just built or refreshed, and selects the state
        // of its first root child.
        var _firstSceneStateWrapper = TreeViewModelBacking.RootNode.Children.FirstOrDefault();
        var _firstSceneState = (_firstSceneStateWrapper as SceneStateTreeItem).SceneState;
        SelectedSceneState = _firstSceneState;

        allScenes.Add(newScene);
        RaisePropertyChanged(() => AvailableScenes);

        SetScene(newSceneWrapper);
        LayoutIndex = 1;
        OnSceneCreated();

        ColorDirectorDisplay.AllowLampUpdates = true;
        ColorDirectorDisplay.MarkPowerOn();
    }

    /// <summary>
    /// Builds the enabled root scene state for targetGroup. It uses SyncManager's default colour
    /// and intensity values and carries every ancestor descriptor of the target group. It is hooked
    /// to SceneStateDataNeedsSave before being selected.
    /// </summary>
    protected void CreateRootSceneState()
    {
        SelectGroup(targetGroup);
        var newSceneState = new SceneStateWrapper(
            Messenger,
            Scene,
            6000,
            StateFactory,
            Location)
        {
            ChromaticityX = SyncManager.DefaultChromaticityX,
            ChromaticityY = SyncManager.DefaultChromaticityY,
            Intensity = SyncManager.DefaultIntensity,
            WhiteSpectrum = SyncManager.DefaultWhiteSpectrum,
            FadeRate = 2
        };
        foreach (var descriptor in targetGroup.AncestorDescriptors)
        {
            newSceneState.AddDescriptor(descriptor);
        }
        newSceneState.IsEnabled = true;
        SceneBacking.SceneStates.Add(newSceneState);
        newSceneState.SceneStateDataNeedsSave += OnSceneStateDataNeedsSave;
        SelectedSceneState = newSceneState;
    }

    /// <summary>
    /// Only an empty name blocks creation.
    /// </summary>
    public bool CanCreateNewScene()
    {
        return NewSceneName != String.Empty;
    }

    /// <summary>
    /// Does nothing to the scene for ShowEnable scenes. The ApplyOnSelect check means the event
    /// handlers are subscribed only once until Disconnect sets it back to false. The scene is then
    /// reloaded from SceneBacking.Entity into a fresh ControllerScene.
    /// </summary>
    public void CompleteSceneEdit()
    {
        if (SceneBacking != null && SceneBacking.GetScene().SceneType != Oblania.Data.Entities.Scene.SceneTypes.ShowEnable)
        {
            if (!ApplyOnSelect)
            {
                RefreshTreeState();
                TreeViewModel.ClearSelections();

                GroupSelection.LightContentPatternApplied += ApplyLightContent;
                GroupSelection.LightContentSceneApplied += EditSelectedSceneStateAsync;
                ColorDirector.StateChanged += EditSelectedSceneStateAsync;
                GroupSelection.LightContentSceneApplied += UpdateRootSceneState;
                ColorDirector.StateChanged += UpdateRootSceneState;

                ShowTree = true;
            }

            isTreeLoaded = true;

            ApplyOnSelect = true;

            LoadScene(SceneBacking.Entity);
        }

        RaisePropertyChanged(() => HomeTreeViewModel);
        RaisePropertyChanged(() => TreeViewModel);
    }

    /// <summary>
    /// Removes exactly the handlers CompleteSceneEdit adds; removing a handler that was never added
    /// has no effect on a C# event.
    /// </summary>
    public void Disconnect()
    {
        ColorDirector.Deactivate();
        GroupSelection.LightContentPatternApplied -= ApplyLightContent;
        GroupSelection.LightContentSceneApplied -= EditSelectedSceneStateAsync;
        ColorDirector.StateChanged -= EditSelectedSceneStateAsync;
        GroupSelection.LightContentSceneApplied -= UpdateRootSceneState;
        ColorDirector.StateChanged -= UpdateRootSceneState;
        ApplyOnSelect = false;
    }

    /// <summary>
    /// A non-null scene is wrapped, set and opened on the builder page. Null returns to the
    /// settings page with the selection, backing scene and name cleared.
    /// </summary>
    public void LoadScene(Scene scene)
    {
        if (scene != null)
        {
            ControllerScene newSceneWrapper = new ControllerScene(Messenger, scene, RefreshInterval, StateFactory);
            SetScene(newSceneWrapper);
            OnSceneChanged();
            LayoutIndex = 1;
        }
        else
        {
            LayoutIndex = 0;
            SelectedSceneState = null;
            SceneBacking = null;
            NewSceneName = string.Empty;
            RaisePropertyChanged(() => Scene);
        }
    }

    public bool HasActiveScene()
    {
        return Scene != null;
    }

    /// <summary>
    /// Edits the current scene with RefreshInterval. It assumes Scene is not null, which the
    /// SaveSceneCommand guard checks.
    /// </summary>
    public void EditScene()
    {
        Scene.Edit(RefreshInterval);
        LayoutIndex = 1;
    }

    /// <summary>
    /// Dropping the tree makes the next RefreshTreeState take its build path.
    /// </summary>
    public void ResetTreeView()
    {
        TreeViewModelBacking = null;
        RaisePropertyChanged(() => HomeTreeViewModel);
        RaisePropertyChanged(() => TreeViewModel);
    }

    /// <summary>
    /// With no tree yet, this starts the loads without awaiting them. Otherwise it refreshes the
    /// states under the first root child of both the scene tree and the home tree.
    /// </summary>
    public void RefreshTreeState()
    {
        if (TreeViewModelBacking == null)
        {
            BeginRefreshAsync();
            LoadHomeTree();
            LoadStateListAsync();
        }
        else
        {
            var lampNode = TreeViewModelBacking.RootNode.Children.FirstOrDefault();
            RefreshSceneStates(lampNode as SceneStateTreeItem);

            var homeNode = homeTreeViewModel.RootNode.Children.FirstOrDefault();
            RefreshSceneStates(homeNode as SceneStateTreeItem);
        }
        RaisePropertyChanged(() => HomeTreeViewModel);
        RaisePropertyChanged(() => TreeViewModel);

    }

    #endregion

    /// <summary>
    /// Expands only nodes whose children are mixed. For example, a node with one of three children
    /// checked is expanded, while all or none checked leaves it alone. A childless node passes the
    /// first All as true and is skipped.
    /// </summary>
    protected void ExpandCheckedItems()
    {
        foreach (var sceneStateTreeModel in homeTreeViewModel.RootNode.AllDescendants.Select(x => x as SceneStateTreeItem))
        {
            if (!sceneStateTreeModel.Children.All(x => (x as SceneStateTreeItem).IsChecked))
            {
                if (!sceneStateTreeModel.Children.All(x => !(x as SceneStateTreeItem).IsChecked))
                {
                    sceneStateTreeModel.ExpandAncestors();
                    sceneStateTreeModel.IsExpanded = true;
                }
            }
        }
    }

    /// <summary>
    /// Does nothing without a home tree or a master group. If the target group is directly in the
    /// master group, the whole tree is checked. Otherwise everything is unchecked first, and then
    /// each node whose group is in the master group is checked and revealed.
    /// </summary>
    public void UpdateGroupTargets()
    {
        if (homeTreeViewModel == null)
            return;

        var firstItem = homeTreeViewModel.RootNode.Children.FirstOrDefault();
        var group = targetGroup;

        if (selectedMasterGroup != null)
        {
            if (selectedMasterGroup.Groups.Contains(group))
            {
                (firstItem as SceneStateTreeItem).SetCheckedRecursive(true);
                return;
            }

            (firstItem as EnhancedGroupTreeItem).SetCheckedRecursive(false);

            foreach (var item in firstItem.GetSelfAndDescendants()
                .Where(x => x is SceneStateTreeItem && selectedMasterGroup.Groups.Contains((x as SceneStateTreeItem).Group)))
            {
                (item as SceneStateTreeItem).SetCheckedRecursive(true);
                item.ExpandAncestors();
            }
        }
    }

    /// <summary>
    /// Rebuilds the master group's targets from the checked groups under every top-level tree item,
    /// after clearing the old ones.
    /// </summary>
    private void SyncMasterGroupTargets()
    {
        if (selectedMasterGroup != null)
        {
            selectedMasterGroup.ClearTargets();
            foreach (var item in homeTreeViewModel.RootNode.Children)
            {
                var sceneStateItem = item as SceneStateTreeItem;
                if (sceneStateItem != null)
                {
                    selectedMasterGroup.AddTargets(sceneStateItem.GetCheckedGroups());
                }
            }
        }
    }

    /// <summary>
    /// Also subscribed to light-content and colour events by CompleteSceneEdit, so each such change
    /// refreshes the trees after the base edit.
    /// </summary>
    protected override void EditSelectedSceneStateAsync()
    {
        base.EditSelectedSceneStateAsync();
        RefreshTreeState();
    }

    protected void MakeSceneStatesReadOnly(FilterableTreeItem node)
    {
        foreach (var childNode in node.AllDescendants.Select(x => x as SceneStateTreeItem))
        {
            childNode.ReadOnly = true;
        }
    }

    /// <summary>
    /// Hides check boxes only in the show builder; elsewhere the tree is left unchanged.
    /// </summary>
    protected void HideCheckBoxes(FilterableTreeItem node)
    {
        if (InShowBuilder)
        {
            foreach (var checkBox in node.AllDescendants.Select(x => x as SceneStateTreeItem))
            {
                checkBox.ShowCheckBox = false;
            }
        }
    }

    /// <summary>
    /// Options are tried in the order copy, create, use. With none applicable but a valid name, an
    /// error dialog is shown. CompleteSceneEdit runs in every case, even when no scene was set up.
    /// </summary>
    private async void NavigateToSceneStates()
    {
        if (IsCopyChecked && SelectedSceneFromList != null)
        {
            CopyScene(SelectedSceneFromList, NewSceneName);
            ExpandRootNode();
        }
        else if (IsCreateChecked && CanCreateNewScene())
        {
            CreateNewScene();
            ExpandRootNode();
        }
        else if (IsUseChecked && SelectedSceneFromList != null)
        {
            UseScene(SelectedSceneFromList);

            // The caution is shown after the scene is already in use, because edits go to the
            // shared entity.
            var confirmationDialog = new OverlayService();
            await confirmationDialog.ShowErrorAsync("CAUTION", "You've selected to use a scene.", "Any edits made to this scene here will be made across the entirety of Design Studio. The Scene Builder tab, as well as any keypads or shows with this scene assigned to them, will reflect these changes.");

            ExpandRootNode();
        }
        else if (CanCreateNewScene())
        {
            var canCreateSceneDialog = new OverlayService();
            await canCreateSceneDialog.ShowErrorAsync("ERROR", "You've failed to select a scene.", "You must select a scene to reuse or copy from.");
        }

        CompleteSceneEdit();
    }

    /// <summary>
    /// Beyond the base expansion, this expands the home tree, reveals scene-tree nodes for
    /// targetGroup and opens partly checked nodes. It requires homeTreeViewModel to be set.
    /// </summary>
    protected override void ExpandRootNode()
    {
        base.ExpandRootNode();

        ExpandTreeItems(homeTreeViewModel.RootNode.Children.FirstOrDefault() as SceneStateTreeItem);

        if (TreeViewModelBacking != null)
        {
            foreach (var item in TreeViewModelBacking.RootNode.AllDescendants)
            {
                if (item is SceneStateTreeItem && (item as SceneStateTreeItem).Group == targetGroup)
                    item.ExpandAncestors();
            }
        }

        ExpandCheckedItems();
    }

    /// <summary>
    /// Builds a new scene of ShowOnly type in the show builder and Normal otherwise. States are
    /// rebuilt in CreatedAt order. DMX and analog values get new objects, filled only when the
    /// source has them. Descriptors, dimmer value and content are assigned as they are.
    /// </summary>
    private void CopyScene(Scene scene, string sceneName)
    {
        ShowTreeBacking = true;
        var newScene = new Scene(Location);
        newScene.SceneType = InShowBuilder ? Oblania.Data.Entities.Scene.SceneTypes.ShowOnly : Oblania.Data.Entities.Scene.SceneTypes.Normal;
        newScene.Name = StringHelpers.CreateAllowedNameFromTemplate(sceneName, Location.Scenes
            .Where(x => !x.Equals(newScene))
            .Select(x => x.Name), true);
        newScene.LogicalIdentifier = Location.GetNextSceneId();

        foreach (var sS in scene.SceneStates.OrderBy(x => x.CreatedAt))
        {
            var localSceneState = new SceneState(Location);
            localSceneState.IsOn = sS.IsOn;
            localSceneState.ChromaticityX = sS.ChromaticityX;
            localSceneState.ChromaticityY = sS.ChromaticityY;
            localSceneState.Intensity = sS.Intensity;
            localSceneState.WhiteSpectrum = sS.WhiteSpectrum;
            localSceneState.FadeRate = sS.FadeRate;
            localSceneState.IsEnabled = sS.IsEnabled;
            localSceneState.Descriptors = sS.Descriptors;

            localSceneState.DMXValues = new DMXOutputValues();
            if (sS.DMXValues != null)
            {
                DMXOutputValues dMXValues1 = sS.DMXValues;
                DMXOutputValues dMXValues2 = localSceneState.DMXValues;
                dMXValues2.Profile = dMXValues1.Profile;
                dMXValues2.FadeRateSeconds = dMXValues1.FadeRateSeconds;
                dMXValues2.Red = dMXValues1.Red;
                dMXValues2.Green = dMXValues1.Green;
                dMXValues2.Blue = dMXValues1.Blue;
                dMXValues2.White = dMXValues1.White;
                dMXValues2.Amber = dMXValues1.Amber;
                dMXValues2.Intensity = dMXValues1.Intensity;
                dMXValues2.CCT = dMXValues1.CCT;
                dMXValues2.DUV = dMXValues1.DUV;
                dMXValues2.FadeTime = dMXValues1.FadeTime;
                dMXValues2.X = dMXValues1.X;
                dMXValues2.Y = dMXValues1.Y;
                dMXValues2.Vibrancy = dMXValues1.Vibrancy;
            }
            localSceneState.AnalogOutputValue = new AnalogOutputValue();
            if (sS.AnalogOutputValue != null)
            {
                AnalogOutputValue analogOutputValue1 = sS.AnalogOutputValue;
                AnalogOutputValue analogOutputValue2 = localSceneState.AnalogOutputValue;
                analogOutputValue2.AIOHardwareConfiguration = analogOutputValue1.AIOHardwareConfiguration;
                analogOutputValue2.OutputVoltagePercent = analogOutputValue1.OutputVoltagePercent;
                analogOutputValue2.ContactClosureState = analogOutputValue1.ContactClosureState;
                analogOutputValue2.FadeTimeSeconds = analogOutputValue1.FadeTimeSeconds;
            }
            localSceneState.DimmerOutputValue = sS.DimmerOutputValue;
            localSceneState.Content = sS.Content;

            newScene.AddSceneState(localSceneState);
        }

        var newSceneWrapper = new ControllerScene(Messenger, newScene, RefreshInterval, StateFactory);

        Messenger.Send(new MessageDefinitions.SceneDeselectedMessage()
        {
            Tag = this,
            Scene = newScene
        });

        SceneBacking = newSceneWrapper;

        RefreshTreeState();

        var firstNode = TreeViewModelBacking.RootNode.Children.FirstOrDefault();

        SelectedSceneState = (firstNode as SceneStateTreeItem).SceneState;

        SetScene(newSceneWrapper);
        LayoutIndex = 1;
        OnSceneCreated();

        ColorDirectorDisplay.AllowLampUpdates = true;
    }

    /// <summary>
    /// Wraps the existing entity rather than a copy, so edits here change that same scene.
    /// </summary>
    internal void UseScene(Scene scene)
    {
        var sceneWrapper = new ControllerScene(Messenger, scene, RefreshInterval, StateFactory);
        SceneBacking = sceneWrapper;
        LayoutIndex = 1;
        RaisePropertyChanged(() => Scene);

        ColorDirector.AllowLampUpdates = true;

        OnSceneCreated();
        RefreshTreeState();
    }

    /// <summary>
    /// The show builder keeps every scene except ShowEnable ones, and elsewhere only Normal scenes
    /// are kept. The setter replaces allScenes, and the getter's Normal filter still applies
    /// outside the show builder.
    /// </summary>
    internal void FilterAvailableScenes(List<Scene> scenes)
    {
        if (InShowBuilder)
            AvailableScenes = new ObservableCollection<Scene>(scenes.Where(x => x.SceneType != Oblania.Data.Entities.Scene.SceneTypes.ShowEnable));
        else
            AvailableScenes = new ObservableCollection<Scene>(scenes.Where(x => x.SceneType == Oblania.Data.Entities.Scene.SceneTypes.Normal));
    }

    internal void Refresh()
    {
        RaisePropertyChanged(() => Scene);
    }

    /// <summary>
    /// Refreshes states from the home tree's first root child only; it does nothing before that
    /// tree exists.
    /// </summary>
    protected void UpdateRootSceneState()
    {
        if (homeTreeViewModel != null)
        {
            RefreshSceneStates(homeTreeViewModel.RootNode.Children.FirstOrDefault() as SceneStateTreeItem);
        }
    }

    /// <summary>
    /// After the base removal, both the home tree's root states and the whole tree are refreshed.
    /// </summary>
    protected override void HandleSceneStateDeleted(MessageDefinitions.SceneStateWrapperOriginReplyMessage message)
    {
        base.HandleSceneStateDeleted(message);
        UpdateRootSceneState();
        RefreshTreeState();
    }

    public override void ApplyRootNodeLightAsync()
    {
        base.ApplyRootNodeLightAsync();
        UpdateRootSceneState();
    }
}
