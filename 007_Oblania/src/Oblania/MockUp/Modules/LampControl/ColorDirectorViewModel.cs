using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.LightContentControl;
using Oblania.MockUp.UI;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

// ReSharper disable once CheckNamespace
namespace Oblania.MockUp.Modules.LampControl
{
    // The screen's services, as the program's types: the message is MessageDefinitions', the
    // content browser's factory is the dialog service, the lamp service is the shared ControlContext and the
    // device control is the installation's AppContext.
    using ContentMessages = global::MessageDefinitions;
    using IContentService = global::IDialogService2;
    using ILampService = global::ControlContext;
    using IDeviceControl = global::AppContext;
    using DelegateCommand = GalaSoft.MvvmLight.Command.RelayCommand<object>;

    /// <summary>
    /// The mode given to the constructor decides which write path each update method takes.
    /// LoadLightContent fills the controls from stored content without writing unless asked, and
    /// SetSceneState swaps in the state that the third party properties edit.
    /// </summary>
    public class ColorDirectorViewModel : ViewModelBase, IColorDirectorViewModel
    {
        #region Fields and Enums

        /// <summary>
        /// Edit has the same value (0) as Device, so content in Edit mode takes every Device
        /// branch. SceneBuilder (4) matches no case in either write switch, so in that mode nothing
        /// is sent to the devices.
        /// </summary>
        public enum ColorDirectorModes
        {
            Device = 0,
            Group = 1,
            Room = 2,
            Zone = 3,
            SceneBuilder = 4,
            // The default mode, in which a chosen preset plays.
            Edit = Device,
        }

        /// <summary>
        /// Assigned only in the constructor in this class. It is passed to the data service when
        /// the browser and each preset view model are built, and it picks the write path in
        /// UpdateDirector and UpdateDirectorWithNewContent.
        /// </summary>
        private ColorDirectorModes _colorDirectorSelection;
        /// <summary>
        /// Used only for registering and unregistering the LightContentMessage handler in Activate
        /// and Deactivate. Both calls pass this instance and the same handler, so they pair up.
        /// </summary>
        private IMessenger _messenger;
        private readonly IContentService _dataService;
        /// <summary>
        /// Shared lamp service: it supplies the preset events and list, saves and deletes presets,
        /// recalls them, switches animation and takes the previewed positions.
        /// </summary>
        private readonly ILampService _lampInterfaceHelperService;
        /// <summary>
        /// Its CommandService sends the previewed content to the current group in both update
        /// methods.
        /// </summary>
        private readonly IDeviceControl _deviceControl;
        private readonly ICommand _showNameEntryCommand;
        private readonly ICommand _setNewBookmarkNameCommand;
        private readonly ICommand _dmxSliderDragCompletedCommand;
        private readonly ICommand _togglePowerCommand;
        private readonly ICommand _selectUserPresetCommand;
        private readonly ICommand _playBookmarkCommand;
        private readonly ICommand _deleteBookmarkCommand;
        /// <summary>
        /// Toggled by TogglePower together with the animation. It says nothing about whether the
        /// lamps are on, which IsOn tracks.
        /// </summary>
        private bool _enabled;
        private bool _isOn;
        private bool _isBusy;
        private bool _isNewBookmarkAdded;
        private bool _isNameEntryOpen;
        /// <summary>
        /// Both this and _isActive must be true for UpdateDirector or UpdateDirectorWithNewContent
        /// to write anything. This class only reads it, so whatever binds the view has to turn it
        /// on.
        /// </summary>
        private bool _allowLampUpdates;
        /// <summary>
        /// Becomes true after UpdateDecoderSceneBuilderState has primed the scene state once.
        /// SetSceneState clears it, so each newly set state is primed again before its first edit.
        /// </summary>
        private bool _busyWithInitialization;
        private bool _canSaveContent;
        private List<Point> _validTriXyPoints;
        private LightContentModuleViewModel _lightContentModuleViewModel;
        private ObservableCollection<ContentDetailViewModel> _predefinedLightContentCategory;
        private ObservableCollection<ContentDetailViewModel> _builtInLightContentCategory;
        private ObservableCollection<LightContent> _sceneLightContentCategory;
        private ContentDetailViewModel _selectedPredefinedPreset;
        /// <summary>
        /// Both start at 100 in the constructor. The intensity is then kept between 1 and the limit
        /// by the ControlIntensity setter.
        /// </summary>
        private int _intensityValue;
        private int _intensityLimit;
        private int _whiteSpectrumValue;
        private int _vibrancyValue;
        /// <summary>
        /// Stays (0,0) until LoadLightContent or a binding sets it. Manual content and new
        /// bookmarks take their x and y values from it.
        /// </summary>
        private Point _selectedXyPoint;
        /// <summary>
        /// False until LoadContentAsync ends. While it is false, intensity changes are stored but
        /// not written; the IntensityLimit setter also clears it for a moment so that clamping
        /// causes no write.
        /// </summary>
        private bool _updatePointOnValueChange;
        private bool _showIntensityHelper;
        /// <summary>
        /// Null until SetSceneState receives a non-null state. Every third party property checks it
        /// before use.
        /// </summary>
        private SceneStateWrapper _sceneState;
        private bool _thirdPartyOutputsEnabled;
        private bool _display16Bit;
        private bool _supportsExpandedGamut;
        /// <summary>
        /// The last content written or loaded. Both update methods compare against it to decide
        /// whether anything changed.
        /// </summary>
        private LightContent _previousContent;
        /// <summary>
        /// Gate for writes and for saving incoming content messages. Activate, Deactivate and
        /// LoadLightContent set it; LoadLightContent clears it while it fills the controls.
        /// </summary>
        private bool _isActive;
        private int _minimumCct;
        private bool _isLoadingScene;
        /// <summary>
        /// Target of every device write. SetCurrentGroup and LoadLightContent replace it, and
        /// writes go to it unchecked.
        /// </summary>
        private Group _currentGroup;
        /// <summary>
        /// Only one white and one saturated source is used at a time, picked by
        /// SupportsExpandedGamut.
        /// </summary>
        private string _whiteDiagramSource = "pack://application:,,,/Oblania.UI;component/Resources/CIE1930WhiteDiagram.png";
        private string _whiteExpandedDiagramSource = "pack://application:,,,/Oblania.UI;component/Resources/CIE1930WhiteExpandedDiagram.png";
        private string _saturatedDiagramSource = "pack://application:,,,/Oblania.UI;component/Resources/CIE1930SaturatedDiagram.png";
        private string _saturatedExpandedDiagramSource = "pack://application:,,,/Oblania.UI;component/Resources/CIE1930SaturatedExpandedDiagram.png";
        /// <summary>
        /// Lower CCT bound used when the white point allows the expanded gamut. The non-expanded
        /// bound is 2000, set directly in SupportsExpandedGamut.
        /// </summary>
        private readonly int _expandedMinimumCct = 1400;
        /// <summary>
        /// 0 is the lamp tab and 1 the third party tab, as SetCurrentGroup picks them. Deactivate
        /// resets it to 0.
        /// </summary>
        private int _selectedTab;

        #endregion //Fields

        #region Events

        /// <summary>
        /// Raised after the current state has been applied to the group's devices.
        /// </summary>
        public event Action StateChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Raises only its own name. SetSceneState raises a change for every property afterwards,
        /// so the dependent third party properties refresh as well.
        /// </summary>
        public SceneStateWrapper SceneState
        {
            get { return _sceneState; }
            set
            {
                _sceneState = value;
                RaisePropertyChanged(() => SceneState);
            }
        }

        /// <summary>
        /// The user preset currently selected in the content browser.
        /// </summary>
        public ContentDetailViewModel SelectedUserPreset
        {
            get { return _selectedPredefinedPreset; }
            set
            {
                _selectedPredefinedPreset = value;
                RaisePropertyChanged(() => SelectedUserPreset);
            }
        }

