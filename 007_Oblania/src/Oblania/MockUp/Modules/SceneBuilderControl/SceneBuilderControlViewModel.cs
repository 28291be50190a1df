/*
 * Presents a location's normal scenes in a filterable tree and lets the user create, copy, delete,
 * clear, reset from a template, preview and publish them. The constructor only stores services,
 * and InitializeAsync must run next: it builds the popups and commands, fills the scene list and
 * registers the messenger handlers. Activate and Deactivate attach and detach the event handlers,
 * with ApplyOnSelect as the guard, and Cleanup undoes both. Selecting an item in the scene list
 * calls SetScene and loads that scene's states into the inherited state tree
 * (TreeViewModelBacking). Scenes move in and out of this list through SceneSelected and
 * SceneDeselected messages; messages whose Tag is this instance are ignored by its own handlers.
 */
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.InstallationDetail;
using Oblania.MockUp.Modules.LampControl;
using Oblania.MockUp.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Oblania.Data.Services.Helpers;
using System.Threading.Tasks;

namespace Oblania.MockUp.Modules.SceneBuilderControl
{
    public partial class SceneBuilderControlViewModel : SceneEditorViewModel, IViewModel
    {
        #region Events
        /// <summary>
        /// Raised by FireItemSelected each time ItemSelected is assigned, carrying the new value,
        /// even when that value did not change.
        /// </summary>
        public event Action<bool> SelectionChanged;
        #endregion
        #region Attributes
        #region Private members
        /// <summary>
        /// Drives publishing and reports the outcome through OnResult, which this class subscribes
        /// to only between Activate and Deactivate.
        /// </summary>
        private readonly InstallationDetailModuleViewModel _installationDetailViewModel;
        /// <summary>
        /// Null until the first PopulateScenes call awaits it. The handlers cast every child of its
        /// root node to SceneTreeItem.
        /// </summary>
        private FilterableTreeViewModel listViewModel;

        /// <summary>
        /// Used only to show the scene-limit overlay when a new scene cannot be added.
        /// </summary>
        private OverlayService overlayService;
        /// <summary>
        /// Backing field for ItemSelected.
        /// </summary>
        private bool itemSelected;

        /// <summary>
        /// The command fields stay null until InitializeAsync assigns them.
        /// </summary>
        private ICommand publishCommand;
        private ICommand deleteSelectedItemsCommand;
        private ICommand deleteUnusedScenesCommand;
        private ICommand clearSceneStatesCommand;
        private ICommand restoreTemplateCommand;
        private ICommand previewSceneCommand;

        /// <summary>
        /// Backing field for SceneHasTemplate.
        /// </summary>
        private bool sceneHasTemplate;
        /// <summary>
        /// Set false by the constructor and true at the end of Activate.
        /// </summary>
        private bool initialized;
        #endregion
        #region Public members
        /// <summary>
        /// Reads and writes the base ExitCommand, so bindings to either name reach the same command
        /// instance.
        /// </summary>
        public ICommand CopySceneCommand
        {
            get
            {
                return ExitCommand;
            }
            set
            {
                ExitCommand = value;
            }
        }
        /// <summary>
        /// InitializeAsync makes this run ClearSceneAsync, enabled only while HasScene() returns
        /// true.
        /// </summary>
        public ICommand ClearSceneStatesCommand
        {
            get
            {
                return clearSceneStatesCommand;
            }
            set
            {
                clearSceneStatesCommand = value;
            }
        }

        /// <summary>
        /// Runs ResetSceneAsync and has no CanExecute check, so it is always enabled.
        /// </summary>
        public ICommand RestoreTemplateCommand { get { return restoreTemplateCommand; } }

        /// <summary>
        /// This property hides the base PreviewSceneCommand. InitializeAsync assigns both this
        /// property and the base property with the same command.
        /// </summary>
        public new ICommand PreviewSceneCommand
        {
            get
            {
                return previewSceneCommand;
            }
            set
            {
                previewSceneCommand = value;
            }
        }

        /// <summary>
        /// Runs Publish and has no CanExecute check.
        /// </summary>
        public ICommand PublishCommand
        {
            get
            {
                return publishCommand;
            }
        }
        /// <summary>
        /// Removes every scene selected in the list, not just the first one.
        /// </summary>
        public ICommand DeleteSelectedItemsCommand
        {
            get
            {
                return deleteSelectedItemsCommand;
            }
        }

        /// <summary>
        /// Deletes scenes that Location.ScenesWithoutTriggers reports, excluding ShowEnable scenes.
        /// </summary>
        public ICommand DeleteUnusedScenesCommand
        {
            get
            {
                return deleteUnusedScenesCommand;
            }
        }

