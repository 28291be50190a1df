/*
 * Edits one group's DMX mapping on a satellite. The constructor copies the profile list and hides
 * every entry, then sets defaults. It applies an incoming trigger's override flags only when the
 * user has firmware-upgrade permission. If the trigger already has a target, it restores the start
 * channel, the profile and the bit-depth filter; otherwise it shows the 8-bit profiles. Choosing a
 * profile or a start channel re-runs the validity check, and a chosen profile also refreshes the
 * implementation notes and checkbox permissions. Set writes the state into a trigger, creating one
 * if needed, and sends a DmxTriggerSetMessage; Clear resets and deletes the trigger.
 */
using System.Linq;
using System.Collections.Generic;
using Oblania.Data.Entities;
using System.Windows.Input;
using Oblania.Controller.Helpers;
using Oblania.MockUp.UI;
using GalaSoft.MvvmLight;

namespace Oblania.MockUp.Modules.SatelliteControl.DmxInput
{
    public class GroupMappingViewModel : ViewModelBase
    {
        #region Member Variables

        /// <summary>
        /// The group being mapped; Set writes it into the trigger as its Target.
        /// </summary>
        private readonly ContentTarget _contentTarget;
        /// <summary>
        /// One-based DMX start address, validated against 512 minus the selected profile's channel
        /// count.
        /// </summary>
        private int _startChannel = 1;
        private List<DmxProfileViewModel> _dmxProfilesShown;
        private DmxProfileViewModel _selectedDmxProfile;
        /// <summary>
        /// Null when no mapping exists yet; HandlerOfSetCommand creates it on first use.
        /// </summary>
        private DmxTrigger _dmxTrigger;
        private bool _isProfileSelected;
        /// <summary>
        /// Re-runs the validity check before notifying, so IsConfigurationValid already reflects
        /// the new value.
        /// </summary>
        public bool IsProfileSelected
        {
            get { return _isProfileSelected; }
            set
            {
                _isProfileSelected = value;
                CheckDMXMappingValues();
                RaisePropertyChanged(() => IsProfileSelected);
            }
        }
        private bool _configurationIsValid = true;
        /// <summary>
        /// Starts true, but the constructor's IsProfileSelected = false runs a check that sets it
        /// false until a profile is chosen.
        /// </summary>
        public bool IsConfigurationValid
        {
            get { return _configurationIsValid; }
            set
            {
                _configurationIsValid = value;
                RaisePropertyChanged(() => IsConfigurationValid);
            }
        }

        private bool _isStartChannelInvalid = true;
        /// <summary>
        /// Starts true; the first check in the constructor sets it false, because the default start
        /// channel of 1 is in range.
        /// </summary>
        public bool IsStartChannelInvalid
        {
            get { return _isStartChannelInvalid; }
            set
            {
                _isStartChannelInvalid = value;
                RaisePropertyChanged(() => IsStartChannelInvalid);
            }
        }

        private bool _hasSetting;
        private bool _displayImplementationNotes = true;
        /// <summary>
        /// True when at least one of the four specific notes below applies to the selected profile.
        /// </summary>
        public bool DisplayImplementationNotes
        {
            get { return _displayImplementationNotes; }
            set
            {
                _displayImplementationNotes = value;
                RaisePropertyChanged(() => DisplayImplementationNotes);
            }
        }

        private bool _display8BitFade;
        public bool Display8bitFade
        {
            get { return _display8BitFade; }
            set
            {
                _display8BitFade = value;
                RaisePropertyChanged(() => Display8bitFade);
            }
        }

        private bool _display16BitFade;
        public bool Display16bitFade
        {
            get { return _display16BitFade; }
            set
            {
                _display16BitFade = value;
                RaisePropertyChanged(() => Display16bitFade);
            }
        }

        private bool _display8BitDuv;
        public bool Display8bitDuv
        {
            get { return _display8BitDuv; }
            set
            {
                _display8BitDuv = value;
                RaisePropertyChanged(() => Display8bitDuv);
            }
        }

        private bool _display16BitDuv;
        public bool Display16bitDuv
        {
            get { return _display16BitDuv; }
            set
            {
                _display16BitDuv = value;
                RaisePropertyChanged(() => Display16bitDuv);
            }
        }

