using System;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Oblania.MockUp.Common;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.UI;
using KeypadButtonType = Oblania.Data.Entities.EnumKeypadButtonType;
using FaceplateKind = Oblania.Data.Entities.eBeastKeyPadtype;

namespace Oblania.MockUp.Modules.KeypadControl
{
	/// <summary>
	/// UI representation of a keypad button. Handles all business logic of trigger assignment
	/// </summary>
	public partial class KeypadButtonViewModel : ViewModelBase, IViewModel
	{
		#region Fields

		private KeypadButtonContext colorDirectorContext;
		private readonly Keypad keypad;
		private readonly KeypadButton button;
		private KeypadTrigger trigger;
		private readonly IDialogService2 dialogService;
		private ControlContext sceneBuilderContext;
		private readonly IMessenger messenger;

		private bool hasSetting;
		private KeypadButton parentButton;
		private bool inContentAssignmentState;
		private bool inSceneAssignmentState;
		private bool inShowAssignmentState;
		private bool inMirroredButtonState;
		private bool inParentSceneState;
		private bool inPowerButtonState;
		private bool inIntensityButtonState;
		private bool linkedPaddle;
		private int contentTypeIndex;
		private int showGroupIndex;
		private string selectedContentType;
		private bool noAvailableShows;
		private Scene selectedShowGroup;
		private bool displayWarningText;
		private double fadeTimeForShow;
		private ICommand contentNextCommand;
		private ICommand showClearCommand;
		private ICommand parentSceneClearCommand;
		private ICommand selectShowGroupCommand;
		private ICommand primaryKeypadCommand;
		private ICommand parentKeypadCommand;
		private SceneEditorViewModel2 sceneBuilder;
		private FilterableTreeViewModel treeViewModel;
		private ObservableCollection<Scene> availableShowGroups;
		#endregion // Fields

		#region Events

		/// <summary>
		/// Raised when the trigger of the button has changed
		/// </summary>
		public event Action TriggerChanged;

		/// <summary>
		/// Raised with the set of targets configured for the button
		/// </summary>
		public event Action<HashSet<ContentTarget>> TargetsChanged;

		/// <summary>
		/// Raised when the configuration of the button is completed, passing this view model
		/// </summary>
		public event Action<KeypadButtonViewModel> ConfigurationCompleted;

		/// <summary>
		/// Raised when a show has been assigned to the button
		/// </summary>
		public event Action ShowAssigned;
		#endregion // Events

		#region Constructors

		/// <summary>
		/// Constructs a new KeypadButtonViewModel 
		/// </summary>
		public KeypadButtonViewModel(IMessenger pMessenger, KeypadButton pButton, ControlContext pContext, IDialogService2 pDialogService, KeypadButtonContext pButtonContext)
		{
			colorDirectorContext = pButtonContext;
			messenger = pMessenger;
			sceneBuilderContext = pContext;
			button = pButton;
			keypad = button.Keypad;
			dialogService = pDialogService;
			trigger = null;
		}

		/// <summary>
		/// Constructs an instance of the view model for keypad buttons on virtual keypads without buttons
		/// </summary>
		public KeypadButtonViewModel(Oblania.Data.Entities.Location pLoc)
		{
			button = new KeypadButton(pLoc);
		}
		#endregion // Constructors

		#region Properties

		public double FadeTimeForShow
		{
			get
			{
				// While a show is assigned, the getter reloads the backing field from that show,
				// so a stored value replaces any value that was set but never applied.
				if (trigger?.Scene != null && trigger.Scene.SceneType == Scene.SceneTypes.ShowEnable)
					fadeTimeForShow = trigger.Scene.ShowInitFadeTime;
				return fadeTimeForShow;
			}
			set
			{
				//Keep the fade time within 0->65
				if (value > 65)
					fadeTimeForShow = 65;
				else if (value < 0)
					fadeTimeForShow = 0;
				else
					fadeTimeForShow = value;

				//Have the warning appear if the fade time is above 5
				if (fadeTimeForShow > 5)
					DisplayWarningText = true;
				else
					DisplayWarningText = false;

				//Apply the fade time to the assigned show
				UpdateShowForTrigger();

				RaisePropertyChanged(() => FadeTimeForShow);
			}
		}