        /// <summary>
        /// Mirrors ApplyOnSelect, which Activate sets true and Deactivate sets false, so this
        /// reports whether the view is active.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return ApplyOnSelect;
            }
        }

        public FilterableTreeViewModel ListViewModel
        {
            get
            {
                return listViewModel;
            }
        }

        /// <summary>
        /// The setter does not compare values. Every assignment raises SelectionChanged and also
        /// PropertyChanged for both Scene and ItemSelected.
        /// </summary>
        public bool ItemSelected
        {
            get
            {
                return itemSelected;
            }
            set
            {
                itemSelected = value;
                FireItemSelected(itemSelected);
                RaisePropertyChanged(() => ItemSelected);
            }
        }

        /// <summary>
        /// Constant true, so CreateNewSceneCommand is always enabled. The scene limit is checked
        /// inside CreateNewSceneAsync instead.
        /// </summary>
        public bool CanCreateNewScene { get { return true; } }

        /// <summary>
        /// OnTreeSelectionChanged sets this to true when the selected scene's TemplateId is not
        /// Guid.Empty.
        /// </summary>
        public bool SceneHasTemplate
        {
            get
            {
                return sceneHasTemplate;
            }
            set
            {
                sceneHasTemplate = value;
                RaisePropertyChanged(() => SceneHasTemplate);
            }
        }

        /// <summary>
        /// Returns ItemSelected directly. It raises no change notification of its own.
        /// </summary>
        public bool AnySelected
        {
            get
            {
                return ItemSelected;
            }
        }
        #endregion
        #endregion
        #region Constructors
        /// <summary>
        /// Leaves every service at its default value. InitializeAsync reads Location and
        /// TreeBuilder, so that call needs the other constructor.
        /// </summary>
        public SceneBuilderControlViewModel() { }
        /// <summary>
        /// Stores the services in base-class properties: notificationService becomes TreeBuilder
        /// and controlContext becomes GroupSelection. StateFactory is read from GroupSelection, so
        /// controlContext must not be null.
        /// </summary>
        public SceneBuilderControlViewModel(IMessenger messenger, IDialogService2 notificationService,
            Location selectedLocation, AppContext appContext, ControlContext controlContext, 
            IPersistenceService persistenceService, InstallationDetailModuleViewModel installationDetailViewModel)
        {
            Messenger = messenger;
            TreeBuilder = notificationService;
            GroupSelection = controlContext;
            ApplicationContext = appContext;
            PersistenceService = persistenceService;
            Location = selectedLocation;
            _installationDetailViewModel = installationDetailViewModel;

            // This value is passed to every ControllerScene and SceneStateWrapper created here and
            // to Scene.Apply.
            RefreshInterval = 6000;
            StateFactory = GroupSelection.TheOpenSessionAPI;

            ShowTreeBacking = true;
            initialized = false;

            // ShowTreeBacking starts true, so the scene-state tree is shown by default.
            overlayService = new OverlayService();
        }

        /// <summary>
        /// Must be awaited once after construction and before Activate. Activate uses ColorDirector
        /// and the scene list, and both are created here.
        /// </summary>
        public async Task InitializeAsync()
        {
            // ColorDirector has to exist before AllowLampUpdates is set below and before Activate
            // subscribes to its StateChanged event.
            ColorDirector = await TreeBuilder.QueueLampControlPopupAsync(Location, GroupSelection, ColorDirectorViewModel.ColorDirectorModes.Device, ApplicationContext, true);

            var allScenes = (from scene in Location.Scenes orderby scene.Name ascending select scene).ToList();

            StagedLightContentViewModel = await TreeBuilder.QueueLightContentControlAsync();

            // Several wrapped methods are async void, or return a Task that is not awaited, so
            // Execute returns before their dialogs finish.
            publishCommand = new RelayCommand((a) => { Publish(); });
            deleteSelectedItemsCommand = new RelayCommand((a) => { DeleteSelectedScenes(); });
            deleteUnusedScenesCommand = new RelayCommand((a) => { DeleteUnusedScenes(); });
            SwitchTreeViewCommandBacking = new RelayCommand((a) => { ToggleTreeView(); });
            CreateNewSceneCommand = new RelayCommand((a) => { CreateNewSceneAsync(); }, (a) => CanCreateNewScene);
            DeleteSceneStateCommand = new RelayCommand((a) => { DeleteSelectedSceneState(); }, (a) => CanDeleteSceneState());
            AddSceneStateCommand = new RelayCommand((a) => { ClearStagedStatesAsync(); }, (a) => CanAddSceneState());
            SaveSceneCommand = new RelayCommand((a) => { ApplyScene(); }, (a) => CanPreviewScene());
            ClearSceneStatesCommand = new RelayCommand((a) => { ClearSceneAsync(); }, (a) => HasScene());
            // One RelayCommand instance is assigned to both this property and the hidden base
            // property, so both bindings share its CanExecute state.
            PreviewSceneCommand = base.PreviewSceneCommand = new RelayCommand((a) => { PreviewSceneAsync(); }, (a) => SceneHasStates());
            CopySceneCommand = new RelayCommand((a) => { CopyScene(); });
            restoreTemplateCommand = new RelayCommand((a) => { ResetSceneAsync(); });
            DataChanged += OnDataChanged;

            ColorDirector.AllowLampUpdates = true;
            // Starting with ApplyOnSelect false lets the first Activate call get past its
            // early-return guard.
            ApplyOnSelect = false;
            // CreateNewSceneAsync uses this as the base name. A name like "New Scene" is made
            // unique against the existing scene names.
            NewSceneNameBacking = "New Scene";
            BuildContentTargets();
            // PopulateScenes is async void and not awaited, so the list can still be filling after
            // InitializeAsync returns.
            PopulateScenes();
            GroupOnStates = new Dictionary<Group, bool>();
            PreviewSceneBacking = true;

            // These registrations stay active until Cleanup calls Messenger.Unregister(this).
            Messenger.Register<MessageDefinitions.SceneStateWrapperOriginMessage>(this, HandleSceneStateAdded);
            Messenger.Register<MessageDefinitions.SceneStateWrapperOriginReplyMessage>(this, HandleSceneStateDeleted);
            Messenger.Register<MessageDefinitions.SceneSelectedMessage>(this, OnSceneSelected);
            Messenger.Register<MessageDefinitions.SceneDeselectedMessage>(this, OnSceneDeselected);
            Messenger.Register<MessageDefinitions.SceneStateRequest>(this, HandleSceneStateRequest);
        }
        #endregion
        #region Methods

        /// <summary>
        /// Called from Activate so that a group selection left over from another view is not
        /// carried into scene editing.
        /// </summary>
        private void ResetGroupSelection()
        {
            GroupSelection.ClearSelection();
        }

        /// <summary>
        /// Another sender took this scene, so its node is removed from this list, matched by
        /// LogicalIdentifier. Messages tagged with this instance, such as those from
        /// DeleteUnusedScenes, are ignored here.
        /// </summary>
        private void OnSceneSelected(MessageDefinitions.SceneSelectedMessage message)
        {
            if (this.Equals(message.Tag))
                return;

            FilterableTreeItem sceneNode = listViewModel.RootNode.Children.Where(node => (node as SceneTreeItem).Scene.Entity.LogicalIdentifier == message.Scene.LogicalIdentifier).FirstOrDefault();

            if (sceneNode != null)
            {
                listViewModel.RemoveNode(sceneNode);
            }
        }

        /// <summary>
        /// Counterpart of OnSceneSelected: a scene released elsewhere gets a new tree node in this
        /// list. Only Normal scenes are added back, and messages tagged with this instance are
        /// ignored, so CreateNewSceneAsync and CopyScene do not add their scene twice.
        /// </summary>
        private async void OnSceneDeselected(MessageDefinitions.SceneDeselectedMessage message)
        {
            if (this.Equals(message.Tag) || message.Scene.SceneType != Oblania.Data.Entities.Scene.SceneTypes.Normal)
                return;

            var wrapper = new ControllerScene(Messenger, message.Scene, RefreshInterval, StateFactory);

            FilterableTreeItem treeItem = await TreeBuilder.QueueCreateSceneAsync(wrapper, listViewModel.RootNode);

            listViewModel.AddNode(treeItem);
        }

        /// <summary>
        ///     Treeview selection changed handler.
        ///     This updates the GUI to match the selected item in the treeview.
        /// </summary>
        private void OnTreeSelectionChanged()
        {
            // The list may allow several selected items. Only the first one drives the editor,
            // while DeleteSelectedScenes acts on all of them.
            IEnumerable<FilterableTreeItem> selectedItems = listViewModel.GetSelectedItems();

            //if it's less than one then we cannot get the first element
            if (selectedItems.Count() < 1)
            { 
                ItemSelected = false;
                SceneBacking = null;
            }
            else
            {
                FilterableTreeItem item = selectedItems.FirstOrDefault();

                // Any non-scene node clears ItemSelected but leaves SceneBacking unchanged.
                if (item != null && item is SceneTreeItem)
                {
                    ItemSelected = true;
                    // For example, a TemplateId of Guid.Empty gives false, which marks the scene
                    // as having no template to restore.
                    SceneHasTemplate = (item as SceneTreeItem).Scene.Entity.TemplateId != Guid.Empty;
                    SetScene((item as SceneTreeItem).Scene);

                    // Preselects the first state so the editor has something to show immediately.
                    if (Scene.SceneStates.Count > 0)
                    {
                        SelectedSceneState = Scene.SceneStates.First();
                    }
                }
                else
                {
                    ItemSelected = false;
                }
            }

            // Scene may still hold the previous scene when the selected node was not a
            // SceneTreeItem.
            if (Scene != null)
            {
                ShowTree = true;

                if (TreeViewModelBacking == null)
                {
                    BeginRefreshAsync();
                }

                // When ShowTreeBacking is true, the state tree's root children are cast to
                // SceneStateTreeItem; otherwise they are cast to TagTreeItem.
                FilterableTreeItem firstItem = TreeViewModelBacking.RootNode.Children.FirstOrDefault();

                if (ShowTreeBacking && firstItem != null)
                {
                    RefreshSceneStates(firstItem as SceneStateTreeItem);
                    SelectedSceneState = (firstItem as SceneStateTreeItem).SceneState;
                }
                else if (firstItem != null)
                {
                    SelectedSceneState = (firstItem as TagTreeItem).SceneState;
                }

                // With no state selected, the color director is set to its powered-on display.
                if (SelectedSceneState == null)
                {
                    ColorDirector.MarkPowerOn();
                }

                ExpandRootNode();
            }

            // Runs on every selection change, whether or not a scene is selected.
            UpdateSelectionFromTree();
        }

        /// <summary>
        /// The first call awaits the tree service and subscribes OnTreeSelectionChanged. Later
        /// calls reuse the same tree and only clear its children, so the handler is attached once.
        /// Only Normal scenes are listed, sorted by name.
        /// </summary>
        private async void PopulateScenes()
        {
            if (listViewModel != null)
            {
                listViewModel.RootNode.ClearChildren();
            }

            else
            {
                listViewModel = await TreeBuilder.QueueFilterableTreeViewService();
                listViewModel.SelectionChanged += OnTreeSelectionChanged;
            }

            var scenesInLocation = from scene in Location.Scenes orderby scene.Name ascending where scene.SceneType == Oblania.Data.Entities.Scene.SceneTypes.Normal select scene;

            foreach (Scene scene in scenesInLocation)
            {
                // AddSceneToTree is async void and not awaited, so nodes may still be arriving
                // after this loop ends.
                AddSceneToTree(scene);
            }
        }

        private async void DeleteSelectedScenes()
        {
            // A lazy query: it calls GetSelectedItems again each time it is enumerated.
            IEnumerable<ControllerScene> selectedWrappers = listViewModel.GetSelectedItems()
                .Where(node => node is SceneTreeItem)
                .Select(node => (node as SceneTreeItem).Scene);

            // Returns with no dialog when nothing is selected.
            if (selectedWrappers.Count() <= 0)
                return;

            OperationErrorViewModel errorViewModel = await TreeBuilder.QueueConfirmationAsync("Are you sure?", "Selected scenes will be permenently deleted.", "", "Delete", "Cancel");

            ConfirmationResult confirmResult = await errorViewModel.AwaitOperationAsync();

            if (confirmResult == ConfirmationResult.Confirmed)
            {
                Messenger.Send(new MessageDefinitions.FlagMessage());
                return;
            }

            // Only wrappers whose entity is in Location.Scenes are removed from the tree and from
            // the location's associations.
            IEnumerable<ControllerScene> scenesInLocation = selectedWrappers.Where(wrapper => Location.Scenes.Contains(wrapper.Entity));

            foreach (ControllerScene wrapper in scenesInLocation)
            {
                RemoveScene(wrapper);
            }

            Location.RemoveAssociations<Scene>(scenesInLocation.Select(wrapper => wrapper.Entity));

            // If scenes remain but none is selected, the first one is selected, which runs
            // OnTreeSelectionChanged again.
            if (listViewModel.RootNode.Children.Count > 0)
            {
                bool anyNodesSelected = listViewModel.RootNode.Children.Any(node => node.IsSelected);

                if (!anyNodesSelected)
                {
                    listViewModel.RootNode.Children.FirstOrDefault().IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Unlike DeleteSelectedScenes, this ignores the current selection and works on every scene
        /// Location.ScenesWithoutTriggers returns.
        /// </summary>
        private async void DeleteUnusedScenes()
        {
            OperationErrorViewModel errorViewModel = await TreeBuilder.QueueConfirmationAsync("CAUTION", "This will delete all scenes not assigned to a Oblania keypad, show, or an analog I/O.", "Scenes used only by telnet devices might be deleted.", "Delete", "Cancel");

            ConfirmationResult confirmResult = await errorViewModel.AwaitOperationAsync();

            if (confirmResult == ConfirmationResult.Confirmed)
            {
                Messenger.Send(new MessageDefinitions.FlagMessage());
                return;
            }

            bool hasFailed = false;

            try
            {
                // ShowEnable scenes are filtered out even when they have no trigger.
                var scenesWithoutTriggers = Location.ScenesWithoutTriggers().Where((s) => !(s.SceneType == Oblania.Data.Entities.Scene.SceneTypes.ShowEnable));

                foreach (var checkedScene in scenesWithoutTriggers)
                {
                    // Tells other subscribers to drop the scene before it is deleted. This
                    // instance's own OnSceneSelected ignores the message because of its Tag.
                    Messenger.Send(new MessageDefinitions.SceneSelectedMessage() { Tag = this, Scene = checkedScene });

                    // Matches by Id here, while OnSceneSelected matches by LogicalIdentifier.
                    var nodeToDelete = listViewModel.RootNode.Children.Where(a => (a as SceneTreeItem).Scene.Entity.Id == checkedScene.Id).FirstOrDefault();
                    if (nodeToDelete != null)
                    {
                        listViewModel.RemoveNode(nodeToDelete);
                    }
                    checkedScene.Delete();
                }

                // Selects the first remaining scene so the editor is not left pointing at a
                // deleted one.
                if (listViewModel.RootNode.Children.Count > 0)
                {
                    listViewModel.RootNode.Children.FirstOrDefault().IsSelected = true;
                }
            }
            catch (Exception e)
            {
                // The first exception stops the loop. Scenes already deleted stay deleted, and the
                // exception is logged against the location.
                PersistenceService.CreateExceptionEvent(e, Location, "", null);

                hasFailed = true;
            }

            // The result dialog is posted through a ViewModelMessage. The success dialog gets
            // SendFlag as its callback.
            if (hasFailed)
            {
                GeneralErrorViewModel generalError = await TreeBuilder.QueueGeneralErrorAsync();

                Messenger.Send(new MessageDefinitions.ViewModelMessage() { ViewModel = generalError });
            }

            else
            {
                GeneralSuccessViewModel generalSuccess = await TreeBuilder.QueueGeneralSuccessAsync(
                    "Deleted Successfully",
                    "All of your unused scenes were deleted.",
                    "The deleted scenes cannot be used, copied, or edited in the scene builder.",
                    SendFlag);

                Messenger.Send(new MessageDefinitions.ViewModelMessage() { ViewModel = generalSuccess });
            }
        }

        /// <summary>
        /// The scene's states are cleared only when the dialog returns Acknowledged. A FlagMessage
        /// is sent whatever the user chose.
        /// </summary>
        public async void ClearSceneAsync()
        {
            OperationErrorViewModel errorViewModel = await TreeBuilder.QueueConfirmationAsync("Are you sure?", "This will completely reset this scene.", "", "Clear", "Cancel");

            // RunNoOpAsync is awaited before the result is read.
            await errorViewModel.RunNoOpAsync();

            ConfirmationResult confirmResult = await errorViewModel.AwaitOperationAsync();

            if (confirmResult == ConfirmationResult.Acknowledged)
            {
                ShowTree = true;

                // After the states are deleted, the first state-tree node is reset recursively to
                // a null state, and SelectedSceneState is cleared to match.
                DeleteAllSceneStates();
                FilterableTreeItem toSelect = TreeViewModelBacking.RootNode.Children.FirstOrDefault();

                (toSelect as SceneStateTreeItem).SetSceneStateRecursive(null);
                SelectedSceneState = null;
            }

            Messenger.Send(new MessageDefinitions.FlagMessage());
        }

        /// <summary>
        /// Removes every state of the current scene from the wrapper, deletes it from the data
        /// model and announces each removal. Does nothing when no scene is loaded.
        /// </summary>
        private void DeleteAllSceneStates()
        {
            if (Scene == null)
                return;

            // Loops over a ToList snapshot, so removing from Scene.SceneStates inside the loop
            // does not disturb the enumeration.
            foreach (SceneStateWrapper sceneStateWrapper in Scene.SceneStates.ToList())
            {
                // Detaches the save handler from the currently selected state, and repeats this on
                // every pass.
                if (SelectedSceneState != null)
                {
                    SelectedSceneState.SceneStateDataNeedsSave -= OnSceneStateDataNeedsSave;
                }

                Scene.SceneStates.Remove(sceneStateWrapper);
                sceneStateWrapper.ToSceneState().Delete();

                // One reply message is sent per removed state, with the scene as Origin and this
                // instance as Tag.
                Messenger.Send(new MessageDefinitions.SceneStateWrapperOriginReplyMessage()
                {
                    Wrapper = sceneStateWrapper,
                    Origin = Scene,
                    Tag = this
                });
            }
        }

        /// <summary>
        /// Checks capacity for one more scene, builds the entity with a unique name and the next
        /// logical id, adds it to the list as the only selected node, and then loads its state
        /// tree.
        /// </summary>
        public async Task CreateNewSceneAsync()
        {
            if (!Location.CanAddNewScene(1))
            {
                // The overlay call is not awaited and no scene is created.
                overlayService.ShowSceneLimitAsync(Location);
                return;
            }

            ShowTree = true;

            Scene newScene = new Scene(Location);

            // The filter drops newScene from the names being compared, so its own name never
            // counts as a clash.
            newScene.Name = StringHelpers.CreateAllowedNameFromTemplate(NewSceneName, Location.Scenes.Where((scene1) => !scene1.Equals(newScene)).Select((scene1) => scene1.Name), true);
            newScene.LogicalIdentifier = Location.GetNextSceneId();

            ControllerScene wrapper = new ControllerScene(Messenger, newScene, RefreshInterval, StateFactory);

            SceneTreeItem addSceneTreeItem = await TreeBuilder.QueueCreateSceneAsync(wrapper, listViewModel.RootNode);

            // Clears the old selection before adding the node, so the new scene ends up as the
            // only selected item.
            foreach (var item in listViewModel.GetSelectedItems())
            {
                item.IsSelected = false;
            }

            listViewModel.AddNode(addSceneTreeItem);

            addSceneTreeItem.IsSelected = true;

            // SceneBacking is set directly so the state-tree calls below work on the new wrapper.
            SceneBacking = wrapper;

            // Broadcasts the new scene as available. This instance's OnSceneDeselected ignores it
            // because of the Tag, so no second node is added.
            Messenger.Send(new MessageDefinitions.SceneDeselectedMessage()
            {
                Tag = this,
                Scene = newScene
            });

            UpdateSceneStateForTarget();

            // The first state node is cast to SceneStateTreeItem, the same assumption
            // OnTreeSelectionChanged makes when ShowTreeBacking is true.
            FilterableTreeItem firstStateItem = TreeViewModelBacking.RootNode.Children.FirstOrDefault();

            RefreshSceneStates(firstStateItem as SceneStateTreeItem);
            SelectedSceneState = (firstStateItem as SceneStateTreeItem).SceneState;
            ColorDirector.MarkPowerOn();
        }

        /// <summary>
        /// Used as the CanExecute of SaveSceneCommand, so ApplyScene only runs while a scene is
        /// loaded.
        /// </summary>
        public bool CanPreviewScene()
        {
            return Scene != null;
        }

        public void ApplyScene()
        {
            // Sends the current scene out with the shared refresh interval.
            Scene.Apply(RefreshInterval);
        }

        /// <summary>
        /// When the selected state's content is a dimming curve, GroupLighting loads that curve.
        /// </summary>
        private void OnDataChanged()
        {
            SceneState sceneState = SelectedSceneState.ToSceneState();

            if (sceneState != null && sceneState.Content != null && sceneState.Content.ContentType == LightContent.ContentTypes.DimmingCurve)
            {
                GroupSelection.GroupLighting.GetDimmingCurve(sceneState.Content);
            }
        }

        /// <summary>
        /// Returns early, in this order, when the user does not acknowledge, when no scene entity
        /// is loaded, or when the scene has no template (TemplateId equals Guid.Empty).
        /// </summary>
        private async Task ResetSceneAsync()
        {
            OperationErrorViewModel errorViewModel = await TreeBuilder.QueueConfirmationAsync("Are you sure?", "This will completely reset this scene to the original default settings.", "", "Clear", "Cancel");

            await errorViewModel.RunNoOpAsync();

            ConfirmationResult confirmResult = await errorViewModel.AwaitOperationAsync();

            if (confirmResult != ConfirmationResult.Acknowledged)
                return;

            if (Scene == null || Scene.Entity == null)
                return;

            if (!(Scene.Entity.TemplateId != Guid.Empty))
                return;

            // The wait cursor is cleared both at the end of the try block and in the failure path
            // below.
            Mouse.OverrideCursor = Cursors.Wait;

            Scene sourceScene = Scene.Entity;
            Exception resetException = null;

            try
            {
                // The existing states are removed before CopyFromTemplate, and the entity's new
                // states are then wrapped one by one.
                DeleteAllSceneStates();
                sourceScene.CopyFromTemplate();

                foreach (SceneState sceneState in sourceScene.SceneStates)
                {
                    // Each wrapper is added to the scene, subscribed for saving, and announced
                    // with Origin set to the scene, mirroring the removals in
                    // DeleteAllSceneStates.
                    SceneStateWrapper wrapper = new SceneStateWrapper(Messenger, SceneBacking, sceneState, RefreshInterval, StateFactory);

                    Scene.SceneStates.Add(wrapper);
                    wrapper.SceneStateDataNeedsSave += OnSceneStateDataNeedsSave;

                    Messenger.Send(new MessageDefinitions.SceneStateWrapperOriginMessage()
                    {
                        Wrapper = wrapper,
                        Origin = Scene,
                        Tag = this
                    });
                }

                ShowTree = true;
                ExpandRootNode();
                Mouse.OverrideCursor = null;
            }
            catch (Exception e)
            {
                resetException = e;
            }

            // On success nothing more happens. On failure the exception is logged, the cursor is
            // reset, and a general error dialog is awaited until the user confirms it.
            if (resetException == null)
                return;

            PersistenceService.CreateExceptionEvent(resetException, Location, "", null);
            Mouse.OverrideCursor = null;

            GeneralErrorViewModel generalError = await TreeBuilder.QueueGeneralErrorAsync();

            await generalError.ConfirmAsync();
        }

        /// <summary>
        /// Makes a new scene with the same type, a unique name based on the source's name and the
        /// next logical id, and copies each state in CreatedAt order. No capacity check is made
        /// here.
        /// </summary>
        private async void CopyScene()
        {
            var sceneSetiingsBeingCopied = Scene.Entity;
            var newScene = new Scene(Location);
            newScene.SceneType = sceneSetiingsBeingCopied.SceneType;
            newScene.Name = StringHelpers.CreateAllowedNameFromTemplate(sceneSetiingsBeingCopied.Name, Location.Scenes.Where((scene1) => !scene1.Equals(newScene)).Select((scene1) => scene1.Name), true);
            newScene.LogicalIdentifier = Location.GetNextSceneId();

            var orderedSceneStates = sceneSetiingsBeingCopied.SceneStates.OrderBy(c => c.CreatedAt);
            foreach (var oldSceneState in orderedSceneStates)
            {
                var newSceneState = new SceneState(Location);
                // Descriptors are added one at a time to the new state rather than sharing the
                // source's collection.
                foreach (string descriptor in oldSceneState.Descriptors)
                {
                    newSceneState.AddDescriptor(descriptor);
                }
                newSceneState.IsOn = oldSceneState.IsOn;                
                newSceneState.ChromaticityX = oldSceneState.ChromaticityX;
                newSceneState.ChromaticityY = oldSceneState.ChromaticityY;
                newSceneState.Intensity = oldSceneState.Intensity;
                newSceneState.WhiteSpectrum = oldSceneState.WhiteSpectrum;
                newSceneState.FadeRate = oldSceneState.FadeRate;
                newSceneState.IsEnabled = oldSceneState.IsEnabled;

                // The DMX and analog output objects are always new instances, and are filled field
                // by field only when the source has values, so the copy never shares these objects
                // with the source.
                newSceneState.DMXValues = new DMXOutputValues();

                if (oldSceneState.DMXValues != null)
                {
                    DMXOutputValues oldValues = oldSceneState.DMXValues;
                    DMXOutputValues newValues = newSceneState.DMXValues;
                    newValues.Profile = oldValues.Profile;
                    newValues.FadeRateSeconds = oldValues.FadeRateSeconds;
                    newValues.Red = oldValues.Red;
                    newValues.Green = oldValues.Green;
                    newValues.Blue = oldValues.Blue;
                    newValues.White = oldValues.White;
                    newValues.Amber = oldValues.Amber;
                    newValues.Intensity = oldValues.Intensity;
                    newValues.CCT = oldValues.CCT;
                    newValues.DUV = oldValues.DUV;
                    newValues.FadeTime = oldValues.FadeTime;
                    newValues.X = oldValues.X;
                    newValues.Y = oldValues.Y;
                    newValues.Vibrancy = oldValues.Vibrancy;
                }

                newSceneState.AnalogOutputValue = new AnalogOutputValue();

                if (oldSceneState.AnalogOutputValue != null)
                {
                    AnalogOutputValue oldOutput = oldSceneState.AnalogOutputValue;
                    AnalogOutputValue newOutput = newSceneState.AnalogOutputValue;
                    newOutput.AIOHardwareConfiguration = oldOutput.AIOHardwareConfiguration;
                    newOutput.OutputVoltagePercent = oldOutput.OutputVoltagePercent;
                    newOutput.ContactClosureState = oldOutput.ContactClosureState;
                    newOutput.FadeTimeSeconds = oldOutput.FadeTimeSeconds;
                }

                // Dimmer output and content are assigned directly and are not rebuilt.
                newSceneState.DimmerOutputValue = oldSceneState.DimmerOutputValue;
                newSceneState.Content = oldSceneState.Content;

                newScene.AddSceneState(newSceneState);
            }

            var sceneWrapper = new ControllerScene(Messenger, newScene, RefreshInterval, StateFactory);

            SceneTreeItem newSceneTreeItem = await TreeBuilder.QueueCreateSceneAsync(sceneWrapper, listViewModel.RootNode);

            // Unlike CreateNewSceneAsync, the node is added before the old selection is cleared;
            // the new node is selected afterwards.
            listViewModel.AddNode(newSceneTreeItem);

            foreach (var item in listViewModel.GetSelectedItems())
            {
                item.IsSelected = false;
            }

            newSceneTreeItem.IsSelected = true;

            // Announces the copy tagged with this instance, so this view's OnSceneDeselected does
            // not add it again.
            Messenger.Send(new MessageDefinitions.SceneDeselectedMessage()
            {
                Tag = this,
                Scene = newScene
            });
        }

        /// <summary>
        /// Only raises PropertyChanged for Scene, so bindings re-read it. Nothing is reloaded.
        /// </summary>
        internal void Refresh()
        {
            RaisePropertyChanged(() => Scene);
        }

        /// <summary>
        /// Orders targets as follows: organization groups by logical address; then, for each
        /// provisioned satellite in address order, its DMX fixtures by slot and its output analog
        /// configurations by first port; then the dimmers of provisioned keypads, and then those of
        /// distributed controllers, each by address.
        /// </summary>
        private void BuildContentTargets()
        {
            List<ContentTarget> targets = new List<ContentTarget>();

            targets.AddRange(Location.OrgGroups.OrderBy(group => group.LogicalAddress));

            foreach (Satellite satellite in Location.Satellites.Where(s => s.IsProvisioned).OrderBy(s => s.LogicalAddress))
            {
                targets.AddRange(satellite.DMXOutFixtures.OrderBy(fixture => fixture.DMXSlot));
                targets.AddRange(satellite.AnalogIoConfigurations.Where(config => config.IsOutput).OrderBy(config => config.FirstPortNumber));
            }

            foreach (Keypad keypad in Location.Keypads.Where(k => k.IsProvisioned && k.Dimmer != null).OrderBy(k => k.LogicalAddress))
            {
                targets.Add(keypad.Dimmer);
            }

            foreach (DistributedController controller in Location.DistributedControllers.Where(c => c.IsProvisioned && c.Dimmer != null).OrderBy(c => c.LogicalAddress))
            {
                targets.Add(controller.Dimmer);
            }
        }

        /// <summary>
        /// Wraps the scene, creates its tree node, adds it to the list and records the scene as
        /// associated with the location.
        /// </summary>
        private async void AddSceneToTree(Scene scene)
        {
            FilterableTreeItem rootNode = listViewModel.RootNode;

            var wrapper = new ControllerScene(Messenger, scene, RefreshInterval, StateFactory);

            SceneTreeItem treeItem = await TreeBuilder.QueueCreateSceneAsync(wrapper, rootNode);

            listViewModel.AddNode(treeItem);
            Location.AddAssociation<Scene>(scene);
        }

        /// <summary>
        /// Matches the node by wrapper equality. The location association is removed only when a
        /// node was found.
        /// </summary>
        private void RemoveScene(ControllerScene targetWrapper)
        {
            FilterableTreeItem sceneNode = listViewModel.RootNode.Children.Where(node => node is SceneTreeItem && (node as SceneTreeItem).Scene.Equals(targetWrapper)).FirstOrDefault();

            if (sceneNode != null)
            {
                listViewModel.RemoveNode(sceneNode);
                Location.RemoveAssociation<Scene>(targetWrapper.ToScene());
            }
        }

        /// <summary>
        /// Calls made while already active are ignored. Each event handler subscribed here has a
        /// matching unsubscribe in Deactivate, and the two lists must stay in step or handlers will
        /// run twice.
        /// </summary>
        public virtual void Activate()
        {
            if (ApplyOnSelect)
                return;

            ApplyOnSelect = true;
            ResetGroupSelection();
            // The scene list is rebuilt on every activation, so scenes changed while inactive are
            // shown again.
            PopulateScenes();
            BuildContentTargets();
            _installationDetailViewModel.OnResult += OnPublishResult;
            GroupSelection.LightContentPatternApplied += ApplyLightContent;
            GroupSelection.LightContentSceneApplied += EditSelectedSceneStateAsync;
            ColorDirector.StateChanged += EditSelectedSceneStateAsync;
            ColorDirector.Activate();
            ShowTreeBacking = true;
            BeginRefreshAsync();
            LoadStateListAsync();
            initialized = true;
        }

        /// <summary>
        /// Does nothing when not active, so a Deactivate call from Cleanup after a normal
        /// Deactivate does not detach handlers twice.
        /// </summary>
        public void Deactivate()
        {
            if (!ApplyOnSelect)
                return;

            _installationDetailViewModel.OnResult -= OnPublishResult;
            GroupSelection.LightContentPatternApplied -= ApplyLightContent;
            GroupSelection.LightContentSceneApplied -= EditSelectedSceneStateAsync;
            ColorDirector.StateChanged -= EditSelectedSceneStateAsync;
            ColorDirector.Deactivate();
            ApplyOnSelect = false;
        }

        /// <summary>
        /// Deactivates first, then removes all messenger registrations for this instance, then runs
        /// the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Deactivate();
            Messenger.Unregister(this);
            base.Cleanup();
        }

        /// <summary>
        /// Acts only on a successful publish while a target is selected. A dimming-curve default is
        /// staged first, then the target's default content is shown in the editor.
        /// </summary>
        private void OnPublishResult(bool success)
        {
            if (success && SelectedTarget != null)
            {
                if (SelectedTarget.DefaultLightContent != null && SelectedTarget.DefaultLightContent.ContentType == LightContent.ContentTypes.DimmingCurve)
                {
                    StagedLightContentViewModel.LightContent = SelectedTarget.DefaultLightContent;
                }

                ShowLightContentInEditor(SelectedTarget.GetDefaultLightContent(), false);
            }
        }

        /// <summary>
        /// Saves the location, builds the device set and publishes it. A linked-keypad error gets
        /// its own dialog and is logged; any other error shows a general dialog and is forwarded as
        /// an ExceptionMessage.
        /// </summary>
        private async void Publish()
        {
            try
            {
                _installationDetailViewModel.BeginPublish();

                DeviceSet deviceSet = new DeviceSet();

                await PersistenceService.SaveLocationAsync(Location, true);

                // DeviceSetFactory.Create runs on the thread pool so the UI thread stays free. Its
                // result replaces the empty DeviceSet created above.
                await Task.Run(() => { deviceSet = DeviceSetFactory.Create(Location); });

                PersistenceService.CreateEvent(Event.EventTypes.DevicePublish, "Global", Location, null);

                await _installationDetailViewModel.PublishAsync(deviceSet, false, true);
            }
            catch (TooManyLinkedKeypadsException linkedKeypadException)
            {
                Messenger.Send(new MessageDefinitions.ViewModelMessage()
                {
                    ViewModel = new GeneralErrorViewModel(Messenger, "Too Many Linked Keypads", "You have too many keypads linked together.", "Please make sure your firmware is up to date or unlink some of your keypads before trying to publish again.")
                });
                PersistenceService.CreateExceptionEvent(linkedKeypadException, Location, "", null);
            }
            catch (Exception publishException)
            {
                Messenger.Send(new MessageDefinitions.ViewModelMessage() { ViewModel = new GeneralErrorViewModel(Messenger) });
                Messenger.Send(new MessageDefinitions.ExceptionMessage() { Error = publishException });
            }
        }

        /// <summary>
        /// Raises PropertyChanged for Scene before notifying subscribers. The handler is copied to
        /// a local so that a subscriber removed between the null check and the call does not cause
        /// a null invocation.
        /// </summary>
        private void FireItemSelected(bool selected)
        {
            RaisePropertyChanged(() => Scene);

            Action<bool> handler = SelectionChanged;
            if (handler != null)
            {
                handler(selected);
            }
        }

        /// <summary>
        /// Passed to the success dialog in DeleteUnusedScenes as its callback.
        /// </summary>
        private void SendFlag()
        {
            Messenger.Send(new MessageDefinitions.FlagMessage());
        }
        #endregion
    }
}