        /// <summary>
        /// Replaces the trigger without re-running the validity check or updating the override
        /// flags.
        /// </summary>
        public DmxTrigger Trigger
        {
            get { return _dmxTrigger; }
            set
            {
                _dmxTrigger = value;
                RaisePropertyChanged(()=> Trigger);
            }
        }
        public ContentTarget ContentTarget { get { return _contentTarget; } }

        /// <summary>
        /// True after Set, or when the constructor receives a trigger that already has a target;
        /// false after Clear.
        /// </summary>
        public bool HasSetting
        {
            get { return _hasSetting; }
            set
            {
                _hasSetting = value;
                RaisePropertyChanged(()=> HasSetting);
            }
        }

        /// <summary>
        /// Re-validates against the selected profile's channel count each time the value changes.
        /// </summary>
        public int StartChannel
        {
            get { return _startChannel; }
            set
            {
                _startChannel = value;
                CheckDMXMappingValues();
                RaisePropertyChanged(()=> StartChannel);
            }
        }

        private bool _brightnessOverrideEnabled;
        public bool BrightnessOverrideEnabled
        {
            get { return _brightnessOverrideEnabled; }
            set
            {
                _brightnessOverrideEnabled = value;
                RaisePropertyChanged(() => BrightnessOverrideEnabled);
            }
        }

        private bool _brightnessOverrideAllowed;
        /// <summary>
        /// Also raises BrightnessOverrideMessage, because that text depends on the same permission
        /// and profile conditions.
        /// </summary>
        public bool BrightnessOverrideAllowed
        {
            get { return _brightnessOverrideAllowed; }
            set
            {
                _brightnessOverrideAllowed = value;
                RaisePropertyChanged(() => BrightnessOverrideAllowed);
                RaisePropertyChanged(() => BrightnessOverrideMessage);
            }
        }
        /// <summary>
        /// Precedence: missing firmware permission comes first, then a profile that does not dim,
        /// and only then the explanation of the option.
        /// </summary>
        public string BrightnessOverrideMessage
        {
            get
            {
                if(LocationRules.HasFirmwareUpgradePermission(_context.AccessRights) == false )
                    return "Perform a firmware update in Tech Tool to enable this option.";
                if(SelectedDmxProfile != null && SelectedDmxProfile.FixtureType.SupportsDimming() == false)
                    return "The selected DMX profile does not change brightness.";
                return "Forces lamp brightness to the value specifed by this DMX profile. Check this when the DMX profile is the only control source for this group or when the DMX profile should override another control source. Do not check if this profile is dimming a time trigger show.";
            }
        }

        private bool _alwaysApplyEnabled;
        public bool AlwaysApplyEnabled
        {
            get { return _alwaysApplyEnabled; }
            set
            {
                _alwaysApplyEnabled = value;
                RaisePropertyChanged(() => AlwaysApplyEnabled);
            }
        }

        private bool _alwaysApplyAllowed;
        public bool AlwaysApplyAllowed
        {
            get { return _alwaysApplyAllowed; }
            set
            {
                _alwaysApplyAllowed = value;
                RaisePropertyChanged(() => AlwaysApplyAllowed);
                RaisePropertyChanged(() => AlwaysApplyMessage);
            }
        }

        /// <summary>
        /// Depends only on firmware permission; AlwaysApplyAllowed raises this property when it
        /// changes.
        /// </summary>
        public string AlwaysApplyMessage
        {
            get
            {
                if (LocationRules.HasFirmwareUpgradePermission(_context.AccessRights) == false)
                    return "Perform a firmware update in Tech Tool to enable this option.";
                else return "The target group will be periodically refreshed by the DMX profile when this option is enabled.";
            }
        }

        public DmxProfileViewModel SelectedDmxProfile
        {
            get { return _selectedDmxProfile; }
            // Assigning null raises the change and hides the notes but leaves IsProfileSelected
            // as it was; HandlerOfClearCommand resets IsProfileSelected itself.
            set
            {
                _selectedDmxProfile = value; 
                RaisePropertyChanged(()=> SelectedDmxProfile);
                // Setting IsProfileSelected after the field is assigned means the validity check
                // uses the new profile's channel count.
                if(_selectedDmxProfile != null)
                {
                    IsProfileSelected = true;
                    UpdateImplementationNotes();
                    UpdateCheckBoxState();
                }
                else
                {
                    DisplayImplementationNotes = false;
                    Display8bitFade = false;
                    Display16bitFade = false;
                    Display8bitDuv = false;
                    Display16bitDuv = false;
                }
            }
        }

