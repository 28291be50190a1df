/*
 * Edits the time triggers of one selected trigger entry and lets the user preview and publish
 * them. The triggers are split into three tabs: fixed time, astronomical and loops.
 * InitializeAsync must finish before PrepareToShow, because it creates the commands, the color
 * director and the assignment collections that PrepareToShow and every later call use.
 * SelectTriggerEntryAsync leads to SwitchToNewAssignmentAsync, which builds the per-type view
 * models once per entry id in _assignmentTimeTriggers and refills the visible lists from that
 * cache. It then loads the entry's days, dates, date mode, override and show mode into backing
 * fields. From then on, the property setters write each choice straight back into
 * SelectedTriggerEntry, and _SupressChangeRun keeps bulk weekday fills from rewriting RunTime more
 * than once.
 */
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.Data.Services.Helpers;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.LampControl;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Oblania.MockUp.Modules.TimeTriggers
{
    /// <summary>
    /// Passes itself as the KeypadButtonContext to every assignment the dialog service creates, so
    /// each child view model is tied to this page. Most state lives in backing fields declared at
    /// the end of the class.
    /// </summary>
    public class TimeTriggerAssignmentsViewModel : EmptyViewModel, KeypadButtonContext, IViewModel
    {
        /// <summary>
        /// Carries the single on/off flag of PreviewStateChanged. The flag is fixed at construction
        /// and only readable afterwards.
        /// </summary>
        public class OnOffEventArgs : EventArgs
        {
            private bool _IsOn;

            public bool IsOn
            {
                get { return _IsOn; }
            }

            public OnOffEventArgs(bool isOn)
            {
                _IsOn = isOn;
            }
        }

        /// <summary>
        /// Sorts manual triggers ahead of the other types. Triggers of the same type are ordered by
        /// MonthlyOptions.CompareTriggers. Both the cache build and the preview loop sort with it,
        /// so the preview steps through triggers in the order the lists are built.
        /// </summary>
        public class TimeTriggerTypeComparer : IComparer<TimeTrigger>
        {
            public int Compare(TimeTrigger x, TimeTrigger y)
            {
                if (x.TimeTriggerType != y.TimeTriggerType)
                {
                    // Example: x manual and y loops returns -1, so x comes first. When the types
                    // differ and x is not manual, the result is 1.
                    if (x.TimeTriggerType == TimeTriggerType.Manual)
                        return -1;
                    return 1;
                }
                return MonthlyOptions.CompareTriggers(x, y);
            }
        }

        /// <summary>
        /// Pairs a show number with its display text. The text is built once in SetNumber, so the
        /// parameterless constructor leaves ToString returning null until SetNumber is called.
        /// </summary>
        public class ShowNumberItem
        {
            private const string LabelPrefix = "Show ";
            private int _Number;
            private string _Label;

            public ShowNumberItem()
            {
            }

            public ShowNumberItem(int number)
            {
                SetNumber(number);
            }

            public int GetNumber()
            {
                return _Number;
            }

            public void SetNumber(int number)
            {
                _Number = number;
                // Caches the label so that ToString, which a list control may call many times,
                // does no string building. For example, 7 becomes "Show 7".
                _Label = LabelPrefix + _Number.ToString();
            }

            public override string ToString()
            {
                return _Label;
            }

            /// <summary>
            /// Builds the same text as SetNumber without needing an instance, so callers can format
            /// a number without creating an item.
            /// </summary>
            public static string FormatLabel(int number)
            {
                return LabelPrefix + number.ToString();
            }
        }

        /// <summary>
        /// Pairs a preview step length in seconds with its display text. As with ShowNumberItem,
        /// the parameterless constructor leaves the label null.
        /// </summary>
        public class StepRateItem
        {
            private const string SecondsSuffix = " (s)";
            private int _Seconds;
            private string _Label;

            public StepRateItem()
            {
            }

            public StepRateItem(int seconds)
            {
                SetSeconds(seconds);
            }

            public int GetSeconds()
            {
                return _Seconds;
            }

            public void SetSeconds(int seconds)
            {
                _Seconds = seconds;
                // For example, 5 seconds gives "5 (s)". RunPreviewShow reads the number back
                // through GetSeconds, not through the label.
                _Label = _Seconds.ToString() + SecondsSuffix;
            }

            public override string ToString()
            {
                return _Label;
            }
        }

        public event EventHandler<OnOffEventArgs> PreviewStateChanged;

        protected virtual void RaisePreviewStateChanged(bool isOn)
        {
            // Copies the delegate into a local before the null check, so a handler removed between
            // the check and the call cannot turn the call into a null invocation.
            var eventListener = PreviewStateChanged;
            if (eventListener != null)
            {
                eventListener(this, new OnOffEventArgs(isOn));
            }
        }

        /// <summary>
        /// Sends ExceptionMessage and ViewModelMessage error notices from the async void handlers,
        /// which cannot pass exceptions to their callers.
        /// </summary>
        private IMessenger _Messenger;
        private IPersistenceService _PersistenceService;
        /// <summary>
        /// Creates the color director, the assignment view models, the options view model and the
        /// error dialogs used on this page.
        /// </summary>
        readonly IDialogService2 _DialogService;
        /// <summary>
        /// Supplies every trigger entry in the installation (the override candidates), the lamp
        /// preview event, scene previews and color director animation updates.
        /// </summary>
        readonly ControlContext _ControlContext;
        /// <summary>
        /// Publish sequence: PrepareForPublish is always called before the location is saved and
        /// the device set is sent through PublishAsync.
        /// </summary>
        readonly IInstallationDetailCommands _InstallationCommands;
        readonly ControlViewModel _ControlViewModel;
        readonly AppContext _AppContext;
        readonly OverlayService _OverlayService;

        /// <summary>
        /// The location whose scenes and trigger entries are edited, saved and turned into device
        /// sets on publish.
        /// </summary>
        Oblania.Data.Entities.Location _CurrentLocation;
        IList<TimeTriggerEntry> _AvailableBlackoutTriggers;

        /// <summary>
        /// Backs SelectedTriggerEntry. Most setters and loaders write into it without a null check,
        /// so they rely on an entry having been selected first.
        /// </summary>
        TimeTriggerEntry _SelectedTimeTriggerEntryGroup;
        TimeTriggerEntry _SelectedBlackoutTrigger;

        ColorDirectorViewModel _ColorDirector;

        /// <summary>
        /// While true, SelectedDays_CollectionChanged ignores changes. Bulk fills set it true for
        /// every add except the last, so RunTime is rewritten only once, after the final day is in
        /// place.
        /// </summary>
        bool _SupressChangeRun;

        public string FixedTimeTriggersHeader
        {
            // Counts the visible list. Before InitializeAsync the list is null, so the header
            // reads "Time: 0" instead of throwing. The add and remove helpers raise this header
            // after changing the list.
            get { return _ManualAssignments == null ? "Time: 0" : "Time: " + _ManualAssignments.Count(); }
        }

        public string AstroTimeTriggersHeader
        {
            get { return _AstronomicalAssignments == null ? "Astronomical: 0" : "Astronomical: " + _AstronomicalAssignments.Count(); }
        }

        public string LoopingTimeTriggersHeader
        {
            get { return _LoopsAssignments == null ? "Loops: 0" : "Loops: " + _LoopsAssignments.Count(); }
        }

        public bool IsSceneListVisible
        {
            get { return _IsSceneListVisible; }
            set
            {
                _IsSceneListVisible = value;
                RaisePropertyChanged(() => IsSceneListVisible);
            }
        }

        public bool IsLoading
        {
            get { return _IsLoading; }
            set
            {
                _IsLoading = value;
                // Sets the wait cursor for the whole application while loading, and clears the
                // override when loading ends.
                Mouse.OverrideCursor = _IsLoading ? Cursors.Wait : null;
                RaisePropertyChanged(() => IsLoading);
            }
        }

        public bool IsContinuousShow
        {
            get { return _IsContinuousShow; }
            set
            {
                _IsContinuousShow = value;
                RaisePropertyChanged(() => IsContinuousShow);
                // ShowControlText is derived from the three show-mode flags, so each flag setter
                // raises it as well.
                RaisePropertyChanged(() => ShowControlText);
            }
        }

        public bool IsScheduledShow
        {
            get { return _IsScheduledShow; }
            set
            {
                _IsScheduledShow = value;
                RaisePropertyChanged(() => IsScheduledShow);
                RaisePropertyChanged(() => ShowControlText);
            }
        }

        public bool EnableUsingShowIDSelected
        {
            get { return _EnableUsingShowID; }
            set
            {
                _EnableUsingShowID = value;
                RaisePropertyChanged(() => EnableUsingShowIDSelected);
                RaisePropertyChanged(() => ShowControlText);
            }
        }

        public ObservableCollection<string> TriggerDateSettings
        {
            get { return _TriggerDateSettings; }
            set
            {
                _TriggerDateSettings = value;
                RaisePropertyChanged(() => TriggerDateSettings);
            }
        }

        public ObservableCollection<string> ShowControlSettings
        {
            get { return _ShowControlSettings; }
            set
            {
                _ShowControlSettings = value;
                RaisePropertyChanged(() => ShowControlSettings);
            }
        }

        public string ShowControlSelectedItem
        {
            get { return _ShowControlSelection; }
            set
            {
                // Ignores a repeated selection. Otherwise, exactly one of the three mode flags
                // becomes true by comparing the text with each mode's display string, and the
                // matching mode is written into SelectedTriggerEntry, which must be non-null.
                // Example: choosing the group mode while AvailableTriggerScenes is empty calls
                // CreateNewTriggerGroup. Because that method is async void, SelectedTriggerScene
                // is set only after the new scene exists.
                if (value != _ShowControlSelection)
                {
                    _ShowControlSelection = value;
                    IsContinuousShow = _ShowControlSelection == TimeTriggerEntry.TimeTriggerEnableMode_ToString(TimeTriggerEnableMode.ContinuousMode);
                    IsScheduledShow = _ShowControlSelection == TimeTriggerEntry.TimeTriggerEnableMode_ToString(TimeTriggerEnableMode.OneShotPlay);
                    EnableUsingShowIDSelected = _ShowControlSelection == TimeTriggerEntry.TimeTriggerEnableMode_ToString(TimeTriggerEnableMode.ShowsEnableGroup);
                    if (EnableUsingShowIDSelected)
                    {
                        SelectedTriggerEntry.TimeTriggerEnableMode = TimeTriggerEnableMode.ShowsEnableGroup;
                        if (!AvailableTriggerScenes.Any())
                            CreateNewTriggerGroup();
                        else
                            SelectedTriggerScene = AvailableTriggerScenes.First();
                    }
                    else if (IsContinuousShow)
                        SelectedTriggerEntry.TimeTriggerEnableMode = TimeTriggerEnableMode.ContinuousMode;
                    else
                        SelectedTriggerEntry.TimeTriggerEnableMode = TimeTriggerEnableMode.OneShotPlay;
                    // Raised only after the entry, the flags and the scene are all updated, so
                    // bindings read a consistent state.
                    RaisePropertyChanged(() => ShowControlSelectedItem);
                }
            }
        }

        public ObservableCollection<Scene> AvailableTriggerScenes
        {
            get { return _AvailableTriggerScenes; }
            set
            {
                _AvailableTriggerScenes = value;
                RaisePropertyChanged(() => AvailableTriggerScenes);
            }
        }

        public Scene SelectedTriggerScene
        {
            get { return _SelectedTriggerScene; }
            set
            {
                _SelectedTriggerScene = value;
                // Keeps the entry's Scene equal to the selection. FadeRateShow is raised because
                // it reads its value from this scene.
                if (this.SelectedTriggerEntry != null)
                    this.SelectedTriggerEntry.Scene = _SelectedTriggerScene;
                RaisePropertyChanged(() => SelectedTriggerScene);
                RaisePropertyChanged(() => FadeRateShow);
            }
        }

        public ObservableCollection<string> MonthlySettings
        {
            get { return _MonthlySetting; }
            set
            {
                _MonthlySetting = value;
                RaisePropertyChanged(() => MonthlySettings);
            }
        }

        public bool DaysOfTheWeekEnabled
        {
            get { return _DaysOfTheWeekEnabled; }
            set
            {
                _DaysOfTheWeekEnabled = value;
                RaisePropertyChanged(() => DaysOfTheWeekEnabled);
            }
        }

        public bool IsMonthlySelected
        {
            get { return _IsMonthlySelected; }
            set
            {
                _IsMonthlySelected = value;
                RaisePropertyChanged(() => IsMonthlySelected);
            }
        }

        public bool IsDateRangeSelected
        {
            get { return _IsDateRange; }
            set
            {
                _IsDateRange = value;
                RaisePropertyChanged(() => IsDateRangeSelected);
            }
        }

        public bool IsHolidaySelected
        {
            get { return _IsHoliday; }
            set
            {
                _IsHoliday = value;
                RaisePropertyChanged(() => IsHolidaySelected);
            }
        }

        public string TriggerDateSelectedItem
        {
            get { return _TriggerDateSelectedItem; }

            set
            {
                // Mirrors SetDateSelectedItem, but also raises a change and copies the cached
                // monthly choice into the entry. Text matching none of the three named types ends
                // in Continuous. In a date range with an override active, all seven days are
                // forced on and the picker is disabled. _SupressChangeRun is true for i = 0 to 5
                // and false at i = 6, so the handler writes RunTime "0,1,2,3,4,5,6" once.
                if (value != _TriggerDateSelectedItem)
                {
                    _TriggerDateSelectedItem = value;
                    IsDateRangeSelected = _TriggerDateSelectedItem == TimeTriggerEntry.TimeTriggerEntryType_ToString(Oblania.Controller.Controller.TimeTriggerEntryType.DateRange);
                    IsMonthlySelected = _TriggerDateSelectedItem == TimeTriggerEntry.TimeTriggerEntryType_ToString(Oblania.Controller.Controller.TimeTriggerEntryType.Monthly);
                    IsHolidaySelected = _TriggerDateSelectedItem == TimeTriggerEntry.TimeTriggerEntryType_ToString(Oblania.Controller.Controller.TimeTriggerEntryType.Holiday);

                    DaysOfTheWeekEnabled = true;
                    if (_IsDateRange)
                    {
                        SelectedTriggerEntry.TimeTriggerEntryType = Oblania.Controller.Controller.TimeTriggerEntryType.DateRange;
                        if (_IsOverrideEnabled)
                        {
                            DaysOfTheWeekEnabled = false;
                            _SupressChangeRun = true;
                            // The clear runs while suppression is on, so the empty list is never
                            // written to RunTime.
                            _SelectedDays.Clear();
                            for (int i = 0; i < _DaysOfTheWeek.Count; i++)
                            {
                                _SupressChangeRun = i == _DaysOfTheWeek.Count - 1 ? false : true;
                                SelectedDays.Add(_DaysOfTheWeek[i]);
                            }
                        }
                    }
                    else if (_IsMonthlySelected)
                    {
                        SelectedTriggerEntry.TimeTriggerEntryType = Oblania.Controller.Controller.TimeTriggerEntryType.Monthly;
                        // Uses the cached _MonthlySelected, so switching to monthly restores the
                        // last week option chosen or loaded.
                        SelectedTriggerEntry.Monthly = _MonthlySelected;
                    }
                    else if (_IsHoliday)
                    {
                        SelectedTriggerEntry.TimeTriggerEntryType = Oblania.Controller.Controller.TimeTriggerEntryType.Holiday;
                    }
                    else
                    {
                        SelectedTriggerEntry.TimeTriggerEntryType = Oblania.Controller.Controller.TimeTriggerEntryType.Continuous;
                    }
                    RaisePropertyChanged(() => TriggerDateSelectedItem);
                }
            }
        }

        public SceneEditorViewModel2 SceneBuilderVM
        {
            get
            {
                // Returns null when nothing is selected, so bindings to the scene builder go empty
                // instead of throwing.
                if (SelectedAssignment != null)
                    return this.SelectedAssignment.SceneBuilderVM;
                else
                    return null;
            }
        }

        public bool HasAssignments
        {
            get { return _HasAssignments; }
            set
            {
                _HasAssignments = value;
                RaisePropertyChanged(() => HasAssignments);
            }
        }

        public bool IsOverrideAllowed
        {
            get { return _IsOverrideAllowed; }
            // Has no change notification, so bindings see a new value only through a later
            // RaiseAllPropertyChanged.
            set { _IsOverrideAllowed = value; }
        }

        public ICommand PublishShowCommand
        {
            get { return _PublishShowCommand; }
        }

        public ICommand PublishLinkedShowCommand
        {
            get { return _PublishLinkedShowCommand; }
        }

        public ICommand SwitchToManualCommand
        {
            get { return _SwitchToManualCommand; }
        }

        public ICommand SwitchToAstronomicalCommand
        {
            get { return _SwitchToAstronomicalCommand; }
        }

        public ICommand SwitchToLoopsCommand
        {
            get { return _SwitchToLoopsCommand; }
        }

        public ICommand AddAssignmentCommand
        {
            get { return _AddAssignmentCommand; }
        }

        public ICommand RemoveAssignmentCommand
        {
            get { return _RemoveAssignmentCommand; }
        }

        public ICommand ShowMoreOptionsCommand
        {
            get { return _ShowMoreOptionsCommand; }
        }

        public ICommand CreateNewTriggerGroupCommand
        {
            get { return _CreateNewTriggerGroupCommand; }
        }

        public string ShowControlText
        {
            get
            {
                // Continuous is checked first and the group mode second. Any other state,
                // including the one-shot mode, gets the disable text.
                if (IsContinuousShow)
                    return "This Show will run continuously without needing to be triggered.";
                else if (EnableUsingShowIDSelected)
                    return "This Show can be triggered as part of a Show Group. One or more shows can be assigned to the Group to be activated together. Look for the Group name when configuring triggers.";
                else
                    return "Disable this Show without erasing it.";
            }
        }

        public ObservableCollection<string> DaysOfTheWeek
        {
            get
            {
                return _DaysOfTheWeek;
            }
            set
            {
                _DaysOfTheWeek = value;
                RaisePropertyChanged(() => DaysOfTheWeek);
            }
        }

        /// <summary>
        /// Replacing the collection raises no change, and the CollectionChanged handler stays
        /// attached to whichever collection PrepareToShow saw.
        /// </summary>
        public ObservableCollection<string> SelectedDays
        {
            get
            {
                return _SelectedDays;
            }
            set
            {
                _SelectedDays = value;
            }
        }

        public bool IsShowingManual
        {
            get { return _IsShowingManual; }
            set
            {
                _IsShowingManual = value;
                RaisePropertyChanged(() => IsShowingManual);
            }
        }
        public bool IsShowingAstronomical
        {
            get { return _IsShowingAstronomical; }
            set
            {
                _IsShowingAstronomical = value;
                RaisePropertyChanged(() => IsShowingAstronomical);
            }
        }
        public bool IsShowingLoops
        {
            get { return _IsShowingLoops; }
            set
            {
                _IsShowingLoops = value;
                RaisePropertyChanged(() => IsShowingLoops);
            }
        }

        public ObservableCollection<TimeTriggerViewModelBase> ActiveAssignments
        {
            get { return _ActiveAssignments; }
            set
            {
                _ActiveAssignments = value;
                RaisePropertyChanged(() => ActiveAssignments);
            }
        }

        public ObservableCollection<ManualAssignmentViewModel> ManualAssignments
        {
            get { return _ManualAssignments; }
            set
            {
                _ManualAssignments = value;
                RaisePropertyChanged(() => ManualAssignments);
            }
        }

        public ObservableCollection<AstronomicalAssignmentViewModel> AstronomicalAssignments
        {
            get { return _AstronomicalAssignments; }
            set
            {
                _AstronomicalAssignments = value;
                RaisePropertyChanged(() => AstronomicalAssignments);
            }
        }

        public ObservableCollection<LoopsAssignmentViewModel> LoopAssignments
        {
            get { return _LoopsAssignments; }
            set
            {
                _LoopsAssignments = value;
                RaisePropertyChanged(() => LoopAssignments);
            }
        }

        public TimeTriggerViewModelBase SelectedAssignment
        {
            get { return _selectedAssignment; }
            set
            {
                // The release steps run before the field is replaced, because SceneBuilderVM still
                // reads the outgoing assignment at this point: its tree selections are cleared,
                // its displays released and its lamp updates turned off. Setting the same
                // assignment again still releases and then saves it.
                if (_selectedAssignment != null)
                {
                    if (this.SceneBuilderVM.TreeViewModel != null)
                        this.SceneBuilderVM.TreeViewModel.ClearSelections();
                    _selectedAssignment.ReleaseDisplays();
                    this.SceneBuilderVM.ColorDirectorDisplay.AllowLampUpdates = false;
                }
                _selectedAssignment = value;
                if (_selectedAssignment != null)
                {
                    // SaveChanges is called on every newly selected assignment before the scene
                    // builder is shown.
                    _selectedAssignment.SaveChanges();
                    DisplaySceneBuilder = true;
                }
                else
                    DisplaySceneBuilder = false;
                RaisePropertyChanged(() => SelectedAssignment);
                // SceneBuilderVM is derived from the selection, so it is raised too.
                RaisePropertyChanged(() => SceneBuilderVM);
            }
        }

        public bool DisplaySceneBuilder
        {
            get { return _DisplaySceneBuilder; }
            set
            {
                _DisplaySceneBuilder = value;
                RaisePropertyChanged(() => DisplaySceneBuilder);
            }
        }

        public IList<TimeTriggerEntry> AvailableBlackoutTriggers
        {
            get { return _AvailableBlackoutTriggers; }
            set
            {
                _AvailableBlackoutTriggers = value;
                RaisePropertyChanged(() => AvailableBlackoutTriggers);
            }
        }

        public TimeTriggerEntry SelectedTriggerEntry
        {
            get { return _SelectedTimeTriggerEntryGroup; }
            set
            {
                // A repeated reference is ignored. The value must be non-null, because its enable
                // mode is read right away. In group mode the entry's own scene is reselected when
                // it is in the list. Otherwise the first scene is chosen, or a new group is
                // created when the list is empty.
                if (value != _SelectedTimeTriggerEntryGroup)
                {
                    _SelectedTimeTriggerEntryGroup = value;

                    if (_SelectedTimeTriggerEntryGroup.TimeTriggerEnableMode == TimeTriggerEnableMode.ShowsEnableGroup)
                    {
                        if (!AvailableTriggerScenes.Any())
                            CreateNewTriggerGroup();
                        else if (_SelectedTimeTriggerEntryGroup.Scene != null && AvailableTriggerScenes.Contains(_SelectedTimeTriggerEntryGroup.Scene))
                            SelectedTriggerScene = AvailableTriggerScenes.FirstOrDefault(s => s == _SelectedTimeTriggerEntryGroup.Scene);
                        else
                            SelectedTriggerScene = AvailableTriggerScenes.First();
                    }

                    RaisePropertyChanged(() => SelectedTriggerEntry);
                    // The override candidates are all of the control context's entries except this
                    // one, so an entry is never offered as its own override. Each selection
                    // rebuilds the list.
                    this.AvailableBlackoutTriggers = this._ControlContext.TimeTriggerEntries.Except(new List<TimeTriggerEntry> { this._SelectedTimeTriggerEntryGroup }).ToList();
                }
            }
        }

        public TimeTriggerEntry SelectedBlackoutTrigger
        {
            get { return _SelectedBlackoutTrigger; }
            set
            {
                // A null is refused while the override is enabled. The raised change makes the
                // view read back the kept value. A non-null value is accepted only when its Id
                // matches one of AvailableBlackoutTriggers; otherwise the previous override stays.
                if (value != _SelectedBlackoutTrigger)
                {
                    if (value == null)
                    {
                        if (_IsOverrideEnabled)
                        {
                            RaisePropertyChanged(() => SelectedBlackoutTrigger);
                            return;
                        }
                        _SelectedBlackoutTrigger = null;
                    }

                    else
                        foreach (TimeTriggerEntry ab in AvailableBlackoutTriggers)
                        {
                            if (value.Id == ab.Id)
                            {
                                _SelectedBlackoutTrigger = value;
                            }
                        }

                    // Writes whichever override now stands into the entry, including the unchanged
                    // one when the Id was not found.
                    SelectedTriggerEntry.TriggerOverride = _SelectedBlackoutTrigger;

                    RaisePropertyChanged(() => SelectedBlackoutTrigger);
                }
            }
        }

        public bool IsOverrideEnabled
        {
            get { return _IsOverrideEnabled; }
            set
            {
                // The flag is cleared before SelectedBlackoutTrigger is set to null, because that
                // setter refuses null while the flag is still true. Reversing these two lines
                // would keep the override in the entry.
                _IsOverrideEnabled = value;
                if (!value)
                {
                    this.SelectedBlackoutTrigger = null;
                    DaysOfTheWeekEnabled = true;
                }
                else
                {
                    // Enabling the override in a date range forces all seven days on and disables
                    // the picker, using the same suppressed fill as TriggerDateSelectedItem.
                    if (_IsDateRange)
                    {
                        DaysOfTheWeekEnabled = false;
                        this._SupressChangeRun = true;
                        this._SelectedDays.Clear();
                        for (int i = 0; i < _DaysOfTheWeek.Count; i++)
                        {
                            _SupressChangeRun = i == _DaysOfTheWeek.Count - 1 ? false : true;
                            SelectedDays.Add(_DaysOfTheWeek[i]);
                        }
                    }
                }

                RaisePropertyChanged(() => IsOverrideEnabled);
            }
        }

        public ColorDirectorViewModel ColorDirectorDisplay
        {
            get
            {
                return _ColorDirector;
            }
        }

        public bool IsLampUpdatesAllowed
        {
            get
            {
                return _IsLampUpdatesAllowed;
            }
            set
            {
                _IsLampUpdatesAllowed = value;
                // Passes the flag straight to the color director, so this setter works only after
                // InitializeAsync has created it.
                if (_IsLampUpdatesAllowed)
                    _ColorDirector.AllowLampUpdates = true;
                else
                    _ColorDirector.AllowLampUpdates = false;
                RaisePropertyChanged(() => IsLampUpdatesAllowed);
            }
        }

        public string MonthlySelectedItem
        {
            get { return _MonthlySelected; }
            set
            {
                _MonthlySelected = value;

                // Copies the choice into the entry when one is selected. Otherwise it is only
                // cached until SetDateSelectedItem or TriggerDateSelectedItem uses it.
                if (SelectedTriggerEntry != null)
                    SelectedTriggerEntry.Monthly = _MonthlySelected;
                RaisePropertyChanged(() => MonthlySelectedItem);
            }
        }

        public DateTime SelectedStartDate
        {
            get { return _StartDate; }
            set
            {
                // Stores the date and writes it to the entry only on a change. After that, the
                // value is clamped against inclusive bounds. Example: a value below limitMin is
                // first stored and written, then the setter calls itself with limitMin, which
                // overwrites both and passes the check, so the recursion stops after one step.
                if (_StartDate != value)
                {
                    _StartDate = value;

                    if (SelectedTriggerEntry != null)
                        SelectedTriggerEntry.StartDate = _StartDate;
                    RaisePropertyChanged(() => SelectedStartDate);
                }

                DateTime limitMin = new DateTime(2000, 1, 1);
                DateTime limitMax = new DateTime(2098, 12, 31);

                if (_StartDate < limitMin)
                    SelectedStartDate = limitMin;
                else if (_StartDate > limitMax)
                    SelectedStartDate = limitMax;
            }
        }

        public DateTime SelectedEndDate
        {
            get { return _EndDate; }
            set
            {
                if (_EndDate != value)
                {
                    _EndDate = value;

                    // The entry holds the day after the shown end date. Example: showing an end of
                    // day D stores D plus one day, and LoadDateRange subtracts the day again when
                    // loading.
                    if (SelectedTriggerEntry != null)
                        SelectedTriggerEntry.EndDate = _EndDate.AddDays(1);
                    RaisePropertyChanged(() => SelectedEndDate);
                }
                DateTime limitMin = new DateTime(2000, 1, 1);
                DateTime limitMax = new DateTime(2098, 12, 31);

                // Clamps the shown end date the same way as the start date. The entry receives the
                // limit plus one day.
                if (_EndDate < limitMin)
                    SelectedEndDate = limitMin;
                else if (_EndDate > limitMax)
                    SelectedEndDate = limitMax;
            }
        }

        public ICommand PreviewShowClick
        {
            get
            {
                return this._PreviewShowCommand;
            }
        }

        public bool IsPreviewingShow
        {
            get { return _IsPreviewingShow; }
            set
            {
                _IsPreviewingShow = value;
                RaisePropertyChanged(() => IsPreviewingShow);
            }
        }

        public bool EnablePreviewShow
        {
            get { return _EnablePreviewShow; }
            set
            {
                _EnablePreviewShow = value;
                RaisePropertyChanged(() => EnablePreviewShow);
            }
        }

        public ObservableCollection<StepRateItem> PreviewStepRates
        {
            get { return _StepRate; }
            set { _StepRate = value; }
        }

        public StepRateItem SelectedPreviewStepRate
        {
            get { return _SelectedStepRate; }
            set { _SelectedStepRate = value; }
        }

        public double FadeRateShow
        {
            get
            {
                // Reads the fade time from the selected group scene, and shows 0 when no scene is
                // selected.
                if (SelectedTriggerScene == null)
                    return 0;
                return SelectedTriggerScene.ShowInitFadeTime;
            }
            set
            {
                if (SelectedTriggerScene == null)
                    return;
                // Clamps to 0 through 65 before storing: 70 is stored as 65 and -3 as 0. With no
                // scene selected, the value is dropped.
                if (value > 65)
                    value = 65;
                if (value < 0)
                    value = 0;
                SelectedTriggerScene.ShowInitFadeTime = value;
            }
        }

        #region Constructors

        /// <summary>
        /// Only builds fixed lists and stores services. Commands, the color director and the
        /// assignment collections come from InitializeAsync, which must run next. A token source is
        /// created here so one exists before any preview starts.
        /// </summary>
        public TimeTriggerAssignmentsViewModel(IMessenger messenger, IDialogService2 dialogService, Oblania.Data.Entities.Location currentLocation, ControlContext controlContext, ControlViewModel controlViewModel, IInstallationDetailCommands installationCommands, AppContext appContext, IPersistenceService persistenceService)
        {
            _busyCTS = new CancellationTokenSource();

            // The position of each day in this list is what RunTime stores, so the order must stay
            // fixed: "SU" is 0 and "TH" is 4.
            _DaysOfTheWeek = new ObservableCollection<string>()
            {
                "SU",
                "M",
                "T",
                "W",
                "TH",
                "F",
                "S"
            };

            _SelectedDays = new ObservableCollection<string>();

            _TriggerDateSettings = new ObservableCollection<string>()
            {
                "Daily",
                "Date Range",
                "Monthly"
            };

            _MonthlySetting = new ObservableCollection<string>()
            {
                MonthlyOptions.FirstWeek,
                MonthlyOptions.SecondWeek,
                MonthlyOptions.ThirdWeek,
                MonthlyOptions.FourthWeek,
                MonthlyOptions.FifthWeek,
                MonthlyOptions.LastWeek
            };

            _ShowNumbers = new ObservableCollection<ShowNumberItem>();
            // Caches the per-type assignment view models under each entry's Id. An entry is built
            // once and reused when it is selected again.
            _assignmentTimeTriggers = new Dictionary<Guid, Tuple<List<ManualAssignmentViewModel>, List<AstronomicalAssignmentViewModel>, List<LoopsAssignmentViewModel>>>();
            _StepRate = new ObservableCollection<StepRateItem>();

            _Messenger = messenger;
            _DialogService = dialogService;
            _ControlContext = controlContext;
            _CurrentLocation = currentLocation;
            _ControlViewModel = controlViewModel;
            _InstallationCommands = installationCommands;
            _AvailableBlackoutTriggers = new List<TimeTriggerEntry>();
            _AppContext = appContext;
            _PersistenceService = persistenceService;
            _OverlayService = new OverlayService();
        }

        public async Task InitializeAsync()
        {
            // Commands are created here, so any command property read before InitializeAsync
            // returns null.
            _SwitchToManualCommand = new RelayCommand(o => ShowManualAssignmentWindow());
            _SwitchToAstronomicalCommand = new RelayCommand(o => ShowAstronomicalAssignmentWindow());
            _SwitchToLoopsCommand = new RelayCommand(o => ShowLoopsAssignmentWindow());
            _AddAssignmentCommand = new RelayCommand(o => AddAssignment());
            _RemoveAssignmentCommand = new RelayCommand(o => RemoveAssignment());
            _PublishShowCommand = new RelayCommand(o => PublishTimeTrigger());
            _PublishLinkedShowCommand = new RelayCommand(o => PublishCurrentLocation());
            _ShowMoreOptionsCommand = new RelayCommand(o => ShowMoreOptions());
            _CreateNewTriggerGroupCommand = new RelayCommand(o => CreateNewTriggerGroup());

            // The color director must exist before PrepareToShow activates it and before
            // IsLampUpdatesAllowed or the preview handler use it.
            this._ColorDirector = await this._DialogService.GetColorDirectorModelAsync(this._CurrentLocation, this._ControlContext, ColorDirectorViewModel.ColorDirectorModes.Zone, this._AppContext, true);

            // The page starts on the fixed-time tab. SwitchToNewAssignmentAsync may move it to
            // another tab once an entry is loaded.
            IsShowingManual = true;
            IsShowingAstronomical = false;
            IsShowingLoops = false;
            _ManualAssignments = new ObservableCollection<ManualAssignmentViewModel>();
            _AstronomicalAssignments = new ObservableCollection<AstronomicalAssignmentViewModel>();
            _LoopsAssignments = new ObservableCollection<LoopsAssignmentViewModel>();
            _ActiveAssignments = new ObservableCollection<TimeTriggerViewModelBase>();

            // Adds show numbers 0 through 119, 120 items in all.
            CreateShowNumbers();
            CreateStepRates();

            _PreviewShowCommand = new RelayCommand(o => PreviewShow());
            CreateShowControlSettings();
        }

        #endregion

        #region Externally Called Functions

        public void PrepareToShow()
        {
            _SupressChangeRun = false;
            // Attaches the weekday handler and resets suppression, so user edits to the days reach
            // RunTime while the page is shown.
            SelectedDays.CollectionChanged += new NotifyCollectionChangedEventHandler(SelectedDays_CollectionChanged);
            _ColorDirector.Activate();

            // Removing before adding keeps exactly one preview handler on the control context,
            // even when PrepareToShow runs more than once.
            _ControlContext.LampContentPreviewing -= HandlePreviewingSceneMessage;
            _ControlContext.LampContentPreviewing += HandlePreviewingSceneMessage;

            CreateManualAssignmentWithAnimation();
            SetStartStopShowTimes();

            // Reloads the days in case RunTime changed while the page was hidden. IsRunTimeInSync
            // skips the reload when the list already matches.
            if (SelectedTriggerEntry != null)
                LoadSelectedDays();

            if (SelectedTriggerEntry != null && SelectedTriggerEntry.TimeTriggers.Any())
            {
                // Selects the first assignment of the visible tab, or null when that tab is empty
                // while another is not.
                if (_IsShowingManual)
                    SelectedAssignment = _ManualAssignments.FirstOrDefault();
                else if (_IsShowingAstronomical)
                    SelectedAssignment = _AstronomicalAssignments.FirstOrDefault();
                else if (_IsShowingLoops)
                    SelectedAssignment = _LoopsAssignments.FirstOrDefault();

                if (SelectedAssignment != null)
                    SelectedAssignment.SaveChanges();

                HasAssignments = true;
            }
            else
            {
                HasAssignments = false;
            }

            IsPreviewingShow = false;
            EnablePreviewShow = true;

            // Rebuilds the group scene list from the location's show-enable scenes, ordered by
            // group number. It is assigned to the field, so no change is raised here.
            this._AvailableTriggerScenes = new ObservableCollection<Scene>(_CurrentLocation.Scenes.Where(s => s.SceneType == Scene.SceneTypes.ShowEnable).OrderBy(s => s.TimeTriggerGroupNum));
        }

        public void PrepareToClose()
        {
            _ControlContext.LampContentPreviewing -= HandlePreviewingSceneMessage;
            _ColorDirector.Deactivate();

            // Suppression is set before the handler is detached, so no change made during closing
            // is written to RunTime.
            _SupressChangeRun = true;
            // A new delegate instance still detaches the handler, because delegate equality
            // compares the target and the method.
            _SelectedDays.CollectionChanged -= new NotifyCollectionChangedEventHandler(SelectedDays_CollectionChanged);

            if (SelectedAssignment != null)
                SelectedAssignment.ReleaseDisplays();

            // PreviewShow toggles, so calling it while a preview runs cancels that preview's
            // token.
            if (IsPreviewingShow)
                PreviewShow();

            if (SelectedAssignment != null)
                SelectedAssignment.ReleaseDisplays();
        }

        /// <summary>
        /// Being async void, this method catches every failure itself and reports it through the
        /// messenger. The cursor is cleared because IsLoading may have left the wait cursor set.
        /// Reselecting the current entry only resets the preview flags.
        /// </summary>
        public async void SelectTriggerEntryAsync(TimeTriggerEntry entry)
        {
            try
            {
                IsPreviewingShow = false;
                EnablePreviewShow = true;

                if (entry != SelectedTriggerEntry)
                    await SwitchToNewAssignmentAsync(entry);
            }
            catch (Exception ex)
            {
                this._Messenger.Send(new MessageDefinitions.ExceptionMessage()
                {
                    Error = ex
                });
                this._Messenger.Send(new MessageDefinitions.ViewModelMessage()
                {
                    ViewModel = new GeneralErrorViewModel(this._Messenger)
                });
                Mouse.OverrideCursor = null;
            }
        }

        #endregion

        #region Internal Functions

        private void CreateManualAssignmentWithAnimation()
        {
            // Resets and refreshes the tree of every assignment in all three lists, not only the
            // visible tab, skipping assignments without a scene builder.
            foreach (ManualAssignmentViewModel atvm in ManualAssignments)
            {
                if (atvm.SceneBuilderVM != null)
                {
                    atvm.SceneBuilderVM.ResetTreeView();
                    atvm.SceneBuilderVM.RefreshTreeState();
                }
            }
            foreach (AstronomicalAssignmentViewModel atvm in AstronomicalAssignments)
            {
                if (atvm.SceneBuilderVM != null)
                {
                    atvm.SceneBuilderVM.ResetTreeView();
                    atvm.SceneBuilderVM.RefreshTreeState();
                }
            }

            foreach (LoopsAssignmentViewModel atvm in LoopAssignments)
            {
                if (atvm.SceneBuilderVM != null)
                {
                    atvm.SceneBuilderVM.ResetTreeView();
                    atvm.SceneBuilderVM.RefreshTreeState();
                }
            }
        }

        private void CreateShowControlSettings()
        {
            _ShowControlSettings = new ObservableCollection<string>();
            // The order here is the dropdown order: continuous, group, then one-shot.
            _ShowControlSettings.Add(TimeTriggerEntry.TimeTriggerEnableMode_ToString(TimeTriggerEnableMode.ContinuousMode));
            _ShowControlSettings.Add(TimeTriggerEntry.TimeTriggerEnableMode_ToString(TimeTriggerEnableMode.ShowsEnableGroup));
            _ShowControlSettings.Add(TimeTriggerEntry.TimeTriggerEnableMode_ToString(TimeTriggerEnableMode.OneShotPlay));
        }

        /// <summary>
        /// Shows the previewed light content on the lamps of the current group.
        /// </summary>
        void HandlePreviewingSceneMessage(LightContent content)
        {
            _ColorDirector.LoadLightContent(_ControlContext.CurrentGroup, content, false, true);
        }

        private void SetDefaultDates()
        {
            DateTime now = DateTime.Now;
            // DateTime.MinValue marks an unset date. It is replaced with today at midnight through
            // the setters, so the entry receives it too, with the end stored one day later.
            if (SelectedStartDate == DateTime.MinValue)
                SelectedStartDate = new DateTime(now.Year, now.Month, now.Day);
            if (SelectedEndDate == DateTime.MinValue)
                SelectedEndDate = new DateTime(now.Year, now.Month, now.Day);
        }

        private async void AddAssignmentWindow_Loops()
        {
            // The trigger is added to the entry before the factory is awaited, so the entry
            // already holds it when the assignment view model is built. Being async void, the
            // caller resumes at the await.
            if (this.SelectedTriggerEntry == null)
                return;

            HasAssignments = true;
            TimeTrigger newTrigger = new TimeTrigger(this._CurrentLocation);
            newTrigger.TimeTriggerEntry = this.SelectedTriggerEntry;
            newTrigger.TimeTriggerType = TimeTriggerType.Loops;
            TimeTrigger addedTrigger = newTrigger;
            this.SelectedTriggerEntry.AddTrigger(addedTrigger);

            LoopsAssignmentViewModel newLoopAssignment = await this._DialogService.CreateLoopsAssignmentAsync(this._CurrentLocation, this._ControlContext, this, addedTrigger);
            LoopAssignments.Add(newLoopAssignment);
            RefreshActiveAssignments();
            SelectedAssignment = ActiveAssignments.LastOrDefault();

            // The cache is updated only when SwitchToNewAssignmentAsync has built the key for this
            // entry. Otherwise the next switch builds the lists from the entry's triggers, which
            // already include the new one.
            if (this._assignmentTimeTriggers.ContainsKey(this.SelectedTriggerEntry.Id))
            {
                this._assignmentTimeTriggers[this.SelectedTriggerEntry.Id].Item3.Add(newLoopAssignment);
            }

            RaisePropertyChanged(() => LoopingTimeTriggersHeader);
        }

        private void RemoveLoopsAssignment()
        {
            // Removes the trigger from the entry, the visible list and the cache.
            // SelectedAssignment still holds the removed assignment until RemoveAssignment selects
            // again.
            if (SelectedTriggerEntry != null && SelectedAssignment != null)
            {
                this.SelectedTriggerEntry.RemoveTrigger(this.SelectedAssignment.Trigger);
                LoopAssignments.Remove(this.SelectedAssignment as LoopsAssignmentViewModel);

                if (this._assignmentTimeTriggers.ContainsKey(this.SelectedTriggerEntry.Id))
                {
                    this._assignmentTimeTriggers[this.SelectedTriggerEntry.Id].Item3.Remove(this.SelectedAssignment as LoopsAssignmentViewModel);
                }

                RaisePropertyChanged(() => LoopingTimeTriggersHeader);
            }
        }

        private async void AddAssignmentWindow_Astronomical()
        {
            // Same sequence as the loops helper, using the astronomical type and the second cached
            // list.
            if (this.SelectedTriggerEntry == null)
                return;

            HasAssignments = true;
            TimeTrigger newTrigger = new TimeTrigger(this._CurrentLocation);
            newTrigger.TimeTriggerEntry = this.SelectedTriggerEntry;
            newTrigger.TimeTriggerType = TimeTriggerType.Astronomical;
            TimeTrigger addedTrigger = newTrigger;
            this.SelectedTriggerEntry.AddTrigger(addedTrigger);

            AstronomicalAssignmentViewModel newAstroAssignment = await this._DialogService.CreateAstronomicalAssignmentAsync(this._CurrentLocation, this._ControlContext, this, addedTrigger);
            AstronomicalAssignments.Add(newAstroAssignment);
            RefreshActiveAssignments();
            SelectedAssignment = ActiveAssignments.LastOrDefault();

            if (this._assignmentTimeTriggers.ContainsKey(this.SelectedTriggerEntry.Id))
            {
                this._assignmentTimeTriggers[this.SelectedTriggerEntry.Id].Item2.Add(newAstroAssignment);
            }

            RaisePropertyChanged(() => AstroTimeTriggersHeader);
        }

        private void RemoveAstronomicalAssignment()
        {
            // Same sequence as the loops removal, applied to the astronomical list and the second
            // cached list.
            if (SelectedTriggerEntry != null && SelectedAssignment != null)
            {
                this.SelectedTriggerEntry.RemoveTrigger(this.SelectedAssignment.Trigger);
                AstronomicalAssignments.Remove(this.SelectedAssignment as AstronomicalAssignmentViewModel);

                if (this._assignmentTimeTriggers.ContainsKey(this.SelectedTriggerEntry.Id))
                {
                    this._assignmentTimeTriggers[this.SelectedTriggerEntry.Id].Item2.Remove(this.SelectedAssignment as AstronomicalAssignmentViewModel);
                }
                RaisePropertyChanged(() => AstroTimeTriggersHeader);
            }
        }

        private async void AddAssignmentWindow_Manual()
        {
            // Same sequence as the loops helper, using the manual type and the first cached list.
            if (this.SelectedTriggerEntry == null)
                return;

            HasAssignments = true;
            TimeTrigger newTrigger = new TimeTrigger(this._CurrentLocation);
            newTrigger.TimeTriggerEntry = this.SelectedTriggerEntry;
            newTrigger.TimeTriggerType = TimeTriggerType.Manual;
            TimeTrigger addedTrigger = newTrigger;
            this.SelectedTriggerEntry.AddTrigger(addedTrigger);

            ManualAssignmentViewModel newManualAssignment = await this._DialogService.CreateManualAssignmentAsync(this._CurrentLocation, this._ControlContext, this, addedTrigger);
            ManualAssignments.Add(newManualAssignment);
            RefreshActiveAssignments();
            SelectedAssignment = ActiveAssignments.LastOrDefault();

            if (this._assignmentTimeTriggers.ContainsKey(this.SelectedTriggerEntry.Id))
            {
                this._assignmentTimeTriggers[this.SelectedTriggerEntry.Id].Item1.Add(newManualAssignment);
            }

            RaisePropertyChanged(() => FixedTimeTriggersHeader);
        }

        private void RemoveManualAssignment()
        {
            // Same sequence as the loops removal, applied to the manual list and the first cached
            // list.
            if (SelectedTriggerEntry != null && SelectedAssignment != null)
            {
                this.SelectedTriggerEntry.RemoveTrigger(this.SelectedAssignment.Trigger);
                ManualAssignments.Remove(this.SelectedAssignment as ManualAssignmentViewModel);

                if (this._assignmentTimeTriggers.ContainsKey(this.SelectedTriggerEntry.Id))
                {
                    this._assignmentTimeTriggers[this.SelectedTriggerEntry.Id].Item1.Remove(this.SelectedAssignment as ManualAssignmentViewModel);
                }
                RaisePropertyChanged(() => FixedTimeTriggersHeader);
            }
        }

        /// <summary>
        /// Set the cached values for the ColorDirector
        /// </summary>
        private void SetColorDirectorData()
        {
            TimeTriggerEnableMode enableMode = SelectedTriggerEntry.TimeTriggerEnableMode;
            // Sets the backing field directly to bypass the ShowControlSelectedItem setter, which
            // would write the mode back and could create a new group. The flags go through their
            // properties so ShowControlText is raised.
            _ShowControlSelection = TimeTriggerEntry.TimeTriggerEnableMode_ToString(enableMode);
            EnableUsingShowIDSelected = _ShowControlSelection == TimeTriggerEntry.TimeTriggerEnableMode_ToString(TimeTriggerEnableMode.ShowsEnableGroup);
            IsContinuousShow = _ShowControlSelection == TimeTriggerEntry.TimeTriggerEnableMode_ToString(TimeTriggerEnableMode.ContinuousMode);
            IsScheduledShow = _ShowControlSelection == TimeTriggerEntry.TimeTriggerEnableMode_ToString(TimeTriggerEnableMode.OneShotPlay);

            // The scene is set through its backing field so that loading does not write it back
            // into the entry.
            if (enableMode == TimeTriggerEnableMode.ShowsEnableGroup)
                _SelectedTriggerScene = this.SelectedTriggerEntry.Scene;
            RaisePropertyChanged(() => ShowControlSelectedItem);
            RaisePropertyChanged(() => SelectedTriggerScene);
        }

        private async void CreateNewTriggerGroup()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            Exception caughtException = null;
            Scene newScene = null;
            try
            {
                // The entry assigns the next free group scene. The scene's name is derived from
                // the entry name so that it differs from every other scene name in the location,
                // and its initial fade time defaults to 2.
                newScene = this.SelectedTriggerEntry.AssignNextAvailableTriggerGroup();
                newScene.Name = StringHelpers.CreateAllowedNameFromTemplate(this.SelectedTriggerEntry.Name, this._CurrentLocation.Scenes.Where(s => !s.Equals((UpdatableItem)newScene)).Select(s => s.Name), true);
                newScene.ShowInitFadeTime = 2;
            }
            catch (Exception ex)
            {
                caughtException = ex;
            }

            // A null scene without an exception also reports a failure, with an empty message
            // line.
            if (caughtException != null || newScene == null)
            {
                _Messenger.Send(new MessageDefinitions.ExceptionMessage()
                {
                    Error = caughtException
                });
                GeneralErrorViewModel errorViewModel = await _DialogService.ShowErrorDialogAsync("Failed to create new trigger group", caughtException != null ? caughtException.Message : "", "");
                // The cursor is reset before waiting for confirmation, so the error dialog is not
                // shown under the wait cursor.
                Mouse.OverrideCursor = null;
                await errorViewModel.ConfirmAsync();
            }
            else
            {
                // The new scene is added to the list first, so that selecting it finds it there.
                AvailableTriggerScenes.Add(newScene);
                this.SelectedTriggerScene = newScene;
                Mouse.OverrideCursor = null;
            }
        }

        private void SetTooltipSelection(TimeTriggerEntry topLevel)
        {
            // Writes backing fields only and raises nothing. SwitchToNewAssignmentAsync raises
            // every property afterwards. It must run after SetDateSelectedItem, because it reads
            // _IsDateRange. A non-null entry turns the override on and forces all days in a date
            // range.
            if (topLevel != null)
            {
                _IsOverrideEnabled = true;
                if (_IsDateRange)
                {
                    _DaysOfTheWeekEnabled = false;
                    this._SupressChangeRun = true;
                    this._SelectedDays.Clear();
                    for (int i = 0; i < _DaysOfTheWeek.Count; i++)
                    {
                        _SupressChangeRun = i == _DaysOfTheWeek.Count - 1 ? false : true;
                        _SelectedDays.Add(_DaysOfTheWeek[i]);
                    }
                }
                _SelectedBlackoutTrigger = topLevel;
                return;
            }

            // Without an override, the days picker is enabled and no override entry is kept.
            _IsOverrideEnabled = false;
            _SelectedBlackoutTrigger = null;
            _DaysOfTheWeekEnabled = true;
        }

        /// <summary>
        /// Set the cached values for the Monthly (dropdown)
        /// </summary>
        private void SetMonthlyData()
        {
            string monthlyText = SelectedTriggerEntry.Monthly;
            if (String.IsNullOrEmpty(monthlyText))
            {
                // An empty stored value falls back to the first week option. The lookup with First
                // throws when the stored text matches none of the options.
                monthlyText = _MonthlySetting.First();
            }
            _MonthlySelected = _MonthlySetting.First(p => p == monthlyText);
        }

        /// <summary>
        /// Set the cached values for the TriggerDateSelectedItem (dropdown)
        /// </summary>
        private void SetDateSelectedItem()
        {
            // Writes the backing field directly, so the TriggerDateSelectedItem setter does not
            // run. Unlike that setter, this method does not copy the monthly choice into the
            // entry.
            _TriggerDateSelectedItem = TimeTriggerEntry.TimeTriggerEntryType_ToString(SelectedTriggerEntry.TimeTriggerEntryType);
            IsDateRangeSelected = _TriggerDateSelectedItem == TimeTriggerEntry.TimeTriggerEntryType_ToString(Oblania.Controller.Controller.TimeTriggerEntryType.DateRange);
            IsMonthlySelected = _TriggerDateSelectedItem == TimeTriggerEntry.TimeTriggerEntryType_ToString(Oblania.Controller.Controller.TimeTriggerEntryType.Monthly);
            IsHolidaySelected = _TriggerDateSelectedItem == TimeTriggerEntry.TimeTriggerEntryType_ToString(Oblania.Controller.Controller.TimeTriggerEntryType.Holiday);

            DaysOfTheWeekEnabled = true;

            if (_IsDateRange)
            {
                SelectedTriggerEntry.TimeTriggerEntryType = Oblania.Controller.Controller.TimeTriggerEntryType.DateRange;
                if (_IsOverrideEnabled)
                {
                    DaysOfTheWeekEnabled = false;
                    this._SupressChangeRun = true;
                    this._SelectedDays.Clear();
                    for (int i = 0; i < _DaysOfTheWeek.Count; i++)
                    {
                        _SupressChangeRun = i == _DaysOfTheWeek.Count - 1 ? false : true;
                        _SelectedDays.Add(_DaysOfTheWeek[i]);
                    }
                }
            }
            else if (_IsMonthlySelected)
                SelectedTriggerEntry.TimeTriggerEntryType = Oblania.Controller.Controller.TimeTriggerEntryType.Monthly;
            else if (_IsHoliday)
                SelectedTriggerEntry.TimeTriggerEntryType = Oblania.Controller.Controller.TimeTriggerEntryType.Holiday;
            else
                SelectedTriggerEntry.TimeTriggerEntryType = Oblania.Controller.Controller.TimeTriggerEntryType.Continuous;
        }

        /// <summary>
        /// Set the cached start and end dates; the stored end date is one day past the shown one.
        /// </summary>
        private void LoadDateRange()
        {
            _StartDate = SelectedTriggerEntry.StartDate;
            DateTime endDate = SelectedTriggerEntry.EndDate;
            // The guard avoids calling AddDays(-1) on DateTime.MinValue, which would throw.
            // Example: a stored end of MinValue is shown as MinValue, which SetDefaultDates then
            // replaces with today.
            if (endDate >= DateTime.MinValue.AddDays(1))
                _EndDate = endDate.AddDays(-1);
            else
                _EndDate = endDate;
            SetDefaultDates();
        }

        /// <summary>
        /// Builds the assignment view models for the trigger entry once and caches them by entry.
        /// </summary>
        private async Task SwitchToNewAssignmentAsync(TimeTriggerEntry timeTriggerEntryGroup)
        {
            // The entry is assigned first, so the later reference checks can tell when another
            // selection replaced it during the awaits.
            IsShowingManual = true;
            IsShowingAstronomical = false;
            IsShowingLoops = false;
            IsLoading = true;

            this.SelectedTriggerEntry = timeTriggerEntryGroup;

            // Builds the three lists for an entry only on its first visit. The triggers are sorted
            // manual first, and each trigger goes to the list of its type. Triggers of any other
            // type are left out.
            if (!_assignmentTimeTriggers.ContainsKey(timeTriggerEntryGroup.Id))
            {
                _assignmentTimeTriggers[timeTriggerEntryGroup.Id] = new Tuple<List<ManualAssignmentViewModel>, List<AstronomicalAssignmentViewModel>, List<LoopsAssignmentViewModel>>(new List<ManualAssignmentViewModel>(), new List<AstronomicalAssignmentViewModel>(), new List<LoopsAssignmentViewModel>());

                var manualList = _assignmentTimeTriggers[timeTriggerEntryGroup.Id].Item1;
                var astroList = _assignmentTimeTriggers[timeTriggerEntryGroup.Id].Item2;
                var loopList = _assignmentTimeTriggers[timeTriggerEntryGroup.Id].Item3;

                var sortedTriggers = timeTriggerEntryGroup.TimeTriggers.ToList();
                sortedTriggers.Sort(new TimeTriggerTypeComparer());

                foreach (TimeTrigger currentTrigger in sortedTriggers)
                {
                    if (currentTrigger.TimeTriggerType == TimeTriggerType.Manual)
                    {
                        manualList.Add(await this._DialogService.CreateManualAssignmentAsync(this._CurrentLocation, this._ControlContext, this, currentTrigger));
                    }
                    else if (currentTrigger.TimeTriggerType == TimeTriggerType.Astronomical)
                    {
                        astroList.Add(await this._DialogService.CreateAstronomicalAssignmentAsync(this._CurrentLocation, this._ControlContext, this, currentTrigger));
                    }
                    else if (currentTrigger.TimeTriggerType == TimeTriggerType.Loops)
                    {
                        loopList.Add(await this._DialogService.CreateLoopsAssignmentAsync(this._CurrentLocation, this._ControlContext, this, currentTrigger));
                    }
                }
            }

            // All three visible lists are refilled from the cache of the requested entry, unless
            // another entry was selected during the awaits.
            if (this.SelectedTriggerEntry != timeTriggerEntryGroup)
                return;
            // Clears and refills the three visible lists from the cache in one block. Their counts
            // and order match what was built for this entry.
            lock (this)
            {
                ManualAssignments.Clear();
                AstronomicalAssignments.Clear();
                LoopAssignments.Clear();

                foreach (var asmVM in _assignmentTimeTriggers[timeTriggerEntryGroup.Id].Item1)
                {
                    _ManualAssignments.Add(asmVM);
                }

                foreach (var asmVM in _assignmentTimeTriggers[timeTriggerEntryGroup.Id].Item2)
                {
                    _AstronomicalAssignments.Add(asmVM);
                }

                foreach (var asmVM in _assignmentTimeTriggers[timeTriggerEntryGroup.Id].Item3)
                {
                    _LoopsAssignments.Add(asmVM);
                }
            }

            // The fixed-time tab stays selected whenever it has items. Otherwise the astronomical
            // tab wins over loops. When all three lists are empty, the fixed-time tab stays
            // selected.
            if (ManualAssignments.Any() == false && AstronomicalAssignments.Any())
            {
                IsShowingManual = false;
                IsShowingLoops = false;
                IsShowingAstronomical = true;
            }
            else if (ManualAssignments.Any() == false && LoopAssignments.Any())
            {
                IsShowingManual = false;
                IsShowingAstronomical = false;
                IsShowingLoops = true;
            }

            // The remembered selection of each tab restarts at that tab's first item for the new
            // entry.
            _lastAstronomicalAssignment = _AstronomicalAssignments.FirstOrDefault();
            _lastManualAssignment = _ManualAssignments.FirstOrDefault();
            _lastLoopsAssignment = _LoopsAssignments.FirstOrDefault();

            if (this.SelectedTriggerEntry == timeTriggerEntryGroup)
            {
                RefreshActiveAssignments();
                SelectedAssignment = ActiveAssignments.FirstOrDefault();

                // The override is read before the loaders run, because SetTooltipSelection needs
                // the value stored on the entry.
                TimeTriggerEntry previousSelectedGroup = timeTriggerEntryGroup.TriggerOverride;

                // Order matters: days first, then dates, then the date mode, the monthly option,
                // the override (which reads _IsDateRange) and the show mode. Because most of these
                // write backing fields, RaiseAllPropertyChanged follows.
                LoadSelectedDays();
                LoadDateRange();
                SetDateSelectedItem();
                SetMonthlyData();
                SetTooltipSelection(previousSelectedGroup);
                SetColorDirectorData();
                IsLoading = false;
                RaiseAllPropertyChanged();
            }
        }

        private void RaiseAllPropertyChanged()
        {
            // Raises a change for every public instance property found by reflection, including
            // commands and computed texts.
            foreach (var prop in typeof(TimeTriggerAssignmentsViewModel).GetProperties(BindingFlags.Instance | BindingFlags.Public)) { RaisePropertyChanged(prop.Name); }
        }

        private void SetStartStopShowTimes()
        {
            _ControlContext.UpdateColorDirectorAnimation();
        }

        private async void PublishTimeTrigger()
        {
            try
            {
                // Steps run in order: prepare, save the location, build the device set from the
                // location's time trigger entries on a worker thread, then publish. Any failure
                // shows the general error view and reports the exception.
                this._InstallationCommands.PrepareForPublish();

                DeviceSet deviceSet = new DeviceSet();

                await this._PersistenceService.SaveLocationAsync(this._CurrentLocation, true);

                // The device set is built with Task.Run, off the calling thread. The DeviceSet
                // created above is replaced by this result.
                await Task.Run(() =>
                {
                    deviceSet = DeviceSetFactory.CreateTimeTriggerDeviceSet(this._CurrentLocation.TimeTriggerEntries, this._CurrentLocation, false, false);
                });

                await this._InstallationCommands.PublishAsync(deviceSet, false, true);
            }
            catch (Exception ex)
            {
                this._Messenger.Send(new MessageDefinitions.ViewModelMessage()
                {
                    ViewModel = new GeneralErrorViewModel(this._Messenger)
                });
                this._Messenger.Send(new MessageDefinitions.ExceptionMessage()
                {
                    Error = ex
                });
            }
        }

        private async void PublishCurrentLocation()
        {
            try
            {
                // Same sequence as PublishTimeTrigger, but the device set covers the whole
                // location instead of only the time trigger entries.
                this._InstallationCommands.PrepareForPublish();

                DeviceSet deviceSet = new DeviceSet();

                await this._PersistenceService.SaveLocationAsync(this._CurrentLocation, true);

                // Throws when too many keypads are linked together
                await Task.Run(() =>
                {
                    deviceSet = DeviceSetFactory.CreateLocationDeviceSet(this._CurrentLocation);
                });

                await this._InstallationCommands.PublishAsync(deviceSet, false, true);
            }
            catch (TooManyLinkedKeypadsException ex)
            {
                this._Messenger.Send(new MessageDefinitions.ViewModelMessage()
                {
                    ViewModel = new GeneralErrorViewModel(this._Messenger, "Too Many Linked Keypads", "You have too many keypads linked together.", "Please make sure your firmware is up to date or unlink some of your keypads before trying to publish again.")
                });
                this._Messenger.Send(new MessageDefinitions.ExceptionMessage()
                {
                    Error = ex
                });
            }
            catch (Exception ex)
            {
                this._Messenger.Send(new MessageDefinitions.ViewModelMessage()
                {
                    ViewModel = new GeneralErrorViewModel(this._Messenger)
                });
                this._Messenger.Send(new MessageDefinitions.ExceptionMessage()
                {
                    Error = ex
                });
            }
        }

        private void ShowManualAssignmentWindow()
        {
            // Remembers the selection of the tab being left. Example: on the astronomical tab with
            // A selected, switching stores A in _lastAstronomicalAssignment and reselects
            // _lastManualAssignment. The flags are set before RefreshActiveAssignments, which
            // reads them.
            if (IsShowingAstronomical)
                _lastAstronomicalAssignment = SelectedAssignment;
            else if (IsShowingLoops)
                _lastLoopsAssignment = SelectedAssignment;

            IsShowingManual = true;
            IsShowingAstronomical = false;
            IsShowingLoops = false;
            RefreshActiveAssignments();
            SelectedAssignment = _lastManualAssignment;
        }

        private void ShowAstronomicalAssignmentWindow()
        {
            // Same pattern: the tab being left keeps its selection, and the astronomical tab's
            // remembered selection is restored.
            if (IsShowingManual)
                _lastManualAssignment = SelectedAssignment;
            else if (IsShowingLoops)
                _lastLoopsAssignment = SelectedAssignment;

            IsShowingAstronomical = true;
            IsShowingLoops = false;
            IsShowingManual = false;
            RefreshActiveAssignments();
            SelectedAssignment = _lastAstronomicalAssignment;
        }

        private void ShowLoopsAssignmentWindow()
        {
            // Same pattern for the loops tab.
            if (IsShowingManual)
                _lastManualAssignment = SelectedAssignment;
            else if (IsShowingAstronomical)
                _lastAstronomicalAssignment = SelectedAssignment;

            IsShowingLoops = true;
            IsShowingAstronomical = false;
            IsShowingManual = false;
            RefreshActiveAssignments();
            SelectedAssignment = _lastLoopsAssignment;
        }

        /// <summary>
        /// Stores the selected days as a sorted, comma separated list of day indexes.
        /// </summary>
        private void SelectedDays_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!_SupressChangeRun)
            {
                // Example: SelectedDays holding "F" then "M" gives indexes 5 and 1, sorted to
                // "1,5". An empty list stores null. A day missing from the list would store -1.
                List<int> dayIndexes = new List<int>();
                foreach (string day in _SelectedDays)
                {
                    dayIndexes.Add(_DaysOfTheWeek.IndexOf(day));
                }
                dayIndexes.Sort();

                string runTime = string.Join(",", dayIndexes.Select(i => i.ToString()).ToArray());
                SelectedTriggerEntry.RunTime = !string.IsNullOrEmpty(runTime) ? runTime : null;
            }
        }

        private void LoadSelectedDays()
        {
            // Reloads only when RunTime and the list disagree. The clear is suppressed, and every
            // add except the last is suppressed, so RunTime is written once. Example: "1,3" adds
            // "M" without writing, then "W" writes "1,3".
            if (!IsRunTimeInSync(SelectedTriggerEntry.RunTime, _SelectedDays, SelectedDays))
            {
                _SupressChangeRun = true;
                _SelectedDays.Clear();
                _SupressChangeRun = false;

                if (SelectedTriggerEntry.RunTime != null)
                {
                    string[] dayIndexes = SelectedTriggerEntry.RunTime.Split(new char[] { ',' });
                    // An empty RunTime splits into one empty part, which this check skips, leaving
                    // no days. int.Parse throws on any part that is not a number.
                    if (SelectedTriggerEntry.RunTime != "")
                    {
                        for (int i = 0; i < dayIndexes.Length; i++)
                        {
                            int dayIndex = int.Parse(dayIndexes[i]);
                            _SupressChangeRun = i == dayIndexes.Length - 1 ? false : true;
                            _SelectedDays.Add(_DaysOfTheWeek[dayIndex]);
                        }
                    }
                }
            }
        }

        private bool IsRunTimeInSync(string runTime, ObservableCollection<string> firstDays, ObservableCollection<string> secondDays)
        {
            // Returns true only when RunTime is non-null, the counts match, and the stored indexes
            // equal both lists' day indexes position by position. Example: "1,5" with {"M","F"} is
            // in sync; {"F","M"} is not, because order is compared. A null RunTime gives false.
            bool inSync = false;
            if (runTime != null)
            {
                string[] dayIndexes = runTime.Split(new char[] { ',' });
                if (dayIndexes.Count() == firstDays.Count && firstDays.Count == secondDays.Count)
                {
                    inSync = true;
                    for (int i = 0; i < dayIndexes.Count(); i++)
                    {
                        int firstIndex = _DaysOfTheWeek.IndexOf(firstDays[i]);
                        int secondIndex = _DaysOfTheWeek.IndexOf(secondDays[i]);
                        int storedIndex = int.Parse(dayIndexes[i]);
                        if (storedIndex != firstIndex || firstIndex != secondIndex)
                        {
                            inSync = false;
                            break;
                        }
                    }
                }
            }
            return inSync;
        }

        private void CreateShowNumbers()
        {
            // Show numbers run from 0 through 119.
            for (int i = 0; i < 120; i++)
            {
                _ShowNumbers.Add(new ShowNumberItem(i));
            }
        }

        private void RefreshActiveAssignments()
        {
            // Clears the list, then copies the visible tab's assignments into it. With no tab flag
            // set, the list stays empty.
            ActiveAssignments.Clear();
            if (IsShowingManual)
            {
                foreach (ManualAssignmentViewModel assignment in ManualAssignments)
                    ActiveAssignments.Add(assignment);
            }
            else if (IsShowingAstronomical)
            {
                foreach (AstronomicalAssignmentViewModel assignment in AstronomicalAssignments)
                    ActiveAssignments.Add(assignment);
            }
            else if (IsShowingLoops)
            {
                foreach (LoopsAssignmentViewModel assignment in LoopAssignments)
                    ActiveAssignments.Add(assignment);
            }
        }

        private void AddAssignment()
        {
            // Check if we can add a Scene
            if (!_CurrentLocation.CanAddNewScene(1))
            {
                _OverlayService.ShowSceneLimitAsync(_CurrentLocation);
                return;
            }

            if (IsShowingManual)
                AddAssignmentWindow_Manual();
            else if (IsShowingAstronomical)
                AddAssignmentWindow_Astronomical();
            else if (IsShowingLoops)
                AddAssignmentWindow_Loops();

            // The Add helpers are async void and return at their first await; each refreshes and
            // selects again once its new view model is in the list.
            RefreshActiveAssignments();
            SelectedAssignment = ActiveAssignments.LastOrDefault();
        }

        private void RemoveAssignment()
        {
            // The tab flags pick the removal helper. Afterwards the first remaining assignment is
            // selected, and because _selectedAssignment still holds the removed one, the setter
            // releases its displays first.
            if (IsShowingManual)
                RemoveManualAssignment();
            else if (IsShowingAstronomical)
                RemoveAstronomicalAssignment();
            else if (IsShowingLoops)
                RemoveLoopsAssignment();

            RefreshActiveAssignments();
            SelectedAssignment = ActiveAssignments.FirstOrDefault();
        }

        private void CreateStepRates()
        {
            // Adds step rates from 2 through 60 seconds inclusive, 59 items, and selects 2 seconds
            // as the default.
            for (int seconds = 2; seconds <= 60; seconds++)
            {
                _StepRate.Add(new StepRateItem(seconds));
            }

            SelectedPreviewStepRate = _StepRate[0];
        }

        /// <summary>
        /// Starts the preview of the selected show, or stops it when it is already running.
        /// </summary>
        private async void PreviewShow()
        {
            if (!IsPreviewingShow)
            {
                // Each start gets a new token source, so a token cancelled earlier cannot end the
                // new run. Awaiting keeps this handler alive until the preview finishes.
                this._busyCTS = new CancellationTokenSource();
                IsPreviewingShow = true;

                await RunPreviewShow(this._busyCTS.Token);
            }
            else
            {
                // The preview button stays disabled until the loop sees the cancellation and turns
                // it back on.
                EnablePreviewShow = false;
                this._busyCTS.Cancel();
            }
        }

        /// <summary>
        /// Steps through the sorted triggers of the selected show, sending each scene to the lamps
        /// and waiting the selected step rate between steps until the preview is stopped.
        /// </summary>
        private async Task RunPreviewShow(CancellationToken cancellationToken)
        {
            try
            {
                int stepIndex = 0;
                // The delay is fixed when the preview starts, for example 5 s gives 5000 ms. The
                // fade length passed to PreviewSceneAsync is read from the current rate on every
                // step.
                int stepDelayMs = SelectedPreviewStepRate.GetSeconds() * 1000;
                List<TimeTrigger> sortedTriggers = SelectedTriggerEntry.TimeTriggers.ToList();
                sortedTriggers.Sort(new TimeTriggerTypeComparer());

                if (sortedTriggers.Count == 0)
                    return;

                while (IsPreviewingShow)
                {
                    Console.WriteLine(stepIndex);

                    // Triggers without a scene send nothing but still wait the full step.
                    Scene currentScene = sortedTriggers[stepIndex].Scene;
                    if (currentScene != null)
                    {
                        await this._ControlContext.PreviewSceneAsync(currentScene, Convert.ToUInt16(SelectedPreviewStepRate.GetSeconds()));

                        foreach (var assignment in _ActiveAssignments)
                        {
                            // Only assignments in the visible tab can be selected as the preview
                            // moves through the steps.
                            if (assignment.Trigger.Equals((UpdatableItem)sortedTriggers[stepIndex]))
                                SelectedAssignment = assignment;
                        }
                    }

                    try
                    {
                        // Cancelling makes Task.Delay throw. The catch resets both flags, so the
                        // loop condition ends the run after the index advances once more.
                        await Task.Delay(stepDelayMs, cancellationToken);
                    }
                    catch
                    {
                        EnablePreviewShow = true;
                        IsPreviewingShow = false;
                    }

                    // Wraps to the first trigger after the last one. Example: with 3 triggers, the
                    // steps go 0, 1, 2, 0 and so on.
                    if (stepIndex >= sortedTriggers.Count() - 1)
                    {
                        stepIndex = 0;
                    }
                    else
                    {
                        stepIndex += 1;
                    }
                }
            }
            catch
            {
                IsPreviewingShow = false;
                EnablePreviewShow = true;
            }
        }

        private async void ShowMoreOptions()
        {
            // Opens the options for the selected entry with this page as its owner, waits until
            // they are saved, then sends a FlagMessage.
            TimeTriggerOptionsViewModel optionsViewModel = await _DialogService.ShowTimeTriggerOptionsAsync(SelectedTriggerEntry, this);
            await optionsViewModel.WaitForSaveAsync();
            _Messenger.Send(new MessageDefinitions.FlagMessage());
        }

        #endregion

        #region Members

        /// <summary>
        /// Replaced on every preview start. PreviewShow cancels whichever source is current.
        /// </summary>
        CancellationTokenSource _busyCTS;

        ObservableCollection<TimeTriggerViewModelBase> _ActiveAssignments;
        ObservableCollection<ManualAssignmentViewModel> _ManualAssignments;
        ObservableCollection<AstronomicalAssignmentViewModel> _AstronomicalAssignments;
        ObservableCollection<LoopsAssignmentViewModel> _LoopsAssignments;

        /// <summary>
        /// Backs SelectedAssignment. Its setter reads the old value to release that assignment's
        /// displays before replacing it.
        /// </summary>
        TimeTriggerViewModelBase _selectedAssignment;
        /// <summary>
        /// The last selection of each tab, restored when the user switches back. Each is reset to
        /// the tab's first item when an entry loads.
        /// </summary>
        TimeTriggerViewModelBase _lastManualAssignment;
        TimeTriggerViewModelBase _lastAstronomicalAssignment;
        TimeTriggerViewModelBase _lastLoopsAssignment;

        ObservableCollection<string> _DaysOfTheWeek;
        ObservableCollection<string> _SelectedDays;

        ObservableCollection<string> _TriggerDateSettings;
        ObservableCollection<string> _MonthlySetting;
        ObservableCollection<ShowNumberItem> _ShowNumbers;

        /// <summary>
        /// Maps an entry's Id to its three per-type assignment lists. The add and remove helpers
        /// keep these lists equal to the visible lists.
        /// </summary>
        Dictionary<Guid, Tuple<List<ManualAssignmentViewModel>, List<AstronomicalAssignmentViewModel>, List<LoopsAssignmentViewModel>>> _assignmentTimeTriggers;

        ObservableCollection<string> _ShowControlSettings;
        /// <summary>
        /// Holds the display text of the current show mode. SetColorDirectorData writes it directly
        /// to bypass the setter.
        /// </summary>
        string _ShowControlSelection;
        ObservableCollection<Scene> _AvailableTriggerScenes;
        Scene _SelectedTriggerScene;

        bool _DaysOfTheWeekEnabled;
        bool _IsOverrideEnabled;
        bool _IsShowingManual;
        bool _IsShowingAstronomical;
        bool _IsShowingLoops;
        bool _DisplaySceneBuilder;
        bool _IsLampUpdatesAllowed;
        bool _HasAssignments;
        bool _IsSceneListVisible;
        bool _IsLoading;

        bool _IsDateRange;
        bool _IsMonthlySelected;
        bool _IsHoliday;
        bool _IsContinuousShow;
        bool _EnableUsingShowID;
        bool _IsScheduledShow;

        string _TriggerDateSelectedItem;
        string _MonthlySelected;

        /// <summary>
        /// The shown start and end dates. The entry stores the end one day later than _EndDate.
        /// </summary>
        DateTime _StartDate;
        DateTime _EndDate;

        bool _IsPreviewingShow;
        bool _EnablePreviewShow;
        bool _IsOverrideAllowed;

        ObservableCollection<StepRateItem> _StepRate;
        StepRateItem _SelectedStepRate;

        ICommand _SwitchToManualCommand;
        ICommand _SwitchToAstronomicalCommand;
        ICommand _SwitchToLoopsCommand;
        ICommand _AddAssignmentCommand;
        ICommand _RemoveAssignmentCommand;
        ICommand _PublishShowCommand;
        ICommand _PublishLinkedShowCommand;
        ICommand _ShowMoreOptionsCommand;
        ICommand _CreateNewTriggerGroupCommand;
        ICommand _PreviewShowCommand;

        #endregion
    }
}