        /// <summary>The last light content set, as the scene editor reads it (CurrentContent).</summary>
        public LightContent CurrentLightContent
        {
            get { return CurrentContent; }
        }

        /// <summary>
        /// 
        /// This holds the last LightContent that was set, and used to determine which parts of a new LightContent
        /// should change the lamp state.
        /// 
        /// </summary>
        public LightContent CurrentContent
        {
            get { return _previousContent; }
            set
            {
                _previousContent = value;

                // A dimming curve can't be saved as a preset, so saving is disabled for it and
                // enabled for every other type. The setter reads ContentType from the value, so
                // the value must not be null.
                if (CurrentContent.ContentType == LightContent.ContentTypes.DimmingCurve)
                {
                    CanSaveContent = false;
                }
                else
                {
                    CanSaveContent = true;
                }

                RaisePropertyChanged(() => CurrentContent);
            }
        }

        public bool CanSaveContent
        {
            get { return _canSaveContent; }
            set
            {
                _canSaveContent = value;
                RaisePropertyChanged(() => CanSaveContent);
            }
        }

        /// <summary>
        /// Null until the data service call in LoadContentAsync has completed.
        /// </summary>
        public LightContentModuleViewModel LightContentContainerViewModel => _lightContentModuleViewModel;

        public Point SelectedXYPoint
        {
            get { return _selectedXyPoint; }
            set
            {
                _selectedXyPoint = value;
                RaisePropertyChanged(() => SelectedXYPoint);
            }
        }

        public int ControlIntensity
        {
            get { return _intensityValue; }
            set
            {
                // Clamps to the range 1 to IntensityLimit, testing the upper bound first. With a
                // limit of 80, 95 becomes 80 and 0 becomes 1; with a limit of 0, any value above 0
                // becomes 0, because the first branch wins.
                if (value > IntensityLimit)
                    _intensityValue = IntensityLimit;
                else if (value < 1)
                {
                    _intensityValue = 1;
                }
                else
                {
                    _intensityValue = value;
                }

                RaisePropertyChanged(() => ControlIntensity);

                // UpdateDirectorWithNewContent returns a task that isn't awaited here, so the
                // setter returns before the group write has finished.
                if(_updatePointOnValueChange)
                    UpdateDirectorWithNewContent();
            }
        }

        public int IntensityLimit
        {
            get { return _intensityLimit; }
            set
            {
                _intensityLimit = value;
                RaisePropertyChanged(() => IntensityLimit);

                // Lowering the limit under the current intensity pulls the intensity down to it.
                // For example, intensity 90 with a new limit of 60 gives 60 and shows the helper.
                if(ControlIntensity > IntensityLimit)
                {
                    // Cleared so that the clamp inside ControlIntensity doesn't itself write to
                    // the lamps while the limit is being changed.
                    _updatePointOnValueChange = false;
                    ControlIntensity = IntensityLimit;

                    // A limit of 0 clamps silently, without the helper.
                    if(IntensityLimit != 0)
                        ShowIntensityHelper = true;

                    // Restored to true whatever its value was before the clamp.
                    _updatePointOnValueChange = true;
                }
            }
        }

        public bool ShowIntensityHelper
        {
            get { return _showIntensityHelper; }
            set
            {
                _showIntensityHelper = value;
                RaisePropertyChanged(() => ShowIntensityHelper);
            }
        }

        public int ControlWhiteSpectrum
        {
            get { return _whiteSpectrumValue; }
            set
            {
                _whiteSpectrumValue = value;
                RaisePropertyChanged(() => ControlWhiteSpectrum);
            }
        }

        public int ControlVibrancy
        {
            get { return _vibrancyValue; }
            set
            {
                _vibrancyValue = value;
                // White spectrum and vibrancy always add up to 100. Vibrancy 25 gives white
                // spectrum 75, which matches the starting pair set in LoadContentAsync.
                ControlWhiteSpectrum = 100 - _vibrancyValue;
                RaisePropertyChanged(() => ControlVibrancy);
            }
        }

        public int MinimumCCT
        {
            get { return _minimumCct; }
            set
            {
                _minimumCct = value;
                RaisePropertyChanged(() => MinimumCCT);
            }
        }

        public bool IsLoadingScene
        {
            get { return _isLoadingScene; }
            set
            {
                _isLoadingScene = value;
                RaisePropertyChanged(() => IsLoadingScene);
            }
        }

        public bool Display16Bit
        {
            get { return _display16Bit; }
            set
            {
                _display16Bit = value;
                // Passing null tells bindings that every property changed, because the DMX values
                // and maxima depend on the display width.
                RaisePropertyChanged((string)null);
            }
        }

        /// <summary>
        /// These two have no change notification. SupportsExpandedGamut sets them just before it
        /// raises its own change.
        /// </summary>
        public string WhitePickerImageSource { get; set; }

        public string SaturatedPickerImageSource { get; set; }

        /// <summary>
        /// Created in LoadContentAsync. After that only the new-content and deleted-content
        /// handlers change it.
        /// </summary>
        public ObservableCollection<ContentDetailViewModel> UserLightContentCategory
        {
            get { return _predefinedLightContentCategory; }
            set
            {
                _predefinedLightContentCategory = value;
                RaisePropertyChanged(() => UserLightContentCategory);
            }
        }

        public ObservableCollection<ContentDetailViewModel> DisplayedPresets
        {
            get { return _builtInLightContentCategory; }
            set
            {
                _builtInLightContentCategory = value;
                RaisePropertyChanged(() => DisplayedPresets);
            }
        }

        public ObservableCollection<LightContent> AllContents
        {
            get { return _sceneLightContentCategory; }
            set
            {
                _sceneLightContentCategory = value;
                RaisePropertyChanged(() => AllContents);
            }
        }

        public bool IsNameEntryOpen
        {
            get { return _isNameEntryOpen; }
            set
            {
                _isNameEntryOpen = value;
                RaisePropertyChanged(() => IsNameEntryOpen);
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }

            set
            {
                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        public bool IsNewBookmarkAdded
        {
            get { return _isNewBookmarkAdded; }

            set
            {
                _isNewBookmarkAdded = value;
                RaisePropertyChanged(() => IsNewBookmarkAdded);
            }
        }

        public bool IsOn
        {
            get { return _isOn; }

            set
            {
                // Only a real change writes, and it does so with forceUpdate, so switching power
                // sends content even when the colour point is unchanged. MarkPowerOn sets the
                // field directly to avoid this write.
                if (_isOn != value)
                {
                    _isOn = value;
                    RaisePropertyChanged(() => IsOn);
                    UpdateDirector(true);
                }
            }
        }

        public bool IsEnabled
        {
            get { return _enabled; }

            set
            {
                _enabled = value;
                RaisePropertyChanged(() => IsEnabled);
            }
        }

        public bool SupportsExpandedGamut
        {
            get { return _supportsExpandedGamut; }
            set
            {
                _supportsExpandedGamut = value;

                // For example, a white point that GamutHelper accepts gives the expanded diagrams
                // and a minimum CCT of 1400; any other white point gives the standard diagrams and
                // 2000.
                if (_supportsExpandedGamut)
                {
                    WhitePickerImageSource = _whiteExpandedDiagramSource;
                    SaturatedPickerImageSource = _saturatedExpandedDiagramSource;
                    MinimumCCT = _expandedMinimumCct;
                }
                else
                {
                    WhitePickerImageSource = _whiteDiagramSource;
                    SaturatedPickerImageSource = _saturatedDiagramSource;
                    MinimumCCT = 2000;
                }

                RaisePropertyChanged(() => SupportsExpandedGamut);
            }
        }

        public ICommand PlayUserPresetCommand => _playBookmarkCommand;

        public ICommand DeleteUserPresetCommand => _deleteBookmarkCommand;

        public ICommand SelectUserPresetCommand => _selectUserPresetCommand;

        public ICommand TogglePowerCommand => _togglePowerCommand;

        public ICommand ShowNameEntryCommand => _showNameEntryCommand;

        /// <summary>
        /// Runs SetNewBookmarkName with the command parameter converted by ToString.
        /// </summary>
        public ICommand CreateLightContentCommand => _setNewBookmarkNameCommand;

        /// <summary>
        /// Runs UpdateDirector(false). Changing SelectedXYPoint alone writes nothing, so the colour
        /// point reaches the lamps only when this command runs, for example when a drag completes.
        /// </summary>
        public ICommand SelectedXYDeferredUpdateCommand => _dmxSliderDragCompletedCommand;

        /// <summary>
        /// False by default.
        /// </summary>
        public bool AllowLampUpdates
        {
            get { return _allowLampUpdates; }
            set
            {
                _allowLampUpdates = value;
                RaisePropertyChanged(() => AllowLampUpdates);
            }
        }

        public int SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                _selectedTab = value;
                RaisePropertyChanged(() => SelectedTab);
            }
        }