        /// <summary>
        /// The constructor's own copy of the list; bit-depth switches change IsVisible on its items
        /// rather than replacing the list.
        /// </summary>
        public List<DmxProfileViewModel> DmxProfilesShown
        {
            get { return _dmxProfilesShown; }
            set
            {
                _dmxProfilesShown = value;
                RaisePropertyChanged(() => DmxProfilesShown);
            }
        }

        public ICommand SetButtonCommand { get { return _setCommand; } }

        public ICommand ClearButtonCommand
        {
            get { return _clearCommand; }
        }
        public ICommand SwitchTo8BitProfiles { get { return _switchTo8BitProfiles; } }
        public ICommand SwitchTo16BitProfiles
        {
            get { return _switchTo16BitProfiles; }
        }

        private readonly ICommand _setCommand;
        private readonly ICommand _clearCommand;
        private ICommand _switchTo16BitProfiles;
        private ICommand _switchTo8BitProfiles;
        private readonly ControlContext _context;
        private readonly GalaSoft.MvvmLight.Messaging.IMessenger _messenger;
        private Satellite _satellite;
        private bool _is8BitSelected = false;
        /// <summary>
        /// Raises a change notification, unlike DMX16BitSelected, whose notifications
        /// OnDmxBitSelectionChanged raises explicitly.
        /// </summary>
        public bool DMX8BitSelected
        {
            get { return _is8BitSelected; }
            set { _is8BitSelected = value; RaisePropertyChanged(() => DMX8BitSelected); }
        }
        private bool _is16BitSelected = false;
        public bool DMX16BitSelected
        {
            get { return _is16BitSelected; }
            set { _is16BitSelected = value; }
        }
        #endregion // Member Variables

        #region Constructors