/// <summary>The assignment page's tabs and show options, as the factory makes them.</summary>
public partial interface IDialogService2
{
    /// <summary>
    /// Builds the fixed-time assignment view model for one trigger. This page passes itself as
    /// assignmentContext and awaits the result before adding it to a list.
    /// </summary>
    System.Threading.Tasks.Task<Oblania.MockUp.Modules.TimeTriggers.ManualAssignmentViewModel> CreateManualAssignmentAsync(Oblania.Data.Entities.Location location, ControlContext selection, KeypadButtonContext assignmentContext, Oblania.Data.Entities.TimeTrigger timeTrigger);

    System.Threading.Tasks.Task<Oblania.MockUp.Modules.TimeTriggers.AstronomicalAssignmentViewModel> CreateAstronomicalAssignmentAsync(Oblania.Data.Entities.Location location, ControlContext selection, KeypadButtonContext options, Oblania.Data.Entities.TimeTrigger timeTrigger);

    System.Threading.Tasks.Task<Oblania.MockUp.Modules.TimeTriggers.LoopsAssignmentViewModel> CreateLoopsAssignmentAsync(Oblania.Data.Entities.Location location, ControlContext selection, KeypadButtonContext options, Oblania.Data.Entities.TimeTrigger timeTrigger);

    /// <summary>
    /// Builds the options view model for an entry, owned by the given page.
    /// ShowTimeTriggerOptionsAsync forwards to it.
    /// </summary>
    System.Threading.Tasks.Task<Oblania.MockUp.Modules.TimeTriggers.TimeTriggerOptionsViewModel> CreateTimeTriggerOptionsAsync(Oblania.Data.Entities.TimeTriggerEntry entry, EmptyViewModel assignmentViewModel);
}

/// <summary>The assignment page's makers, each a call of the factory's.</summary>
public static class TimeTriggerAssignmentsFactoryNames
{
    /// <summary>
    /// Forwards the entry and its owning page unchanged to CreateTimeTriggerOptionsAsync.
    /// </summary>
    public static System.Threading.Tasks.Task<Oblania.MockUp.Modules.TimeTriggers.TimeTriggerOptionsViewModel> ShowTimeTriggerOptionsAsync(this IDialogService2 factory, Oblania.Data.Entities.TimeTriggerEntry entry, EmptyViewModel assignmentViewModel)
        => factory.CreateTimeTriggerOptionsAsync(entry, assignmentViewModel);

    /// <summary>
    /// Forwards the title and both text lines unchanged to CreateGeneralErrorAsync.
    /// CreateNewTriggerGroup passes an empty second line.
    /// </summary>
    public static System.Threading.Tasks.Task<Oblania.MockUp.Common.GeneralErrorViewModel> ShowErrorDialogAsync(this IDialogService2 factory, string title, string line1, string line2)
        => factory.CreateGeneralErrorAsync(title, line1, line2);
}