        /// <summary>
        /// When true, every Has* property reports true whenever SceneState is set, every Max*
        /// property returns the full display range, and the DMX values are converted by
        /// ToDisplayValue and ToDeviceValue. It raises no change notification of its own.
        /// </summary>
        public bool DisplayAll3rdPartyAttributes { get; set; } = false;

        #endregion //Properties

        #region Constructor

        /// <summary>
        /// This is the constructor for the ViewModel for the Color Director Page.
        /// </summary>
        public ColorDirectorViewModel(
            IMessenger messenger,
            IContentService dataService,
            Location mainLocation,
            ILampService lampInterfaceHelperService,
            IDeviceControl deviceControl,
            ColorDirectorModes mode = ColorDirectorModes.Device,
            bool thirdPartyOutputsEnabled = true)
        {
            // The mode is fixed here for the life of the instance.
            _colorDirectorSelection = mode;
            _messenger = messenger;
            _dataService = dataService;
            _lampInterfaceHelperService = lampInterfaceHelperService;
            _deviceControl = deviceControl;

            // Power starts on and the display starts at 16 bits. These are set on fields, so no
            // change notifications fire during construction.
            _isOn = true;
            _thirdPartyOutputsEnabled = thirdPartyOutputsEnabled;
            _display16Bit = true;
            _intensityValue = 100;
            _intensityLimit = 100;

            // Each command ignores its parameter except the create command, which calls ToString
            // on it, so a null parameter there throws.
            _showNameEntryCommand = new DelegateCommand(param => ShowNameEntry());
            _setNewBookmarkNameCommand = new DelegateCommand(param => SetNewBookmarkName(param.ToString()));
            _dmxSliderDragCompletedCommand = new DelegateCommand(param => UpdateDirector(false));
            _togglePowerCommand = new DelegateCommand(param => TogglePower());
            _playBookmarkCommand = new DelegateCommand(param => PlayBookmark());
            _deleteBookmarkCommand = new DelegateCommand(param => DeleteBookmark());
            // Typed to ContentDetailViewModel, so the parameter the view passes is the preset
            // itself.
            _selectUserPresetCommand = new RelayCommand<ContentDetailViewModel>(SelectUserPreset);
        }

        #endregion //Constructor

        #region Asynchronous methods and functions used for initialization

        /// <summary>
        /// Called once to hook up the lamp service events and to load the content browser and user presets.
        /// </summary>
        public async Task LoadContentAsync()
        {
            // Handlers are added on each call, so this must run once per instance or every preset
            // event would be handled more than once.
            _lampInterfaceHelperService.OnNewLightContent += UserLightContentCategory_OnNewLightContent;
            _lampInterfaceHelperService.OnLightContentDeleted += UserLightContentCategory_OnLightContentDeleted;
            // Set on the field, so no notification is raised for the closed name entry.
            _isNameEntryOpen = false;

            // The browser view model is built by the data service before any list or control state
            // is reset.
            LightContentModuleViewModel getLightContent = await _dataService.CreateLightContentModuleViewModel(
                _lampInterfaceHelperService,
                _colorDirectorSelection);

            _lightContentModuleViewModel = getLightContent;

            IsEnabled = true;
            // From here CurrentContent is never null, which the DimmingCurve checks and colour
            // point comparisons depend on.
            CurrentContent = new LightContent();
            DisplayedPresets = new ObservableCollection<ContentDetailViewModel>();

            // the bookmarks that will show up in the Content Browser on the left side of Color Director Page
            UserLightContentCategory = new ObservableCollection<ContentDetailViewModel>();
            AllContents = new ObservableCollection<LightContent>();

            // Each stored scene is marked on before its detail view model is built. The list keeps
            // the order the lamp service gives.
            foreach (LightContent scene in _lampInterfaceHelperService.SelectedUserCloudScenes)
            {
                scene.IsOn = true;

                UserLightContentCategory.Add(await _dataService.CreateContentDetailAsync(
                    scene,
                    _lampInterfaceHelperService,
                    _colorDirectorSelection));
            }

            // The gamut is checked against the lamps' white point at load, and again on every
            // Activate.
            SupportsExpandedGamut = GamutHelper.AllowsExpandedGamut(_lampInterfaceHelperService.CieXyWhiteValuePoint);

            _validTriXyPoints = new List<Point>
            {
                new Point(0.6811, 0.3069),
                new Point(0.2559, 0.6001),
                new Point(0.1699, 0.1099)
            };

            // From this point intensity changes are written to the lamps.
            _updatePointOnValueChange = true;

            // initial slider values
            _whiteSpectrumValue = 75;
            // Set on the fields without notification. 75 and 25 keep the rule from ControlVibrancy
            // that the two add up to 100.
            _vibrancyValue = 25;

            _isLoadingScene = false;
            IsBusy = false;
            IsNewBookmarkAdded = false;
            ShowIntensityHelper = false;

            // reset it, so that we don't have things selected that shouldn't be
            SelectedUserPreset = null;
        }

        #endregion //Asynchronous methods and functions used for initialization

        #region Direct methods and functions used for initialization

        /// <summary>
        /// A snapshot of the current controls. ContentType is left at LightContent's default.
        /// UpdateDirector compares this against CurrentContent and the decoder priming applies it.
        /// </summary>
        private LightContent GenerateManualLightContent()
        {
            Point point = SelectedXYPoint;
            return new LightContent
            {
                Intensity = ControlIntensity,
                XValue = point.X,
                YValue = point.Y,
                Title = "Manual Control",
                WhiteSpectrum = ControlWhiteSpectrum,
                IsOn = IsOn
            };
        }

        #endregion //Direct methods and functions used for initialization

        #region Command Methods

        /// <summary>
        /// Inserts the new preset's view model at the index the service supplies, unless a preset
        /// with the same Id is already listed. IsNewBookmarkAdded goes false and then true so that
        /// bindings see a change even when it was already true; it ends true in the duplicate case
        /// as well.
        /// </summary>
        private async void UserLightContentCategory_OnNewLightContent(
            LightContent lightContent, int bookMarkIndex)
        {
            IsNewBookmarkAdded = false;

            // Matches by Id. The delete handler below matches by reference instead.
            var chosenPresetViewModel = UserLightContentCategory.FirstOrDefault(preset => preset.LightContent.Id == lightContent.Id);

            if (chosenPresetViewModel == null)
            {
                UserLightContentCategory.Insert(bookMarkIndex,
                    await _dataService.CreateContentDetailAsync(lightContent, _lampInterfaceHelperService,
                        _colorDirectorSelection));
            }
            IsNewBookmarkAdded = true;
        }

        /// <summary>
        /// While the screen is active, content sent through the messenger is saved as a bookmark
        /// with the second argument true. SetNewBookmarkName passes false.
        /// </summary>
        private async void OnLightContentMessage(ContentMessages.LightContentMessage message)
        {
            if (_isActive)
            {
                await _lampInterfaceHelperService.SaveBookmarkAsync(message.LightContent2, true);
            }
        }

        private void SelectUserPreset(ContentDetailViewModel selectedPreset)
        {
            SelectedUserPreset = selectedPreset;
        }

