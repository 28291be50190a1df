/*
 * Collects the settings for a lighting show (colour temperature range in kelvin, brightness range,
 * morning and evening start as either a signed astronomical offset or a fixed clock time, an
 * optional incandescent threshold, and target groups) and turns them into a TimeTriggerEntry for
 * the location. The constructor fills the available targets from the location's OrgGroups and
 * wires the commands, but InitializeAsync must run before binding, since it sets every default and
 * builds the offset lists. The property setters clamp input and keep each minimum at or below its
 * maximum. GenerateShow parses the stored values, calls
 * TimeTriggerExtensions.ConfigureTimeTriggers, raises TimeTriggerChanged and logs an event, or on
 * failure removes the new entry from the location and shows an error dialog; either way the
 * outcome is reported through IMessenger FlagMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NodaTime;
using Oblania.Data.Entities;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Services;
using Oblania.Data.Services.Helpers;
using Oblania.MockUp.Common;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using Group = Oblania.Data.Entities.Group;

namespace Oblania.MockUp.Modules.TimeTriggers
{
    public class NaturalShowWizardViewModel : EmptyViewModel, IViewModel
    {
        #region Constants

        /// <summary>
        /// Inclusive bounds used by ClampCct for every colour temperature setter, so 1500 becomes
        /// 1700 and 7000 becomes 6500.
        /// </summary>
        public static int MinCctLimit = 1700;
        public static int MaxCctLimit = 6500;
        #endregion

        #region Fields

        /// <summary>
        /// Backing delegate for TimeTriggerChanged, invoked through OnTimeTriggerChanged only after
        /// a show has been configured successfully.
        /// </summary>
        private Action<TimeTriggerEntry> timeTriggerChanged;
        private IDialogService2 _dialogCoordinator;
        private IMessenger messenger;
        private IPersistenceService persistenceService;
        private ControlContext controlContext;
        private Location _location;
        private readonly ICommand _buildShowCommand;
        private readonly ICommand _cancelCommand;
        private string _showName;
        private ObservableCollection<ContentTarget> _availableTargets;
        private ObservableCollection<ContentTarget> _selectedTargets;
        /// <summary>
        /// True while GenerateShow is running, which makes CanShowBeBuilt return false so the build
        /// command cannot start a second build; every path through GenerateShow resets it before
        /// the error dialog is awaited.
        /// </summary>
        private bool _displayOperationsPopup;
        /// <summary>
        /// The colour temperatures are stored as ints but exposed as strings, so bound text such as
        /// "3000K" can be parsed and clamped in the setters.
        /// </summary>
        private int _selectedMinCct;
        private int _selectedMaxCct;
        private int _selectedMinBrightness;
        private int _selectedMaxBrightness;
        private bool _isMorningAstronomical;
        private bool _isEveningAstronomical;
        /// <summary>
        /// Stays null until InitializeDefaults fills it, so AstronomicalOffsets returns null before
        /// InitializeAsync has run.
        /// </summary>
        private List<string> _astronomicalOffsets;

        private string _selectedMorningAstronomicalOffset;
        private string _selectedEveningAstronomicalOffset;
        private string _morningFixedStart;
        private string _eveningFixedStart;

        private List<string> _fixedStartOffsets;
        private string _selectedMorningFixedOffset;
        private string _selectedEveningFixedOffset;
        private bool _incandescentThresholdEnabled;
        private int _selectedIncandescentCctThreshold;

        #endregion

        #region Events
        public event Action<TimeTriggerEntry> TimeTriggerChanged
        {
            add { timeTriggerChanged += value; }
            remove { timeTriggerChanged -= value; }
        }
        #endregion
        #region Public Properties

        public bool IncandescentThresholdEnabled
        {
            set { _incandescentThresholdEnabled = value; }
            get { return _incandescentThresholdEnabled; }
        }

        /// <summary>
        /// Accepts text with an optional trailing K, so "3000K" stores 3000 and "900" stores 1700
        /// after clamping; unparseable text leaves the stored value unchanged, and PropertyChanged
        /// is still raised so a bound control snaps back to the stored number.
        /// </summary>
        public string SelectedIncandescentCctThreshold
        {
            set
            {
                if (value != null)
                {
                    try
                    {
                        int cct;
                        if (int.TryParse(value.TrimEnd('K', 'k'), out cct))
                        {
                            _selectedIncandescentCctThreshold = ClampCct(cct);
                        }
                    }
                    catch { }
                }
                RaisePropertyChanged(() => SelectedIncandescentCctThreshold);
            }
            get
            {
                return _selectedIncandescentCctThreshold.ToString();
            }
        }

        /// <summary>
        /// Parses and clamps like the threshold setter, then pushes the maximum up if the new
        /// minimum exceeds it: with the maximum at 4200, setting "5000K" gives 5000 for both and
        /// notifies both properties.
        /// </summary>
        public string SelectedMinCct
        {
            set
            {
                if (value != null)
                {
                    try
                    {
                        int cct;
                        if (int.TryParse(value.TrimEnd('K', 'k'), out cct))
                        {
                            _selectedMinCct = ClampCct(cct);
                        }
                        // This comparison runs even when parsing failed, which leaves both values
                        // as they were.
                        if (_selectedMinCct > _selectedMaxCct)
                        {
                            _selectedMaxCct = _selectedMinCct;
                            RaisePropertyChanged(() => SelectedMaxCct);
                        }
                    }
                    catch { }
                }
                RaisePropertyChanged(() => SelectedMinCct);
            }
            get
            {
                return _selectedMinCct.ToString();
            }
        }

        /// <summary>
        /// The reverse rule: a maximum below the minimum is raised to the minimum rather than
        /// lowering the minimum, so with the minimum at 2300, entering "2000" stores 2300.
        /// </summary>
        public string SelectedMaxCct
        {
            set
            {
                try {
                    if (value != null)
                    {
                        int cct;
                        if (int.TryParse(value.TrimEnd('K', 'k'), out cct))
                        {
                            _selectedMaxCct = ClampCct(cct);
                        }
                        if (_selectedMaxCct < _selectedMinCct)
                        {
                            _selectedMaxCct = _selectedMinCct;
                        }
                    }
                }
                catch { }
                RaisePropertyChanged(() => SelectedMaxCct);
            }
            get
            {
                return _selectedMaxCct.ToString();
            }
        }

        /// <summary>
        /// Brightness is a percentage clamped to 0–100; a minimum set above the current maximum
        /// drags the maximum up with it.
        /// </summary>
        public int SelectedMinBrightness
        {
            set
            {
                _selectedMinBrightness = ClampBrightness(value);

                //If the user sets Min Brightness above the Max Brightness, bump the current Max Brightness up
                if (_selectedMinBrightness > _selectedMaxBrightness)
                {
                    _selectedMaxBrightness = _selectedMinBrightness;
                    RaisePropertyChanged(() => SelectedMaxBrightness);
                }
                RaisePropertyChanged(()=>SelectedMinBrightness);
            }
            get
            {
                return _selectedMinBrightness;
            }
        }

        /// <summary>
        /// A maximum below the minimum is snapped up to the minimum, so with the minimum at 80,
        /// setting 50 stores 80.
        /// </summary>
        public int SelectedMaxBrightness
        {
            set
            {
                _selectedMaxBrightness = ClampBrightness(value);
                if (_selectedMaxBrightness < _selectedMinBrightness)
                {
                    _selectedMaxBrightness = _selectedMinBrightness;
                }
                RaisePropertyChanged(() => SelectedMaxBrightness);
            }
            get
            {
                return _selectedMaxBrightness;
            }
        }

        public bool IsMorningAstronomical
        {
            get { return _isMorningAstronomical; }
            set 
            {
                _isMorningAstronomical = value;
                RaisePropertyChanged(() => IsMorningAstronomical);
            }
        }

        public bool IsEveningAstronomical
        {
            get { return _isEveningAstronomical; }
            set 
            {
                _isEveningAstronomical = value;
                RaisePropertyChanged(() => IsEveningAstronomical);
            }
        }

        public IEnumerable<string> AstronomicalOffsets
        {
            get { return _astronomicalOffsets; }
        }

        /// <summary>
        /// Only signed values such as "-0:30" pass isValidTimeString; rejected input keeps the
        /// previous offset, and the raised PropertyChanged resets the bound control.
        /// </summary>
        public string SelectedMorningAstronomicalOffset
        {
            get { return _selectedMorningAstronomicalOffset; }
            set
            {
                if (isValidTimeString(value))
                {
                    _selectedMorningAstronomicalOffset = value;
                }
                RaisePropertyChanged(() => SelectedMorningAstronomicalOffset);
            }
        }

        public string SelectedEveningAstronomicalOffset
        {
            get { return _selectedEveningAstronomicalOffset; }
            set
            {
                if (isValidTimeString(value))
                {
                    _selectedEveningAstronomicalOffset = value;
                }
                RaisePropertyChanged(() => SelectedEveningAstronomicalOffset);
            }
        }

        /// <summary>
        /// Stored exactly as typed with no validation; GenerateShow passes this string unchanged to
        /// ConfigureTimeTriggers.
        /// </summary>
        public string MorningFixedStart
        {
            get { return _morningFixedStart; }
            set
            {
                _morningFixedStart = value;
                RaisePropertyChanged(() => MorningFixedStart);
            }
        }

        public string EveningFixedStart
        {
            get { return _eveningFixedStart; }
            set
            {
                _eveningFixedStart = value;
                RaisePropertyChanged(() => EveningFixedStart);
            }
        }

        public IEnumerable<string> FixedStartOffsets
        {
            get { return _fixedStartOffsets; }
        }

        public string SelectedMorningFixedOffset
        {
            get
            {
                return _selectedMorningFixedOffset;
            }
            set
            {
                _selectedMorningFixedOffset = value;
                RaisePropertyChanged(() => SelectedMorningFixedOffset);
            }
        }

        public string SelectedEveningFixedOffset
        {
            get
            {
                return _selectedEveningFixedOffset;
            }
            set
            {
                _selectedEveningFixedOffset = value;
                RaisePropertyChanged(() => SelectedEveningFixedOffset);
            }
        }

        public ObservableCollection<ContentTarget> AvailableTargets
        {
            get
            {
                return _availableTargets;
            }
            set
            {
                _availableTargets = value;
                RaisePropertyChanged(() => AvailableTargets);
            }
        }

        /// <summary>
        /// CanShowBeBuilt requires this collection to be non-empty before the build command can
        /// run.
        /// </summary>
        public ObservableCollection<ContentTarget> SelectedTargets
        {
            get
            {
                return _selectedTargets;
            }
            set
            {
                _selectedTargets = value;
                RaisePropertyChanged(() => SelectedTargets);
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return _cancelCommand;
            }
        }

        public ICommand BuildShowCommand
        {
            get
            {
                return _buildShowCommand;
            }
        }

        public string ShowName
        {
            get
            {
                return _showName;
            }
            set
            {
                _showName = value;
                RaisePropertyChanged(() => ShowName);
            }
        }

        #endregion

        /// <summary>
        /// Only stores dependencies and fills the collections; the colour, brightness and offset
        /// defaults are set later by InitializeAsync.
        /// </summary>
        public NaturalShowWizardViewModel(IDialogService2 dialogCoordinator,
            IMessenger messenger, IPersistenceService persistenceService,
            ControlContext controlContext, Location location)
        {
            this.persistenceService = persistenceService;
            _dialogCoordinator = dialogCoordinator;
            this.messenger = messenger;
            this.controlContext = controlContext;
            _location = location;
            _availableTargets = new ObservableCollection<ContentTarget>();
            foreach (Group currentGroup in _location.OrgGroups)
            {
                // Every organisation group of the location becomes a selectable target through an
                // explicit cast to ContentTarget.
                _availableTargets.Add((ContentTarget)currentGroup);
            }
            _selectedTargets = new ObservableCollection<ContentTarget>();
            // Cancelling only sends a FlagMessage; nothing is built or persisted, and closing the
            // wizard is left to whoever receives the message.
            _cancelCommand = new RelayCommand((object o) => { PopulateMessengerAndClose(); });
            // The can-execute delegate makes the build command available only when CanShowBeBuilt
            // allows it.
            _buildShowCommand = new RelayCommand((object o) => { GenerateShow(); }, (object o) => { return CanShowBeBuilt(); });
            _showName = "";
            _displayOperationsPopup = false;

        }

        /// <summary>
        /// Runs synchronously despite the async signature; until it is called the colour
        /// temperatures and brightness read as 0 and the offset lists are null.
        /// </summary>
        public async Task InitializeAsync()
        {
            InitializeDefaults();
        }

        public void OnActivated()
        {
        }

        public void OnDeactivated()
        {
        }

        private void InitializeDefaults()
        {
            // Defaults: 2300–4200 kelvin and 80–100 percent brightness.
            _selectedMinCct = 2300;
            _selectedMaxCct = 4200;
            _selectedMinBrightness = 80;
            _selectedMaxBrightness = 100;

            _isEveningAstronomical = true;
            _isMorningAstronomical = true;
            _astronomicalOffsets = new List<string>();
            string middle = "-0:30";
            // Decimal keeps the 0.25-hour steps exact, giving 33 entries from -4:00 to +4:00. For
            // t = -1.75, the cast truncates toward zero to -1, the remainder is 0.75, minutes are
            // 45, and the result is "-1:45". The sign comes from t rather than hour, so t = -0.5
            // still yields "-0:30" even though hour is 0.
            for (decimal t = -4.0M; t <= 4.0M; t += 0.25M)
            {
                int hour = (int)t;
                decimal remainder = Math.Abs(t - (decimal)hour);
                int minutes = (int)(remainder * 60);
                string sign = "+";
                if (t < 0)
                {
                    sign = "-";
                }
                string timeString = sign + Math.Abs(hour) + ":" + minutes.ToString("D2");
                // "-0:30" becomes the default for both the morning and the evening astronomical
                // offset.
                if (timeString == middle)
                {
                    _selectedMorningAstronomicalOffset = timeString;
                    _selectedEveningAstronomicalOffset = timeString;

                }
                _astronomicalOffsets.Add(timeString);
            }

            _fixedStartOffsets = new List<string>();
            string middle2 = "1:00";
            // Unsigned list of 17 entries from "0:00" to "4:00", with "1:00" selected by default
            // for morning and evening.
            for (decimal t = 0M; t <= 4.0M; t += 0.25M)
            {
                int hour = (int)t;
                decimal remainder = Math.Abs(t - (decimal)hour);
                int minutes = (int)(remainder * 60);
                string timeString = Math.Abs(hour) + ":" + minutes.ToString("D2");
                if (timeString == middle2)
                {
                    _selectedMorningFixedOffset = timeString;
                    _selectedEveningFixedOffset = timeString;

                }
                _fixedStartOffsets.Add(timeString);
            }

            // Set the defaults
            _morningFixedStart = "5:00 AM";
            _eveningFixedStart = "5:00 PM";

            // The incandescent threshold starts disabled, with a value of 2700 ready if it is
            // switched on.
            _incandescentThresholdEnabled = false;
            _selectedIncandescentCctThreshold = 2700;
        }

        private void PopulateMessengerAndClose()
        {
            messenger.Send(new MessageDefinitions.FlagMessage());
        }

        /// <summary>
        /// A build needs at least one selected target and no build in progress.
        /// </summary>
        private bool CanShowBeBuilt()
        {
            if (SelectedTargets.Count != 0 && !_displayOperationsPopup)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Runs as async void from the command. The entry is created up front, and any failure to
        /// configure it, whether a null result or an exception, undoes it through RemoveAssociation
        /// and sets the message shown in the error dialog.
        /// </summary>
        private async void GenerateShow()
        {
            // Set first so the build command disables itself while the show is being configured.
            _displayOperationsPopup = true;

            string errorMessagePrefixWithSignificantEvent = "";
            bool operationSuccess = true;

            TimeTriggerEntry newShow = new TimeTriggerEntry(_location);

            try
            {
                // The getters return plain digits, so trimming 'K' is harmless here; a parse
                // failure throws into the generic catch, which asks the user to check the fields.
                int minCct = int.Parse(SelectedMinCct.TrimEnd('K'));
                int maxCct = int.Parse(SelectedMaxCct.TrimEnd('K'));
                int incandestThreshold = int.Parse(SelectedIncandescentCctThreshold.TrimEnd('K'));

                // A null result counts as failure; the last two arguments always pass false and
                // "11:00 PM" for whatever option ConfigureTimeTriggers controls with them.
                if (TimeTriggerExtensions.ConfigureTimeTriggers(newShow, SelectedTargets.ToList(), minCct, SelectedMinBrightness, maxCct, SelectedMaxBrightness,
                    IsMorningAstronomical, IsEveningAstronomical,
                    MorningFixedStart, EveningFixedStart,
                    SelectedMorningAstronomicalOffset, SelectedEveningAstronomicalOffset,
                    IncandescentThresholdEnabled, incandestThreshold, false, "11:00 PM") != null)
                {
                    // The template is made unique against the other entries' names, with newShow
                    // excluded so it cannot collide with its own name.
                    if (ShowName != "")
                    {
                        // This is only setting the name if the user wants to.  Otherwise, the application takes control of naming.
                        newShow.Name = StringHelpers.CreateAllowedNameFromTemplate(ShowName,
                            _location.TimeTriggerEntries.Where(x => x.Equals(newShow) == false).Select(x => x.Name), true);
                    }

                    // Subscribers are notified before the event is logged and before the messenger
                    // is told about success.
                    OnTimeTriggerChanged(newShow);

                    // Comma-joined log text of eight values, for example
                    // "2300,80,4200,100,True,True,5:00 AM,5:00 PM", where the booleans print as
                    // True or False.
                    string message = string.Format("{0},{1},{2},{3},{4},{5},{6},{7}", minCct, SelectedMinBrightness,
                        maxCct, SelectedMaxBrightness, IsMorningAstronomical, IsEveningAstronomical,
                        MorningFixedStart, EveningFixedStart);
                    persistenceService.CreateEvent(Event.EventTypes.NaturalShowBuilder, message, _location, null);
                    messenger.Send(new MessageDefinitions.FlagMessage());
                    _displayOperationsPopup = false;
                    // The new show is added to the control context's list only when that list
                    // exists.
                    if (controlContext.TimeTriggerEntries != null)
                    {
                        controlContext.TimeTriggerEntries.Add(newShow);
                    }

                }
                else
                {
                    // On a null result the error text stays empty, so the dialog shows only its
                    // generic heading and summary.
                    _location.RemoveAssociation(newShow);
                    operationSuccess = false;
                    _displayOperationsPopup = false;
                }
            }
            catch (ProvisioningException)
            {
                _location.RemoveAssociation(newShow);
                operationSuccess = false;
                _displayOperationsPopup = false;
                // The error text depends on the group count: 256 or more groups selects the
                // 80-scene message, otherwise the 120-scene one.
                if (_location.Groups.Count() >= 256)
                {
                    errorMessagePrefixWithSignificantEvent = "Adding this show would have resulted in the total number of scenes in the installation to rise above 80.  80 scenes is the maximum allowed when there are more than 256 groups in the installation.";
                }
                else
                {
                    errorMessagePrefixWithSignificantEvent = "Adding this show would have resulted in the total number of scenes in the installation to rise above 120.  120 is the maximum amount of scenes supported by one installation.";
                }
            }
            catch
            {
                if (newShow != null)
                {
                    _location.RemoveAssociation(newShow);
                }
                operationSuccess = false;
                _displayOperationsPopup = false;
                errorMessagePrefixWithSignificantEvent = "Please ensure that all fields have valid values.";
            }

            // Both dialog outcomes send a FlagMessage. When the result is not Acknowledged, a
            // ViewModelMessage also carries this same instance, so the wizard can be shown again
            // with the values the user entered.
            if (!operationSuccess)
            {
                OperationErrorViewModel viewModel = await _dialogCoordinator.CreateOperationErrorAsync("Error!",
                    "Your natural show could not be completed.", errorMessagePrefixWithSignificantEvent, "CANCEL", "TRY AGAIN");
                ConfirmationResult dialogResult = await viewModel.AwaitOperationAsync();
                if (dialogResult == ConfirmationResult.Acknowledged)
                {
                    messenger.Send(new MessageDefinitions.FlagMessage());
                }
                else
                {
                    messenger.Send(new MessageDefinitions.FlagMessage());
                    messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = this });
                }
            }

        }

        /// <summary>
        /// Inclusive clamp to MinCctLimit..MaxCctLimit; values already in range are returned
        /// unchanged.
        /// </summary>
        public static int ClampCct(int cct)
        {
            if (cct < MinCctLimit)
            {
                return MinCctLimit;
            }
            else if (cct > MaxCctLimit)
            {
                return MaxCctLimit;
            }

            return cct;
        }

        /// <summary>
        /// Inclusive clamp to 0..100, so -5 becomes 0 and 120 becomes 100.
        /// </summary>
        public static int ClampBrightness(int percent)
        {
            if(percent < 0)
            {
                return 0;
            }
            else if (percent > 100)
            {
                return 100;
            }
            return percent;
        }

        private void OnTimeTriggerChanged(TimeTriggerEntry entry)
        {
            // Copying the delegate first means an unsubscribe between the null check and the call
            // cannot leave a null handler to invoke.
            Action<TimeTriggerEntry> handler = timeTriggerChanged;
            if (handler != null)
            {
                handler(entry);
            }
        }

        /// <summary>
        /// Requires a colon, a leading + or - on the hour part, and only digits on both sides of
        /// the first colon: "-0:30" passes, while "1:00" fails for having no sign and "+1:3a" fails
        /// for the letter.
        /// </summary>
        private bool isValidTimeString(string value)
        {
            if (!value.Contains(':'))
                return false;
            string[] strArray = value.Split(':');

            if (strArray[0].StartsWith("-") || strArray[0].StartsWith("+"))
            {
                strArray[0] = strArray[0].Substring(1);
            }
            else
            {
                return false;
            }

            // Stripping every non-digit and comparing with the original detects any non-digit
            // character in that part.
            Regex rgx = new Regex("[^\\d]");
            var str1 = rgx.Replace(strArray[0], "");
            if (!str1.Equals(strArray[0]))
                return false;

            var str2 = rgx.Replace(strArray[1], "");
            if (!str2.Equals(strArray[1]))
                return false;
            return true;
        }
    }
}