		/// <summary>
		/// The scene builder of trigger target states
		/// </summary>
		public SceneEditorViewModel2 SceneBuilder
		{
			get { return sceneBuilder; }
			set { sceneBuilder = value; }
		}

		/// <summary>
		/// The trigger of the keypad button
		/// </summary>
		public KeypadTrigger EditingTrigger
		{
			get { return trigger; }
			set
			{
				trigger = value;
				RaisePropertyChanged(() => EditingTrigger);
			}
		}

		/// <summary>
		/// The name of the keypad button
		/// </summary>
		public string ButtonName
		{
			get
			{
				return button.Name;
			}
			set
			{
				if (value != button.Name)
				{
					button.Name = value;

					//Make sure all buttons with the same trigger assigned are the same name
					if (button.Trigger != null)
					{
						// Buttons that share one trigger object are kept under one name. Comparing
						// by reference means that copies of a trigger are left alone.
						foreach (var otherButton in button.Location.KeypadButtons.Where(b => b != button && b.Trigger == button.Trigger))
							otherButton.Name = value;
					}
				}
				RaisePropertyChanged(() => ButtonName);
			}
		}

		/// <summary>
		/// The button number, relative to the parent keypad
		/// </summary>
		public int ButtonNumber
		{
			get { return button.BtnNum; }
		}

		/// <summary>
		/// Something has been assigned to the button
		/// </summary>
		public bool HasSetting
		{
			get
			{
				return hasSetting;
			}
			set
			{
				hasSetting = value;
				RaisePropertyChanged(() => HasSetting);
			}
		}

		/// <summary>
		/// Whether the fade time warning is displayed
		/// </summary>
		public bool DisplayWarningText
		{
			get
			{
				return displayWarningText;
			}
			set
			{
				displayWarningText = value;
				RaisePropertyChanged(() => DisplayWarningText);
			}
		}


		/// <summary>
		/// The underlying entity for the keypad button
		/// </summary>
		public KeypadButton Button { get { return button; } }

		/// <summary>
		/// Applies the selected content type
		/// </summary>
		public ICommand ContentNextCommand
		{
			get
			{
				return contentNextCommand;
			}
			set
			{
				contentNextCommand = value;
			}
		}

		/// <summary>
		/// Clears a show from the button, if applicable
		/// </summary>
		public ICommand ShowClearCommand
		{
			get
			{
				return showClearCommand;
			}
			set
			{
				showClearCommand = value;
			}
		}

		/// <summary>
		/// Clears a parent keypad's content trigger if assigned
		/// </summary>
		public ICommand ParentSceneClearCommand
		{
			get
			{
				return parentSceneClearCommand;
			}
		}

		/// <summary>
		/// Applies the selected show group to the trigger
		/// </summary>
		public ICommand SelectShowGroupCommand
		{
			get
			{
				return selectShowGroupCommand;
			}
			set
			{
				selectShowGroupCommand = value;
			}
		}

		/// <summary>
		/// Goes to the button on the primary keypad
		/// </summary>
		public ICommand GotoPrimaryKeypadButtonCommand
		{
			get
			{
				return primaryKeypadCommand;
			}
			set
			{
				primaryKeypadCommand = value;
			}
		}

		/// <summary>
		/// Goes to the parent keypad button 
		/// </summary>
		public ICommand GotoParentKeypadButtonCommand
		{
			get
			{
				return parentKeypadCommand;
			}
		}

		/// <summary>
		/// Whether the button is in content assignment state
		/// </summary>
		public bool InContentAssignmentState
		{
			get
			{
				return inContentAssignmentState;
			}
			set
			{
				inContentAssignmentState = value;
				RaisePropertyChanged(() => InContentAssignmentState);
			}
		}

		/// <summary>
		/// Whether the button is in scene assignment state
		/// </summary>
		public bool InSceneAssignmentState
		{
			get
			{
				return inSceneAssignmentState;
			}
			set
			{
				inSceneAssignmentState = value;
				RaisePropertyChanged(() => InSceneAssignmentState);
			}
		}

		/// <summary>
		/// Whether the button is in show assignment state
		/// </summary>
		public bool InShowAssignmentState
		{
			get
			{
				return inShowAssignmentState;
			}
			set
			{
				inShowAssignmentState = value;
				RaisePropertyChanged(() => InShowAssignmentState);
			}
		}