        /// <summary>
        /// Removes the first listed preset whose LightContent is the same object as the deleted
        /// one. A copy with equal values would not match.
        /// </summary>
        private void UserLightContentCategory_OnLightContentDeleted(LightContent lightContent)
        {
            foreach (ContentDetailViewModel preset in UserLightContentCategory.Where(p => ReferenceEquals(p.LightContent, lightContent)))
            {
                UserLightContentCategory.Remove(preset);
                // Removing an item while the Where query is still enumerating the collection would
                // make the next step throw, so the loop stops after one removal.
                break;
            }
        }

        /// <summary>
        /// Needs a selected preset. The list itself isn't changed here; presets leave it only
        /// through the deleted-content handler.
        /// </summary>
        private async void DeleteBookmark()
        {
            await _lampInterfaceHelperService.DeleteContentAsync(SelectedUserPreset.LightContent);
            SelectedUserPreset = null;
        }

        private void PlayBookmark()
        {
            // Needs a selected preset. The recall goes to the lamp service, and none of this view
            // model's controls change.
            _lampInterfaceHelperService.RecallCustomBookmark(SelectedUserPreset.LightContent);
        }

        private void ShowNameEntry()
        {
            IsNameEntryOpen = true;
        }

        /// <summary>
        /// Flips IsEnabled together with the animation state. IsOn and the lamps' output are not
        /// changed.
        /// </summary>
        private void TogglePower()
        {
            if (IsEnabled)
            {
                _lampInterfaceHelperService.DisableAnimation();
                IsEnabled = false;
            }
            else
            {
                _lampInterfaceHelperService.EnableAnimation();
                IsEnabled = true;
            }

            // Shows the busy cursor for about a second as feedback.
            IsBusyOverride(true);
        }

        /// <summary>
        /// Saves the current manual control state as a new bookmark under the name the user entered.
        /// </summary>
        /// <param name="name">new name to be entered</param>
        private async void SetNewBookmarkName(string name)
        {
            // The entry closes and the added flag is reset before the save is awaited.
            IsNameEntryOpen = false;
            IsNewBookmarkAdded = false;

            // Captures the current xy point, intensity and white spectrum as a private scene. CCT
            // is stored as 0 and both timestamps are set to the same UTC moment.
            var newBookMark = new LightContent
            {
                Title = name,
                XValue = SelectedXYPoint.X,
                YValue = SelectedXYPoint.Y,
                CCT = 0,
                Intensity = ControlIntensity,
                WhiteSpectrum = ControlWhiteSpectrum,
                IsPublic = false,
                ContentType = LightContent.ContentTypes.Scene,
                CreatedAt = DateTime.UtcNow,
                UpdatedAt = DateTime.UtcNow,
                IsActive = true
            };


            // The list isn't updated here; the new preset appears only if the lamp service raises
            // OnNewLightContent for it.
            await _lampInterfaceHelperService.SaveBookmarkAsync(newBookMark, false);
        }

        #endregion //Command Methods

        #region Methods

        #region Initialization

        /// <summary>
        /// Records the group that later writes go to and picks a tab where it can. A group with 3
        /// emitters and no third party outputs gets tab 0; a group with 2 outputs and no emitters
        /// gets tab 1 if third party outputs are enabled; a mixed, empty or null group leaves the
        /// tab as it was.
        /// </summary>
        public void SetCurrentGroup(Group newGroup)
        {
            _currentGroup = newGroup;

            // Set the current tab if we know enough:
            if (newGroup != null)
            {
                // Count() enumerates each descendant sequence in full, and this condition may run
                // up to four such counts.
                if (newGroup.DescendantEmitters.Count() > 0 && newGroup.DescendantThirdPartyOutputs.Count() == 0)
                {
                    SelectedTab = 0;
                    return;
                }
                else if(ThirdPartyOutputsEnabled && newGroup.DescendantThirdPartyOutputs.Count() > 0 && newGroup.DescendantEmitters.Count() == 0)
                {
                    SelectedTab = 1;
                }
            }
        }

        /// <summary>
        /// Opens the write gate, clears the added flag, starts saving messenger content and
        /// refreshes the gamut settings. It must be paired with Deactivate.
        /// </summary>
        public void Activate()
        {
            _isActive = true;

            IsNewBookmarkAdded = false;

            // Registered with this instance and this handler, which is the same pair Deactivate
            // unregisters.
            _messenger.Register<ContentMessages.LightContentMessage>(this, OnLightContentMessage);

            SupportsExpandedGamut = GamutHelper.AllowsExpandedGamut(_lampInterfaceHelperService.CieXyWhiteValuePoint);
        }

        public void Deactivate()
        {
            // After unregistering, incoming content messages are no longer saved, and the tab
            // returns to the lamp tab.
            _messenger.Unregister<ContentMessages.LightContentMessage>(this, OnLightContentMessage);

            SelectedTab = 0;
            _isActive = false;
        }

        /// <summary>
        /// Sets the field and notifies without going through the IsOn setter, so no forced
        /// UpdateDirector write follows.
        /// </summary>
        public void MarkPowerOn()
        {
            _isOn = true;
            RaisePropertyChanged(() => IsOn);
        }

        #endregion //Initialization

        #region Helper Functions

        /// <summary>
        /// convenience method used to raise the StateChanged event
        /// </summary>
        private void OnStateChanged()
        {
            // Handlers are copied to a local first, so a handler removed between the check and the
            // call can't cause a null invocation.
            Action eventHandler = StateChanged;

            if (eventHandler != null)
            {
                eventHandler();
            }
        }

        /// <summary>
        /// Acts only when the busy state actually changes. A second true call while already busy
        /// neither resets the cursor nor starts another timer, so the first timer's tick ends the
        /// busy state.
        /// </summary>
        private void IsBusyOverride(bool setBusy)
        {
            if (setBusy != IsBusy)
            {
                IsBusy = setBusy;
                // The AppStarting cursor covers the whole application until it is reset to null.
                Mouse.OverrideCursor = setBusy ? Cursors.AppStarting : null;

                //if busy true, then automatically reset back to false in 1 second
                if (IsBusy)
                {
                    // The timer runs on the application dispatcher, so its tick, and the reset it
                    // makes, happen on the UI thread about one second later.
                    var dispatcherTimer = new System.Windows.Threading.DispatcherTimer(
                        TimeSpan.FromSeconds(1), DispatcherPriority.Normal, BusyTimerStop, Application.Current.Dispatcher);
                    dispatcherTimer.Start();
                }
            }
        }

        /// <summary>
        /// Ends the busy state and then stops and unhooks the timer, so each timer fires only once.
        /// </summary>
        private void BusyTimerStop(object sender, EventArgs e)
        {
            var timer = sender as DispatcherTimer;
            if (timer != null)
            {
                IsBusyOverride(false);
                timer.Stop();
                timer.Tick -= BusyTimerStop;
            }
        }

        /// <summary>
        /// Loads the given content into the controls for the given group, optionally writing it to the lamps.
        /// </summary>
        /// <param name="group"></param>
        /// <param name="lightContent"></param>
        /// <param name="usePresetData">write the content to the lamps</param>
        /// <param name="forceNewBookmark">reset the intensity limit to full output</param>
        public void LoadLightContent(Group group, LightContent lightContent, bool usePresetData = false, bool forceNewBookmark = false)
        {
            // Writes are gated off while the controls are filled, so the setters below don't send
            // anything to the lamps.
            _isActive = false;
            _currentGroup = group;
            if(forceNewBookmark)
            {
                // Resetting the limit first stops an old, lower limit from clamping the loaded
                // intensity. With a limit of 60 and content intensity 90, the control gets 90 with
                // this flag and 60 without it.
                IntensityLimit = 100;
            }
            SelectedXYPoint = new Point(lightContent.XValue, lightContent.YValue);
            // The cast drops any fraction of the stored intensity.
            ControlIntensity = (int) lightContent.Intensity;
            // Stored white spectrum 60 gives vibrancy 40, which in turn sets ControlWhiteSpectrum
            // back to 60.
            ControlVibrancy = 100 - lightContent.WhiteSpectrum;
            // Set last, so the next UpdateDirector sees an equal colour point and skips the write.
            CurrentContent = lightContent; // set to prevent a duplicate write
            // The gate is reopened whatever its value was before this call.
            _isActive = true;
            
            // Only turn on when and if the user wants it to happen:
            if (usePresetData)
            {
                // The content is previewed at position 0 and the busy cursor is shown.
                _lampInterfaceHelperService.SetCurrentPosition(lightContent, 0);
                IsBusyOverride(true);
            }
        }