        public GroupMappingViewModel(GalaSoft.MvvmLight.Messaging.IMessenger messenger, ContentTarget contentTarget, Satellite satellite, DmxTrigger dmxTrigger, List<DmxProfileViewModel> dmxProfiles, ControlContext context)
        {
            //Get incoming variables assigned
            _messenger = messenger;
            _context = context;
            _contentTarget = contentTarget;
            _dmxTrigger = dmxTrigger;
            _satellite = satellite;
            // ToList copies the list itself, but the profile objects are shared with the caller,
            // so IsVisible changes show on the caller's items too.
            _dmxProfilesShown = dmxProfiles.ToList();
            DmxProfilesShown = _dmxProfilesShown;
            foreach(var profile in DmxProfilesShown)
            {
                // Hides every profile; a bit-depth switch at the end of the constructor makes a
                // subset visible.
                profile.IsVisible = false;
            }
            RaisePropertyChanged( () => DmxProfilesShown );
            //Setup default state
            IsProfileSelected = false;
            HasSetting = false;
            DisplayImplementationNotes = false;
            Display8bitFade = false;
            Display16bitFade = false;
            Display8bitDuv = false;
            Display16bitDuv = false;
            DMX8BitSelected = true;
            DMX16BitSelected = false;
            BrightnessOverrideEnabled = false;
            AlwaysApplyEnabled = false;
            //prerequisite: Handle case where an incoming dmxTrigger has AlwaysApply and BrightnessOverride set
            if (_dmxTrigger != null)
            {
                // Without permission, the flags are cleared on the trigger object itself, not only
                // in the view model, whose checkboxes stay false.
                if (LocationRules.HasFirmwareUpgradePermission(_context.AccessRights) == false)
                {
                    //if the user doesn't have permission to set values via the GUI, we prevent the incoming DMX mapping values from having any effect
                    _dmxTrigger.BrightnessOverrideEnable = false;
                    _dmxTrigger.AlwaysApplyEnable = false;
                }
                else
                {
                    // With permission, the checkboxes start from the values stored on the trigger.
                    BrightnessOverrideEnabled = _dmxTrigger.BrightnessOverrideEnable;
                    AlwaysApplyEnabled = _dmxTrigger.AlwaysApplyEnable;
                }
            }
            
            //Create commands
            _setCommand = new RelayCommand(o => HandlerOfSetCommand());
            _clearCommand = new RelayCommand(o => HandlerOfClearCommand());
            _switchTo16BitProfiles = new RelayCommand(o => ExecuteSwitchTo16BitCommand());
            _switchTo8BitProfiles = new RelayCommand(o => ExecuteSwitchTo8BitCommand());
            //DMX Channel Assignment
            if (_dmxTrigger != null && _dmxTrigger.Target != null)
            {
                // A trigger that has a target is an existing mapping, so its settings are
                // restored.
                HasSetting = true;
                IsProfileSelected = true;
                // Set before the profile, so this first check uses the 512-channel limit; it runs
                // again once SelectedDmxProfile sets IsProfileSelected.
                StartChannel = _dmxTrigger.StartChannel;
                // Matches the stored integer against each fixture type's numeric value; First
                // throws if no profile in the list matches.
                SelectedDmxProfile = _dmxProfilesShown.First(profile => (int)profile.FixtureType == _dmxTrigger.Profile);

                // Picks the filter from the name: a name containing "8" shows the 8-bit list, and
                // any name without an "8" shows the 16-bit list.
                if (SelectedDmxProfile.Name.Contains("8")) //8 bit profile
                {
                    _is8BitSelected = true;
                    ExecuteSwitchTo8BitCommand();
                }
                else
                {
                    _is8BitSelected = false;
                    ExecuteSwitchTo16BitCommand();
                }
            }
            else
            {
                // With no existing mapping, the view opens on the 8-bit profiles.
                ExecuteSwitchTo8BitCommand();
            }
        }
        /// <summary>
        /// Shows profiles whose name contains "8" and hides the rest; the selected profile is left
        /// unchanged even if it becomes hidden.
        /// </summary>
        private void ExecuteSwitchTo8BitCommand()
        {
            DMX8BitSelected = true;
            foreach (var profile in _dmxProfilesShown)
            {
                if (profile.Name.Contains("8"))
                {
                    profile.IsVisible = true;
                }
                else
                {
                    profile.IsVisible = false;
                }
            }
        }
        /// <summary>
        /// Shows profiles whose name contains "16"; it clears DMX8BitSelected but leaves
        /// DMX16BitSelected for OnDmxBitSelectionChanged to set.
        /// </summary>
        private void ExecuteSwitchTo16BitCommand()
        {
            DMX8BitSelected = false;
            foreach (var type in _dmxProfilesShown)
            {
                if(type.Name.Contains("16"))
                {
                    type.IsVisible = true;
                }
                else
                {
                    type.IsVisible = false;
                }
            }
        }
        /// <summary>
        /// Computes the last start address at which the profile still fits. For example, a profile
        /// using 4 channels gives 512 - 4 + 1 = 509, so channels 509 to 512 fit and a start of 510
        /// is invalid. With no profile selected, the limit is 512.
        /// </summary>
        private void CheckDMXMappingValues()
        {
            var maxAvailableChannel = 512;
            if(SelectedDmxProfile != null)
            {
                maxAvailableChannel = 512 - SelectedDmxProfile.FixtureType.GetNumberChannelsConsumed() + 1;
            }
            IsStartChannelInvalid = ( _startChannel > maxAvailableChannel || _startChannel < 1);
            // Depends on IsStartChannelInvalid having just been updated above.
            IsConfigurationValid = !IsStartChannelInvalid && IsProfileSelected;
        }