		/// <summary>
		/// Whether the button is a power button
		/// </summary>
		public bool InPowerButtonState
		{
			get
			{
				return inPowerButtonState;
			}
			set
			{
				inPowerButtonState = value;
				RaisePropertyChanged(() => InPowerButtonState);
			}
		}

		/// <summary>
		/// Whether the button is a mirrored button
		/// </summary>
		public bool InMirroredButtonState
		{
			get
			{
				return inMirroredButtonState;
			}
			set
			{
				inMirroredButtonState = value;
				RaisePropertyChanged(() => InMirroredButtonState);
			}
		}

		/// <summary>
		/// Whether the button is using its parent keypad's scene
		/// </summary>
		public bool InParentSceneState
		{
			get
			{
				return inParentSceneState;
			}
			set
			{
				inParentSceneState = value;
				RaisePropertyChanged(() => InParentSceneState);
			}
		}

		/// <summary>
		/// Whether the button is an intensity button
		/// </summary>
		public bool InIntensityButtonState
		{
			get
			{
				return inIntensityButtonState;
			}
			set
			{
				inIntensityButtonState = value;
				RaisePropertyChanged(() => InIntensityButtonState);
			}
		}

		/// <summary>
		/// Whether the intensity button has a cascaded paddle
		/// </summary>
		public bool LinkedPaddle
		{
			get
			{
				return linkedPaddle;
			}
			set
			{
				linkedPaddle = value;
				RaisePropertyChanged(() => LinkedPaddle);
			}
		}

		/// <summary>
		/// The index of the selected content type
		/// </summary>
		public int ContentTypeIndex
		{
			get
			{
				return contentTypeIndex;
			}
			set
			{
				contentTypeIndex = value;
			}
		}

		/// <summary>
		/// The index of the selected show group
		/// </summary>
		public int ShowGroupIndex
		{
			get
			{
				return showGroupIndex;
			}
			set
			{
				showGroupIndex = value;
			}
		}

		/// <summary>
		/// The assignable content types available
		/// </summary>
		private ObservableCollection<string> availableContentTypes = new ObservableCollection<string>();
		public ObservableCollection<string> AvailableContentTypes
		{
			get
			{
				return availableContentTypes;
			}
		}

		/// <summary>
		/// Determines whether a show, a scene or the parent keypad's content will be assigned
		/// </summary>
		public string SelectedContentType
		{
			get
			{
				return selectedContentType;
			}
			set
			{
				selectedContentType = value;
				RefreshAvailableShows();
				RaisePropertyChanged(() => SelectedContentType);
			}
		}

		/// <summary>
		/// The available shows to assign
		/// </summary>
		public ObservableCollection<Scene> AvailableShowGroups
		{
			get
			{
				return availableShowGroups;
			}
			set
			{
				availableShowGroups = value;
			}
		}

		/// <summary>
		/// Whether there is no available show groups to assign
		/// </summary>
		public bool NoAvailableShows
		{
			get
			{
				return noAvailableShows;
			}
			set
			{
				noAvailableShows = value;
				RaisePropertyChanged(() => NoAvailableShows);
			}
		}

		/// <summary>
		/// The currently selected show group
		/// </summary>
		public Scene SelectedShowGroup
		{
			get
			{
				return selectedShowGroup;
			}
			set
			{
				if (value != null)
				{
					selectedShowGroup = value;
					UpdateShowForTrigger();
					RaisePropertyChanged(() => SelectedShowGroup);
				}
			}
		}

		/// <summary>
		/// Whether the initial fade time is available for the trigger's location
		/// </summary>
		public bool InitFadeAvailable
		{
			get { return LocationRules.SupportsRemoteShows(EditingTrigger.Location); }
		}

		/// <summary>
		/// Tree view model for group selection
		/// </summary>
		public FilterableTreeViewModel TreeViewModel
		{
			get
			{
				return treeViewModel;
			}
		}

		#endregion // Properties

		#region Delegates and Events

