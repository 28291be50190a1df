/*
 * Backs the editor for one analog IO fixture on a satellite. It holds the port hardware choices,
 * the chosen analog profile and its options, and turns them into lists for the UI and into an
 * AnalogIoConfiguration. The constructor fills the keypad list and the override flags.
 * UpdateTriggerSetup and AddTriggersAsync fill the trigger selectors, RefreshSummariesAsync
 * rebuilds the port summary list from Voltage and AnalogProfile, and UpdatePortConfigurationView
 * picks which panel the view shows. Trigger selectors made during setup, and every port summary,
 * come from the IDialogService2 factory through the extension methods at the end.
 * CreateConfiguration builds a new configuration, while SaveToConfiguration writes the current
 * state, triggers and checked tree groups into an existing one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Controller.Controller;
using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.UI;
using KeypadButtonType = Oblania.Data.Entities.EnumKeypadButtonType;

namespace Oblania.MockUp.Modules.SatelliteControl.AnalogIO
{
    using AnalogVoltage = Oblania.Data.Entities.eAioHardwareConfiguration;
    using AnalogIoDirection = Oblania.Data.Entities.eIoDirection;
    using SinkOrSourceMode = Oblania.Data.Entities.eSinkOrSourceMode;
    using OpenClosedMode = Oblania.Data.Entities.eOpenOrClosedMode;
    using Utilities = Oblania.Data.Utilities;
    /// <summary>
    /// Implements IViewModel, but InitializeAsync does no work, so all setup happens in the
    /// constructor and in the calls the owner makes afterwards.
    /// </summary>
    public class AIOFixtureViewModel : ViewModelBase, IViewModel
    {
        /// <summary>
        /// Upper bound, in seconds, that the WaitTimeSec setter clamps to, so a value of 500 is
        /// stored as 300.
        /// </summary>
        private const int PUSH_BUTTON_WAIT_TIME_MAX = 300;
        private const int PUSH_BUTTON_WAIT_TIME_MIN = 0;

        private ControlContext _controlContext;
        /// <summary>
        /// The satellite this fixture belongs to. Its Location supplies the keypads, scenes,
        /// groupings and the one-port rule, and it is stored on every configuration this class
        /// writes.
        /// </summary>
        private Satellite _bucket;

        /// <summary>
        /// One entry per hardware port the fixture uses. The count sets the number of triggers and
        /// NumberOfPorts, and each PortIndex feeds the port numbering.
        /// </summary>
        private ObservableCollection<PortViewModel> _portViewModels;
        /// <summary>
        /// Rebuilt from scratch by RefreshSummariesAsync, one entry per line of the summary panel.
        /// </summary>
        private ObservableCollection<PortSummaryViewModel> _portSummaries;

        // AIO voltage range defined by end user
        private AnalogVoltage _voltage;

        // Indicates the mode of operation in AIO
        private AnalogIoDirection _ioDirection;

        /// <summary>
        /// Drives most derived values: directions, headers, summaries, the visible panel, the fade
        /// options and whether triggers are built.
        /// </summary>
        private AnalogProfile _analogProfile;
        private SinkOrSourceMode _sinkOrSourceMode;
        private OpenClosedMode _openOrClosedMode;

        private readonly IDialogService2 _dialogService;
        private readonly KeypadButtonContext _keypadButtonContext;

        /// <summary>
        /// UpdateTriggerSetup sets this to 0 whenever at least one trigger selector exists.
        /// </summary>
        private int _selectedTriggerIndex;

        /// <summary>
        /// Both adding methods skip trigger numbers that are already present, so each number
        /// appears once in this list. The list is passed to Utilities.Sort by trigger number on
        /// every read of TriggerSelectorViewModels.
        /// </summary>
        private ObservableCollection<AnalogIoTriggerSelectorViewModel> _triggerSelectorViewModels;

        private AnalogIoTriggerSelectorViewModel _selectedTrigger;

        /// <summary>
        /// Source of SelectedTargets; only adders that have a target selected contribute.
        /// </summary>
        private ObservableCollection<GroupAdderViewModel> _groupAdders;

        /// <summary>
        /// Set by UpdatePortConfigurationView to choose which configuration panel is shown.
        /// </summary>
        private PortConfigurationViewType _portConfigurationViewType;

        // Property to configure wait time for a fixture as per the Push Button Control Configuration.
        private uint _waitTimeSec;

        /// <summary>
        /// Fade times are accepted only in the range 0 to 6000. A larger value leaves the stored
        /// time unchanged.
        /// </summary>
        private uint _onFadeTime;
        private uint _offFadeTime;

        private string _name;

        private bool _brightnessOverrideAllowedDummy;

        /// <summary>
        /// Passed to every trigger selector, and used to announce group changes after ganged output
        /// groupings are deleted.
        /// </summary>
        private IMessenger _msgr;

        private bool _brightnessOverrideEnabled;

        /// <summary>
        /// Holds the last result of BrightnessOverrideAllowedUpdate; the getter recomputes it on
        /// every read.
        /// </summary>
        private bool _brightnessOverrideAllowed;

        private bool _alwaysApplyEnabled;

        /// <summary>
        /// Holds the last result of AlwaysApplyAllowedUpdate; the getter recomputes it on every
        /// read.
        /// </summary>
        private bool _alwaysApplyAllowed;

        /// <summary>
        /// Keypads offered for linking, filtered in the constructor by the location's port rule.
        /// </summary>
        private ObservableCollection<Keypad> _availableKeypads;

        private Keypad _selectedKeypad;
        private KeypadButton _selectedKeypadButton;

        /// <summary>
        /// Defaults to 50 and is written to OccOnIntensity on save.
        /// </summary>
        private ushort _occSensorOnIntensity;

        /// <summary>
        /// Percent value, default 100, that ADRScaleFactor also reads and writes as a fraction.
        /// </summary>
        private double _onIntensity;

        private double _offIntensity;

        private bool _suppressUpdates;

        /// <summary>
        /// Tree of groups whose checked items SaveToConfiguration turns into master group targets
        /// or per-group configurations. When it is null, no groups are saved.
        /// </summary>
        private FilterableTreeViewModel _filterTree;

        /// <summary>
        /// Last value computed by ShowGangedOutputConfig, kept so its getter can tell when the
        /// value has changed.
        /// </summary>
        private bool _showGangedOutputConfig;

        // Ganged Output on/off voltage.
        public GangedOutputViewModel _gangedOutputVM;

        /// <summary>
        /// Backing value for DisplayOccSensorButtonSelection, set from the AnalogProfile setter.
        /// </summary>
        private bool _displayOccSensorButtonSelection;

        public AIOFixtureViewModel(
            IMessenger msgr,
            ControlContext controlContext,
            IDialogService2 dialogService,
            Satellite bucket,
            KeypadButtonContext keypadButtonContext,
            PortConfigurationViewModel portConfigVM)
        {
            _name = "";
            _bucket = bucket;
            _msgr = msgr;
            _controlContext = controlContext;
            _dialogService = dialogService;
            _keypadButtonContext = keypadButtonContext;

            // The default intensities are written to the fields directly, so no change events fire
            // during construction.
            _occSensorOnIntensity = 50;
            _onIntensity = 100;
            _offIntensity = 0;

            PortViewModels = new ObservableCollection<PortViewModel>();

            PortSummaries = new ObservableCollection<PortSummaryViewModel>();

            TriggerSelectorViewModels = new ObservableCollection<AnalogIoTriggerSelectorViewModel>();

            GroupAdders = new ObservableCollection<GroupAdderViewModel>();

            _gangedOutputVM = new GangedOutputViewModel();

            AvailableKeypads = new ObservableCollection<Keypad>();
            // On a one-port location, the list offers provisioned keypads in the Primary, Cascaded
            // or None link state, virtual ones included.
            if (LocationRules.IsOnePort(bucket.Location))
            {
                foreach (var keypad in _bucket.Location.Keypads.Where(keypad => keypad.IsProvisioned &&
                                                                                (keypad.LinkState == Keypad.KeypadLinkState.Primary ||
                                                                                 keypad.LinkState == Keypad.KeypadLinkState.Cascaded ||
                                                                                 keypad.LinkState == Keypad.KeypadLinkState.None)))
                {
                    AvailableKeypads.Add(keypad);
                }
            }
            else
            {
                // On other locations a keypad must also be non-virtual, be in the Primary or None
                // link state only, and have at least one Push button. A Cascaded keypad, or one
                // with no Push button, is left out.
                foreach (var keypad2 in _bucket.Location.Keypads.Where(keypad2 => keypad2.IsProvisioned &&
                                                                                  !keypad2.IsVirtual &&
                                                                                  (keypad2.LinkState == Keypad.KeypadLinkState.Primary || keypad2.LinkState == Keypad.KeypadLinkState.None) &&
                                                                                  keypad2.Buttons.Where(btn => btn.ButtonType == KeypadButtonType.Push).Any()))
                {
                    AvailableKeypads.Add(keypad2);
                }
            }

            // Both options are offered only when the satellite supports analog IO, and they always
            // start switched off either way.
            if (LocationRules.SupportsAnalogIo(_controlContext.Satellite))
            {
                BrightnessOverrideAllowed = true;
                BrightnessOverrideEnabled = false;

                AlwaysApplyAllowed = true;
                AlwaysApplyEnabled = false;
            }
            else
            {
                BrightnessOverrideAllowed = false;
                BrightnessOverrideEnabled = false;

                AlwaysApplyAllowed = false;
                AlwaysApplyEnabled = false;
            }
        }

        /// <summary>
        /// Present to satisfy IViewModel. It does nothing, so the view model can be used straight
        /// after construction.
        /// </summary>
        public async Task InitializeAsync()
        {
        }

        public int SelectedTriggerIndex
        {
            get { return _selectedTriggerIndex; }
            set
            {
                _selectedTriggerIndex = value;
                RaisePropertyChanged(() => SelectedTriggerIndex);
            }
        }

        public ObservableCollection<PortSummaryViewModel> PortSummaries
        {
            get { return _portSummaries; }
            set
            {
                _portSummaries = value;
                RaisePropertyChanged(() => PortSummaries);
            }
        }

        public bool IsSummaryVisible
        {
            // Always true, whatever the profile or port state.
            get { return true; }
        }

        public ObservableCollection<PortViewModel> PortViewModels
        {
            get { return _portViewModels; }
            set
            {
                _portViewModels = value;
                RaisePropertyChanged(() => PortViewModels);
            }
        }

        /// <summary>
        /// Builds a new list on every read from the group adders that have a target selected, in
        /// adder order. With three adders of which one has no selection, the list holds two
        /// targets.
        /// </summary>
        public List<ContentTarget> SelectedTargets
        {
            get
            {
                var tagTargetList = new List<ContentTarget>();
                foreach (var groupAdderVm in GroupAdders)
                {
                    if (groupAdderVm.SelectedTarget != null)
                    {
                        // SelectedTarget is cast to ContentTarget, so it must hold one.
                        tagTargetList.Add((ContentTarget) groupAdderVm.SelectedTarget);
                    }
                }
                return tagTargetList;
            }
        }

        public ObservableCollection<AnalogIoTriggerSelectorViewModel> TriggerSelectorViewModels
        {
            get
            {
                // Sorting on every read keeps FirstOrDefault, as the setup methods use it,
                // pointing at the lowest trigger number, which is normally the Default trigger 0.
                Utilities.Sort(_triggerSelectorViewModels, viewModel => viewModel.TriggerNumber);
                return _triggerSelectorViewModels;
            }
            set
            {
                _triggerSelectorViewModels = value;
                RaisePropertyChanged(() => TriggerSelectorViewModels);
            }
        }

        public AnalogIoTriggerSelectorViewModel SelectedTrigger
        {
            get { return _selectedTrigger; }
            set
            {
                // The order matters. The old trigger's scene builder is disconnected while
                // _selectedTrigger still points to it, and only after the swap is the new one
                // completed and refreshed.
                SetSceneBuilderState(false);
                _selectedTrigger = value;
                SetSceneBuilderState(true);
                if (_selectedTrigger != null)
                {
                    // Brings the new trigger's output assignment tree selection in line with that
                    // trigger.
                    _selectedTrigger.OutputAssignmentViewModel.SyncTreeSelection();
                }
                RaisePropertyChanged(() => SelectedTrigger);
            }
        }

        public ObservableCollection<GroupAdderViewModel> GroupAdders
        {
            get { return _groupAdders; }
            set
            {
                _groupAdders = value;
                RaisePropertyChanged(() => GroupAdders);
            }
        }

        public FilterableTreeViewModel FilterTree
        {
            get { return _filterTree; }
            set
            {
                _filterTree = value;
                RaisePropertyChanged(() => FilterTree);
            }
        }

        /// <summary>
        /// Chooses which summary builder RefreshSummariesAsync uses and feeds every header.
        /// Changing it does not refresh the summaries by itself.
        /// </summary>
        public AnalogVoltage Voltage
        {
            get { return _voltage; }
            set
            {
                _voltage = value;
                RaisePropertyChanged(() => Voltage);
            }
        }

        /// <summary>
        /// The Output direction cuts short trigger setup, the directions text and the choice of
        /// view.
        /// </summary>
        public AnalogIoDirection IODirection
        {
            get { return _ioDirection; }
            set
            {
                _ioDirection = value;
                RaisePropertyChanged(() => IODirection);
            }
        }

        public AnalogProfile AnalogProfile
        {
            get { return _analogProfile;}
            set
            {
                _analogProfile = value;
                // The keypad button picker is shown only for an occupancy profile linked to a
                // keypad on a one-port location.
                if (_analogProfile == AnalogProfile.OccupancyModeLinkedToKeypad && LocationRules.IsOnePort(_bucket.Location))
                {
                    DisplayOccSensorButtonSelection = true;
                    // Raised here because the DisplayOccSensorButtonSelection setter does not
                    // raise its own change.
                    RaisePropertyChanged(() => DisplayOccSensorButtonSelection);
                }
                else
                {
                    DisplayOccSensorButtonSelection = false;
                    RaisePropertyChanged(() => DisplayOccSensorButtonSelection);
                }
                RaisePropertyChanged(() => AnalogProfile);
            }
        }

        public bool DisplayOccSensorButtonSelection
        {
            get { return _displayOccSensorButtonSelection; }
            set
            {
                _displayOccSensorButtonSelection = value;
            }
        }

        public SinkOrSourceMode SinkOrSourceMode
        {
            get { return _sinkOrSourceMode; }
            set
            {
                _sinkOrSourceMode = value;
                RaisePropertyChanged(() => SinkOrSourceMode);
            }
        }

        public OpenClosedMode OpenOrClosedMode
        {
            get { return _openOrClosedMode; }
            set
            {
                _openOrClosedMode = value;
                RaisePropertyChanged(() => OpenOrClosedMode);
            }
        }

        public PortConfigurationViewType PortConfigurationViewType
        {
            get { return _portConfigurationViewType; }
            set
            {
                _portConfigurationViewType = value;
                RaisePropertyChanged(() => PortConfigurationViewType);
            }
        }

        public uint WaitTimeSec
        {
            get { return _waitTimeSec; }

            set
            {
                // Clamps instead of rejecting, so 450 becomes 300.
                if (value > PUSH_BUTTON_WAIT_TIME_MAX)
                {
                    value = PUSH_BUTTON_WAIT_TIME_MAX;
                }
                else if (value < PUSH_BUTTON_WAIT_TIME_MIN)
                {
                    value = PUSH_BUTTON_WAIT_TIME_MIN;
                }
                _waitTimeSec = value;
                RaisePropertyChanged(() => WaitTimeSec);
            }
        }

        public string Directions
        {
            get { return GetDirections(); }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged(() => Name);
            }
        }

        //Indicates the type of Port as per the Analog Profile.
        public string PortTypeName
        {
            get
            {
                // The two keypad-linked sensor profiles name the sensor. Every other profile falls
                // back to the description of the voltage enum.
                if (_analogProfile == AnalogProfile.OccupancyModeLinkedToKeypad)
                {
                    return "Occupancy Sensor";
                }
                if (_analogProfile == AnalogProfile.VacancyModeLinkedToKeypad)
                {
                    return "Vacancy Sensor";
                }
                return EnumDescriptionConverter.GetDescription(Voltage);
            }
        }

        public bool BrightnessOverrideEnabled
        {
            get { return _brightnessOverrideEnabled; }
            set
            {
                _brightnessOverrideEnabled = value;
                RaisePropertyChanged(() => BrightnessOverrideEnabled);
            }
        }

        public bool ShowOptions
        {
            // Options and the off-fade setting are never shown together, because both follow
            // IsMasterIntensityProfile, one of them negated.
            get { return IsMasterIntensityProfile() == false; }
        }

        public bool ShowGangedOutputConfig
        {
            get
            {
                // The getter itself raises the change when the computed value differs from the
                // last one, so the view is told even though no setter runs. This happens only when
                // something reads the property.
                bool old = _showGangedOutputConfig;
                // True only for the two ganged output profiles.
                _showGangedOutputConfig = this.AnalogProfile == AnalogProfile.GangedOutput ||
                                 this.AnalogProfile == AnalogProfile.GangedOutputPlusOblaniaPowerPack;

                if (old != _showGangedOutputConfig)
                {
                    RaisePropertyChanged(() => ShowGangedOutputConfig);
                }

                return _showGangedOutputConfig;
            }
        }

        public uint OnFadeTime
        {
            get { return _onFadeTime; }
            set
            {
                // A value above 6000 is dropped and the old value kept, but the change is still
                // raised, so a bound field shows the stored value again. Setting 7000 over 1500
                // leaves 1500.
                if (value >= 0 && value <= 6000)
                {
                    _onFadeTime = value;
                }

                RaisePropertyChanged(() => OnFadeTime);
            }
        }

        public uint OffFadeTime
        {
            get { return _offFadeTime; }

            set
            {
                // Follows the same 0 to 6000 rule as OnFadeTime.
                if (value >= 0 && value <= 6000)
                {
                    _offFadeTime = value;
                }
                RaisePropertyChanged(() => OffFadeTime);
            }
        }

        public bool ShowOffFadeConfig
        {
            // The off fade applies to both master intensity profiles; the on fade applies only to
            // the on/off one.
            get { return IsMasterIntensityProfile(); }
        }

        public bool ShowOnFadeConfig
        {
            get { return AnalogProfile == AnalogProfile.MasterBrightnessOnOff; }
        }

        /// <summary> When true, the brightness override control is visible. </summary>
        public bool BrightnessOverrideAllowed
        {
            get
            {
                // Every read overwrites the stored value with the current rules, so a value given
                // to the setter lasts only until the next read.
                _brightnessOverrideAllowed = BrightnessOverrideAllowedUpdate();
                return _brightnessOverrideAllowed;
            }
            set
            {
                _brightnessOverrideAllowed = value;
                RaisePropertyChanged(() => BrightnessOverrideAllowed);
            }
        }

        public string BrightnessOverrideMessage
        {
            get
            {
                // The checks run in order: firmware support first, then whether the profile
                // changes brightness at all, then which of the two effects it has.
                if (!LocationRules.SupportsAnalogIo(_controlContext.Satellite))
                {
                    return "Perform a firmware update in Tech Tool to enable this option.";
                }
                if (!AnalogProfileRules.ProfileSupportsBrightnessOverride(IODirection, AnalogProfile))
                {
                    return "The selected profile does not change brightness.";
                }
                return AnalogProfileRules.ProfileChangeMasterBrightness(IODirection, AnalogProfile)
                    ? "Forces master intensity to 100% when this profile plays a scene. Don't enable this when another input such as a 0-10V master intensity profile is controlling the master intensity of the selected devices."
                    : "Forces lamp brightness to the value specifed by this profile. Check this when the profile is the only control source for these groups or when the profile should override another control source. Do not check if this profile is dimming a time trigger show.";
            }
        }

        public bool AlwaysApplyEnabled
        {
            get
            {
                return _alwaysApplyEnabled;
            }
            set
            {
                _alwaysApplyEnabled = value;
                RaisePropertyChanged(() => AlwaysApplyEnabled);
            }
        }

        public bool AlwaysApplyAllowed
        {
            get
            {
                // Recomputed on each read from satellite support alone, whatever the profile.
                _alwaysApplyAllowed = AlwaysApplyAllowedUpdate();
                return _alwaysApplyAllowed;
            }
            set
            {
                _alwaysApplyAllowed = value;
                RaisePropertyChanged(() => AlwaysApplyAllowed);
            }
        }

        public string AlwaysApplyMessage
        {
            get
            {
                if (!LocationRules.SupportsAnalogIo(_controlContext.Satellite))
                {
                    return "Perform a firmware update in Tech Tool to enable this option.";
                }
                return "The target group will be periodically refreshed by the Analog IO profile when this option is enabled.";
            }
        }

        //Indicates All the Keypads are available for the Location.
        public ObservableCollection<Keypad> AvailableKeypads
        {
            get { return _availableKeypads; }
            set { _availableKeypads = value; }
        }

        public Keypad SelectedKeypad
        {
            get { return _selectedKeypad; }
            set
            {
                _selectedKeypad = value;
                // For an occupancy profile linked to a keypad, picking a keypad also selects its
                // first button, so a button is set before the user chooses one. Buttons.First()
                // needs the keypad to have at least one button.
                if (value != null && AnalogProfile == AnalogProfile.OccupancyModeLinkedToKeypad)
                {
                    SelectedKeypadButton = _selectedKeypad.Buttons.First();
                }
                RaisePropertyChanged(() => SelectedKeypad);
                // AvailableButtons depends on the selected keypad, so its change is raised
                // alongside.
                RaisePropertyChanged(() => AvailableButtons);
            }
        }

        public IEnumerable<KeypadButton> AvailableButtons
        {
            get
            {
                // Null when no keypad is selected. Otherwise it yields only the buttons whose
                // published type is On, filtered again on each enumeration.
                return _selectedKeypad == null ? null : _selectedKeypad.Buttons.Where(btn => btn.PublishedButton.ButtonType == KeypadButtonType.On);
            }
        }

        public KeypadButton SelectedKeypadButton
        {
            get { return _selectedKeypadButton; }
            set
            {
                _selectedKeypadButton = value;
                RaisePropertyChanged(() => SelectedKeypadButton);
            }
        }

        public ushort OccSensorOnIntensity
        {
            get { return _occSensorOnIntensity; }
            set
            {
                _occSensorOnIntensity = value;
                RaisePropertyChanged(() => OccSensorOnIntensity);
            }
        }

        public double OnIntensity
        {
            get { return _onIntensity; }
            set
            {
                _onIntensity = value;
                RaisePropertyChanged(() => OnIntensity);
            }
        }
        public double OffIntensity
        {
            get { return _offIntensity; }
            set
            {
                _offIntensity = value;
                RaisePropertyChanged(() => OffIntensity);
            }
        }

        public double ADRScaleFactor
        {
            // Fraction view of the on intensity, so an intensity of 75 reads as 0.75.
            get { return _onIntensity/100; }
            set
            {
                // Setting 0.756 gives 75.6, which the ushort cast truncates to 75, so reading back
                // gives 0.75. Only the ADRScaleFactor change is raised, not the OnIntensity
                // change.
                _onIntensity = (ushort)(value*100);
                RaisePropertyChanged(() => ADRScaleFactor);
            }
        }

        /// <summary>
        /// For output ports the text only says the output appears in scene setup. Inputs that
        /// change master brightness through scenes ask for trigger scenes. Other inputs get a line
        /// for their profile, or an empty string for unlisted profiles.
        /// </summary>
        private string GetDirections()
        {
            string directions = "";
            if (IODirection == AnalogIoDirection.Output)
            {
                if (Voltage == AnalogVoltage.ContactClosure)
                {
                    directions = "You can now see this contact closure output when configuring scenes.";
                }
                else
                {
                    directions = "You can now see this 0-10V output when configuring scenes.";
                }
            }
            else if (AnalogProfileRules.ProfileChangeMasterBrightness(IODirection, AnalogProfile))
            {
                directions = "Please configure the scenes for each analog input trigger.";
            }
            else
            {
                switch (AnalogProfile)
                {
                    case AnalogProfile.Intensity:
                        // Only the 0-24V voltage changes the wording; every other voltage gets the
                        // 0-10V text.
                        directions = Voltage == AnalogVoltage.ZeroToTwentyFour
                          ? "0-24V input controls the intensity of the selected groups"
                          : "0-10V input controls the intensity of the selected groups";
                        break;
                    case AnalogProfile.MasterI:
                        directions = Voltage == AnalogVoltage.ZeroToTwentyFour
                          ? "0-24V input controls the master intensity of the selected groups"
                          : "0-10V input controls the master intensity of the selected groups";
                        break;
                    case AnalogProfile.MasterBrightnessOnOff:
                        directions = "Select the groups to be turned on and off using master intensity";
                        break;
                    case AnalogProfile.MasterBrightnessOff:
                        directions = "Select the groups to be turned off using master intensity";
                        break;
                    // Both photocell profiles share one direction text.
                    case AnalogProfile.LevitonDimmingPhotocell:
                    case AnalogProfile.LevitonDimmingPhotocellMasterIntensity:
                        directions = "Configure the groups to be controlled by the Oblania Dimming Photocell";
                        break;
                    default:
                        directions = "";
                        break;
                }
            }
            return directions;
        }

        /// <summary>Setup the analog IO in vacancy mode.</summary>
        private async Task Summary_SetModeVacSensor()
        {
            // Vacancy mode needs only trigger 0, with no master group.
            await Summary_SetModeTrigger("Vacancy Off", 0, null);
        }

        /// <summary>Setup the analog IO in occupancy mode.</summary>
        private async Task Summary_SetModeOccSensor()
        {
            // Trigger 0 must be created first, because trigger 1 takes the master group of the
            // first selector in the sorted list.
            await Summary_SetModeTrigger("Occupancy Off", 0, null);
            await Summary_SetModeTrigger("Occupancy On", 1,
                TriggerSelectorViewModels.FirstOrDefault().Trigger.MasterGroup);
        }

        /// <summary>
        /// Sets up 2 to the power of the port count in triggers: 1 port gives 2, 2 give 4, 3 give 8
        /// and 4 give 16. Any other count sets up none.
        /// </summary>
        private void SetupForPortCount()
        {
            switch (PortViewModels.Count)
            {
                case 1:
                    SetupTriggers(2);
                    break;

                case 2:
                    SetupTriggers(4);
                    break;

                case 3:
                    SetupTriggers(8);
                    break;

                case 4:
                    SetupTriggers(16);
                    break;
            }
        }

        /// <summary>
        /// Creates trigger 0, named Default, then triggers 1 to triggerCount-1, all sharing trigger
        /// 0's master group. For 4 triggers the names are Default, Trigger 1, Trigger 2 and Trigger
        /// 3. The method returns void, so its callers cannot await it.
        /// </summary>
        private async void SetupTriggers(int triggerCount)
        {
            await Summary_SetModeTrigger(SetDefaultTile(0), 0, null);
            // Read after trigger 0 is in place. Because the collection is sorted on read, the
            // first selector is the lowest number, 0.
            var masterGroup = TriggerSelectorViewModels.FirstOrDefault().Trigger.MasterGroup;
            for (int i = 1; i < triggerCount; i++)
            {
                await Summary_SetModeTrigger(SetDefaultTile(i), i, masterGroup);
            }
        }

        /// <summary>
        /// Index 0 is named Default and the others are numbered, so 2 gives Trigger 2.
        /// </summary>
        private string SetDefaultTile(int index)
        {
            return index == 0 ? "Default" : "Trigger " + index;
        }

        /// <summary>
        /// Adds a selector only when none has this number yet. Repeated setups therefore leave
        /// existing triggers, with their names and master groups, untouched.
        /// </summary>
        private async Task Summary_SetModeTrigger(string triggerName, int triggerNumber, MasterGroup mastergroup = null)
        {
            if (!TriggerSelectorViewModels.ToList().Exists(item => item.TriggerNumber == triggerNumber))
            {
                var triggerViewModel = await _dialogService.CreateTriggerSelectorAsync(_msgr, _bucket, triggerNumber,
                    triggerName, _controlContext, _dialogService, _keypadButtonContext);
                if (mastergroup != null)
                {
                    // With a null mastergroup, the trigger keeps the master group it was created
                    // with.
                    triggerViewModel.Trigger.MasterGroup = mastergroup;
                }
                TriggerSelectorViewModels.Add(triggerViewModel);
            }
        }

        private string GetHeader()
        {
            return GetHeader(Voltage, IODirection, OpenOrClosedMode, SinkOrSourceMode);
        }

        /// <summary>
        /// Joins the voltage, direction and port type descriptions with three spaces. The port type
        /// is the open/closed mode for contact closure, the sink/source mode for 0-10V, and empty
        /// for any other voltage, which leaves trailing spaces.
        /// </summary>
        private string GetHeader(AnalogVoltage voltage, AnalogIoDirection ioDirection,
            OpenClosedMode openClosedMode, SinkOrSourceMode sinkOrSourceMode)
        {
            var voltageText = EnumDescriptionConverter.GetDescription(voltage);
            var ioDirectionText = EnumDescriptionConverter.GetDescription(ioDirection);
            var portTypeString = "";
            switch (voltage)
            {
                case AnalogVoltage.ContactClosure:
                    portTypeString = EnumDescriptionConverter.GetDescription(openClosedMode);
                    break;
                case AnalogVoltage.ZeroToTen:
                    portTypeString = EnumDescriptionConverter.GetDescription(sinkOrSourceMode);
                    break;
            }

            var primaryHeader = voltageText + "   " + ioDirectionText + "   " + portTypeString;
            return primaryHeader;
        }

        /// <summary>
        /// Adds three summaries, Red, Green and Blue, each under the fixture's own header.
        /// </summary>
        private async Task Summary_RgbChannels()
        {
            for (int i = 0; i < 3; i++)
            {
                var summary = await _dialogService.CreatePortSummaryAsync();
                summary.PrimaryHeader = GetHeader();
                var channel = string.Empty;
                if (i == 0)
                {
                    channel = "Red";
                }
                if (i == 1)
                {
                    channel = "Green";
                }
                if (i == 2)
                {
                    channel = "Blue";
                }
                summary.SummaryText = channel;
                PortSummaries.Add(summary);
            }
        }

        private async Task Summary_RgbI()
        {
            // RGBI ends up with four lines: Red, Green, Blue and Intensity.
            await Summary_RgbChannels();
            await Summary_SetModeOutput();
        }

        /// <summary> Sets up the intensity only output. </summary>
        private async Task Summary_SetModeOutput()
        {
            await Summary_AddText("Intensity");
        }

        private async Task Summary_SetModeOutputLinked()
        {
            await Summary_AddText("Master Intensity");
        }

        private async Task Summary_SetModeOutputTint()
        {
            await Summary_AddText("White");
        }

        /// <summary> Sets up the intensity and constant current output. </summary>
        private async Task Summary_SetModeOutputIcc()
        {
            // Adds two summaries for the ganged output. The first uses the fixture's header; the
            // second has a contact closure output header, whatever the fixture's voltage.
            for (int i = 0; i < 2; i++)
            {
                var summary = await _dialogService.CreatePortSummaryAsync();
                summary.PrimaryHeader = i == 1
                    ? GetHeader(AnalogVoltage.ContactClosure, AnalogIoDirection.Output, OpenOrClosedMode, SinkOrSourceMode)
                    : GetHeader();
                summary.SummaryText = "0-10V + CC Output";
                PortSummaries.Add(summary);
            }
        }

        /// <summary>
        /// Same two-line layout as Summary_SetModeOutputIcc, with the power pack text.
        /// </summary>
        private async Task Summary_SetModeOutputIp()
        {
            for (int i = 0; i < 2; i++)
            {
                var summary = await _dialogService.CreatePortSummaryAsync();
                summary.PrimaryHeader = i == 1
                    ? GetHeader(AnalogVoltage.ContactClosure, AnalogIoDirection.Output, OpenOrClosedMode, SinkOrSourceMode)
                    : GetHeader();
                summary.SummaryText = "0-10V + Oblania Power Pack Output";
                PortSummaries.Add(summary);
            }
        }

        /// <summary>Setup the analog IO in oblania photocell mode.</summary>
        private async Task Summary_OblaniaPhotocellSetup()
        {
            // Adds two lines: the analog input port under the fixture's header, then a contact
            // closure input shown in Open mode, whatever OpenOrClosedMode holds.
            for (int i = 0; i < 2; i++)
            {
                var summary = await _dialogService.CreatePortSummaryAsync();
                if (i == 1)
                {
                    summary.PrimaryHeader = GetHeader(AnalogVoltage.ContactClosure, AnalogIoDirection.Input,
                        OpenClosedMode.Open, SinkOrSourceMode);
                    summary.SummaryText = "Oblania Photocell Contact Closure Port";
                }
                else
                {
                    summary.PrimaryHeader = GetHeader();
                    // Any voltage other than 0-10V is labeled 0-24V.
                    summary.SummaryText = Voltage == AnalogVoltage.ZeroToTen
                        ? "Oblania Photocell 0-10V Input Port"
                        : "Oblania Photocell 0-24V Input Port";
                }
                PortSummaries.Add(summary);
            }
        }

        private async Task Summary_TuneWhite()
        {
            await Summary_AddText("CCT");
        }

        /// <summary>
        /// Shared helper that appends one summary with the fixture's current header and the given
        /// text.
        /// </summary>
        private async Task Summary_AddText(string summaryText)
        {
            var summary = await _dialogService.CreatePortSummaryAsync();
            summary.PrimaryHeader = GetHeader();
            summary.SummaryText = summaryText;
            PortSummaries.Add(summary);
        }

        /// <summary>
        /// Summary_SetAnalogMode calls this without await, and the calls here are not awaited
        /// either, so these summaries may be added after RefreshSummariesAsync has returned.
        /// </summary>
        private void SummaryLinkedProfiles()
        {
            switch (AnalogProfile)
            {
                case AnalogProfile.FourPortLinked:
                    SummaryLinkedModeAsync(4);
                    break;
                case AnalogProfile.ThreePortLinked:
                    SummaryLinkedModeAsync(3);
                    break;
                case AnalogProfile.TwoPortLinked:
                    SummaryLinkedModeAsync(2);
                    break;
                case AnalogProfile.OneToOne:
                    Summary_OneToOne();
                    break;
            }
        }

        private async Task Summary_SetModeRgb()
        {
            await Summary_AddText("Tint");
        }

        private async Task Summary_RgbW()
        {
            await Summary_RgbChannels();
            await Summary_SetModeOutputTint();
        }

        private async Task Summary_CctI()
        {
            await Summary_TuneWhite();
            await Summary_SetModeOutput();
        }

        private async Task Summary_CctTint()
        {
            await Summary_TuneWhite();
            await Summary_SetModeRgb();
        }

        private async Task Summary_CctTintI()
        {
            await Summary_TuneWhite();
            await Summary_SetModeRgb();
            await Summary_SetModeOutput();
        }

        private async Task SummaryEmergencyModeAsync()
        {
            await Summary_AddText("Emergency Mode");
        }

        private async Task Summary_OneToOne()
        {
            await Summary_AddText("1:1 Mode");
        }

        /// <summary>Setup the analog IO in to work with ADR.</summary>
        private async Task Summary_ADRSetup()
        {
            await Summary_AddText("Automated Demand Response");
        }

        private async Task Summary_OblaniaPowerPackSetup()
        {
            await Summary_AddText("Oblania Power Pack");
        }

        /// <summary> Setup the analog IO in linked mode. </summary>
        private async Task SummaryLinkedModeAsync(int numPorts)
        {
            // Adds one Linked Mode line per port, so ThreePortLinked gives three identical lines.
            for (int i = 0; i < numPorts; i++)
            {
                await Summary_AddText("Linked Mode");
            }
        }

        /// <summary>
        /// Summary choices for contact closure ports. Unlisted profiles fall back to the 1:1 line.
        /// </summary>
        private async Task Summary_SetMode()
        {
            switch (AnalogProfile)
            {
                case AnalogProfile.OneToOne:
                    await Summary_OneToOne();
                    break;
                case AnalogProfile.TwoPortLinked:
                    await SummaryLinkedModeAsync(2);
                    break;
                case AnalogProfile.ThreePortLinked:
                    await SummaryLinkedModeAsync(3);
                    break;
                case AnalogProfile.FourPortLinked:
                    await SummaryLinkedModeAsync(4);
                    break;
                case AnalogProfile.EmergencyMode:
                    await SummaryEmergencyModeAsync();
                    break;
                case AnalogProfile.MasterBrightnessOff:
                    await Summary_AddText("Master Intensity Off Trigger");
                    break;
                case AnalogProfile.VacancyModeLinkedToKeypad:
                    await Summary_AddText("Vacancy Mode Linked to a Keypad");
                    break;
                case AnalogProfile.OblaniaPowerPack:
                    await Summary_OblaniaPowerPackSetup();
                    break;
                case AnalogProfile.OccupancyModeLinkedToKeypad:
                    await Summary_AddText("Occupancy Mode Linked to a Keypad");
                    break;
                case AnalogProfile.ADR:
                    await Summary_ADRSetup();
                    break;
                case AnalogProfile.MasterBrightnessOnOff:
                    await Summary_AddText("Master Intensity On/Off Triggers");
                    break;
                default:
                    await Summary_OneToOne();
                    break;
            }
        }

        /// <summary>
        /// Summary choices for 0-10V and 0-24V ports. A profile not listed adds no line, so the
        /// summary stays empty.
        /// </summary>
        private async Task Summary_SetAnalogMode()
        {
            switch (AnalogProfile)
            {
                case AnalogProfile.MasterI:
                    await Summary_SetModeOutputLinked();
                    break;
                case AnalogProfile.RGB:
                    await Summary_RgbChannels();
                    break;
                case AnalogProfile.RGBI:
                    await Summary_RgbI();
                    break;
                case AnalogProfile.RGBW:
                    await Summary_RgbW();
                    break;
                case AnalogProfile.Ccti:
                    await Summary_CctI();
                    break;
                case AnalogProfile.CctDuvI:
                    // CctDuvI gives three lines: CCT, Tint and Intensity.
                    await Summary_CctTintI();
                    break;
                case AnalogProfile.Photocell:
                    await Summary_AddText("Photocell Mode");
                    break;
                case AnalogProfile.OccupancyMode:
                    await Summary_AddText("Occupancy Mode");
                    break;
                case AnalogProfile.VacancyMode:
                    await Summary_AddText("Vacancy Mode");
                    break;
                case AnalogProfile.OneToOne:
                case AnalogProfile.TwoPortLinked:
                case AnalogProfile.ThreePortLinked:
                case AnalogProfile.FourPortLinked:
                    SummaryLinkedProfiles();
                    break;
                case AnalogProfile.Intensity:
                    await Summary_SetModeOutput();
                    break;
                case AnalogProfile.MasterBrightnessOnOff:
                    await Summary_AddText("Master Intensity On/Off Triggers");
                    break;
                case AnalogProfile.MasterBrightnessOff:
                    await Summary_AddText("Master Intensity Off Trigger");
                    break;
                case AnalogProfile.LevitonDimmingPhotocell:
                case AnalogProfile.LevitonDimmingPhotocellMasterIntensity:
                    await Summary_OblaniaPhotocellSetup();
                    break;
                case AnalogProfile.VacancyModeLinkedToKeypad:
                    await Summary_AddText("Vacancy Mode Linked to a Keypad");
                    break;
                case AnalogProfile.GangedOutput:
                    await Summary_SetModeOutputIcc();
                    break;
                case AnalogProfile.GangedOutputPlusOblaniaPowerPack:
                    await Summary_SetModeOutputIp();
                    break;
                case AnalogProfile.OccupancyModeLinkedToKeypad:
                    await Summary_AddText("Occupancy Mode Linked to a Keypad");
                    break;
                case AnalogProfile.ADR:
                    await Summary_AddText("Automated Demand Response");
                    break;
                case AnalogProfile.Cct:
                    await Summary_TuneWhite();
                    break;
            }
        }

        /// <summary>
        /// Collects only triggers that have a scene. A selector whose trigger has no scene is left
        /// out here, and so its trigger is removed from the configuration on save.
        /// </summary>
        private List<AnalogIoTrigger> GetTriggersFromSelectorViewModels()
        {
            List<AnalogIoTrigger> triggerList = new List<AnalogIoTrigger>();
            foreach (var selectorVm in TriggerSelectorViewModels)
            {
                if (selectorVm.Trigger.Scene != null)
                {
                    triggerList.Add(selectorVm.Trigger);
                }
            }
            return triggerList;
        }

        /// <summary>
        /// Only profiles that change master brightness carry triggers into a new configuration.
        /// </summary>
        private void SetupTriggersAndScene(AnalogIoConfiguration analogIoConfig)
        {
            if (AnalogProfileRules.ProfileChangeMasterBrightness(IODirection, AnalogProfile))
            {
                analogIoConfig.AddTriggers(GetTriggersFromSelectorViewModels());
            }
        }

        /// <summary>
        /// Clears the list first, so repeated refreshes never stack lines. A voltage other than the
        /// three handled leaves the list empty.
        /// </summary>
        public async Task RefreshSummariesAsync()
        {
            PortSummaries.Clear();

            switch (Voltage)
            {
                case AnalogVoltage.ZeroToTen:
                case AnalogVoltage.ZeroToTwentyFour:
                    await Summary_SetAnalogMode();
                    break;
                case AnalogVoltage.ContactClosure:
                    await Summary_SetMode();
                    break;
            }
        }

        public void BeginSuppressUpdates()
        {
            _suppressUpdates = true;
        }

        public void EndSuppressUpdates()
        {
            _suppressUpdates = false;
        }

        /// <summary>
        /// Output ports get no triggers. For contact closure, occupancy and vacancy get their fixed
        /// triggers, emergency mode gets none and returns before the index is set, and every other
        /// profile gets triggers by port count. Analog inputs get triggers by port count only for
        /// the 1:1 and linked profiles. The setup calls are not awaited, so selectors may still be
        /// being created when this method returns.
        /// </summary>
        public void UpdateTriggerSetup()
        {
            if (IODirection == AnalogIoDirection.Output)
            {
                return;
            }

            if (Voltage == AnalogVoltage.ContactClosure)
            {
                switch (_analogProfile)
                {
                    case AnalogProfile.OccupancyMode:
                        Summary_SetModeOccSensor();
                        break;
                    case AnalogProfile.VacancyMode:
                        Summary_SetModeVacSensor();
                        break;
                    case AnalogProfile.EmergencyMode:
                        return;
                    default:
                        SetupForPortCount();
                        break;
                }
            }
            else
            {
                switch (_analogProfile)
                {
                    case AnalogProfile.OneToOne:
                    case AnalogProfile.TwoPortLinked:
                    case AnalogProfile.ThreePortLinked:
                    case AnalogProfile.FourPortLinked:
                        SetupForPortCount();
                        break;
                    case AnalogProfile.OccupancyMode:
                        Summary_SetModeOccSensor();
                        break;
                    case AnalogProfile.VacancyMode:
                        Summary_SetModeVacSensor();
                        break;
                }
            }

            if (TriggerSelectorViewModels.Any())
            {
                // Selects the first trigger only if selectors already exist when this line runs.
                SelectedTriggerIndex = 0;
            }
        }

        /// <summary>
        /// Save the configuration settings to the model.
        /// </summary>
        public void SaveToConfiguration(AnalogIoConfiguration analogIoConfig)
        {
            // FirstPortNumber is the smallest selected port index, or 0 when no ports are
            // selected.
            analogIoConfig.FirstPortNumber = GetFirstPortNumber();
            // The number of ports is the count of port view models, not the span of their indexes.
            analogIoConfig.NumberOfPorts = (uint) PortViewModels.Count;
            analogIoConfig.Satellite = _bucket;
            analogIoConfig.OpenOrClosedMode = OpenOrClosedMode;
            analogIoConfig.SinkOrSourceMode = SinkOrSourceMode;
            analogIoConfig.Name = Name;
            analogIoConfig.AIOHardwareConfiguration = Voltage;
            analogIoConfig.IoDirection = IODirection;
            analogIoConfig.AnalogProfile = AnalogProfile;
            analogIoConfig.WaitTimeSec = WaitTimeSec;
            analogIoConfig.BrightnessOverrideEnable = BrightnessOverrideEnabled;
            analogIoConfig.AlwaysApplyEnable = AlwaysApplyEnabled;
            analogIoConfig.OffFadeTime = OffFadeTime;
            analogIoConfig.OnFadeTime = OnFadeTime;
            analogIoConfig.OccOnIntensity = OccSensorOnIntensity;
            analogIoConfig.OnIntensity = OnIntensity;
            analogIoConfig.OffIntensity = OffIntensity;

            //remove stored ganged output scene configuration
            if (analogIoConfig.IoDirection == AnalogIoDirection.Input)
            {
                // For input fixtures, groupings that name this configuration as member or as group
                // hold ganged output scene data and are deleted. ToArray takes a snapshot, so the
                // deletes do not run while the query is still reading Groupings.
                var gangedOutputScenes = analogIoConfig.Location.Groupings
                    .Where(grouping => grouping.MemberId == analogIoConfig.Id || grouping.GroupId == analogIoConfig.Id)
                    .ToArray();
                if ((gangedOutputScenes).Any())
                {
                    foreach (var groupingToDelete in gangedOutputScenes)
                    {
                        groupingToDelete.Delete();
                    }
                    // Sent once, for the location's root group, and only when something was
                    // deleted.
                    _msgr.Send(new MessageDefinitions.GroupUpdatedMessage()
                    {
                        Tag = this,
                        Group = analogIoConfig.Location.RootGroup
                    });
                }
            }

            // The keypad link and the button number are written only for a provisioned keypad.
            // Otherwise the configuration keeps whatever link it already had.
            if (SelectedKeypad != null && SelectedKeypad.Status == Device.DeviceStatus.Provisioned)
            {
                analogIoConfig.LinkedKeypad = SelectedKeypad;
            }
            if (SelectedKeypadButton != null && SelectedKeypad != null && SelectedKeypad.Status == Device.DeviceStatus.Provisioned)
            {
                analogIoConfig.SelectedKeypadButtonNum = (int)SelectedKeypadButton.BtnNum;
            }

            // The ganged output voltages are copied on every save, whatever the profile.
            analogIoConfig.GangedOutputOffVoltage = _gangedOutputVM.CcOffVoltage;
            analogIoConfig.GangedOutputOnVoltage = _gangedOutputVM.CcOnVoltage;

            // The triggers come first: the configuration may take the first trigger's master group
            // there, so the group set up below, and given the checked groups, is the one it keeps.
            RemoveAndAddTriggers(analogIoConfig);

            // Add the output group configuration.
            if (IsMasterIntensityProfile())
            {
                // Master intensity profiles target one master group. Its targets are cleared here
                // and refilled from the tree below.
                SetupMasterGroup(analogIoConfig);
            }
            else
            {
                // Other profiles rebuild their per-group configurations from the tree, so the old
                // entries are dropped first.
                analogIoConfig.GroupConfigs.Clear();
            }

            // When there is no tree, the configuration ends up with an empty master group or no
            // group configurations.
            if (FilterTree != null)
            {
                // Only the first child of the tree root is walked; its checked items are the
                // groups to save.
                var rootGroupItem = FilterTree.RootNode.Children.First() as EnhancedGroupTreeItem;
                foreach (EnhancedGroupTreeItem treeItem in rootGroupItem.GetCheckedItems())
                {
                    if (IsMasterIntensityProfile())
                    {
                        analogIoConfig.MasterGroup.AddTarget(treeItem.Group);
                    }
                    else
                    {
                        // Each checked group gets its own configuration holding its trim range.
                        var groupCfg = new AnalogIOGroupConfiguration(treeItem.Group);

                        // Whether trims come from the tree depends on the location and the
                        // profile. Without trim, each group gets the full range of 0 to 100.
                        var trim = AnalogProfileRules.ProfileUsesTrim(_bucket.Location, AnalogProfile);

                        // Tree trims are fractions, so a MaxTrim of 0.85 gives a HighTrim of 85,
                        // and the cast drops any further decimals.
                        groupCfg.HighTrim = trim ? (int) (treeItem.MaxTrim*100) : 100;
                        groupCfg.LowTrim = trim ? (int) (treeItem.MinTrim*100) : 0;

                        analogIoConfig.GroupConfigs.Add(groupCfg);
                    }
                }
            }
        }

        /// <summary>
        /// Brings the configuration's trigger list in line with the selectors that have scenes: it
        /// removes triggers no longer present, adds new ones and leaves shared ones in place. Both
        /// lists are gathered before the configuration changes, so its Triggers collection is not
        /// modified while it is being enumerated.
        /// </summary>
        private void RemoveAndAddTriggers(AnalogIoConfiguration analogIoConfig)
        {
            List<AnalogIoTrigger> triggerListToRemove = new List<AnalogIoTrigger>();
            foreach (var analogIoTrigger in analogIoConfig.Triggers)
            {
                if (!GetTriggersFromSelectorViewModels().Contains(analogIoTrigger))
                {
                    triggerListToRemove.Add(analogIoTrigger);
                }
                
            }
            analogIoConfig.RemoveTriggers(triggerListToRemove);

            List<AnalogIoTrigger> triggerListToAdd = new List<AnalogIoTrigger>();
            foreach (var analogIoTrigger in GetTriggersFromSelectorViewModels())
            {
                if (!analogIoConfig.Triggers.Contains(analogIoTrigger))
                {
                    triggerListToAdd.Add(analogIoTrigger);
                }
            }
            analogIoConfig.AddTriggers(triggerListToAdd);
            // After the sync, the configuration takes the master group of its first trigger, if
            // that trigger has one.
            var masterGrpFromList = analogIoConfig.Triggers.FirstOrDefault();
            // Conf has already triggers, change to existing master grp.
            if (masterGrpFromList != null && masterGrpFromList.MasterGroup != null)
                analogIoConfig.MasterGroup = masterGrpFromList.MasterGroup;
        }

        /// <summary>
        /// Creates a master group at the location's next logical address only when none exists,
        /// then clears its targets. Callers that need targets add them afterwards.
        /// </summary>
        private void SetupMasterGroup(AnalogIoConfiguration analogIoConfig)
        {
            if (analogIoConfig.MasterGroup == null)
            {
                analogIoConfig.MasterGroup = new MasterGroup(analogIoConfig.Location.GetNextGroupLogicalAddress(), analogIoConfig.Location);
            }
            analogIoConfig.MasterGroup.ClearTargets();
        }

        private bool BrightnessOverrideAllowedUpdate()
        {
            return LocationRules.SupportsAnalogIo(_controlContext.Satellite) && AnalogProfileRules.ProfileSupportsBrightnessOverride(IODirection, AnalogProfile);
        }

        private bool AlwaysApplyAllowedUpdate()
        {
            return LocationRules.SupportsAnalogIo(_controlContext.Satellite);
        }

        /// <summary>
        /// Builds a new configuration from the current settings. It always gets a master group,
        /// whatever the profile, but gets triggers only when the profile changes master brightness.
        /// Intensities, the keypad link and tree groups are written only by SaveToConfiguration.
        /// </summary>
        public AnalogIoConfiguration CreateConfiguration()
        {
            var analogIoConfig = new AnalogIoConfiguration(_bucket.Location)
            {
                FirstPortNumber = GetFirstPortNumber(),
                NumberOfPorts = (uint) PortViewModels.Count,
                Satellite = _bucket,
                OpenOrClosedMode = OpenOrClosedMode,
                SinkOrSourceMode = SinkOrSourceMode,
                Name = Name,
                AIOHardwareConfiguration = Voltage,
                IoDirection = IODirection,
                AnalogProfile = AnalogProfile,
                WaitTimeSec = WaitTimeSec,
                BrightnessOverrideEnable = BrightnessOverrideEnabled,
                AlwaysApplyEnable = AlwaysApplyEnabled,
                OffFadeTime = OffFadeTime,
                OnFadeTime = OnFadeTime,
                GangedOutputOffVoltage = _gangedOutputVM.CcOffVoltage,
                GangedOutputOnVoltage = _gangedOutputVM.CcOnVoltage
            };
            SetupMasterGroup(analogIoConfig);
            SetupTriggersAndScene(analogIoConfig);
            return analogIoConfig;
        }

        /// <summary>
        /// True for exactly the two master brightness trigger profiles. The result decides between
        /// master group and per-group saving, and which options are shown.
        /// </summary>
        public bool IsMasterIntensityProfile()
        {
            switch (AnalogProfile)
            {
                case AnalogProfile.MasterBrightnessOnOff:
                case AnalogProfile.MasterBrightnessOff:
                    {
                        return true;
                    }
            }
            return false;
        }

        /// <summary>
        /// The checks run in priority order and the first match wins: output, emergency, ADR,
        /// keypad-linked sensors, master brightness changers, and finally the groups-only scene
        /// builder.
        /// </summary>
        public void UpdatePortConfigurationView()
        {
            if (IODirection == AnalogIoDirection.Output)
            {
                PortConfigurationViewType = PortConfigurationViewType.GroupAdderView;
                return;
            }

            if (AnalogProfile == AnalogProfile.EmergencyMode)
            {
                PortConfigurationViewType = PortConfigurationViewType.EmergencyModeView;
                return;
            }

            if (AnalogProfile == AnalogProfile.ADR)
            {
                PortConfigurationViewType = PortConfigurationViewType.ADRView;
                return;
            }
            if (AnalogProfile == AnalogProfile.VacancyModeLinkedToKeypad || AnalogProfile == AnalogProfile.OccupancyModeLinkedToKeypad)
            {
                PortConfigurationViewType = PortConfigurationViewType.KeypadSelectorView;
                return;
            }

            if (AnalogProfileRules.ProfileChangeMasterBrightness(IODirection, AnalogProfile))
            {
                PortConfigurationViewType = PortConfigurationViewType.TriggerSetupView;
                return;
            }

            PortConfigurationViewType = PortConfigurationViewType.SceneBuilderGroupsOnlyView;
        }

        /// <summary>
        /// Builds selectors for the given triggers, skipping any number already present. Each
        /// selector is initialized before it is added, and a number repeated in the input is
        /// skipped after its first occurrence.
        /// </summary>
        public async Task AddTriggersAsync(IEnumerable<AnalogIoTrigger> triggers)
        {
            foreach (var trigger in triggers)
            {
                var existing = TriggerSelectorViewModels.ToList().Find(item => item.TriggerNumber == trigger.TriggerNumber);
                if (existing != null)
                {
                    continue;
                }
                var triggerViewModel = new AnalogIoTriggerSelectorViewModel(_msgr, _bucket, trigger,
                    _controlContext, _dialogService, _keypadButtonContext);
                await triggerViewModel.InitializeAsync();
                TriggerSelectorViewModels.Add(triggerViewModel);
            }
        }

        /// <summary>
        /// Forwards the target to every trigger selector, in trigger number order.
        /// </summary>
        public void AddTargetToSelectors(ContentTarget target)
        {
            foreach (var selectorVm in TriggerSelectorViewModels)
            {
                selectorVm.HandleContentTarget(target);
            }
        }

        /// <summary>
        /// Forwards the satellite to the ScanAnalogIo method of every trigger selector.
        /// </summary>
        public void SetSatelliteOnSelectors(Satellite satellite)
        {
            foreach (var selectorVm in TriggerSelectorViewModels)
            {
                selectorVm.ScanAnalogIo(satellite);
            }
        }

        /// <summary>
        /// Does nothing when no trigger is selected. Showing completes any pending edit, offers the
        /// location's scenes sorted by name and refreshes the builder; hiding disconnects it.
        /// </summary>
        public void SetSceneBuilderState(bool shouldShow)
        {
            if (_selectedTrigger != null)
            {
                if (shouldShow)
                {
                    _selectedTrigger.SceneBuilder.CompleteSceneEdit();
                    var sceneList = _bucket.Location.Scenes.OrderBy(scene => scene.Name).ToList();
                    _selectedTrigger.SceneBuilder.FilterAvailableScenes(sceneList);
                    _selectedTrigger.SceneBuilder.Refresh();
                }
                else
                {
                    _selectedTrigger.SceneBuilder.Disconnect();
                }
            }
        }

        /// <summary>
        /// Ports with indexes 3, 1 and 2 give 1; no ports give 0.
        /// </summary>
        public uint GetFirstPortNumber()
        {
            return GetSortedPortNumbers().FirstOrDefault();
        }

        /// <summary>
        /// Returns sorted list of port numbers
        /// </summary>
        public List<uint> GetSortedPortNumbers()
        {
            // Collects every port's index as a uint and sorts the list ascending, keeping any
            // duplicates.
            List<uint> portNumbers = new List<uint>();
            foreach (var port in PortViewModels)
            {
                portNumbers.Add((uint)port.PortIndex);
            }
            portNumbers.Sort();
            return portNumbers;
        }
    }
}

/// <summary>The analog IO fixture's trigger selectors and port summary, as the factory makes them.</summary>
public partial interface IDialogService2
{
    /// <summary>
    /// Reached from the fixture through CreateTriggerSelectorAsync, which passes the same arguments
    /// in the same order.
    /// </summary>
    System.Threading.Tasks.Task<Oblania.MockUp.Modules.SatelliteControl.AnalogIO.AnalogIoTriggerSelectorViewModel> CreateAnalogIoTriggerSelectorAsync(GalaSoft.MvvmLight.Messaging.IMessenger messenger, Oblania.Data.Entities.Satellite satellite, int channel, string name, ControlContext selection, IDialogService2 parent, KeypadButtonContext options);

    /// <summary>
    /// Reached through CreatePortSummaryAsync by every summary builder in the fixture.
    /// </summary>
    System.Threading.Tasks.Task<Oblania.MockUp.Modules.SatelliteControl.AnalogIO.PortSummaryViewModel> CreatePortSummaryViewModelAsync();
}

/// <summary>The analog IO fixture's makers, each a call of the factory's.</summary>
public static class AIOFixtureFactoryNames
{
    /// <summary>
    /// Extension method that Summary_SetModeTrigger calls. It forwards every argument unchanged and
    /// returns the factory's task as it is.
    /// </summary>
    public static System.Threading.Tasks.Task<Oblania.MockUp.Modules.SatelliteControl.AnalogIO.AnalogIoTriggerSelectorViewModel> CreateTriggerSelectorAsync(this IDialogService2 factory, GalaSoft.MvvmLight.Messaging.IMessenger messenger, Oblania.Data.Entities.Satellite satellite, int channel, string name, ControlContext selection, IDialogService2 parent, KeypadButtonContext options)
        => factory.CreateAnalogIoTriggerSelectorAsync(messenger, satellite, channel, name, selection, parent, options);

    /// <summary>
    /// Extension method used by every summary helper. It takes no arguments and returns the
    /// factory's task unchanged.
    /// </summary>
    public static System.Threading.Tasks.Task<Oblania.MockUp.Modules.SatelliteControl.AnalogIO.PortSummaryViewModel> CreatePortSummaryAsync(this IDialogService2 factory)
        => factory.CreatePortSummaryViewModelAsync();
}