        /// <summary>
        /// Needs a non-null SelectedDmxProfile; only the setter calls it, and only in that case.
        /// All flags are reset first, then set by independent name checks, so a name with "Duv" and
        /// "F 8-bit" turns on both 8-bit notes.
        /// </summary>
        private void UpdateImplementationNotes()
        {
            DisplayImplementationNotes = false;
            Display8bitFade = false;
            Display16bitFade = false;
            Display8bitDuv = false;
            Display16bitDuv = false;
            if (SelectedDmxProfile.Name.Contains("F 8-bit"))
            {
                DisplayImplementationNotes = true;
                Display8bitFade = true;
            }
            if (SelectedDmxProfile.Name.Contains("F 16-bit"))
            {
                DisplayImplementationNotes = true;
                Display16bitFade = true;
            }
            if (SelectedDmxProfile.Name.Contains("Duv") && SelectedDmxProfile.Name.Contains("8-bit"))
            {
                DisplayImplementationNotes = true;
                Display8bitDuv = true;
            }
            if (SelectedDmxProfile.Name.Contains("Duv") && SelectedDmxProfile.Name.Contains("16-bit"))
            {
                DisplayImplementationNotes = true;
                Display16bitDuv = true;
            }
        }
        #endregion // Constructors

        #region Methods
        /// <summary>
        /// Updates only the Allowed flags; the Enabled values are left as they are. Brightness
        /// override is allowed only when the user has permission and the fixture type supports
        /// dimming.
        /// </summary>
        private void UpdateCheckBoxState()
        {
            if (LocationRules.HasFirmwareUpgradePermission(_context.AccessRights))
            {
                BrightnessOverrideAllowed = SelectedDmxProfile.FixtureType.SupportsDimming();
                AlwaysApplyAllowed = true;
            }
            else
            {
                BrightnessOverrideAllowed = false;
                AlwaysApplyAllowed = false;
            }
        }
        /// <summary>
        /// Reads _selectedDmxProfile directly, so it needs a profile to be selected. A new trigger
        /// is created for the satellite's location when none exists.
        /// </summary>
        private void HandlerOfSetCommand()
        {
            if (_dmxTrigger == null)
                _dmxTrigger = new DmxTrigger(_satellite.Location);

            _dmxTrigger.Target = _contentTarget;
            _dmxTrigger.StartChannel = _startChannel;
            _dmxTrigger.Profile = (int) _selectedDmxProfile.FixtureType;
            _dmxTrigger.BrightnessOverrideEnable = BrightnessOverrideEnabled;
            _dmxTrigger.AlwaysApplyEnable = AlwaysApplyEnabled;
            
            // Hands the filled-in trigger to whatever receivers are registered for
            // DmxTriggerSetMessage on the messenger.
            _messenger.Send(new MessageDefinitions.DmxTriggerSetMessage(_dmxTrigger));
            HasSetting = true;
        }

        /// <summary>
        /// Does nothing, including to the view state, unless the trigger is attached to a satellite
        /// that has a trigger collection.
        /// </summary>
        private void HandlerOfClearCommand()
        {
            if(_dmxTrigger != null && _dmxTrigger.Satellite != null && _dmxTrigger.Satellite.DMXTriggers != null )
            {
                //When clearing a mapping, check to see if the DMX master group previously had this as the only mapping
                if(_dmxTrigger.Satellite.DMXTriggers.Where( t => t.Target != null).Count() <= 1 )
                {
                    //clear the master content target is this DMX trigger was the only valid mapping on the satellite
                    _dmxTrigger.Satellite.DeleteDMXMasterGroup();
                }
                // Resets the trigger's fields to their defaults before deleting it.
                _dmxTrigger.StartChannel = 1; _dmxTrigger.Target = null; _dmxTrigger.Profile = 1;

                _dmxTrigger.Delete();
                // Clearing the profile hides the notes; IsProfileSelected = false then re-runs the
                // check and marks the configuration invalid.
                SelectedDmxProfile = null;
                HasSetting = false;
                IsProfileSelected = false;
            }
        }

        /// <summary>
        /// Reads the current DMX8BitSelected and sets DMX16BitSelected to its opposite. It raises
        /// notifications for both properties and then refilters the visible profiles to match.
        /// </summary>
        internal void OnDmxBitSelectionChanged()
        {
            if (DMX8BitSelected)
            {
                RaisePropertyChanged(() => DMX8BitSelected);
                DMX16BitSelected = false;
                RaisePropertyChanged(() => DMX16BitSelected);
                ExecuteSwitchTo8BitCommand();
            }
            else
            {
                RaisePropertyChanged(() => DMX8BitSelected);
                DMX16BitSelected = true;
                RaisePropertyChanged(() => DMX16BitSelected);
                ExecuteSwitchTo16BitCommand();
            }
        }
        #endregion // Methods
    }
}