		/// <summary>
		/// Initializes the button state, the commands and the scene builder
		/// </summary>
		public async Task InitializeAsync()
		{
			messenger.Register<MessageDefinitions.ReadyMessage>(this, HandleReadyMessage);

			ButtonName = button.Name;
			ActivateUIState(AssignmentState.ContentAssignment);
			ContentTypeIndex = 0;

			//Default the selected content type for a button
			AvailableContentTypes.Add("Assign a Scene");
			AvailableContentTypes.Add("Assign a Show");
			parentButton = null;

			var parentKeypad = keypad.GetDirectParentKeypad();
			if (parentKeypad != null)
			{
				// The parent's button is matched by button number. A null result means the parent
				// has no button in this position, so the parent-content choice is never offered.
				parentButton = parentKeypad.Buttons.Where(b => b.BtnNum == button.BtnNum).FirstOrDefault();
			}

			// The parent-content choice is offered only once, at initialization. If the parent
			// trigger changes later, the list is not rebuilt.
			if (parentButton != null && parentButton.Trigger != null)
				AvailableContentTypes.Add("Assign Parent Keypad's Content");

			//Reload the available shows for a trigger
			AvailableShowGroups = new ObservableCollection<Scene>(keypad.Location.GetTimeTriggerGroupScenes());

			//Hook up the commands to the View UI
			ContentNextCommand = new RelayCommand(o => ApplyContentSelection(), o => CanApplyContentSelection());
			ShowClearCommand = new RelayCommand(o => ClearShow());
			parentSceneClearCommand = new RelayCommand(o => ClearParentScene());
			SelectShowGroupCommand = new RelayCommand(o => UpdateShowForTrigger(), o => HasAvailableShows());
			GotoPrimaryKeypadButtonCommand = new RelayCommand(o => GotoPrimaryKeypadButton());
			parentKeypadCommand = new RelayCommand(o => GotoParentKeypadButton());

			//Obtain the scene builder
			if (button.ButtonType == KeypadButtonType.PowerButton)
				sceneBuilder = null;
			else
			{
				// Power buttons get no scene builder. Every later use of SceneBuilder must allow
				// for null, but ClearParentScene and the SceneBuilder event handlers do not check
				// for it.
				sceneBuilder = await dialogService.CreateColorDirectorAsync(messenger, dialogService, sceneBuilderContext, 6000u, button.Keypad.Location, colorDirectorContext.ColorDirectorDisplay, keypad.OrganizationalGroup, button.MasterGroup);

				sceneBuilder.InShowBuilder = false;

				//Retrieve all scenes currently assigned to the current location
				var sortedScenes = button.Keypad.Location.Scenes.OrderBy(s => s.Name).ToList();
				SceneBuilder.FilterAvailableScenes(sortedScenes);
				SceneBuilder.NewSceneName = button.Name;
				//Hook up methods to handle SceneBuilder events
				SceneBuilder.SceneCreated += HandleSceneCreated;
				SceneBuilder.SceneCleared += HandleSceneCleared;
				SceneBuilder.SceneChanged += HandleSceneChanged;
				SceneBuilder.DataChanged += HandleSceneDataChanged;
			}

			var currentTrigger = button.Trigger;

			// A button with no trigger gets a new, empty one at once, with the show fade time
			// defaulting to 2. From then on, EditingTrigger is never null after initialization.
			if (currentTrigger == null)
			{
				currentTrigger = CreateNewTrigger();
				fadeTimeForShow = 2;
				button.Trigger = currentTrigger;
			}

			EditingTrigger = currentTrigger;

			// For an existing trigger this overrides the default of 2 with the scene's stored fade
			// time, even when the scene is not a show.
			if (currentTrigger.Scene != null)
				fadeTimeForShow = currentTrigger.Scene.ShowInitFadeTime;

			//Load the assigned scene into the scene builder (only used if coming to modify the scene)
			if (SceneBuilder != null && EditingTrigger != null && EditingTrigger.Scene != null)
			{
				SceneBuilder.LoadScene(EditingTrigger.Scene);
			}

			// This must run after EditingTrigger and the scene builder are set, because the state
			// it chooses depends on button.Trigger and can overwrite selectedShowGroup.
			InitializeButtonState();

			await CreateKeypadTreeAsync();

			// The value depends on EditingTrigger.Location, so it is raised only after the trigger
			// is set. Reading it earlier would dereference a null trigger.
			RaisePropertyChanged(() => InitFadeAvailable);
		}