        #endregion //Helper Functions

        #region Update Lamp Methods

        /// <summary>
        /// Will write the new light content to the lamp to change the lamp to new state.  
        /// <br />Executes when the power state changes and when the XY point drag completes.
        /// </summary>
        /// <param name="forceUpdate">write even when the color point did not change</param>
        private async void UpdateDirector(bool forceUpdate = false)
        {
            // Writes only while active and while lamp updates are allowed. Otherwise the call does
            // nothing and CurrentContent keeps its old value.
            if (_isActive == true && AllowLampUpdates == true)
            {
                // When the colour point equals CurrentContent's and the call isn't forced, the
                // method returns below, so a drag that ends where it started sends nothing.
                LightContent contentToPreview = GenerateManualLightContent();

                // the slider values never changed
                if (contentToPreview.IsColorPointEqual(CurrentContent) && !forceUpdate)
                {
                    return;
                }

                // Recorded before any write, so a later call compares against this content even if
                // the write fails.
                CurrentContent = contentToPreview;

                IsBusyOverride(true);

                // A colour point change turns the control's power state on. A forced call, made by
                // the IsOn setter, keeps the power state the user chose.
                if (!forceUpdate)
                {
                    MarkPowerOn();
                }
                // Device, Group and Zone set the state, raise StateChanged and send the content.
                // Room also records the group position, and any other mode, SceneBuilder included,
                // sends nothing.
                switch (_colorDirectorSelection)
                {
                    case ColorDirectorModes.Device:
                    case ColorDirectorModes.Group:
                    case ColorDirectorModes.Zone:
                        // The devices' current state is set and StateChanged is raised before the
                        // group write is awaited, so listeners see the new state before it reaches
                        // the lamps.
                        DeviceEntityHelper.SetCurrentState(contentToPreview, _currentGroup);
                        OnStateChanged();
                        await _deviceControl.CommandService.SetGroupContentAsync(_currentGroup, contentToPreview, null, false, 0, 0);
                        break;
                    case ColorDirectorModes.Room:
                        DeviceEntityHelper.SetCurrentState(contentToPreview, _currentGroup);
                        OnStateChanged();
                        await _deviceControl.CommandService.SetGroupContentAsync(_currentGroup, contentToPreview, null, false, 0, 0);
                        // Only the Room path records the group position, at position 0, once the
                        // group write has completed.
                        _lampInterfaceHelperService.SetGroupPosition(_currentGroup, contentToPreview, 0);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// updates director with new position that is created from the current state of the 
        /// ControlIntensity, ControlWhiteSpectrum and the SelectedXYPoint properties of this viewmodel.
        /// </summary>
        private async Task UpdateDirectorWithNewContent()
        {
            // Follows the same gate as UpdateDirector. It runs from the ControlIntensity setter.
            if (_isActive == true && AllowLampUpdates == true)
            {
                LightContent contentToPreview;
                // Built the same way as GenerateManualLightContent.
                contentToPreview = new LightContent();

                contentToPreview.Intensity = ControlIntensity;
                contentToPreview.XValue = SelectedXYPoint.X;
                contentToPreview.YValue = SelectedXYPoint.Y;
                contentToPreview.Title = "Manual Control";
                contentToPreview.WhiteSpectrum = ControlWhiteSpectrum;
                contentToPreview.IsOn = IsOn;

                // With a dimming curve loaded, every intensity change keeps the curve's type,
                // title and content and is written, even if the intensity is unchanged. All four
                // lamp modes take the same path here.
                if (CurrentContent.ContentType == LightContent.ContentTypes.DimmingCurve)
                {
                    contentToPreview.ContentType = LightContent.ContentTypes.DimmingCurve;
                    contentToPreview.Title = CurrentContent.Title;
                    contentToPreview.Content = CurrentContent.Content;
                    CurrentContent = contentToPreview;

                    switch (_colorDirectorSelection)
                    {
                        case ColorDirectorModes.Device:
                        case ColorDirectorModes.Group:
                        case ColorDirectorModes.Room:
                        case ColorDirectorModes.Zone:
                            DeviceEntityHelper.SetCurrentState(contentToPreview, _currentGroup);
                            OnStateChanged();
                            await _deviceControl.CommandService.SetGroupContentAsync(_currentGroup, contentToPreview, null, false, 0, 0);
                            break;
                        default:
                            break;
                    }

                    // The busy cursor is shown only after the write has been awaited.
                    IsBusyOverride(true);
                }
                // If the intensity changed, just write that and leave the rest alone:
                else if (contentToPreview.Intensity != CurrentContent.Intensity)
                {
                    // Only the intensity triggers this branch. A moved colour point with the same
                    // intensity isn't written here, because that is left to UpdateDirector.
                    CurrentContent = contentToPreview;

                    switch (_colorDirectorSelection)
                    {
                        case ColorDirectorModes.Device:
                        case ColorDirectorModes.Group:
                        case ColorDirectorModes.Room:
                        case ColorDirectorModes.Zone:
                            DeviceEntityHelper.SetCurrentState(contentToPreview, _currentGroup);
                            OnStateChanged();
                            await _deviceControl.CommandService.SetGroupContentAsync(_currentGroup, contentToPreview, null, false, 0, 0);
                            break;
                        default:
                            break;
                    }

                    // In this path Room mode doesn't record a group position.
                    IsBusyOverride(true);
                }
            }
        }

        /// <summary>
        /// Applies the manual control state to the group once, so that the scene state holds
        /// the current values before a third party output is edited.
        /// </summary>
        private void UpdateDecoderSceneBuilderState()
        {
            // Runs once per scene state. It applies the manual control state to the current group
            // so that the state holds current values before a third party value is changed.
            if (!_busyWithInitialization)
            {
                // The reference is kept so that a replacement made while applying the state can be
                // detected.
                SceneStateWrapper previousState = SceneState;
                LightContent content = GenerateManualLightContent();
                DeviceEntityHelper.SetCurrentState(content, _currentGroup);
                OnStateChanged();

                // If SceneState now refers to another object, the previous values are copied into
                // it and every binding is refreshed, so edits made before the swap aren't lost.
                if (!ReferenceEquals(SceneState, previousState))
                {
                    SceneState.CopyContentsOfSceneState(previousState);
                    RaisePropertyChanged((string)null);
                }

                // Set even when SceneState wasn't replaced, so later edits skip this step until
                // SetSceneState clears it.
                _busyWithInitialization = true;
            }
        }

        #endregion //Update Lamp Methods

        #region Quick Bind

        /// <summary>
        /// Fixed at construction. SetCurrentGroup picks the third party tab only when this is true.
        /// </summary>
        public bool ThirdPartyOutputsEnabled => _thirdPartyOutputsEnabled;

        public bool HasDMXValueSizeConflict
        {
            get
            {
                // False with no scene state, and not affected by the show-all mode.
                return (SceneState != null && SceneState.HasDMXValueSizeConflict);
            }
        }

        public string DMXValueSizeConflictString
        {
            get
            {
                if (SceneState != null)
                {
                    return (SceneState.DMXValueSizeConflictString);
                }
                return "";
            }
        }

        public bool DoesNotHaveThirdPartyOutputs
        {
            get
            {
                // The inverse of HasThirdPartyOutputs, so it is also true when SceneState is null.
                return !HasThirdPartyOutputs;
            }
        }

        public bool HasThirdPartyOutputs
        {
            get
            {
                // Like the other Has* and Is* properties, this is false without a scene state, and
                // true whenever the state has the attribute or the show-all mode is on.
                return (SceneState != null && (SceneState.HasThirdPartyItems || DisplayAll3rdPartyAttributes));
            }
        }

        public bool Is010VOutput
        {
            get { return SceneState != null && (SceneState.Is010VOutput || DisplayAll3rdPartyAttributes); }
        }

        /// <summary>
        /// True for a contact closure output that isn't a 0-10 V output. In show-all mode both are
        /// true, so this is false.
        /// </summary>
        public bool CCWithout010V
        {
            get { return IsContactClosureOutput && !Is010VOutput; }
        }

        public uint AnalogVoltagePercent
        {
            get
            {
                if (SceneState != null)
                    return SceneState.AnalogVoltagePercent;
                else
                    return default(uint);
            }
            set
            {
                if (SceneState != null)
                {
                    // Every third party setter primes the scene state first, so the value written
                    // is the last change made. With no scene state the value is dropped and no
                    // notification is raised.
                    UpdateDecoderSceneBuilderState();
                    SceneState.AnalogVoltagePercent = value;
                    RaisePropertyChanged(() => AnalogVoltagePercent);
                }
            }
        }

        public bool IsDimmerOutput
        {
            get { return (SceneState != null && (SceneState.IsDimmerOutput || DisplayAll3rdPartyAttributes)); }
        }


        public uint AnalogOutFadeTime
        {
            get
            {
                if (SceneState != null)
                    return SceneState.AnalogOutFadeTime;
                else
                    return default(uint);
            }
            set
            {
                if (SceneState != null)
                {
                    UpdateDecoderSceneBuilderState();
                    SceneState.AnalogOutFadeTime = value;
                    RaisePropertyChanged(() => AnalogOutFadeTime);
                }
            }
        }

        public uint DimmerPercent
        {
            get
            {
                if (SceneState != null)
                    return SceneState.DimmerPercent;
                else
                    return default(uint);
            }
            set
            {
                if (SceneState != null)
                {
                    UpdateDecoderSceneBuilderState();
                    SceneState.DimmerPercent = value;
                    RaisePropertyChanged(() => DimmerPercent);
                }
            }
        }

        public uint DimmerFadeTime
        {
            get
            {
                if (SceneState != null)
                    return SceneState.DimmerFadeTime;
                else
                    return default(uint);
            }
            set
            {
                if (SceneState != null)
                {
                    UpdateDecoderSceneBuilderState();
                    SceneState.DimmerFadeTime = value;
                    RaisePropertyChanged(() => DimmerFadeTime);
                }
            }
        }

        public bool IsContactClosureOutput
        {
            get { return (SceneState != null && (SceneState.IsContactClosureOutput || DisplayAll3rdPartyAttributes)); }
        }

        public bool ContactClosureState
        {
            get { return (SceneState != null && SceneState.ContactClosureState); }
            set
            {
                if (SceneState != null)
                {
                    UpdateDecoderSceneBuilderState();
                    SceneState.ContactClosureState = value;
                    RaisePropertyChanged(() => ContactClosureState);
                }
            }
        }

        /// <summary>
        /// convert raw 16-bit to the data that should go to the slider or GUI elements
        /// </summary>
        /// <param name="value">Original 16-bit value</param>
        /// <param name="maxValue">Maximum value from LampNet data</param>
        /// <returns></returns>
        public ushort ToDisplayValue(ushort value, int maxValue)
        {
            // Converts a device value for display. At 16 bits, a channel whose maximum is 255 is
            // scaled up, so 128 becomes 32640; at 8 bits, a wider channel is divided down with
            // truncation, so 32640 becomes 128 and 300 becomes 1. Channels already at the display
            // width pass through unchanged.
            if (Display16Bit)
            {
                // Scale from 8-bit if applicable:
                if (maxValue == Byte.MaxValue)
                    return (ushort)(value * Byte.MaxValue);
                else
                    return value;
            }
            else
            {
                // Scale to 8-bit if applicable:
                if (maxValue == Byte.MaxValue)
                    return value;
                else
                    return (ushort)(value / Byte.MaxValue);
            }
        }

        /// <summary>
        /// convert displayed data to raw 16-bit
        /// </summary>
        /// <param name="value">Data from slider or text field</param>
        /// <param name="maxValue">Maximum value from LampNet data</param>
        /// <returns></returns>
        public ushort ToDeviceValue(ushort value, int maxValue)
        {
            // The inverse of ToDisplayValue. At 16 bits, 32640 for a channel whose maximum is 255
            // becomes 128; at 8 bits, 128 for a wider channel becomes 32640. Division truncates,
            // so 300 at 16 bits becomes 1 rather than round-tripping.
            if (Display16Bit)
            {
                // Scale to 8-bit if applicable:
                if (maxValue == Byte.MaxValue)
                    return (ushort)(value / Byte.MaxValue);
                else
                    return value;
            }
            else 
            {
                // Scale from 8-bit if applicable:
                if (maxValue == Byte.MaxValue)
                    return value;
                else
                    return (ushort)(value * Byte.MaxValue);
            }
        }

        public int GetMaxDmxValue()
        {
            // 65535 at 16-bit display and 255 at 8-bit display. The show-all mode uses it as every
            // slider's maximum.
            return Display16Bit ? UInt16.MaxValue : Byte.MaxValue;
        }

        public bool IsDMXOut
        {
            get
            {
                return (SceneState != null && (SceneState.IsDMXOut || DisplayAll3rdPartyAttributes));
            }
        }

        public bool HasDMXF
        {
            get
            {
                return (SceneState != null && (SceneState.HasDMXF || DisplayAll3rdPartyAttributes));
            }
        }

        /// <summary>
        /// In show-all mode the slider covers the full display range instead of the channel's own
        /// maximum.
        /// </summary>
        public int MaxDMXF
        {
            get
            {
                if (DisplayAll3rdPartyAttributes)
                    return GetMaxDmxValue();
                else if (SceneState != null)
                    return SceneState.MaxDMXF;
                else
                    return 0;
            }
        }


        public ushort DMXFValue
        {
            get
            {
                // In show-all mode the stored value is scaled to the display width; otherwise it
                // is returned as stored.
                if (DisplayAll3rdPartyAttributes)
                    return ToDisplayValue(SceneState.DMXFValue, SceneState.MaxDMXF);
                else if (SceneState != null)
                    return SceneState.DMXFValue;
                else
                    return 0;
            }
            set
            {
                // In show-all mode the value is converted to the device width and written without
                // priming. A notification is raised in every case, even when no scene state is
                // set.
                if(DisplayAll3rdPartyAttributes)
                    SceneState.DMXFValue = ToDeviceValue(value, SceneState.MaxDMXF);
                else if (SceneState != null)
                {
                    UpdateDecoderSceneBuilderState();
                    SceneState.DMXFValue = value;
                }
                RaisePropertyChanged(() => DMXFValue);
            }
        }

        public bool HasDMXFade
        {
            get
            {
                return (SceneState != null && (SceneState.HasDMXFade || DisplayAll3rdPartyAttributes));
            }
        }

        /// <summary>
        /// Fade values are passed through without 8-bit or 16-bit scaling, and they are not changed
        /// by the show-all mode.
        /// </summary>
        public ushort DMXFadeValue
        {
            get
            {
                if (SceneState != null)
                    return SceneState.DMXFadeValue;
                else
                    return 0;
            }
            set
            {
                if (SceneState != null)
                {
                    UpdateDecoderSceneBuilderState();
                    SceneState.DMXFadeValue = value;
                }
                RaisePropertyChanged(() => DMXFadeValue);
            }
        }

        /// <summary>
        /// Text from the scene state, or empty when there is none.
        /// </summary>
        public string FadeLabel
        {
            get
            {
                if (SceneState != null)
                    return SceneState.FadeLabel;
                else
                    return "";
            }
        }

        public bool HasDMXR
        {
            get { return (SceneState != null && (SceneState.HasDMXR || DisplayAll3rdPartyAttributes)); }
        }

        public int MaxDMXR
        {
            get
            {
                if (DisplayAll3rdPartyAttributes)
                    return GetMaxDmxValue();
                else if (SceneState != null)
                    return SceneState.MaxDMXR;
                else
                    return 0;
            }
        }

        public ushort DMXRValue
        {
            get
            {
                // Follows DMXFValue. In show-all mode at 16 bits, a stored 200 on a channel whose
                // maximum is 255 is shown as 51000.
                if (DisplayAll3rdPartyAttributes)
                    return ToDisplayValue(SceneState.DMXRValue, SceneState.MaxDMXR);
                else if (SceneState != null)
                    return SceneState.DMXRValue;
                else
                    return 0;
            }
            set
            {
                // Follows DMXFValue: show-all converts and skips priming, any other edit primes
                // first, and the notification is always raised.
                if (DisplayAll3rdPartyAttributes)
                    SceneState.DMXRValue = ToDeviceValue(value, SceneState.MaxDMXR);
                else if (SceneState != null)
                {
                    UpdateDecoderSceneBuilderState();
                    SceneState.DMXRValue = value;
                }
                RaisePropertyChanged(() => DMXRValue);
            }
        }

        public bool HasDMXG
        {
            get
            {
                return (SceneState != null && (SceneState.HasDMXG || DisplayAll3rdPartyAttributes));
            }
        }

        public int MaxDMXG
        {
            get
            {
                if (DisplayAll3rdPartyAttributes)
                    return GetMaxDmxValue();
                else if (SceneState != null)
                    return SceneState.MaxDMXG;
                else
                    return 0;
            }
        }

        public ushort DMXGValue
        {
            get
            {
                // Same scaling as DMXRValue, using the MaxDMXG channel maximum.
                if (DisplayAll3rdPartyAttributes)
                    return ToDisplayValue(SceneState.DMXGValue, SceneState.MaxDMXG);
                else if (SceneState != null)
                    return SceneState.DMXGValue;
                else
                    return 0;
            }
            set
            {
                // Same write path as DMXRValue. At 16 bits in show-all mode, 51000 on a channel
                // whose maximum is 255 is stored as 200.
                if (DisplayAll3rdPartyAttributes)
                    SceneState.DMXGValue = ToDeviceValue(value, SceneState.MaxDMXG);
                else if (SceneState != null)
                {
                    UpdateDecoderSceneBuilderState();
                    SceneState.DMXGValue = value;
                }
                RaisePropertyChanged(() => DMXGValue);
            }
        }

        public bool HasDMXB
        {
            get
            {
                return (SceneState != null && (SceneState.HasDMXB || DisplayAll3rdPartyAttributes));
            }
        }

        public int MaxDMXB
        {
            get
            {
                if (DisplayAll3rdPartyAttributes)
                    return GetMaxDmxValue();
                else if (SceneState != null)
                    return SceneState.MaxDMXB;
                else
                    return 0;
            }
        }

        public ushort DMXBValue
        {
            get
            {
                // Same scaling as the other channels, using MaxDMXB. At 8 bits a channel already
                // at 255 passes through unchanged.
                if (DisplayAll3rdPartyAttributes)
                    return ToDisplayValue(SceneState.DMXBValue, SceneState.MaxDMXB);
                else if (SceneState != null)
                    return SceneState.DMXBValue;
                else
                    return 0;
            }
            set
            {
                // Same write path as the other channels: show-all converts, and any other edit
                // primes the state once first.
                if (DisplayAll3rdPartyAttributes)
                    SceneState.DMXBValue = ToDeviceValue(value, SceneState.MaxDMXB);
                else if (SceneState != null)
                {
                    UpdateDecoderSceneBuilderState();
                    SceneState.DMXBValue = value;
                }
                RaisePropertyChanged(() => DMXBValue);
            }
        }

        public bool HasDMXA
        {
            get
            {
                return (SceneState != null && (SceneState.HasDMXA || DisplayAll3rdPartyAttributes));
            }
        }

        public int MaxDMXA
        {
            get
            {
                if (DisplayAll3rdPartyAttributes)
                    return GetMaxDmxValue();
                else if (SceneState != null)
                    return SceneState.MaxDMXA;
                else
                    return 0;
            }
        }

        public ushort DMXAValue
        {
            get
            {
                // Same scaling pattern, using MaxDMXA.
                if (DisplayAll3rdPartyAttributes)
                    return ToDisplayValue(SceneState.DMXAValue, SceneState.MaxDMXA);
                else if (SceneState != null)
                    return SceneState.DMXAValue;
                else
                    return 0;
            }
            set
            {
                // Same write path as the other channels.
                if (DisplayAll3rdPartyAttributes)
                    SceneState.DMXAValue = ToDeviceValue(value, SceneState.MaxDMXA);
                else if (SceneState != null)
                {
                    UpdateDecoderSceneBuilderState();
                    SceneState.DMXAValue = value;
                }
                RaisePropertyChanged(() => DMXAValue);
            }
        }

        public bool HasDMXW
        {
            get
            {
                return (SceneState != null && (SceneState.HasDMXW || DisplayAll3rdPartyAttributes));
            }
        }

        public int MaxDMXW
        {
            get
            {
                if (DisplayAll3rdPartyAttributes)
                    return GetMaxDmxValue();
                else if (SceneState != null)
                    return SceneState.MaxDMXW;
                else
                    return 0;
            }
        }

        public ushort DMXWValue
        {
            get
            {
                // Same scaling pattern, using MaxDMXW.
                if (DisplayAll3rdPartyAttributes)
                    return ToDisplayValue(SceneState.DMXWValue, SceneState.MaxDMXW);
                else if (SceneState != null)
                    return SceneState.DMXWValue;
                else
                    return 0;
            }
            set
            {
                // Same write path as the other channels.
                if (DisplayAll3rdPartyAttributes)
                    SceneState.DMXWValue = ToDeviceValue(value, SceneState.MaxDMXW);
                else if (SceneState != null)
                {
                    UpdateDecoderSceneBuilderState();
                    SceneState.DMXWValue = value;
                }
                RaisePropertyChanged(() => DMXWValue);
            }
        }

        public bool HasDMXX
        {
            get
            {
                return SceneState != null && (SceneState.HasDMXX || DisplayAll3rdPartyAttributes);
            }
        }

        /// <summary>
        /// Uses early returns, but gives the same result as the other Max* properties: the full
        /// range in show-all mode, else the channel maximum, else 0.
        /// </summary>
        public int MaxDMXX
        {
            get
            {
                if(DisplayAll3rdPartyAttributes)
                    return GetMaxDmxValue();
                
                if (SceneState != null)
                    return SceneState.MaxDMXX;
                
                return 0;

            }
        }

        public ushort DMXXValue
        {
            get
            {
                // Same scaling pattern, using MaxDMXX.
                if (DisplayAll3rdPartyAttributes)
                    return ToDisplayValue(SceneState.DMXXValue, SceneState.MaxDMXX);
                else if (SceneState != null)
                    return SceneState.DMXXValue;
                else
                    return 0;
            }

            set
            {
                // Same write path as the other channels.
                if (DisplayAll3rdPartyAttributes)
                    SceneState.DMXXValue = ToDeviceValue(value, SceneState.MaxDMXX);
                else if (SceneState != null)
                {
                    UpdateDecoderSceneBuilderState();
                    SceneState.DMXXValue = value;
                }
                RaisePropertyChanged(() => DMXXValue);
            }
        }

        public bool HasDMXY
        {
            get { return SceneState != null && (SceneState.HasDMXY || DisplayAll3rdPartyAttributes); }
        }

        public int MaxDMXY
        {
            get
            {
                if (DisplayAll3rdPartyAttributes)
                    return GetMaxDmxValue();
                else if (SceneState != null)
                    return SceneState.MaxDMXY;
                else
                    return 0;
            }
        }

        public ushort DMXYValue
        {
            get
            {
                // Same scaling pattern, using MaxDMXY.
                if (DisplayAll3rdPartyAttributes)
                    return ToDisplayValue(SceneState.DMXYValue, SceneState.MaxDMXY);
                else if (SceneState != null)
                    return SceneState.DMXYValue;
                else
                    return 0;
            }

            set
            {
                // Same write path as the other channels.
                if (DisplayAll3rdPartyAttributes)
                    SceneState.DMXYValue = ToDeviceValue(value, SceneState.MaxDMXY);
                else if (SceneState != null)
                {
                    UpdateDecoderSceneBuilderState();
                    SceneState.DMXYValue = value;
                }
                RaisePropertyChanged(() => DMXYValue);
            }
        }

        public bool HasDMXV
        {
            get
            {
                return SceneState != null && (SceneState.HasDMXV || DisplayAll3rdPartyAttributes);
            }
        }

        public int MaxDMXV
        {
            get
            {
                if (DisplayAll3rdPartyAttributes)
                    return GetMaxDmxValue();
                else if (SceneState != null)
                    return SceneState.MaxDMXV;
                else
                    return 0;
            }
        }

        public ushort DMXVValue
        {
            get
            {
                // Same scaling pattern, using MaxDMXV.
                if (DisplayAll3rdPartyAttributes)
                    return ToDisplayValue(SceneState.DMXVValue, SceneState.MaxDMXV);
                else if (SceneState != null)
                    return SceneState.DMXVValue;
                else
                    return 0;
            }
            set
            {
                // Same write path as the other channels.
                if (DisplayAll3rdPartyAttributes)
                    SceneState.DMXVValue = ToDeviceValue(value, SceneState.MaxDMXV);
                else if (SceneState != null)
                {
                    UpdateDecoderSceneBuilderState();
                    SceneState.DMXVValue = value;
                }

                RaisePropertyChanged(() => DMXVValue);
            }
        }

        public bool HasDMXCCT
        {
            get
            {
                return (SceneState != null && (SceneState.HasDMXCCT || DisplayAll3rdPartyAttributes));
            }
        }

        public int MaxDMXCCT
        {
            get
            {
                if (DisplayAll3rdPartyAttributes)
                    return GetMaxDmxValue();
                else if (SceneState != null)
                    return SceneState.MaxDMXCCT;
                else
                    return 0;
            }
        }

        public ushort DMXCCTValue
        {
            get
            {
                // Same scaling pattern, using MaxDMXCCT.
                if (DisplayAll3rdPartyAttributes)
                    return ToDisplayValue(SceneState.DMXCCTValue, SceneState.MaxDMXCCT);
                else if (SceneState != null)
                    return SceneState.DMXCCTValue;
                else
                    return 0;
            }
            set
            {
                // Same write path as the other channels.
                if (DisplayAll3rdPartyAttributes)
                    SceneState.DMXCCTValue = ToDeviceValue(value, SceneState.MaxDMXCCT);
                else if (SceneState != null)
                {
                    UpdateDecoderSceneBuilderState();
                    SceneState.DMXCCTValue = value;
                }
                RaisePropertyChanged(() => DMXCCTValue);
            }
        }

        public bool HasDMXDuv
        {
            get
            {
                return (SceneState != null && (SceneState.HasDMXDuv || DisplayAll3rdPartyAttributes));
            }
        }

        public int MaxDMXDuv
        {
            get
            {
                if (DisplayAll3rdPartyAttributes)
                    return GetMaxDmxValue();
                else if (SceneState != null)
                    return SceneState.MaxDMXDuv;
                else
                    return 0;
            }
        }

        public ushort DMXDuvValue
        {
            get
            {
                // Same scaling pattern, using MaxDMXDuv.
                if (DisplayAll3rdPartyAttributes)
                    return ToDisplayValue(SceneState.DMXDuvValue, SceneState.MaxDMXDuv);
                else if (SceneState != null)
                    return SceneState.DMXDuvValue;
                else
                    return 0;
            }
            set
            {
                // Same write path as the other channels.
                if (DisplayAll3rdPartyAttributes)
                    SceneState.DMXDuvValue = ToDeviceValue(value, SceneState.MaxDMXDuv);
                else if (SceneState != null)
                {
                    UpdateDecoderSceneBuilderState();
                    SceneState.DMXDuvValue = value;
                }
                RaisePropertyChanged(() => DMXDuvValue);
            }
        }

        public bool HasDMXI
        {
            get
            {
                return (SceneState != null && (SceneState.HasDMXI || DisplayAll3rdPartyAttributes));
            }
        }

        public int MaxDMXI
        {
            get
            {
                if (DisplayAll3rdPartyAttributes)
                    return GetMaxDmxValue();
                else if (SceneState != null)
                    return SceneState.MaxDMXI;
                else
                    return 0;
            }
        }

        public ushort DMXIValue
        {
            get
            {
                // Same scaling pattern, using MaxDMXI.
                if (DisplayAll3rdPartyAttributes)
                    return ToDisplayValue(SceneState.DMXIValue, SceneState.MaxDMXI);
                else if (SceneState != null)
                    return SceneState.DMXIValue;
                else
                    return 0;
            }
            set
            {
                // Same write path as the other channels.
                if (DisplayAll3rdPartyAttributes)
                    SceneState.DMXIValue = ToDeviceValue(value, SceneState.MaxDMXI);
                else if (SceneState != null)
                {
                    UpdateDecoderSceneBuilderState();
                    SceneState.DMXIValue = value;
                }
                RaisePropertyChanged(() => DMXIValue);
            }
        }

        public bool HasDMXMasterI
        {
            get { return (SceneState != null && (SceneState.HasDMXMasterI || DisplayAll3rdPartyAttributes)); }
        }

        /// <summary>
        /// A null state is ignored, so the current one stays. A new state is primed again before
        /// its first edit, and the change for every property refreshes all of the third party
        /// bindings.
        /// </summary>
        public void SetSceneState(SceneStateWrapper sceneState)
        {
            if (sceneState == null)
                return;

            SceneState = sceneState;
            _busyWithInitialization = false;
            RaisePropertyChanged((string)null);
        }

        #endregion //Quick Bind

        #endregion //Methods
    }
}

/// <summary>
/// The colour director's calls on the shared lighting state: the user's presets (bookmarks) and their events, the
/// lamps' white point, the colour animation and the previewed positions.
/// </summary>
public partial interface ControlContext
{
    /// <summary>
    /// Carries the new content and the index where the director inserts it in its preset list.
    /// </summary>
    event Action<LightContent, int> OnNewLightContent;

    /// <summary>
    /// Carries the deleted content. The director removes the list entry that refers to that same
    /// object.
    /// </summary>
    event Action<LightContent> OnLightContentDeleted;

    /// <summary>
    /// Read once in LoadContentAsync, where each scene is marked on and given a detail view model.
    /// </summary>
    IEnumerable<LightContent> SelectedUserCloudScenes { get; }

    /// <summary>
    /// Passed to GamutHelper to decide between the expanded and the standard diagrams and minimum
    /// CCT.
    /// </summary>
    Point CieXyWhiteValuePoint { get; }

    void RecallCustomBookmark(LightContent content);

    void DisableAnimation();

    void EnableAnimation();

    /// <summary>
    /// The director always passes position 0.
    /// </summary>
    void SetCurrentPosition(LightContent content, int position);

    /// <summary>
    /// Called only in Room mode, after the group write, with position 0.
    /// </summary>
    void SetGroupPosition(Group group, LightContent content, int position);
}

/// <summary>
/// The colour director's preview writes a group's content through the installation's light control.
/// </summary>
public partial interface AppContext
{
    /// <summary>
    /// Its SetGroupContentAsync sends previewed content to a group. The director always passes null
    /// and false and zeros for the last four arguments.
    /// </summary>
    ILightControl CommandService { get; }
}
