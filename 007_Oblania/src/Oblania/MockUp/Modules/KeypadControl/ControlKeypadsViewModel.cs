/*
 * Runs the keypad editing screen. A device tree lists the provisioned keypads. Choosing one loads
 * its NormalSimple, Blank and DimmerPaddle buttons into a cached per-keypad editor, works out
 * which groups those buttons use, and picks the lock options, starting tab and selected button.
 * LoadAsync must run first: it builds the color director, every command object and both trees, and
 * registers the messenger handlers that keep the trees and link state current; ActivateAsync and
 * Deactivate then hook and unhook the light-content push while the screen is shown, and Cleanup
 * undoes the registrations. Most commands that change keypad or button content finish by calling
 * SelectKeypadAsync, so the view models are rebuilt from the changed model. Group choices live in
 * Groups, UtilizedGroups and UnderUtilizedGroups come from the buttons' configured targets, and
 * UpdateGroupAssignments writes the checked groups into the master groups of the keypad and of
 * each button.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.LampControl;
using Oblania.MockUp.Modules.KeypadControl;
using KeypadLockRadioEnum = Oblania.Data.Entities.Keypad.KeypadLockStyle;
using KeypadButtonType = Oblania.Data.Entities.EnumKeypadButtonType;

namespace Oblania.MockUp.Modules.KeypadControl
{
    public partial class ControlKeypadsViewModel : EmptyViewModel, KeypadButtonContext, IViewModel
    {
        /// <summary>
        /// Tab indices compared by SelectedTab and AssignGroups: index 0 makes the SelectedTab
        /// setter recompute the used and unused group lists, and index 1 makes it write the checked
        /// groups back through UpdateGroupAssignments.
        /// </summary>
        private const int GroupsTabIndex = 0;
        private const int ButtonsTabIndex = 1;

        #region Event Definitions

        /// <summary>
        /// Raised with the new value whenever ItemSelected is set, through
        /// RaiseItemSelectionChanged, before the property change notice goes out.
        /// </summary>
        public event Action<bool> ItemSelectionChanged;

        #endregion

        #region Member Variables

        /// <summary>
        /// Set in the constructor; LoadAsync registers five message handlers on it, and Cleanup
        /// unregisters the same five handler pairs.
        /// </summary>
        private IMessenger messenger;
        private readonly IDialogService2 dialogService;
        /// <summary>
        /// Shared with the color director and with each button view model. SelectedController
        /// passes every selected keypad into it, and its LightContentChanged event is hooked to
        /// PushLightContent only while the screen is active and the selected button has a scene
        /// builder.
        /// </summary>
        private readonly ControlContext keypadContext;
        private readonly Location location;
        private readonly IInstallationDetailCommands publishService;
        private readonly AppContext appContext;
        private readonly IPersistenceService persistenceService;
        private FilterableTreeViewModel deviceTree;
        private bool itemSelected;
        private ColorDirectorViewModel colorDirector;
        /// <summary>
        /// Guards ActivateAsync and Deactivate so that a repeated call returns at once. LoadAsync
        /// resets it to false.
        /// </summary>
        private bool isActivated;
        private bool lampUpdatesAllowed;
        private bool groupSetAsOff;
        private bool showAdvancedOptions;
        private bool isApplyingGroups;
        private bool isLoading;
        private bool showGroupConflictWarning;
        private Keypad selectedKeypad;
        private bool keypadLockChecked;
        private bool useSceneButtonLock;
        /// <summary>
        /// Backing value for KeypadLockRadioSelection. It is stored even for styles that the setter
        /// does not write through to the keypad.
        /// </summary>
        private KeypadLockRadioEnum keypadLockRadio;
        private bool supportSceneButtonLocking;
        private string lockToolTipMessage;
        private bool keypadLockSelectionVisibility;
        private FilterableTreeViewModel linkedKeypadsTree;
        private ICommand goToPrimaryCommand;
        private ICommand unlinkAssociatedKeypadsCommand;
        /// <summary>
        /// The selected keypad's button view models, ordered by ButtonNumber. It is null until the
        /// first keypad loads; KeypadSceneButtons and KeypadIntensityButtons check for that, but
        /// HasButtonSettings and UpdateGroupAssignments expect a list.
        /// </summary>
        private List<KeypadButtonViewModel> keypadButtons;
        private KeypadButtonViewModel selectedKeypadButton;
        private bool showSceneButtons;
        private bool showDimmerPaddleButton;
        private ICommand applyButtonGroupsCommand;
        private ICommand deleteButtonSceneCommand;
        private ICommand assignGroupsCommand;
        private ICommand clearGroupAssignmentsCommand;
        private bool selectAll;
        private ICommand useCurrentGroupsCommand;
        private ICommand eraseButtonCommand;
        private ICommand copyButtonContentCommand;
        private ICommand copyKeypadContentCommand;
        private ICommand pasteContentCommand;
        private ICommand overrideChildContentCommand;
        private ICommand changeKeypadOptionsCommand;
        private ICommand assignDefaultContentCommand;
        /// <summary>
        /// At most one of this and copiedKeypadContent is non-null, because each copy command
        /// clears the other. PasteContentAsync checks the keypad copy first.
        /// </summary>
        private KeypadButton copiedButtonContent;
        private Keypad copiedKeypadContent;
        private bool showContentCopiedPopup;
        /// <summary>
        /// Exposed through CommitContent; LoadAsync binds it to PublishAsync.
        /// </summary>
        private RelayCommand clearAllContentCommand;
        private PublishStatus publishState;
        private bool supportsZoneKeypads;
        private int selectedTab;
        /// <summary>
        /// One editor per loaded keypad, each holding that keypad's button view models.
        /// SelectKeypadAsync reuses an entry when refresh is false and discards it, building a new
        /// one, when refresh is true.
        /// </summary>
        private HashSet<KeypadEditorViewModel> keypadEditors;
        private string searchText;
        /// <summary>
        /// Groups that some button with targets leaves out. It is rebuilt on each keypad load and
        /// on each switch to the groups tab.
        /// </summary>
        private List<ContentTarget> underUtilizedGroups = new List<ContentTarget>();
        /// <summary>
        /// Union of every group targeted by a button that does not use an ancestor scene.
        /// ClearGroupAssignments and DeselectUnutilizedGroups never uncheck these.
        /// </summary>
        private List<ContentTarget> utilizedGroups = new List<ContentTarget>();
        /// <summary>
        /// Checkable group list for the groups tab. RefreshGroups adds and prunes entries when a
        /// keypad is selected, and the checkbox state carries over between keypads unless something
        /// clears it.
        /// </summary>
        private ObservableCollection<SelectableContentTarget> groups = new ObservableCollection<SelectableContentTarget>();

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every dependency and KeypadEditors null.
        /// </summary>
        public ControlKeypadsViewModel()
        {
        }

        /// <summary>
        /// Only stores the dependencies and creates the empty editor cache. The commands, trees and
        /// color director stay null until LoadAsync runs.
        /// </summary>
        public ControlKeypadsViewModel(IMessenger messenger, IDialogService2 dialogService, Location location, ControlContext keypadContext,
            IInstallationDetailCommands publishService, AppContext appContext, IPersistenceService persistenceService)
        {
            KeypadEditors = new HashSet<KeypadEditorViewModel>();
            this.messenger = messenger;
            this.dialogService = dialogService;
            this.keypadContext = keypadContext;
            this.location = location;
            this.publishService = publishService;
            this.appContext = appContext;
            this.persistenceService = persistenceService;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Cached by ActivateAsync from LocationRules and raises no change notice, so it is false
        /// before the first activation. When it is true, SelectKeypadAsync always opens the buttons
        /// tab.
        /// </summary>
        public bool SupportsZoneKeypads
        {
            get
            {
                return supportsZoneKeypads;
            }
        }

        public bool KeypadLockSelectionVisibility
        {
            get
            {
                return keypadLockSelectionVisibility;
            }
            set
            {
                keypadLockSelectionVisibility = value;
                RaisePropertyChanged("KeypadLockSelectionVisibility");
            }
        }

        /// <summary>
        /// Writes SceneButton and StepButton through to the selected keypad. Any other enum value
        /// is only stored. A keypad must be selected when either of those two values is set.
        /// </summary>
        public KeypadLockRadioEnum KeypadLockRadioSelection
        {
            get
            {
                return keypadLockRadio;
            }
            set
            {
                keypadLockRadio = value;
                switch (value)
                {
                    case KeypadLockRadioEnum.SceneButton:
                        SelectedController.LockStyle = Keypad.KeypadLockStyle.SceneButton;
                        break;
                    case KeypadLockRadioEnum.StepButton:
                        SelectedController.LockStyle = Keypad.KeypadLockStyle.StepButton;
                        break;
                }
                RaisePropertyChanged("KeypadLockRadioSelection");
            }
        }

        /// <summary>
        /// With no keypad selected, or a virtual one, the value is dropped without a notice.
        /// Otherwise true means SceneButton and false means StepButton, and the radio selection is
        /// set to match so both controls agree.
        /// </summary>
        public bool UseSceneButtonLock
        {
            get
            {
                return useSceneButtonLock;
            }
            set
            {
                if (SelectedController != null && !SelectedController.IsVirtual)
                {
                    useSceneButtonLock = value;
                    if (value && SelectedController != null)
                    {
                        SelectedController.LockStyle = Keypad.KeypadLockStyle.SceneButton;
                        KeypadLockRadioSelection = KeypadLockRadioEnum.SceneButton;
                    }
                    else if (!value && SelectedController != null)
                    {
                        SelectedController.LockStyle = Keypad.KeypadLockStyle.StepButton;
                        KeypadLockRadioSelection = KeypadLockRadioEnum.StepButton;
                    }
                    RaisePropertyChanged("UseSceneButtonLock");
                }
            }
        }

        public bool HasDescendants
        {
            // False in any location that supports zone keypads, whatever descendants the keypad
            // has.
            get { return (SelectedController != null && !LocationRules.SupportsZoneKeypads(location) && SelectedController.GetDescendantKeypads().Any()); }
        }

        public bool SupportSceneButtonLocking
        {
            get
            {
                return supportSceneButtonLocking;
            }
            set
            {
                supportSceneButtonLocking = value;
                RaisePropertyChanged("SupportSceneButtonLocking");
            }
        }

        /// <summary>
        /// Tells whether the location rules permit locking the selected keypad. This differs from
        /// KeypadLockChecked, which mirrors the keypad's own AllowLock flag.
        /// </summary>
        public bool AllowLock
        {
            get
            {
                return selectedKeypad != null && LocationRules.AllowsLock(selectedKeypad);
            }
        }

        public bool KeypadLockChecked
        {
            get
            {
                return keypadLockChecked;
            }
            // The notice goes out first. The keypad is written only when the value differs, so
            // SelectKeypadAsync can load keypad.AllowLock into this property without writing it
            // back.
            set
            {
                keypadLockChecked = value;
                RaisePropertyChanged("KeypadLockChecked");
                if (selectedKeypad != null && keypadLockChecked != selectedKeypad.AllowLock)
                {
                    selectedKeypad.AllowLock = keypadLockChecked;
                }
            }
        }

        public string LockToolTipMessage
        {
            get
            {
                return lockToolTipMessage;
            }
            set
            {
                lockToolTipMessage = value;
                RaisePropertyChanged("LockToolTipMessage");
            }
        }

        public bool IsActivated
        {
            get
            {
                return isActivated;
            }
        }

        public ICommand GoToPrimaryCommand
        {
            get
            {
                return goToPrimaryCommand;
            }
        }

        public ICommand UnlinkAssociatedKeypadsCommand
        {
            get
            {
                return unlinkAssociatedKeypadsCommand;
            }
        }

        /// <summary>
        /// Reset to Unknown on each activation and deactivation.
        /// </summary>
        public PublishStatus PublishState
        {
            get
            {
                return publishState;
            }
            set
            {
                publishState = value;
                RaisePropertyChanged("PublishState");
            }
        }

        public ICommand DeleteButtonSceneCommand
        {
            get { return deleteButtonSceneCommand; }
        }

        public ICommand ApplyButtonGroupsCommand
        {
            get { return applyButtonGroupsCommand; }
        }

        public bool ShowGroupConflictWarning
        {
            get
            {
                return showGroupConflictWarning;
            }
            set
            {
                showGroupConflictWarning = value;
                RaisePropertyChanged("ShowGroupConflictWarning");
            }
        }

        public bool ShowAdvancedOptions
        {
            get
            {
                return showAdvancedOptions;
            }
            set
            {
                showAdvancedOptions = value;
                RaisePropertyChanged("ShowAdvancedOptions");
            }
        }

        public bool IsApplyingGroups
        {
            get
            {
                return isApplyingGroups;
            }
            set
            {
                isApplyingGroups = value;
                RaisePropertyChanged("IsApplyingGroups");
            }
        }

        /// <summary>
        /// While true it also sets the application-wide wait cursor, and false removes that cursor
        /// override. SelectKeypadAsync sets it at entry and clears it before returning.
        /// </summary>
        public bool IsLoading
        {
            get
            {
                return isLoading;
            }
            set
            {
                isLoading = value;
                Mouse.OverrideCursor = isLoading ? Cursors.Wait : null;
                RaisePropertyChanged("IsLoading");
            }
        }

        public HashSet<KeypadEditorViewModel> KeypadEditors
        {
            get { return keypadEditors; }
            set { keypadEditors = value; }
        }

        /// <summary>
        /// Besides storing the keypad, it passes the keypad to the shared keypad context and raises
        /// change notices for the link, lock, group and option properties derived from it.
        /// IsLinkedAsPrimary is not among them; RefreshLinkedStateAsync raises that one.
        /// </summary>
        public Keypad SelectedController
        {
            get
            {
                return selectedKeypad;
            }
            set
            {
                selectedKeypad = value;
                keypadContext.SetSelectedKeypad(value);
                RaisePropertyChanged("SelectedController");
                RaisePropertyChanged("IsLinked");
                RaisePropertyChanged("IsLinkedAsPrimaryOrCascade");
                RaisePropertyChanged("IsLinkedAsMirrored");
                RaisePropertyChanged("IsLinkedAsCascaded");
                RaisePropertyChanged("IsSecondary");
                RaisePropertyChanged("IsSecondaryOrChild");
                RaisePropertyChanged("LinkedText");
                RaisePropertyChanged("CanSelectGroupAssignments");
                RaisePropertyChanged("CanSelectTouchpadAssignments");
                RaisePropertyChanged("AllowLock");
                RaisePropertyChanged("HasDescendants");
                RaisePropertyChanged("ShowChangeKeypadOptionsAction");
            }
        }

        public bool IsLinked
        {
            get
            {
                // True when the keypad is primary, is the MasterKeypad of a provisioned keypad, is
                // mirrored or cascaded, or has a MasterKeypad of its own.
                return (SelectedController != null && (IsLinkedAsPrimaryOrCascade || IsSecondaryOrChild));
            }
        }

        public bool IsLinkedAsPrimary
        {
            get
            {
                return SelectedController != null && SelectedController.LinkState == Keypad.KeypadLinkState.Primary;
            }
        }

        public bool IsLinkedAsMaster
        {
            get
            {
                // Scans every keypad in the location for provisioned ones whose MasterKeypad is
                // the selected keypad. Unprovisioned children do not count.
                return SelectedController != null && SelectedController.Location.Keypads.Where(kp => kp.IsProvisioned && kp.MasterKeypad == SelectedController).Any();
            }
        }

        public bool IsLinkedAsPrimaryOrCascade
        {
            get
            {
                return IsLinkedAsPrimary || IsLinkedAsMaster;
            }
        }

        public bool IsLinkedAsMirrored
        {
            get
            {
                return SelectedController != null && SelectedController.LinkState == Keypad.KeypadLinkState.Mirrored;
            }
        }

        public bool IsLinkedAsCascaded
        {
            get
            {
                return SelectedController != null && SelectedController.LinkState == Keypad.KeypadLinkState.Cascaded;
            }
        }

        public bool IsLinkedAsChild
        {
            get
            {
                // Based only on MasterKeypad being set, independent of LinkState.
                return SelectedController != null && SelectedController.MasterKeypad != null;
            }
        }

        public bool IsSecondary
        {
            get
            {
                return IsLinkedAsMirrored || IsLinkedAsCascaded;
            }
        }

        public bool IsSecondaryOrChild
        {
            get
            {
                return IsSecondary || IsLinkedAsChild;
            }
        }

        /// <summary>
        /// The cases are tested in this order: secondary, child, then having linked keypads. A
        /// mirrored keypad that also has a MasterKeypad therefore reports the mirror. Example: a
        /// cascaded keypad whose primary is named Hall gives "This keypad is cascaded from Hall.".
        /// With no keypad selected the text is empty.
        /// </summary>
        public string LinkedText
        {
            get
            {
                string msg = "";
                if (SelectedController != null)
                {
                    if (IsSecondary)
                    {
                        msg = "This keypad is ";
                        if (IsLinkedAsCascaded)
                        {
                            msg += "cascaded";
                        }
                        else
                        {
                            msg += "mirrored";
                        }
                        msg += " from " + SelectedController.PrimaryKeypad.Name + ".";
                    }
                    else if (IsLinkedAsChild)
                    {
                        msg = "This keypad is the child of " + SelectedController.MasterKeypad.Name + ".";
                    }
                    else if (IsLinkedAsPrimaryOrCascade)
                    {
                        msg = "This keypad has other keypads linked.";
                    }
                    else
                    {
                        msg = "This keypad is not linked.";
                    }
                }
                return msg;
            }
        }

        public bool CanSelectGroupAssignments
        {
            get
            {
                // False for mirrored and cascaded keypads. For those, SelectKeypadAsync reads the
                // groups from the primary keypad's master group.
                return !IsLinkedAsMirrored && !IsLinkedAsCascaded;
            }
        }

        public bool CanSelectTouchpadLinking
        {
            // Decided by the keypad context's location, not the location field, though both are
            // set from the constructor arguments.
            get { return LocationRules.CanLinkKeypads(keypadContext.Location); }
        }

        public bool CanSelectTouchpadAssignments
        {
            get
            {
                // Constant true, raised in change notices only so bindings re-read it.
                return true;
            }
        }

        public FilterableTreeViewModel LinkedKeypadsFilterableTreeVM
        {
            get
            {
                return linkedKeypadsTree;
            }
            set
            {
                linkedKeypadsTree = value;
                RaisePropertyChanged("LinkedKeypadsFilterableTreeVM");
            }
        }

        /// <summary>
        /// Passes the flag straight to the color director, so the color director that LoadAsync
        /// creates must exist before this is set.
        /// </summary>
        public bool AllowLampUpdates
        {
            get
            {
                return lampUpdatesAllowed;
            }
            set
            {
                lampUpdatesAllowed = value;
                if (lampUpdatesAllowed)
                {
                    colorDirector.AllowLampUpdates = true;
                }
                else
                {
                    colorDirector.AllowLampUpdates = false;
                }
                RaisePropertyChanged("AllowLampUpdates");
            }
        }

        public bool IsGroupSetAsOff
        {
            get
            {
                return groupSetAsOff;
            }
            set
            {
                groupSetAsOff = value;
                RaisePropertyChanged("IsGroupSetAsOff");
            }
        }

        public ColorDirectorViewModel ColorDirectorDisplay
        {
            get
            {
                return colorDirector;
            }
        }

        public List<KeypadButtonViewModel> KeypadButtons
        {
            get
            {
                return keypadButtons;
            }
            // Also notifies the two filtered button lists, because both are computed from this
            // list on each read.
            set
            {
                keypadButtons = value;
                RaisePropertyChanged("KeypadButtons");
                RaisePropertyChanged("KeypadSceneButtons");
                RaisePropertyChanged("KeypadIntensityButtons");
            }
        }

        public bool ShowSceneButtons
        {
            get { return showSceneButtons; }
            set { showSceneButtons = value; RaisePropertyChanged("ShowSceneButtons"); }
        }

        public bool ShowDimmerPaddleButton
        {
            get { return showDimmerPaddleButton; }
            set { showDimmerPaddleButton = value; RaisePropertyChanged("ShowDimmerPaddleButton"); }
        }

        /// <summary>
        /// Builds a new list on every read. Example: buttons of types NormalSimple, Blank and
        /// DimmerPaddle give two entries here and one in KeypadIntensityButtons.
        /// </summary>
        public List<KeypadButtonViewModel> KeypadSceneButtons
        {
            get
            {
                if (KeypadButtons == null)
                {
                    return new List<KeypadButtonViewModel>();
                }
                return KeypadButtons.Where(x => x.Button.ButtonType == KeypadButtonType.NormalSimple || x.Button.ButtonType == KeypadButtonType.Blank).ToList();
            }
        }

        public List<KeypadButtonViewModel> KeypadIntensityButtons
        {
            get
            {
                if (KeypadButtons == null)
                {
                    return new List<KeypadButtonViewModel>();
                }
                return KeypadButtons.Where(x => x.Button.ButtonType == KeypadButtonType.DimmerPaddle).ToList();
            }
        }

        public KeypadButtonViewModel SelectedKeypadButton
        {
            get
            {
                return selectedKeypadButton;
            }
            set
            {
                // The old button's scene builder is disconnected and PushLightContent unhooked
                // before the new value is stored, so only the current builder's content reaches
                // the color director.
                if (selectedKeypadButton != null && selectedKeypadButton.SceneBuilder != null)
                {
                    keypadContext.LightContentChanged -= PushLightContent;
                    selectedKeypadButton.SceneBuilder.Disconnect();
                }
                selectedKeypadButton = value;

                RaisePropertyChanged("SelectedKeypadButton");
                if (selectedKeypadButton != null)
                {
                    if (selectedKeypadButton.SceneBuilder != null)
                    {
                        // The new button's edit is completed and lamp updates are turned off in
                        // its own color director before its shows and scenes are refreshed.
                        selectedKeypadButton.SceneBuilder.CompleteSceneEdit();
                        selectedKeypadButton.SceneBuilder.ColorDirectorDisplay.AllowLampUpdates = false;
                        selectedKeypadButton.RefreshAvailableShows();
                        // Removing the handler before adding it keeps exactly one subscription,
                        // even when ActivateAsync has already hooked it.
                        keypadContext.LightContentChanged -= PushLightContent;
                        keypadContext.LightContentChanged += PushLightContent;
                        // Scenes are offered in name order. The list is built fresh on each button
                        // change, so scenes added since the last change appear.
                        List<Scene> scenes = location.Scenes.OrderBy(scene => scene.Name).ToList();
                        selectedKeypadButton.SceneBuilder.FilterAvailableScenes(scenes);
                        selectedKeypadButton.SceneBuilder.Refresh();
                        return;
                    }
                }
                else
                {
                    // With no button selected, lamp updates on the screen's color director are
                    // turned off. A non-null button without a scene builder changes nothing here.
                    AllowLampUpdates = false;
                }
            }
        }

        public bool SelectAll
        {
            get
            {
                return selectAll;
            }
            // True checks every group. False unchecks only the groups that no button uses, so
            // groups in UtilizedGroups stay checked.
            set
            {
                selectAll = value;

                if (selectAll)
                {
                    SelectAllGroups();
                }
                else
                {
                    DeselectUnutilizedGroups();
                }

                RaisePropertyChanged("SelectAll");
            }
        }

        public bool ContainsShows
        {
            get { return SelectedController != null && SelectedController.ContainsShowTriggers(); }
        }

        #region Supporting Content Properties

        /// <summary>
        /// No notice is raised automatically. The copy methods raise it after they change the
        /// copied content.
        /// </summary>
        public bool EnablePasteContent
        {
            get
            {
                return copiedButtonContent != null || copiedKeypadContent != null;
            }
        }

        public bool ShowContentCopiedPopup
        {
            get
            {
                return showContentCopiedPopup;
            }
            set
            {
                // The copy methods set this to true and then at once back to false, so a binding
                // sees two change notices and the flag ends up false.
                showContentCopiedPopup = value;
                RaisePropertyChanged("ShowContentCopiedPopup");
            }
        }
        #endregion

        #region Command Properties

        public ICommand UseCurrentGroupsForAllButtonsCommand
        {
            get
            {
                return useCurrentGroupsCommand;
            }
        }

        public ICommand CopyButtonContentCommand
        {
            get
            {
                return copyButtonContentCommand;
            }
        }

        public ICommand CopyKeypadContentCommand
        {
            get
            {
                return copyKeypadContentCommand;
            }
        }

        public ICommand PasteContentCommand
        {
            get
            {
                return pasteContentCommand;
            }
        }

        public ICommand EraseButtonCommand
        {
            get
            {
                return eraseButtonCommand;
            }
        }

        public ICommand OverrideChildContentCommand
        {
            get
            {
                return overrideChildContentCommand;
            }
        }

        /// <summary>
        /// Runs PublishAsync, as set in LoadAsync.
        /// </summary>
        public ICommand CommitContent
        {
            get
            {
                return clearAllContentCommand;
            }
        }

        public ICommand AssignGroupsCommand
        {
            get
            {
                return assignGroupsCommand;
            }
        }

        public ICommand ClearGroupAssignmentsCommand
        {
            get
            {
                return clearGroupAssignmentsCommand;
            }
        }

        public ICommand ChangeKeypadOptionsCommand
        {
            get
            {
                return changeKeypadOptionsCommand;
            }
        }

        public ICommand AssignDefaultContentCommand
        {
            get
            {
                return assignDefaultContentCommand;
            }
        }
        #endregion

        #region ITab members

        public FilterableTreeViewModel ListViewModel
        {
            get
            {
                return deviceTree;
            }
        }

        public bool ItemSelected
        {
            get
            {
                return itemSelected;
            }
            // The event fires before the property notice, so event handlers already see the new
            // value.
            set
            {
                itemSelected = value;
                RaiseItemSelectionChanged(itemSelected);
                RaisePropertyChanged("ItemSelected");
            }
        }

        public string SearchText
        {
            get
            {
                return searchText;
            }
            // Stored without a change notice.
            set
            {
                searchText = value;
            }
        }
        #endregion

        public bool SupportsPlayContentOptions
        {
            // Tied to whether every device in the location has the firmware that LocationRules
            // requires. It also chooses the photosensor tooltip text.
            get
            {
                return LocationRules.AllDevicesSupportRequiredFirmware(location);
            }
        }

        public string PhotosensorToolTipMessage
        {
            get
            {
                if (SupportsPlayContentOptions)
                {
                    return "Photosensor needs to be controlling intensity of the keypad's groups to ensure desired lamp operation.";
                }
                return "A firmware update is required to use this feature.";
            }
        }

        public bool ShowChangeKeypadOptionsAction
        {
            get
            {
                return SelectedController != null && SelectedController.IsVirtual;
            }
        }

        /// <summary>
        /// Computed on each read by scanning the buttons through HasButtonSettings, so a keypad
        /// must have been loaded. The setter ignores its value.
        /// </summary>
        public bool ContainsButtonSettings
        {
            get
            {
                return HasButtonSettings();
            }
            set
            {
            }
        }

        public bool ShowPhotosensorDialog
        {
            get
            {
                // True in locations where LocationRules reports no support for remote shows.
                return !LocationRules.SupportsRemoteShows(location);
            }
        }

        public List<ContentTarget> UnderUtilizedGroups
        {
            get
            {
                return underUtilizedGroups;
            }
            set
            {
                underUtilizedGroups = value;
                RaisePropertyChanged("UnderUtilizedGroups");
            }
        }

        public List<ContentTarget> UtilizedGroups
        {
            get
            {
                return utilizedGroups;
            }
            set
            {
                utilizedGroups = value;
                RaisePropertyChanged("UtilizedGroups");
            }
        }

        public ObservableCollection<SelectableContentTarget> Groups
        {
            get
            {
                return groups;
            }
            // The setter is private, so outside code changes the checkbox state of the items,
            // never the collection instance.
            private set
            {
                groups = value;
            }
        }

        public int SelectedTab
        {
            get
            {
                return selectedTab;
            }
            // With no keypad selected, the index is not stored and only the notice is raised. On
            // the groups tab the used and unused lists are recomputed from the buttons, and each
            // group in the keypad's master group is checked. On the buttons tab the checked groups
            // are written back.
            set
            {
                if (SelectedController != null)
                {
                    selectedTab = value;
                    if (selectedTab == GroupsTabIndex)
                    {
                        HashSet<ContentTarget> selectedTargets = new HashSet<ContentTarget>();
                        HashSet<ContentTarget> unselectedTargets = new HashSet<ContentTarget>();
                        HashSet<ContentTarget> allMasterTargets = new HashSet<ContentTarget>(SelectedController.MasterGroup.Groups);
                        HashSet<ContentTarget> targets;
                        foreach (KeypadButtonViewModel kb in KeypadButtons)
                        {
                            // Buttons that use an ancestor scene are left out of both lists,
                            // because their content comes from higher up the hierarchy.
                            if (kb.Button.IsUsingAncestorScene)
                            {
                                continue;
                            }
                            targets = kb.UniqueTargetStatesConfigured();
                            if (targets.Count != 0)
                            {
                                // A button with targets adds them to selectedTargets, from which
                                // UtilizedGroups comes, and the groups it leaves out are collected.
                                selectedTargets.UnionWith(targets);
                                unselectedTargets.UnionWith(allMasterTargets.Except(targets));
                            }
                        }
                        // Example: master groups {A, B, C}, one button targeting {A} and another
                        // targeting {A, B}. UtilizedGroups becomes {A, B} and UnderUtilizedGroups
                        // becomes {B, C}, so a group can be in both lists. A button with no
                        // targets adds to neither list.
                        UnderUtilizedGroups = unselectedTargets.ToList();
                        UtilizedGroups = selectedTargets.ToList();
                        foreach (SelectableContentTarget groupTarget in Groups)
                        {
                            // Only checks boxes. A group outside the master group keeps whatever
                            // checkbox state it already had.
                            if (allMasterTargets.Contains(groupTarget.Group))
                            {
                                groupTarget.IsSelected = true;
                            }
                        }
                    }
                    else if (selectedTab == ButtonsTabIndex)
                    {
                        UpdateGroupAssignments();
                    }
                }
                RaisePropertyChanged("SelectedTab");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Must run before ActivateAsync, SelectKeypadAsync or any command, because it creates the
        /// color director, every command and both trees. Each command lambda only starts its
        /// method, so a command's async work runs on after the command returns.
        /// </summary>
        public async Task LoadAsync()
        {
            colorDirector = await dialogService.GetColorDirectorViewModelAsync(location, keypadContext, ColorDirectorViewModel.ColorDirectorModes.Group, appContext, true);
            isActivated = false;
            copyButtonContentCommand = new RelayCommand(param => CopyButtonContent());
            copyKeypadContentCommand = new RelayCommand(param => CopyKeypadContent());
            pasteContentCommand = new RelayCommand(param => PasteContentAsync());
            useCurrentGroupsCommand = new RelayCommand(param => ApplyButtonGroupsToAllAsync());
            eraseButtonCommand = new RelayCommand(param => EraseButtonAsync());
            overrideChildContentCommand = new RelayCommand(param => OverrideChildContentAsync());
            changeKeypadOptionsCommand = new RelayCommand(param => ChangeKeypadOptionsAsync());
            assignDefaultContentCommand = new RelayCommand(param => AssignDefaultContentAsync());
            clearAllContentCommand = new RelayCommand(param => PublishAsync());
            assignGroupsCommand = new RelayCommand(param => AssignGroups());
            clearGroupAssignmentsCommand = new RelayCommand(param => ClearGroupAssignments());
            applyButtonGroupsCommand = new RelayCommand(param => ApplyButtonGroups());
            deleteButtonSceneCommand = new RelayCommand(param => DeleteButtonScene());
            goToPrimaryCommand = new RelayCommand(param => GoToPrimary());
            unlinkAssociatedKeypadsCommand = new RelayCommand(param => UnlinkAssociatedKeypads());

            // The linked keypads tree is filled later by RebuildLinkedKeypadTreeAsync, each time a
            // keypad is loaded.
            linkedKeypadsTree = await dialogService.CreateFilterableTreeViewAsync();
            deviceTree = await dialogService.CreateFilterableTreeViewAsync();

            // AddLinkedKeypad is async void, so each row is added when its factory call completes
            // and not necessarily before LoadAsync returns.
            foreach (Keypad keypad in location.ProvisionedDevices.Where(x => x is Keypad).Select(x => x as Keypad))
                AddLinkedKeypad(keypad);
            // From here on, every change in the tree's selection runs UpdateItemSelectionAsync,
            // which reloads the keypad.
            deviceTree.SelectionChanged += UpdateItemSelectionAsync;
            publishState = PublishStatus.Unknown;
            messenger.Register<MessageDefinitions.ReadyMessage>(this, OnKeypadChanged);
            messenger.Register<MessageDefinitions.KeypadSelectionMessage>(this, OnSelectKeypadRequested);
            // DeviceAddedMessage goes to OnKeypadSelectedAsync, which adds a tree row, and
            // DeviceRemovedMessage goes to OnDeviceAdded, which removes one. Cleanup unregisters
            // these exact pairs.
            messenger.Register<MessageDefinitions.DeviceAddedMessage>(this, OnKeypadSelectedAsync);
            messenger.Register<MessageDefinitions.DeviceRemovedMessage>(this, OnDeviceAdded);
            messenger.Register<MessageDefinitions.DeviceUpdatedMessage>(this, OnDevicePropertyChanged);
        }

        /// <summary>
        /// Exactly one selected item that is a keypad row loads that keypad with a fresh editor,
        /// and only after that load is ItemSelected set. Zero items, several items or a non-keypad
        /// row clear ItemSelected. As async void it returns to callers before the load finishes.
        /// </summary>
        private async void UpdateItemSelectionAsync()
        {
            IEnumerable<FilterableTreeItem> devices = deviceTree.GetSelectedItems();
            if (devices.Count() != 1)
            {
                ItemSelected = false;
                return;
            }
            FilterableTreeItem root = devices.FirstOrDefault();
            if (root != null && root is KeypadTreeItem)
            {
                await SelectKeypadAsync((root as KeypadTreeItem).Keypad, true, null);
                ItemSelected = true;
            }
            else
            {
                ItemSelected = false;
            }
        }

        /// <summary>
        /// Adds the selected keypad's organizational group and its descendants, sorted by
        /// LogicalAddress, to Groups as unchecked entries where missing. It then removes entries of
        /// type Unknown, DMXOut, Port or Dimmer that are not in that set. lngths, devtypes and
        /// others stay empty here, so membership in nonlngths alone decides removal. Example: a
        /// Port entry left from the previous keypad is removed, while an entry of any other type
        /// stays.
        /// </summary>
        private void RefreshGroups()
        {
            List<ContentTarget> targets = groups.Select(x => x.Group).ToList();
            List<ContentTarget> lngths = new List<ContentTarget>();
            List<ContentTarget> devtypes = new List<ContentTarget>();
            List<ContentTarget> others = new List<ContentTarget>();
            List<ContentTarget> nonlngths = new List<ContentTarget>();
            if (SelectedController != null)
            {
                nonlngths.Add(SelectedController.OrganizationalGroup);
                nonlngths.AddRange(SelectedController.OrganizationalGroup.OrgDescendants.OrderBy(x => x.LogicalAddress));
            }
            // AddGroups also appends each new entry to targets, so the loop below sees those
            // entries too. They are all in nonlngths and are kept.
            AddGroups(nonlngths, targets);

            foreach (ContentTarget target in targets)
            {
                if (target.GroupType == GroupType.Unknown || target.GroupType == GroupType.DMXOut || target.GroupType == GroupType.Port || target.GroupType == GroupType.Dimmer)
                {
                    if (!nonlngths.Contains(target) && !lngths.Contains(target) && !devtypes.Contains(target) && !others.Contains(target))
                    {
                        // The loop runs over the separate targets list, so removing from groups
                        // does not change the sequence being enumerated.
                        groups.Remove(Groups.First(x => x.Group == target));
                    }
                }
            }
        }

        /// <summary>
        /// Skips targets already present, so calling it again for the same keypad adds no duplicate
        /// entries.
        /// </summary>
        private void AddGroups(List<ContentTarget> nonlngths, List<ContentTarget> targets)
        {
            foreach (ContentTarget target in nonlngths)
            {
                if (!targets.Contains(target))
                {
                    Groups.Add(new SelectableContentTarget(target, false));
                    targets.Add(target);
                }
            }
        }

        /// <summary>
        /// Requires a selected button. Its targets are checked in Groups, and SelectGroupsFor
        /// writes them into the master groups and moves to the buttons tab. Only then is the
        /// trigger scene set and the conflict warning hidden.
        /// </summary>
        private void ApplyButtonGroups()
        {
            HashSet<ContentTarget> selectedTargets = SelectedKeypadButton.UniqueTargetStatesConfigured();
            SelectGroupsFor(selectedTargets);
            SelectedKeypadButton.SetTriggerScene();
            ShowGroupConflictWarning = false;
        }

        /// <summary>
        /// The scene is deleted only when an editing trigger with a scene exists, but the trigger
        /// info is cleared regardless, which needs a selected button.
        /// </summary>
        private void DeleteButtonScene()
        {
            if (SelectedKeypadButton != null && SelectedKeypadButton.EditingTrigger != null && SelectedKeypadButton.EditingTrigger.Scene != null)
            {
                SelectedKeypadButton.EditingTrigger.Scene.Delete();
            }
            SelectedKeypadButton.DeleteTriggerInfo();
            ShowGroupConflictWarning = false;
        }

        /// <summary>
        /// Does nothing without a selected button. After confirmation, every other button's master
        /// group is replaced by the selected button's groups, and the keypad is reloaded with
        /// refresh so that new button view models show the change.
        /// </summary>
        internal async Task ApplyButtonGroupsToAllAsync()
        {
            if (SelectedKeypadButton == null)
            {
                return;
            }
            DestructiveConfirmationViewModel result = await dialogService.CreateDestructiveConfirmationAsync("Are you sure?", "This will make all of the buttons for this keypad control the same groups as the currently selected button.", "Continue", "Cancel", false);
            ConfirmationResult confirmation = await result.ConfirmAsync();
            if (confirmation != ConfirmationResult.Acknowledged)
            {
                return;
            }
            foreach (KeypadButtonViewModel keypadButton in keypadButtons.Where(x => x != SelectedKeypadButton))
            {
                keypadButton.Button.MasterGroup.ClearTargets();
                keypadButton.Button.MasterGroup.AddTargets(SelectedKeypadButton.Button.MasterGroup.Groups);
            }
            // No button is passed, so after the reload the first button is selected instead of the
            // one that was selected before.
            await SelectKeypadAsync(SelectedController, true, null);
        }

        /// <summary>
        /// Keeps the button and clears any copied keypad, so PasteContentAsync knows which kind of
        /// content to apply.
        /// </summary>
        internal void CopyButtonContent()
        {
            if (SelectedKeypadButton != null && SelectedKeypadButton.Button != null)
            {
                copiedKeypadContent = null;
                copiedButtonContent = SelectedKeypadButton.Button;
                ShowContentCopiedPopup = true;
                ShowContentCopiedPopup = false;
            }
            // Raised even when nothing was copied, so the paste command's enabled state is re-read
            // either way.
            RaisePropertyChanged("EnablePasteContent");
        }

        internal void CopyKeypadContent()
        {
            if (SelectedController != null)
            {
                copiedButtonContent = null;
                copiedKeypadContent = SelectedController;
                ShowContentCopiedPopup = true;
                ShowContentCopiedPopup = false;
            }
            RaisePropertyChanged("EnablePasteContent");
        }

        /// <summary>
        /// A copied keypad is pasted onto the selected keypad when both exist. Otherwise copied
        /// button content goes onto the selected button. If neither pair of conditions holds,
        /// nothing happens and no dialog opens.
        /// </summary>
        internal async Task PasteContentAsync()
        {
            DestructiveConfirmationViewModel result;
            if (copiedKeypadContent != null && SelectedController != null)
            {
                result = await dialogService.CreateDestructiveConfirmationAsync("Are you sure?", "This will override any existing content on this keypad.", "Paste", "Cancel", false);
                if (await result.ConfirmAsync() == ConfirmationResult.Acknowledged)
                {
                    // CopySettingsFromTemplate writes into the selected keypad, so the reload that
                    // follows builds new button view models from that content.
                    SelectedController.CopySettingsFromTemplate(copiedKeypadContent);
                    await SelectKeypadAsync(SelectedController, true, null);
                }
            }
            else if (copiedButtonContent != null && SelectedKeypadButton != null && SelectedKeypadButton.Button != null)
            {
                result = await dialogService.CreateDestructiveConfirmationAsync("Are you sure?", "This will override any existing content on this button.", "Paste", "Cancel", false);
                if (await result.ConfirmAsync() == ConfirmationResult.Acknowledged)
                {
                    KeypadButton keypadButton = SelectedKeypadButton.Button;
                    keypadButton.CopySettingsFromTemplate(copiedButtonContent);
                    // The changed button is passed back, and SelectKeypadAsync matches it by
                    // reference, so the same button stays selected after the reload.
                    await SelectKeypadAsync(SelectedController, true, keypadButton);
                }
            }
        }

        /// <summary>
        /// After acknowledgement, clears the trigger info of every button in the current list and
        /// sends a FlagMessage. Unlike the paste paths, it does not reload the keypad.
        /// </summary>
        internal async Task EraseButtonAsync()
        {
            OperationErrorViewModelMainWindow result = await dialogService.CreateOperationErrorWindowAsync("Are you sure?", "This will remove all of the button content for this keypad.", "", "Clear", "Cancel");
            ConfirmationResult confirmation = await result.AwaitOperationAsync();
            if (confirmation == ConfirmationResult.Acknowledged)
            {
                foreach (KeypadButtonViewModel keypadButton in KeypadButtons)
                {
                    keypadButton.DeleteTriggerInfo();
                }
                messenger.Send(new MessageDefinitions.FlagMessage());
            }
        }

        internal async Task OverrideChildContentAsync()
        {
            // The dialog text includes the keypad's name, so a keypad must be selected.
            DestructiveConfirmationViewModel result = await dialogService.CreateDestructiveConfirmationAsync("Are you sure?", "This will override the existing content on all keypads linked below " + SelectedController.Name + " in the hierarchy and cannot be undone.", "Cancel", "Override", false);
            ConfirmationResult confirmation = await result.ConfirmAsync();
            if (confirmation == ConfirmationResult.Confirmed)
            {
                // Only a Confirmed result pushes the selected keypad's settings down its
                // hierarchy, with true as the flag.
                SelectedController.CopySettingsDownTheHierarchy(true);
            }
        }

        /// <summary>
        /// Counts the NormalSimple buttons, shows the virtual keypad options dialog preset to that
        /// count, and reconfigures the keypad when the count changes. Added buttons get default
        /// targets: the organizational group in zone-keypad locations, otherwise the keypad's
        /// master groups. The keypad is reloaded in every case, including when the count is
        /// unchanged.
        /// </summary>
        internal async Task ChangeKeypadOptionsAsync()
        {
            if (SelectedController == null)
            {
                return;
            }
            KeypadButton[] buttons = SelectedController.Buttons.ToArray();
            // Only NormalSimple buttons count, so Blank and DimmerPaddle buttons do not affect the
            // number shown in the dialog.
            int previousCount = buttons.Where(x => x.ButtonType == KeypadButtonType.NormalSimple).Count();
            VirtualKeypadOptionsViewModel options = await dialogService.CreateVirtualKeypadOptionsAsync(SelectedController, true);
            options.NumButtons = previousCount;
            await options.AwaitOperationAsync();
            int newCount = options.NumButtons;
            if (previousCount != newCount)
            {
                SelectedController.ConfigureNumberOfButtons(newCount);
                if (newCount > previousCount)
                {
                    // Read again because the earlier array was taken before
                    // ConfigureNumberOfButtons added buttons.
                    buttons = SelectedController.Buttons.ToArray();
                    bool isInHierarchy = LocationRules.SupportsZoneKeypads(location);
                    HashSet<ContentTarget> targets = new HashSet<ContentTarget>();
                    if (isInHierarchy)
                    {
                        targets.Add(SelectedController.OrganizationalGroup);
                    }
                    else
                    {
                        targets.UnionWith(SelectedController.MasterGroup.Groups);
                    }
                    // Example: going from 4 buttons to 6 looks for BtnNum 4 and 5. A number with
                    // no matching button, or a button without a master group, is skipped.
                    // Shrinking the count assigns nothing.
                    for (int buttonNumber = previousCount; buttonNumber < newCount; buttonNumber++)
                    {
                        KeypadButton keypadButton = buttons.FirstOrDefault(x => x.BtnNum == buttonNumber);
                        if (keypadButton != null && keypadButton.MasterGroup != null)
                        {
                            keypadButton.MasterGroup.AddTargets(targets);
                        }
                    }
                }
            }
            await SelectKeypadAsync(SelectedController, true, null);
        }

        internal async Task AssignDefaultContentAsync()
        {
            DestructiveConfirmationViewModel result = await dialogService.CreateDestructiveConfirmationAsync("WARNING", "This will replace ALL content on this keypad with default content.", "Cancel", "Override", false);
            if (await result.ConfirmAsync() == ConfirmationResult.Acknowledged)
            {
                return;
            }
            // Default content goes only to NormalSimple and DimmerPaddle buttons, so Blank buttons
            // keep theirs.
            foreach (KeypadButton keypadButton in SelectedController.Buttons.Where(x => x.ButtonType == KeypadButtonType.NormalSimple || x.ButtonType == KeypadButtonType.DimmerPaddle))
            {
                keypadButton.AssignDefaultContent();
            }
            // The reload is taken from the device tree's current selection, not from
            // SelectedController, and this method does not wait for it.
            UpdateItemSelectionAsync();
        }

        internal async Task OverrideAllKeypadsAsync()
        {
            DestructiveConfirmationViewModel result = await dialogService.CreateDestructiveConfirmationAsync("STOP!", "Unless you want to completely overwrite ALL content on ALL keypads, click cancel.", "Cancel", "Override", false);
            if (await result.ConfirmAsync() == ConfirmationResult.Acknowledged)
            {
                return;
            }
            // Runs over every keypad in the location's Keypads, not only the selected one or the
            // provisioned ones.
            foreach (Keypad keypad in location.Keypads)
            {
                foreach (KeypadButton keypadButton in keypad.Buttons.Where(x => x.ButtonType == KeypadButtonType.NormalSimple || x.ButtonType == KeypadButtonType.DimmerPaddle))
                {
                    keypadButton.AssignDefaultContent();
                }
            }
            UpdateItemSelectionAsync();
        }

        /// <summary>
        /// Makes the keypad's master group match the checked groups. A group that is no longer
        /// checked is removed from the keypad and from each button's master group. A checked group
        /// not yet on the keypad is added to the keypad and to each button. Example: master {A, B}
        /// and checked {B, C} removes A everywhere, adds C everywhere, and leaves each button's own
        /// choice about B alone. Needs a selected keypad and loaded buttons.
        /// </summary>
        private void UpdateGroupAssignments()
        {
            List<ContentTarget> selectedTargets = Groups.Where(x => x.IsSelected).Select(x => x.Group).ToList();
            List<ContentTarget> currentTargets = SelectedController.MasterGroup.Groups.ToList();
            foreach (ContentTarget target in currentTargets)
            {
                if (!selectedTargets.Contains(target))
                {
                    SelectedController.MasterGroup.RemoveTarget(target);
                    // Buttons whose master group is null are skipped.
                    IEnumerable<MasterGroup> allMasterGroups = keypadButtons.Select(x => x.Button.MasterGroup).Where(x => x != null);
                    foreach (MasterGroup masterGroup in allMasterGroups)
                    {
                        masterGroup.RemoveTarget(target);
                    }
                    continue;
                }
                // Groups already on the keypad are dropped from the set to add, so buttons that
                // left such a group out are not given it again.
                selectedTargets.Remove(target);
            }
            SelectedController.MasterGroup.AddTargets(selectedTargets);

            foreach (KeypadButtonViewModel buttonVm in keypadButtons.Where(x => x != null && x.Button != null && x.Button.MasterGroup != null))
            {
                MasterGroup masterGroup = buttonVm.Button.MasterGroup;
                masterGroup.AddTargets(selectedTargets);
                if (buttonVm.SceneBuilder != null)
                {
                    // Tells each button's scene builder that its targets changed, so its editor
                    // shows the new groups.
                    buttonVm.SceneBuilder.UpdateGroupTargets();
                }
            }
        }

        /// <summary>
        /// Setting SelectedTab to the buttons tab runs UpdateGroupAssignments a second time. That
        /// pass finds the master group already matching the checked groups and changes nothing.
        /// </summary>
        private void AssignGroups()
        {
            UpdateGroupAssignments();
            if (SelectedTab != ButtonsTabIndex)
            {
                SelectedTab = ButtonsTabIndex;
            }
        }

        /// <summary>
        /// Unchecks the groups that no button uses. Each time it unchecks one it also sets
        /// SelectAll to false, whose setter runs DeselectUnutilizedGroups over the whole list
        /// again. If every group is in use, SelectAll is left as it was.
        /// </summary>
        private void ClearGroupAssignments()
        {
            foreach (SelectableContentTarget grpSelection in Groups)
            {
                if (!UtilizedGroups.Contains(grpSelection.Group))
                {
                    grpSelection.IsSelected = false;
                    SelectAll = false;
                }
            }
        }

        private void SelectAllGroups()
        {
            foreach (SelectableContentTarget grpSelection in Groups)
            {
                grpSelection.IsSelected = true;
            }
        }

        /// <summary>
        /// Groups in UtilizedGroups keep their current state, whether checked or not.
        /// </summary>
        private void DeselectUnutilizedGroups()
        {
            foreach (SelectableContentTarget grpSelection in Groups)
            {
                if (!UtilizedGroups.Contains(grpSelection.Group))
                {
                    grpSelection.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Does nothing while the screen is already active. It needs the color director from
        /// LoadAsync, and it contains no await, so all of its work finishes before it returns.
        /// </summary>
        public virtual async void ActivateAsync()
        {
            if (isActivated)
            {
                return;
            }
            isActivated = true;
            groupSetAsOff = false;
            // Clears the keypad context's selection but leaves SelectedController as it was, so
            // the two differ until the next keypad is selected.
            ResetKeypadContext();
            PublishState = PublishStatus.Unknown;
            // The only place where SupportsZoneKeypads is refreshed.
            supportsZoneKeypads = LocationRules.SupportsZoneKeypads(location);
            colorDirector.Activate();
            // Re-hooks PushLightContent, because Deactivate unhooked it while a button with a
            // scene builder stayed selected.
            if (selectedKeypadButton != null && selectedKeypadButton.SceneBuilder != null)
            {
                keypadContext.LightContentChanged -= PushLightContent;
                keypadContext.LightContentChanged += PushLightContent;
            }
        }

        /// <summary>
        /// Does nothing unless the screen is active. It unhooks the light-content push, deactivates
        /// the color director and clears the active flag, which lets ActivateAsync run again.
        /// </summary>
        public void Deactivate()
        {
            if (!isActivated)
            {
                return;
            }
            PublishState = PublishStatus.Unknown;
            if (selectedKeypadButton != null && selectedKeypadButton.SceneBuilder != null)
            {
                keypadContext.LightContentChanged -= PushLightContent;
            }
            colorDirector.Deactivate();
            isActivated = false;
        }

        /// <summary>
        /// Deactivates first, which releases the light-content handler and the color director, then
        /// removes the five registrations made in LoadAsync before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            Deactivate();
            messenger.Unregister<MessageDefinitions.ReadyMessage>(this, OnKeypadChanged);
            messenger.Unregister<MessageDefinitions.KeypadSelectionMessage>(this, OnSelectKeypadRequested);
            messenger.Unregister<MessageDefinitions.DeviceAddedMessage>(this, OnKeypadSelectedAsync);
            messenger.Unregister<MessageDefinitions.DeviceRemovedMessage>(this, OnDeviceAdded);
            messenger.Unregister<MessageDefinitions.DeviceUpdatedMessage>(this, OnDevicePropertyChanged);
            base.Cleanup();
        }

        /// <summary>
        /// Detaches StateChanged from the existing rows before clearing them, so rows that are
        /// thrown away cannot start another rebuild. It then adds one row for each other
        /// provisioned keypad, in name order, each built against the selected keypad.
        /// </summary>
        private async Task RebuildLinkedKeypadTreeAsync()
        {
            foreach (LinkedKeypadTreeItem item in LinkedKeypadsFilterableTreeVM.RootNode.Children.Select(x => x as LinkedKeypadTreeItem))
            {
                item.StateChanged -= RefreshLinkedStateAsync;
            }
            LinkedKeypadsFilterableTreeVM.RootNode.ClearChildren();

            Device[] keypads = location.ProvisionedDevices
                .Where(x => x is Keypad && !x.Equals(SelectedController))
                .OrderBy(x => x.Name)
                .ToArray();
            for (int i = 0; i < keypads.Length; i++)
            {
                Keypad keypad = (Keypad)keypads[i];
                // Rows are created one at a time and awaited, so the tree fills in name order.
                LinkedKeypadTreeItem treeItem = await dialogService.CreateLinkedKeypadTreeItemAsync(keypad, SelectedController);
                LinkedKeypadsFilterableTreeVM.AddNode(treeItem);
                // A change in a row's state re-raises the link properties and rebuilds this tree
                // through RefreshLinkedStateAsync.
                treeItem.StateChanged += RefreshLinkedStateAsync;
            }
            // SearchText is assigned its own current value once the rows are in place, so whatever
            // its setter does with the filter runs over the new rows.
            LinkedKeypadsFilterableTreeVM.SearchText = LinkedKeypadsFilterableTreeVM.SearchText;
        }

        /// <summary>
        /// Central loader that most commands return through. A null keypad only turns the loading
        /// flag on and off. Selecting the current keypad again without refresh only raises notices.
        /// Any other call selects the keypad, loads or rebuilds its editor, recomputes group usage,
        /// and then picks the tab, lock UI and selected button.
        /// </summary>
        public async Task SelectKeypadAsync(Keypad keypad, bool refresh = true, KeypadButton selectedButton = null)
        {
            IsLoading = true;
            if (keypad == null)
            {
                IsLoading = false;
                return;
            }

            if (SelectedController != null && SelectedController.Equals(keypad) && !refresh)
            {
                foreach (KeypadButtonViewModel button in keypadButtons)
                {
                    RaisePropertyChanged(() => button.ButtonName);
                }
                RaisePropertyChanged("SelectedController");
            }
            else
            {
                // Set first, because RefreshGroups, IsSecondary, the master group reads and the
                // tab logic below all read SelectedController.
                SelectedController = keypad;
                RefreshGroups();
                bool alreadyLoaded = false;
                // The loop runs over a copy, so editors can be removed while it runs. With refresh
                // true the cached editor is dropped and a new one is built below; with refresh
                // false its button view models are reused as they are.
                foreach (KeypadEditorViewModel editor in KeypadEditors.ToArray())
                {
                    if (editor.Keypad.Equals(keypad))
                    {
                        if (refresh)
                        {
                            KeypadEditors.Remove(editor);
                        }
                        else
                        {
                            alreadyLoaded = true;
                            KeypadButtons = editor.ButtonViewModels.OrderBy(x => x.ButtonNumber).ToList();
                        }
                    }
                }
                if (!alreadyLoaded)
                {
                    KeypadEditorViewModel newEditor = new KeypadEditorViewModel();
                    newEditor.Keypad = SelectedController;

                    // Default lock style for a keypad that does not allow locking: SceneButton
                    // where the rules lock with scene buttons, otherwise StepButton for non-X2
                    // keypads. X2 keypads outside the scene-button rule, and virtual keypads, keep
                    // their style.
                    if (!keypad.IsVirtual && !keypad.AllowLock && LocationRules.LocksWithSceneButtons(keypad))
                    {
                        keypad.LockStyle = Keypad.KeypadLockStyle.SceneButton;
                    }
                    else if (!keypad.IsVirtual && !keypad.IsX2 && !keypad.AllowLock && !LocationRules.LocksWithSceneButtons(keypad))
                    {
                        keypad.LockStyle = Keypad.KeypadLockStyle.StepButton;
                    }
                    foreach (KeypadButton keypadButton in keypad.Buttons)
                    {
                        // Only NormalSimple, Blank and DimmerPaddle buttons get view models. Other
                        // button types are neither listed nor editable here.
                        if (keypadButton.ButtonType != KeypadButtonType.NormalSimple && keypadButton.ButtonType != KeypadButtonType.Blank && keypadButton.ButtonType != KeypadButtonType.DimmerPaddle)
                        {
                            continue;
                        }
                        KeypadButtonViewModel keypadButtonViewModel = await dialogService.CreateKeypadButtonAsync(keypadButton, keypadContext, this);
                        // Each new button's events report back here: a trigger change turns lamp
                        // updates off, a change of targets checks and assigns groups, and a
                        // completed configuration checks for group conflicts.
                        keypadButtonViewModel.TriggerChanged += ClearLampUpdates;
                        keypadButtonViewModel.TargetsChanged += OnGroupsChanged;
                        keypadButtonViewModel.ConfigurationCompleted += OnButtonGroupsApplied;
                        newEditor.ButtonViewModels.Add(keypadButtonViewModel);
                    }
                    KeypadEditors.Add(newEditor);
                    KeypadButtons = newEditor.ButtonViewModels.OrderBy(x => x.ButtonNumber).ToList();
                }

                // Rebuilt on every full load, including when the cached editor was reused, because
                // the tree rows are built against the selected keypad.
                await RebuildLinkedKeypadTreeAsync();

                HashSet<ContentTarget> selectedTargets = new HashSet<ContentTarget>();
                HashSet<ContentTarget> unselectedTargets = new HashSet<ContentTarget>();
                HashSet<ContentTarget> masterControllerGroups;
                // Mirrored and cascaded keypads are measured against their primary's master groups
                // instead of their own.
                if (IsSecondary)
                {
                    masterControllerGroups = new HashSet<ContentTarget>(SelectedController.PrimaryKeypad.MasterGroup.Groups);
                }
                else
                {
                    masterControllerGroups = new HashSet<ContentTarget>(SelectedController.MasterGroup.Groups);
                }

                foreach (KeypadButtonViewModel kb in KeypadButtons)
                {
                    if (kb.Button.IsUsingAncestorScene)
                    {
                        continue;
                    }
                    HashSet<ContentTarget> buttonGroups = kb.UniqueTargetStatesConfigured();
                    if (buttonGroups.Count != 0)
                    {
                        selectedTargets.UnionWith(buttonGroups);
                        unselectedTargets.UnionWith(masterControllerGroups.Except(buttonGroups));
                    }
                }
                UnderUtilizedGroups = unselectedTargets.ToList();
                UtilizedGroups = selectedTargets.ToList();
                // SelectAll false first unchecks every group that no button uses. The loop below
                // then checks every master group. So a group ends up checked if it is a master
                // group, or if a button uses it and it was already checked.
                SelectAll = false;
                foreach (SelectableContentTarget groupTarget in Groups)
                {
                    if (masterControllerGroups.Contains(groupTarget.Group))
                    {
                        groupTarget.IsSelected = true;
                    }
                }
            }

            // The cases are checked in order. Zone-keypad locations, mirrored keypads and cascaded
            // keypads go straight to the buttons tab.
            if (SupportsZoneKeypads)
            {
                SelectedTab = ButtonsTabIndex;
            }
            else if (IsLinkedAsMirrored)
            {
                SelectedTab = ButtonsTabIndex;
            }
            else if (IsLinkedAsCascaded)
            {
                SelectedTab = ButtonsTabIndex;
            }
            else if (SelectedController.MasterGroup.Groups.Count() == 0 || (SelectedController.Dimmer != null && SelectedController.MasterGroup.Groups.Except(new HashSet<ContentTarget> { SelectedController.Dimmer }).Count() == 0))
            {
                SelectedTab = GroupsTabIndex;
            }
            else
            {
                // The write-back runs before the tab change, and the buttons-tab setter runs it
                // again; the second pass changes nothing further.
                UpdateGroupAssignments();
                SelectedTab = ButtonsTabIndex;
            }

            // KeypadLockChecked writes back only on a difference, so loading the keypad's own flag
            // does not change the keypad.
            KeypadLockChecked = keypad.AllowLock;
            if (!keypad.IsVirtual)
            {
                // X2 keypads that lock with scene buttons hide the style choice and are set to
                // SceneButton. Other X2 keypads leave the lock visibility, tooltip and flags at
                // the values from the previously loaded keypad.
                if (keypad.IsX2)
                {
                    if (LocationRules.LocksWithSceneButtons(keypad))
                    {
                        KeypadLockSelectionVisibility = false;
                        keypad.LockStyle = Keypad.KeypadLockStyle.SceneButton;
                        LockToolTipMessage = "Hold the bottom scene button and tap the top scene button to lock or unlock the keypad.";
                    }
                }
                else if (!keypad.IsVirtual && !keypad.IsX2 && !LocationRules.LocksWithSceneButtons(keypad))
                {
                    // Non-X2 keypads that cannot lock with scene buttons have only the step-button
                    // lock, so the choice is hidden.
                    KeypadLockSelectionVisibility = false;
                    keypad.LockStyle = Keypad.KeypadLockStyle.StepButton;
                    LockToolTipMessage = "Hold the - button and tap the + button to lock or unlock the keypad.";
                }
                else if (!keypad.IsVirtual && !keypad.IsX2 && LocationRules.LocksWithSceneButtons(keypad))
                {
                    KeypadLockSelectionVisibility = true;
                    LockToolTipMessage = "If scene button lock is used, hold the bottom scene button and tap the top scene button to lock or unlock the keypad. If intensity button lock is used, hold the - button and tap the + button to lock or unlock the keypad.";
                    // The UseSceneButtonLock setter also writes LockStyle and the radio selection,
                    // and here both match the stored style. A style other than these two leaves
                    // both flags unchanged.
                    if (keypad.LockStyle == Keypad.KeypadLockStyle.SceneButton)
                    {
                        UseSceneButtonLock = true;
                        SupportSceneButtonLocking = true;
                    }
                    if (keypad.LockStyle == Keypad.KeypadLockStyle.StepButton)
                    {
                        UseSceneButtonLock = false;
                        if (LocationRules.LocksWithSceneButtons(keypad))
                        {
                            SupportSceneButtonLocking = true;
                        }
                        else
                        {
                            SupportSceneButtonLocking = false;
                        }
                    }
                }
            }

            // Matched by reference against each view model's Button, because the reload built new
            // view models around the same button objects.
            if (selectedButton != null && KeypadButtons.Exists(x => ReferenceEquals(x.Button, selectedButton)))
            {
                SelectedKeypadButton = KeypadButtons.FirstOrDefault(x => ReferenceEquals(x.Button, selectedButton));
            }
            else
            {
                SelectedKeypadButton = KeypadButtons.FirstOrDefault();
            }
            ShowDimmerPaddleButton = keypad.Buttons.Where(x => x.ButtonType == KeypadButtonType.DimmerPaddle).Any();
            // Always the opposite of ShowDimmerPaddleButton: a keypad with any DimmerPaddle button
            // shows only the paddle view.
            ShowSceneButtons = keypad.Buttons.Where(x => x.ButtonType == KeypadButtonType.DimmerPaddle).Any() ? false : true;
            IsLoading = false;
        }

        /// <summary>
        /// Sets the conflict warning when the button targets any group outside the keypad's master
        /// group, and in that case leaves the trigger scene unset. Nothing here clears the warning,
        /// so once it is set it also stops SetTriggerScene for later buttons until
        /// ApplyButtonGroups or DeleteButtonScene clears it. Settings are then copied down the
        /// hierarchy with false as the flag.
        /// </summary>
        private void OnButtonGroupsApplied(KeypadButtonViewModel buttonViewModel)
        {
            HashSet<ContentTarget> targets = buttonViewModel.UniqueTargetStatesConfigured();
            foreach (ContentTarget target in targets)
            {
                if (!SelectedController.MasterGroup.Groups.Contains(target))
                {
                    ShowGroupConflictWarning = true;
                }
            }
            if (!ShowGroupConflictWarning)
            {
                buttonViewModel.SetTriggerScene();
            }
            SelectedController.CopySettingsDownTheHierarchy(false);
        }

        private void OnGroupsChanged(HashSet<ContentTarget> selectedTargets)
        {
            // Same as SelectGroupsFor; it checks the groups and then assigns them.
            SelectGroupsFor(selectedTargets);
        }

        private void OnLampStateChanged(object sender, StateChangedEventArgs e)
        {
            AllowLampUpdates = e.IsOn;
        }

        private void SetLampUpdates(bool allow)
        {
            AllowLampUpdates = allow;
        }

        private void ClearLampUpdates()
        {
            AllowLampUpdates = false;
        }

        /// <summary>
        /// Only checks boxes, so groups already checked but not in the set stay checked.
        /// AssignGroups then writes the result into the master groups and moves to the buttons tab.
        /// </summary>
        private void SelectGroupsFor(HashSet<ContentTarget> selectedTargets)
        {
            foreach (SelectableContentTarget groupTarget in Groups)
            {
                if (selectedTargets.Contains(groupTarget.Group))
                {
                    groupTarget.IsSelected = true;
                }
            }
            AssignGroups();
        }

        private bool IsCustomContent(LightContent lightContent)
        {
            return lightContent != null && lightContent.Title != "Manual Control";
        }

        private LightContent GetDefaultContent(Group group)
        {
            if (IsCustomContent(group.DefaultLightContent))
            {
                return group.DefaultLightContent;
            }
            return new LightContent
            {
                Title = "Manual Control",
                Intensity = group.DefaultIntensity,
                XValue = group.DefaultChromaticityX,
                YValue = group.DefaultChromaticityY,
                WhiteSpectrum = (int)group.DefaultWhiteSpectrum
            };
        }

        private LightContent GetTriggerContent(KeypadTrigger keypadTrigger)
        {
            if (IsCustomContent(keypadTrigger.Scene.SceneStates.First().Content))
            {
                LightContent lc = keypadTrigger.Scene.SceneStates.First().Content;
                return lc;
            }
            return new LightContent
            {
                Title = "Manual Control",
                Intensity = keypadTrigger.Scene.SceneStates.First().Intensity,
                XValue = keypadTrigger.Scene.SceneStates.First().ChromaticityX,
                YValue = keypadTrigger.Scene.SceneStates.First().ChromaticityY,
                WhiteSpectrum = (int)keypadTrigger.Scene.SceneStates.First().WhiteSpectrum,
                IsOn = keypadTrigger.Scene.SceneStates.First().IsOn
            };
        }

        private void BeginApplyingGroups()
        {
            IsApplyingGroups = true;
        }

        private void EndApplyingGroups()
        {
            IsApplyingGroups = false;
        }

        private void RaiseItemSelectionChanged(bool isSelected)
        {
            // Reads the event into a local first, so a handler removed between the null check and
            // the call cannot cause a null invocation.
            var handler = ItemSelectionChanged;
            if (handler != null) handler(isSelected);
        }

        private void ResetKeypadContext()
        {
            keypadContext.SetSelectedKeypad(null);
        }

        private void PushLightContent(LightContent content)
        {
            // Loads the content into the color director for whichever group the keypad context has
            // selected at that moment.
            colorDirector.LoadLightContent(keypadContext.SelectedGroup, content, false, true);
        }

        /// <summary>
        /// On the groups tab the checked groups are committed first, so unapplied checkbox changes
        /// are part of the publish. The location is then saved, a device set is built off the UI
        /// thread, a publish event is logged, and the set is handed to the publish service. Being
        /// async void, it has no caller to receive exceptions, so both catch blocks report them
        /// through the messenger.
        /// </summary>
        private async void PublishAsync()
        {
            try
            {
                if (selectedTab == GroupsTabIndex)
                {
                    UpdateGroupAssignments();
                }
                publishService.BeginPublish();
                // Placeholder that is replaced by the factory's result before it is published.
                DeviceSet deviceSet = new DeviceSet();

                await persistenceService.SaveLocationAsync(location, true);
                await Task.Run(() =>
                {
                    deviceSet = DeviceSetFactory.Create(location);
                });

                persistenceService.CreateEvent(Event.EventTypes.DevicePublish, "Global", location);
                await publishService.PublishAsync(deviceSet, false, true);
            }
            catch (TooManyLinkedKeypadsException executionError)
            {
                // TooManyLinkedKeypadsException is caught before the general handler, so it gets
                // its own message and an exception event in the persistence log. Any other
                // exception shows a generic error and goes out as an ExceptionMessage.
                messenger.Send(new MessageDefinitions.ViewModelMessage
                {
                    ViewModel = new GeneralErrorViewModel(messenger, "Too Many Linked Keypads", "You have too many keypads linked together.", "Please make sure your firmware is up to date or unlink some of your keypads before trying to publish again.")
                });
                persistenceService.CreateExceptionEvent(executionError, location, "");
            }
            catch (Exception ex)
            {
                messenger.Send(new MessageDefinitions.ViewModelMessage
                {
                    ViewModel = new GeneralErrorViewModel(messenger)
                });

                messenger.Send(new MessageDefinitions.ExceptionMessage
                {
                    Error = ex
                });
            }
        }

        private bool HasButtonSettings()
        {
            bool hasSettings = false;
            // Stops at the first button with a setting. Null entries are skipped, but the list
            // itself must be loaded.
            foreach (KeypadButtonViewModel keypadButton in keypadButtons)
            {
                if (keypadButton != null && keypadButton.HasSetting)
                {
                    hasSettings = true;
                    break;
                }
            }
            return hasSettings;
        }

        private void ClearSelectedLinkMode()
        {
            PublishState = PublishStatus.Unknown;
        }

        /// <summary>
        /// Removes the first device tree row whose device equals the keypad. If nothing matches,
        /// the tree is left unchanged.
        /// </summary>
        private void SelectTreeItem(Keypad keypad)
        {
            FilterableTreeItem item = deviceTree.RootNode.Children
                .Where(x => x is DeviceTreeItem && (x as DeviceTreeItem).Device != null && (x as DeviceTreeItem).Device.Equals(keypad))
                .FirstOrDefault();
            if (item != null)
            {
                deviceTree.RemoveNode(item);
            }
        }

        #endregion

        #region Linking

        /// <summary>
        /// Needs a selected keypad. PrimaryKeypad takes precedence over MasterKeypad. Only the tree
        /// selection changes here.
        /// </summary>
        private void GoToPrimary()
        {
            if (SelectedController.PrimaryKeypad != null)
            {
                SelectKeypadInTree(SelectedController.PrimaryKeypad);
                return;
            }
            if (SelectedController.MasterKeypad != null)
            {
                SelectKeypadInTree(SelectedController.MasterKeypad);
            }
        }

        /// <summary>
        /// After unlinking, each button that is not Blank and now has no Trigger has its remaining
        /// trigger info cleared. The link properties and the linked tree are then refreshed.
        /// </summary>
        internal void UnlinkAssociatedKeypads()
        {
            SelectedController.UnlinkAssociatedKeypads();
            if (KeypadButtons != null)
            {
                foreach (KeypadButtonViewModel keypadButton in KeypadButtons)
                {
                    if (keypadButton.Button.ButtonType != KeypadButtonType.Blank && keypadButton.Button.Trigger == null)
                    {
                        keypadButton.DeleteTriggerInfo();
                    }
                }
            }
            RefreshLinkedStateAsync();
        }

        /// <summary>
        /// Raises every property that depends on link state, IsLinkedAsPrimary included, then
        /// rebuilds the linked keypads tree against the selected keypad.
        /// </summary>
        private async void RefreshLinkedStateAsync()
        {
            RaisePropertyChanged("IsLinked");
            RaisePropertyChanged("IsLinkedAsMirrored");
            RaisePropertyChanged("IsLinkedAsCascaded");
            RaisePropertyChanged("IsSecondary");
            RaisePropertyChanged("IsLinkedAsPrimary");
            RaisePropertyChanged("IsLinkedAsPrimaryOrCascade");
            RaisePropertyChanged("IsSecondaryOrChild");
            RaisePropertyChanged("LinkedText");
            RaisePropertyChanged("CanSelectTouchpadAssignments");
            RaisePropertyChanged("CanSelectGroupAssignments");
            RaisePropertyChanged("HasDescendants");
            await RebuildLinkedKeypadTreeAsync();
        }

        private void PublishKeypadChanged(Keypad keypad)
        {
            messenger.Send(new MessageDefinitions.ReadyMessage { Source = keypad, Tag = this });
        }

        private void OnKeypadChanged(MessageDefinitions.ReadyMessage message)
        {
            // Messages tagged with this view model are ignored, and so are messages about keypads
            // other than the selected one.
            if (!this.Equals(message.Tag) && SelectedController != null && SelectedController.Equals(message.Source))
            {
                RefreshLinkedStateAsync();
            }
        }

        /// <summary>
        /// Handles DeviceAddedMessage from other senders: a Keypad device gets a new row in the
        /// device tree. Devices of other types are ignored.
        /// </summary>
        private async void OnKeypadSelectedAsync(MessageDefinitions.DeviceAddedMessage message)
        {
            if (!this.Equals(message.Tag))
            {
                Keypad keypad = message.Device as Keypad;
                if (keypad != null)
                {
                    AddLinkedKeypad(keypad);
                }
            }
        }

        private void OnDeviceAdded(MessageDefinitions.DeviceRemovedMessage message)
        {
            // Handles DeviceRemovedMessage from other senders by removing the keypad's row through
            // SelectTreeItem.
            if (!this.Equals(message.Tag) && message.Device is Keypad)
            {
                SelectTreeItem(message.Device as Keypad);
            }
        }

        private void OnDevicePropertyChanged(MessageDefinitions.DeviceUpdatedMessage message)
        {
            // Needs message.Device to be non-null. The only effect is a SelectedController notice,
            // so bindings re-read the keypad.
            if (!this.Equals(message.Tag) && message.Device.Equals(SelectedController))
            {
                RaisePropertyChanged("SelectedController");
            }
        }

        private async void OnSelectKeypadRequested(MessageDefinitions.KeypadSelectionMessage message)
        {
            ItemSelected = true;
            // The handler is detached while the tree selection changes, so any SelectionChanged
            // raised during that change does not also run UpdateItemSelectionAsync. The load
            // happens once, directly below.
            deviceTree.SelectionChanged -= UpdateItemSelectionAsync;
            SelectKeypadInTree(message.Keypad);
            deviceTree.SelectionChanged += UpdateItemSelectionAsync;
            // The keypad is loaded with the requested button. If it is absent, the first button is
            // selected, or null when the list is empty.
            await SelectKeypadAsync(message.Keypad, true, message.Button);
        }

        /// <summary>
        /// Deselects every row, then selects the first keypad row whose keypad equals the given
        /// one. With no match, no row stays selected.
        /// </summary>
        private void SelectKeypadInTree(Keypad keypad)
        {
            foreach (FilterableTreeItem item in deviceTree.RootNode.Children)
            {
                item.IsSelected = false;
            }
            FilterableTreeItem match = deviceTree.RootNode.Children
                .Where(x => x is KeypadTreeItem && (x as KeypadTreeItem).Keypad.Equals(keypad))
                .FirstOrDefault();
            if (match != null)
            {
                match.IsSelected = true;
            }
        }

        private void ClearTreeSelection()
        {
            foreach (FilterableTreeItem item in deviceTree.RootNode.Children)
            {
                item.IsSelected = false;
            }
            FilterableTreeItem first = deviceTree.RootNode.Children.FirstOrDefault();
            if (first != null)
            {
                first.IsSelected = true;
                return;
            }
            ItemSelected = false;
        }

        #endregion
    }
}

/// <summary>The keypad screen's options dialog, buttons and linked keypad rows, as the factory makes them.</summary>
public partial interface IDialogService2
{
    /// <summary>
    /// ChangeKeypadOptionsAsync passes true and sets NumButtons on the result before awaiting it.
    /// </summary>
    Task<VirtualKeypadOptionsViewModel> CreateVirtualKeypadOptionsAsync(Keypad keypad, bool enableButtons = true);

    /// <summary>
    /// SelectKeypadAsync passes the shared keypad context as colors and this view model as context.
    /// </summary>
    Task<KeypadButtonViewModel> CreateKeypadButtonAsync(KeypadButton button, ControlContext colors, KeypadButtonContext context);

    /// <summary>
    /// RebuildLinkedKeypadTreeAsync calls this once for each other provisioned keypad, with the
    /// selected keypad as parentKeypad, and subscribes to each row's StateChanged.
    /// </summary>
    Task<LinkedKeypadTreeItem> CreateLinkedKeypadTreeItemAsync(Keypad keypad, Keypad parentKeypad);
}

namespace Oblania.MockUp.Modules.KeypadControl
{
    public partial class ControlKeypadsViewModel
    {
        /// <summary>The factory's Load runs a screen's InitializeAsync: this screen's own load is its LoadAsync.</summary>
        public Task InitializeAsync()
        {
            // Returns the task from LoadAsync itself, so awaiting it waits for the color director,
            // trees, commands and messenger registrations. The device tree rows are not included,
            // because their async void calls run on without being awaited.
            return LoadAsync();
        }

        /// <summary>
        /// A provisioned keypad's row in the screen's keypad list (at its start and when a keypad is added): the factory's
        /// keypad tree item under the tree's root.
        /// </summary>
        private async void AddLinkedKeypad(Keypad keypad)
        {
            // Creates the row with the device tree's root as parent. Since this method is async
            // void, LoadAsync starts every call without waiting, and each row is added as its
            // factory call completes.
            var keypadNode = await dialogService.CreateKeypadTreeItemAsync(keypad, appContext, deviceTree.RootNode, false, 30);
            deviceTree.AddNode(keypadNode);
        }
    }
}