		/// <summary>
		/// When the scene data changes, the button has a setting only if the builder holds a scene
		/// </summary>
		private void HandleSceneDataChanged()
		{
			// HasSetting changes only when the trigger already has a scene. Edits to an unassigned
			// trigger leave the flag unchanged.
			if (EditingTrigger.Scene != null)
			{
				HasSetting = SceneBuilder.Scene != null;
			}
		}

		/// <summary>
		/// When the scene is changed
		/// </summary>
		private void HandleSceneChanged()
		{
			// A non-null scene counts as a finished configuration. A null scene only clears the
			// setting flag and leaves the trigger alone.
			if (SceneBuilder.Scene != null)
			{
				OnConfigurationCompleted();
				return;
			}
			HasSetting = false;
		}

		/// <summary>
		/// When a scene is created, it is assigned to the trigger
		/// </summary>
		private void HandleSceneCreated()
		{
			SetTriggerScene();
			OnConfigurationCompleted();
		}

		/// <summary>
		/// When the scene is cleared, so must the scene's trigger
		/// </summary>
		private void HandleSceneCleared()
		{
			// Deleting comes before raising TriggerChanged, so handlers see the fresh empty
			// trigger. The scene list is filtered again afterward, because the deleted scene may
			// have changed what is on offer.
			DeleteTriggerInfo();
			OnTriggerChanged();
			SceneBuilder.NewSceneName = button.Name;
			var sortedScenes = button.Keypad.Location.Scenes.OrderBy(s => s.Name).ToList();
			SceneBuilder.FilterAvailableScenes(sortedScenes);
		}

		protected virtual void OnTriggerChanged()
		{
			var handler = TriggerChanged;
			if (handler != null)
				handler();
		}

		protected void OnShowAssigned()
		{
			var handler = ShowAssigned;
			if (handler != null)
				handler();
		}

		protected virtual void OnTargetsChanged(HashSet<ContentTarget> pTargets)
		{
			var handler = TargetsChanged;
			if (handler != null)
				handler(pTargets);
		}

		protected virtual void OnConfigurationCompleted()
		{
			var handler = ConfigurationCompleted;
			if (handler != null)
				handler(this);
		}

		/// <summary>
		/// Navigates to the given keypad
		/// </summary>
		private void NavigateToKeypad(Keypad pKeypad)
		{
			KeypadNavigation.DispatchItemUpdate(messenger, pKeypad, this);
		}

		/// <summary>
		/// Sets the master group targets to the checked groups of the tree
		/// </summary>
		private void UpdateMasterGroupTargets()
		{
			if (button.MasterGroup != null)
			{
				button.MasterGroup.ClearTargets();
				// This assumes the tree's first child is an EnhancedGroupTreeItem. Any other type
				// gives null and throws on the next line.
				var rootItem = treeViewModel.RootNode.Children.FirstOrDefault() as EnhancedGroupTreeItem;
				button.MasterGroup.AddTargets(rootItem.GetCheckedGroups());
			}
		}

		/// <summary>
		/// Applies the selected content type to the button
		/// </summary>
		public void ApplyContentSelection()
		{
			if (SelectedContentType == "Assign a Scene")
			{
				ActivateUIState(AssignmentState.SceneAssignment);
				return;
			}

			if (SelectedContentType == "Assign a Show")
			{
				ActivateUIState(AssignmentState.ShowAssignment);
				ShowGroupIndex = 0;
				// The show list is rebuilt before UpdateShowForTrigger, so the automatic first
				// selection comes from the current location data.
				AvailableShowGroups = new ObservableCollection<Scene>(keypad.Location.GetTimeTriggerGroupScenes());
				UpdateShowForTrigger();
				return;
			}

			if (SelectedContentType == "Assign Parent Keypad's Content")
			{
				if (parentButton != null)
				{
					// The parent's trigger object is shared, not copied, so later edits affect
					// both buttons. DeleteTriggerInfo therefore only unlinks it when the ancestor
					// scene is in use.
					button.Trigger = parentButton.Trigger;
					HasSetting = true;
				}
				ActivateUIState(AssignmentState.ParentScene);
			}
		}

		/// <summary>
		/// Clears the show from the button after confirmation
		/// </summary>
		public async void ClearShow()
		{
			var errorViewModel = await dialogService.CreateOperationErrorAsync("Are you sure?", "The trigger will no longer activate this show.", "", "Clear", "Cancel");
			var confirmationResult = await errorViewModel.AwaitOperationAsync();

			// The FlagMessage is sent whether the installer confirms or cancels.
			if (confirmationResult == ConfirmationResult.Acknowledged)
			{
				DeleteTriggerInfo();
				OnTriggerChanged();
			}

			messenger.Send(new MessageDefinitions.FlagMessage());
		}

		/// <summary>
		/// Removes the parent keypad's content from the button
		/// </summary>
		public void ClearParentScene()
		{
			// A fresh trigger replaces the shared parent trigger, so the parent's own trigger
			// stays intact.
			EditingTrigger = CreateNewTrigger();
			button.Trigger = EditingTrigger;
			SceneBuilder.LoadScene(null);
			ActivateUIState(AssignmentState.ContentAssignment);
			HasSetting = false;
			OnTriggerChanged();
		}

		/// <summary>
		/// Assigns the selected show and its fade time to the trigger
		/// </summary>
		public void UpdateShowForTrigger()
		{
			if (selectedShowGroup == null)
			{
				// With no group chosen yet, the first available show becomes the selection. This
				// is why opening the show state with any show available assigns it right away,
				// before the installer picks one.
				selectedShowGroup = AvailableShowGroups.FirstOrDefault();
				if (selectedShowGroup != null)
					EditingTrigger.Scene = selectedShowGroup;

				RaisePropertyChanged(() => SelectedShowGroup);

				// This goes through the FadeTimeForShow setter, which calls UpdateShowForTrigger
				// again. The re-entry stops because selectedShowGroup is no longer null at that
				// point, though it may raise ShowAssigned a second time.
				if (EditingTrigger.Scene != null)
					FadeTimeForShow = EditingTrigger.Scene.ShowInitFadeTime;
			}

			if (selectedShowGroup != null)
			{
				if (EditingTrigger.Scene != selectedShowGroup)
					fadeTimeForShow = selectedShowGroup.ShowInitFadeTime;
				EditingTrigger.Scene = selectedShowGroup;
				EditingTrigger.ContentType = KeypadTrigger.TriggerContentType.TimeTriggerEntry;
				// The fade time is written onto the shared scene, so it changes the show for every
				// button that uses it, not just for this trigger.
				EditingTrigger.Scene.ShowInitFadeTime = fadeTimeForShow;

				// The null check always passes here, because the scene was just set from a
				// non-null group. Only the scene type decides whether the fade time reaches every
				// trigger that shares this show.
				if (EditingTrigger.Scene != null && EditingTrigger.Scene.SceneType == Scene.SceneTypes.ShowEnable)
				{
					foreach (var keypadTrigger in EditingTrigger.Scene.KeypadTriggers)
						keypadTrigger.FadeTime = FadeTimeForShow;
				}

				RaisePropertyChanged(() => EditingTrigger);
				button.Trigger = EditingTrigger;
				HasSetting = true;
				OnShowAssigned();
			}
		}

		/// <summary>
		/// Reloads the available shows and the button state
		/// </summary>
		public void RefreshAvailableShows()
		{
			AvailableShowGroups = new ObservableCollection<Scene>(keypad.Location.GetTimeTriggerGroupScenes());
			// The warning shows only while the show type is selected, and only when there are no
			// shows or the location has no CPU device. CanApplyContentSelection blocks the same
			// case.
			NoAvailableShows = (AvailableShowGroups.Count == 0 || !keypad.Location.HasCpuDevice) && selectedContentType == "Assign a Show";
			// A new content type rebuilds the whole button state. That can move the view out of
			// content assignment when the button already has a trigger.
			InitializeButtonState();
		}

		/// <summary>
		/// Creates a new keypad trigger
		/// </summary>
		/// <returns>New KeypadTrigger entity</returns>
		private KeypadTrigger CreateNewTrigger()
		{
			return new KeypadTrigger(button.Keypad.Location);
		}

		/// <summary>
		/// Handles the deletion of a keypad button's trigger
		/// </summary>
		internal void DeleteTriggerInfo()
		{
			ResetSceneBuilder();

			if (button.Trigger != null)
			{
				//A trigger borrowed from an ancestor keypad is only unlinked, never deleted
				if (button.IsUsingAncestorScene)
					button.Trigger = null;
				else
				{
					button.Trigger.Delete();
					button.Trigger = null;
				}
			}

			//Reset the master group to the keypad's own group if needed
			if (LocationRules.SupportsZoneKeypads(button.Location))
			{
				button.MasterGroup.ClearTargets();
				button.MasterGroup.AddTarget(button.Keypad.OrganizationalGroup);
			}

			// A new empty trigger is put in place so EditingTrigger stays non-null, while
			// button.Trigger stays null until content is assigned again.
			EditingTrigger = CreateNewTrigger();
			InitializeButtonState();
			HasSetting = false;
		}

		/// <summary>
		/// Clears the scene builder and restores the default scene name
		/// </summary>
		internal void ResetSceneBuilder()
		{
			if (SceneBuilder != null)
			{
				SceneBuilder.LoadScene(null);
				SceneBuilder.NewSceneName = button.Name;
			}
		}

		/// <summary>
		/// Acquires the set of configured unique target states for this trigger
		/// </summary>
		/// <returns> Hashset containing unique configured target states in the scene builder</returns>
		internal HashSet<ContentTarget> UniqueTargetStatesConfigured()
		{
			var targets = new HashSet<ContentTarget>();

			if (SceneBuilder != null && SceneBuilder.Scene != null)
			{
				foreach (SceneStateWrapper state in SceneBuilder.Scene.SceneStates)
				{
					if (state.Target != null)
						targets.Add(state.Target);
				}
			}
			return targets;
		}

		/// <summary>
		/// Sets the Trigger Objects for Scene type
		/// </summary>
		internal void SetTriggerScene()
		{
			// The trigger takes the scene produced from the builder's scene, not the builder's
			// instance. It needs a non-null SceneBuilder and Scene.
			var scene = SceneBuilder.Scene.ApplySceneStates();
			EditingTrigger.Scene = scene;
			EditingTrigger.ContentType = KeypadTrigger.TriggerContentType.Scene;

			button.Trigger = EditingTrigger;
			HasSetting = true;
		}

		/// <summary>
		/// Whether there are any available shows for the keypad being worked on
		/// </summary>
		/// <returns>True/False</returns>
		private bool HasAvailableShows()
		{
			return AvailableShowGroups.Count != 0;
		}

		/// <summary>
		/// Whether the selected content type can be applied
		/// </summary>
		/// <returns>True/False</returns>
		private bool CanApplyContentSelection()
		{
			//Without shows only a scene or the parent keypad's content can be assigned
			if (AvailableShowGroups.Count == 0 || !keypad.Location.HasCpuDevice)
			{
				return SelectedContentType == "Assign a Scene" || SelectedContentType == "Assign Parent Keypad's Content";
			}

			return true;
		}

		/// <summary>
		/// Refreshes the button state when its keypad reports being ready
		/// </summary>
		/// <param name="pMessage"></param>
		private void HandleReadyMessage(MessageDefinitions.ReadyMessage pMessage)
		{
			// A message tagged with this view model is ignored, so the model does not react to its
			// own broadcast. Only messages from this keypad refresh the state.
			if (!Equals(pMessage.Tag) && keypad.Equals(pMessage.Source))
				InitializeButtonState();
		}

		/// <summary>
		/// Initializes the current state of the view model
		/// </summary>
		private void InitializeButtonState()
		{
			//Determine what the button state currently is
			if (button.PublishedButton.ButtonType == KeypadButtonType.PowerButton)
			{
				ActivateUIState(AssignmentState.PowerButton);
				HasSetting = true;
			}
			else if (button.PublishedButton.ButtonType == KeypadButtonType.IntensityButton)
			{
				ActivateUIState(AssignmentState.IntensityButton);
			}
			else if (button.IsMirrored)
			{
				HasSetting = false;
				ActivateUIState(AssignmentState.MirroredButton);
			}
			else if (button.IsUsingAncestorScene)
			{
				HasSetting = true;
				ActivateUIState(AssignmentState.ParentScene);
			}
			else if (button.Trigger != null)
			{
				if (button.Trigger.ContentType == KeypadTrigger.TriggerContentType.Scene && button.Trigger.Scene != null)
				{
					HasSetting = true;
					ActivateUIState(AssignmentState.SceneAssignment);
				}
				else if (button.Trigger.ContentType == KeypadTrigger.TriggerContentType.TimeTriggerEntry && keypad.Location.HasCpuDevice)
				{
					ActivateUIState(AssignmentState.ShowAssignment);
					selectedShowGroup = button.Trigger.Scene;
					RaisePropertyChanged(() => SelectedShowGroup);
					HasSetting = true;
				}
				else
				{
					ActivateUIState(AssignmentState.ContentAssignment);
					HasSetting = false;
				}
			}
			else
				ActivateUIState(AssignmentState.ContentAssignment);

			//Set whether the intensity button is one part of a cascaded set of buttons
			LinkedPaddle = keypad.IsX2 && keypad.FaceplateType == FaceplateKind.Cascaded && (keypad.LinkState == Keypad.KeypadLinkState.Cascaded || keypad.LinkState == Keypad.KeypadLinkState.Mirrored);
		}

		/// <summary>
		/// Activates a current UI state and deactivates all others
		/// </summary>
		/// <param name="pState">State to display or not display</param>
		private void ActivateUIState(AssignmentState pState)
		{
			// Clearing every flag first keeps exactly one state true. Each setter raises its own
			// change notice, so the view may briefly see all states false.
			InContentAssignmentState = false;
			InSceneAssignmentState = false;
			InShowAssignmentState = false;
			InMirroredButtonState = false;
			InPowerButtonState = false;
			InIntensityButtonState = false;
			InParentSceneState = false;

			switch (pState)
			{
				case AssignmentState.ContentAssignment:
					InContentAssignmentState = true;
					break;

				case AssignmentState.SceneAssignment:
					InSceneAssignmentState = true;
					break;

				case AssignmentState.ShowAssignment:
					InShowAssignmentState = true;
					break;

				case AssignmentState.MirroredButton:
					InMirroredButtonState = true;
					break;

				case AssignmentState.PowerButton:
					InPowerButtonState = true;
					break;

				case AssignmentState.IntensityButton:
					InIntensityButtonState = true;
					break;

				case AssignmentState.ParentScene:
					InParentSceneState = true;
					break;
			}
		}

		/// <summary>
		/// Selects this button on the primary keypad
		/// </summary>
		private void GotoPrimaryKeypadButton()
		{
			messenger.Send(new MessageDefinitions.KeypadSelectionMessage() { Keypad = keypad.PrimaryKeypad, Button = button.PublishedButton });
		}

		/// <summary>
		/// Selects the highest level keypad button sharing this button's trigger, if there is one available
		/// </summary>
		private void GotoParentKeypadButton()
		{
			if (button.Trigger != null)
			{
				// The button whose keypad has the lowest hierarchy level counts as the top. The
				// list includes this button, so it can navigate to itself.
				var topButton = button.Trigger.KeypadButtons.OrderBy(b => b.Keypad.GetHierarchyLevel()).FirstOrDefault();

				if (topButton != null && topButton.Keypad != null)
				{
					messenger.Send(new MessageDefinitions.KeypadSelectionMessage() { Keypad = topButton.Keypad, Button = topButton });
				}
			}
		}

		/// <summary>
		/// Whether the tree item is a group contained in the button's master group
		/// </summary>
		private bool IsGroupSelected(FilterableTreeItem pItem)
		{
			// This expects MasterGroup to be non-null whenever an enhanced group item is checked.
			return pItem is EnhancedGroupTreeItem && button.MasterGroup.Groups.Contains((pItem as EnhancedGroupTreeItem).Group);
		}
		#endregion // Delegates and Events

		private enum AssignmentState
		{
			ContentAssignment = 0,
			SceneAssignment = 1,
			ShowAssignment = 2,
			PowerButton = 3,
			MirroredButton = 4,
			IntensityButton = 5,
			ParentScene = 6,
		}
	}
}

/// <summary>The keypad button's scene builder, as the factory makes it.</summary>
public partial interface IDialogService2
{
    System.Threading.Tasks.Task<SceneEditorViewModel2> CreateColorDirectorAsync(GalaSoft.MvvmLight.Messaging.IMessenger messenger, IDialogService2 parent, ControlContext selection, uint entityId, Oblania.Data.Entities.Location location, Oblania.MockUp.Modules.LampControl.ColorDirectorViewModel colorDirector, Oblania.Data.Entities.Group group = null, Oblania.Data.Entities.MasterGroup masterGroup = null);
}
