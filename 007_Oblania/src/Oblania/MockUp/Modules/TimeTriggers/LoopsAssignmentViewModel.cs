/*
 * Backs an editor for a repeating time trigger: the user picks a loop interval in minutes, a
 * minute offset, and start and end hours, and each pick is written into Trigger. Choices come from
 * fixed option lists that the cycle commands step through with wrap-around. After an interval is
 * set, update_Loops_Options re-derives every selection from Trigger, so the offset list always
 * matches the interval. Opening the popup snapshots the four selections into a SavedLoopSelection,
 * which cancel restores. MinuteOption and HourOption supply option values, list positions and
 * labels.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using Oblania.Data.Entities;
using Oblania.Service;
using Oblania.Types;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Input;

namespace Oblania.MockUp.Modules.TimeTriggers
{
    public class LoopsAssignmentViewModel : TimeTriggerViewModelBase
    {
        /// <summary>
        /// Snapshot of the four selections, overwritten each time the popup is opened and read back
        /// on cancel.
        /// </summary>
        private SavedLoopSelection selection;

        private ObservableCollection<TimeOption> loopTimeOptions;
        private ObservableCollection<TimeOption> hourOptions;
        /// <summary>
        /// Holds one entry per minute below the current interval; it stays empty until a nonzero
        /// loop time is applied and is refilled with new instances each time.
        /// </summary>
        private ObservableCollection<TimeOption> offsetOptions;

        private TimeOption selectedLoopTime;
        private TimeOption selectedOffset;
        private TimeOption selectedStartHour;
        private TimeOption selectedEndHour;
        /// <summary>
        /// Starts true so the view reads as undefined; update_Loops_Options clears it when the
        /// trigger already has an interval.
        /// </summary>
        private bool isUndefined = true;
        private bool isSelected;
        private bool loopTimerPopupOn;

        public SavedLoopSelection Selection { get { return selection; } }

        #region Commands
            private readonly ICommand closeLoopTimerPopupCommand;
            public ICommand CloseLoopTimerPopupCommand { get { return closeLoopTimerPopupCommand; } }

            private readonly ICommand cancelLoopTimerPopupCommand;
            public ICommand CancelLoopTimerPopupCommand { get { return cancelLoopTimerPopupCommand; } }

            private readonly ICommand cycleLoopTimeUp;
            public ICommand CycleLoopTimeUp { get { return cycleLoopTimeUp; } }

            private readonly ICommand cycleLoopTimeDown;
            public ICommand CycleLoopTimeDown { get { return cycleLoopTimeDown; } }

            private readonly ICommand cycleOffsetUp;
            public ICommand CycleOffsetUp { get { return cycleOffsetUp; } }

            private readonly ICommand cycleOffsetDown;
            public ICommand CycleOffsetDown { get { return cycleOffsetDown; } }

            private readonly ICommand cycleStartUp;
            public ICommand CycleStartUp { get { return cycleStartUp; } }

            private readonly ICommand cycleStartDown;
            public ICommand CycleStartDown { get { return cycleStartDown; } }

            private readonly ICommand cycleEndUp;
            public ICommand CycleEndUp { get { return cycleEndUp; } }

            private readonly ICommand cycleEndDown;
            public ICommand CycleEndDown { get { return cycleEndDown; } }
        #endregion Commands
        
        #region Observable Collections
            public ObservableCollection<TimeOption> HourOptions { get { return hourOptions; } }
            public ObservableCollection<TimeOption> OffsetOptions { get { return offsetOptions; } }
            public ObservableCollection<TimeOption> LoopTimeOptions { get { return loopTimeOptions; } }
        #endregion Observable Collections

        #region Observed Properties

            /// <summary>
            /// Writes the interval into Trigger, using 0 when cleared, then lets
            /// update_Loops_Options resynchronise every selection from Trigger. Clearing it leaves
            /// the other selections and the offset list as they were, because that update is
            /// skipped for a zero interval.
            /// </summary>
            public TimeOption SelectedLoopTime 
            {
                get { return selectedLoopTime; }
                set
                {
                    selectedLoopTime = value;
                    if (selectedLoopTime != null)
                    {
                        IsUndefined = false;
                        Trigger.LoopTime = selectedLoopTime.Value;
                    }
                    else
                    {
                        IsUndefined = true;
                        Trigger.LoopTime = 0;
                    }
                    // Must follow the Trigger write: update_Loops_Options reads Trigger.LoopTime
                    // back, swaps selectedLoopTime for the matching list entry and rebuilds and
                    // clamps the offsets.
                    update_Loops_Options();
                    RaisePropertyChanged(() => SelectedLoopTime);
                    RaisePropertyChanged(() => DisplayLoopTime);
                    RaisePropertyChanged(() => DisplayStartTime);

                }
            }

            /// <summary>
            /// A null start hour leaves Trigger.LoopStart unchanged; the start hour feeds
            /// DisplayStartTime, so both changes are raised.
            /// </summary>
            public TimeOption SelectedStartHour
            {
                get { return selectedStartHour; }
                set { selectedStartHour = value;
                    if (selectedStartHour != null) { Trigger.LoopStart = selectedStartHour.Value; }
                    RaisePropertyChanged(() => SelectedStartHour);
                    RaisePropertyChanged(() => DisplayStartTime);
                }
            }
            /// <summary>
            /// The end hour appears in neither display string, so only its own change is raised.
            /// </summary>
            public TimeOption SelectedEndHour
            {
                get { return selectedEndHour; }
                set
                {
                    selectedEndHour = value;
                    if (selectedEndHour != null) { Trigger.LoopEnd = selectedEndHour.Value; }
                    RaisePropertyChanged(() => SelectedEndHour);
                }
            }
            /// <summary>
            /// As with the hours, a null offset leaves Trigger.LoopOffset untouched.
            /// </summary>
            public TimeOption SelectedOffset 
            {
                get { return selectedOffset; }
                set 
                { 
                    selectedOffset = value;
                    if (selectedOffset != null) { Trigger.LoopOffset = selectedOffset.Value; }
                    RaisePropertyChanged(() => SelectedOffset);
                    RaisePropertyChanged(() => DisplayStartTime);
                }
            }

            public bool IsSelected { get { return isSelected; } set { isSelected = value; RaisePropertyChanged(() => IsSelected); } }

            public bool IsUndefined { get { return isUndefined; } set { isUndefined = value; RaisePropertyChanged(() => IsUndefined); } }

            /// <summary>
            /// Builds the first firing time in 12-hour form with the offset padded to two digits:
            /// start 14 and offset 5 give "2:05pm", start 0 gives "12:05am", and start 12 gives
            /// "12:05pm". A zero loop time reads "Undefined" whatever the hour.
            /// </summary>
            public string DisplayStartTime
            {
                get
                {
                    if (Trigger.LoopTime == 0)
                    {
                        return "Undefined";
                    }
                    if (Trigger.LoopStart == 0)
                    {
                        return string.Format("12:{0}am", Trigger.LoopOffset.ToString("D2"));
                    }
                    else if (Trigger.LoopStart == 12)
                    {
                        return string.Format("12:{0}pm", Trigger.LoopOffset.ToString("D2"));
                    }
                    else if (Trigger.LoopStart >= 12)
                    {
                        return string.Format("{0}:{1}pm", Trigger.LoopStart - 12, Trigger.LoopOffset.ToString("D2"));
                    }
                    else
                    {
                        return string.Format("{0}:{1}am", Trigger.LoopStart, Trigger.LoopOffset.ToString("D2"));
                    }
                }
            }

            /// <summary>
            /// Null when no interval is set; 1 gives "every 1 minute" and 15 gives "every 15
            /// minutes".
            /// </summary>
            public string DisplayLoopTime
            {
                get
                {
                    if (Trigger.LoopTime == 0)
                    {
                        return null;
                    }
                    if (Trigger.LoopTime == 1)
                    {
                        return string.Format("every {0} minute", Trigger.LoopTime);
                    }
                    else
                    {
                        return string.Format("every {0} minutes", Trigger.LoopTime);
                    }
                }
            }

        #endregion Observed Properties

        /// <summary>
        /// initializeComboBoxOptions reads Trigger, so it runs only after the base constructor has
        /// received _trigger. selection is created last and holds four nulls until the popup first
        /// opens.
        /// </summary>
        public LoopsAssignmentViewModel(IMessenger _messenger, IDialogService2 _dialogService, Location _mapLocation, ControlContext _context, KeypadButtonContext _keypadContext, TimeTrigger _trigger)
            : base(_messenger, _context, _dialogService, _mapLocation, _keypadContext, _trigger)
        {
            #region Initialize Commands
            closeLoopTimerPopupCommand = new RelayCommand(arg => cmdCloseLoopTimerPopup(arg));
            cancelLoopTimerPopupCommand = new RelayCommand(arg => cmdCancelLoopTimerPopup(arg));
            cycleLoopTimeUp = new RelayCommand(arg => cmdCycleLoopTimeUp(arg));
            cycleLoopTimeDown = new RelayCommand(arg => cmdCycleLoopTimeDown(arg));
            cycleOffsetUp = new RelayCommand(arg => cmdCycleOffsetUp(arg));
            cycleOffsetDown = new RelayCommand(arg => cmdCycleOffsetDown(arg));
            cycleStartUp = new RelayCommand(arg => cmdCycleStartUp(arg));
            cycleStartDown = new RelayCommand(arg => cmdCycleStartDown(arg));
            cycleEndUp = new RelayCommand(arg => cmdCycleEndUp(arg));
            cycleEndDown = new RelayCommand(arg => cmdCycleEndDown(arg));
            #endregion Commands

            this.IsSelected = false;
            initializeComboBoxOptions();
            this.selection = new SavedLoopSelection();
        }

        public override void SaveChanges()
        {
            IsSelected = true;
            base.SaveChanges();
        }

        /// <summary>
        /// Closes the popup without restoring the snapshot, so edits made while it was open stay in
        /// Trigger.
        /// </summary>
        public override void ReleaseDisplays()
        {
            IsSelected = false; 
            LoopTimerPopupOn = false;
            base.ReleaseDisplays();
        }

        #region Command actions
            /// <summary>
            /// Close keeps the edits already written to Trigger, while cancel also restores the
            /// snapshot taken when the popup opened.
            /// </summary>
            private void cmdCloseLoopTimerPopup(object parameter) { LoopTimerPopupOn = false; }
            private void cmdCancelLoopTimerPopup(object parameter) { LoopTimerPopupOn = false; UndoCancelableChanges(); }

            /// <summary>
            /// Each step reads the current backing field but assigns through the property, so
            /// Trigger and the display strings update.
            /// </summary>
            private void cmdCycleLoopTimeUp(object parameter) { SelectedLoopTime = Next(loopTimeOptions, selectedLoopTime); }
            private void cmdCycleLoopTimeDown(object parameter) { SelectedLoopTime = Previous(loopTimeOptions, selectedLoopTime); }
            private void cmdCycleOffsetUp(object parameter) { SelectedOffset = Next(offsetOptions, selectedOffset); }
            private void cmdCycleOffsetDown(object parameter) { SelectedOffset = Previous(offsetOptions, selectedOffset); }
            private void cmdCycleStartUp(object parameter) { SelectedStartHour = Next(hourOptions, selectedStartHour); }
            private void cmdCycleStartDown(object parameter) { SelectedStartHour = Previous(hourOptions, selectedStartHour); }
            private void cmdCycleEndUp(object parameter) { SelectedEndHour = Next(hourOptions, selectedEndHour); }
            private void cmdCycleEndDown(object parameter) { SelectedEndHour = Previous(hourOptions, selectedEndHour); }
        #endregion Command actions
        
        /// <summary>
        /// Each assignment of true takes a fresh snapshot, even if the popup is already open;
        /// assigning false never restores anything.
        /// </summary>
        public bool LoopTimerPopupOn
        {
            get
            {
                return loopTimerPopupOn;
            }
            set
            {
                if (value)
                {
                    CacheCancelableChange();
                }
                loopTimerPopupOn = value;
                RaisePropertyChanged(() => LoopTimerPopupOn);
            }
        }

        /// <summary>
        /// Stores references to the selected option objects rather than copies of their values.
        /// </summary>
        private void CacheCancelableChange()
        {
            selection.LoopTime = selectedLoopTime;
            selection.Offset = selectedOffset;
            selection.StartHour = selectedStartHour;
            selection.EndHour = selectedEndHour;
        }

        /// <summary>
        /// Loop time is restored first because its setter refills offsetOptions with new instances.
        /// The cached offset object is then no longer in the list, so it is matched by value:
        /// offset 5 cached under a 10-minute interval is found again as the new 5 entry.
        /// </summary>
        private void UndoCancelableChanges()
        {
            SelectedLoopTime = selection.LoopTime;
            SelectedStartHour = selection.StartHour;
            SelectedOffset = selection.Offset == null ? null : offsetOptions.SingleOrDefault((offset) => offset.Value == selection.Offset.Value);
            SelectedEndHour = selection.EndHour;
        }

        #region Initialization
            /// <summary>
            /// Each entry's Index equals its position in its list, which Next and Previous rely on.
            /// </summary>
            private void initializeComboBoxOptions()
            {
                offsetOptions = new ObservableCollection<TimeOption>();
                
                loopTimeOptions = new ObservableCollection<TimeOption>();
                
                // The twelve intervals are the divisors of 60, indexed 0 to 11.
                loopTimeOptions.Add(new MinuteOption(1, 0));
                loopTimeOptions.Add(new MinuteOption(2, 1));
                loopTimeOptions.Add(new MinuteOption(3, 2));
                loopTimeOptions.Add(new MinuteOption(4, 3));
                loopTimeOptions.Add(new MinuteOption(5, 4));
                loopTimeOptions.Add(new MinuteOption(6, 5));
                loopTimeOptions.Add(new MinuteOption(10, 6));
                loopTimeOptions.Add(new MinuteOption(12, 7));
                loopTimeOptions.Add(new MinuteOption(15, 8));
                loopTimeOptions.Add(new MinuteOption(20, 9));
                loopTimeOptions.Add(new MinuteOption(30, 10));
                loopTimeOptions.Add(new MinuteOption(60, 11));

                hourOptions = new ObservableCollection<TimeOption>();
                // Hours 0 to 23, where both value and index equal the hour.
                for (int i = 0; i < 24; i++) { hourOptions.Add(new HourOption(i, i)); }

                RaisePropertyChanged(() => OffsetOptions);
                RaisePropertyChanged(() => LoopTimeOptions);
                RaisePropertyChanged(() => HourOptions);

                // Preselects from an existing trigger; with LoopTime 0 nothing is selected and
                // offsetOptions stays empty.
                update_Loops_Options();
            }

            /// <summary>
            /// Sets backing fields directly, so no setter writes back to Trigger or re-enters this
            /// method, then raises the changes itself. Each Single throws unless exactly one option
            /// matches, so LoopTime must be a listed interval and LoopStart and LoopEnd must be 0
            /// to 23.
            /// </summary>
            private void update_Loops_Options()
            {
                if ((Trigger != null)&&(Trigger.LoopTime !=0))
                {
                    isUndefined = false;
                    selectedLoopTime = loopTimeOptions.Single((time) => time.Value == Trigger.LoopTime);
                    // Must run before the offset lookup so the clamped offset exists in the
                    // rebuilt list.
                    update_Offsets();
                    selectedOffset = offsetOptions.Single((offset) => offset.Value == Trigger.LoopOffset);
                    selectedStartHour = hourOptions.Single((hour) => hour.Value == Trigger.LoopStart);
                    selectedEndHour = hourOptions.Single((hour) => hour.Value == Trigger.LoopEnd);

                    RaisePropertyChanged(() => SelectedLoopTime);
                    RaisePropertyChanged(() => SelectedOffset);
                    RaisePropertyChanged(() => SelectedStartHour);
                    RaisePropertyChanged(() => SelectedEndHour);
                    RaisePropertyChanged(() => IsUndefined);
                    RaisePropertyChanged(() => DisplayStartTime);
                }
            }

            /// <summary>
            /// Keeps the stored offset below the interval and lists offsets 0 to interval minus 1;
            /// for example, interval 15 with offset 20 sets the offset to 14 and lists 0 to 14.
            /// </summary>
            private void update_Offsets()
            {
                offsetOptions.Clear();
                if (Trigger.LoopOffset >= SelectedLoopTime.Value)
                {
                    Trigger.LoopOffset = SelectedLoopTime.Value - 1;
                }
                for (int i = 0; i < SelectedLoopTime.Value; i++)
                {
                    offsetOptions.Add(new MinuteOption(i, i));
                }
            }
        #endregion Initialization

        #region Helper functions
            /// <summary>
            /// Returns the entry after selected and wraps from the last index to index 0. A null
            /// selection starts at -1 and so yields index 0, and the 60-minute entry (index 11 of
            /// 12) wraps to 1 minute. An empty collection yields null.
            /// </summary>
            private TimeOption Next(ObservableCollection<TimeOption> collection, TimeOption selected)
            {
                int nextTimeCount = 0;
                
                if (selected != null) { nextTimeCount = selected.Index; }
                else { nextTimeCount = -1; }

                if (nextTimeCount + 1 < collection.Count)
                {
                    return collection.Single(time => time.Index == nextTimeCount + 1);
                }
                else
                {
                    return collection.SingleOrDefault(time => time.Index == 0);  // Last item in the list, return to first
                }
            }

            /// <summary>
            /// Returns the entry before selected; index 0 and a null selection both wrap to the
            /// last entry, so hour 0 steps back to hour 23.
            /// </summary>
            private TimeOption Previous(ObservableCollection<TimeOption> collection, TimeOption selected)
            {
                int prevTimeCount = 0;
                if (selected != null) { prevTimeCount = selected.Index; }

                if (prevTimeCount > 0)
                {
                    return collection.Single(time => time.Index == prevTimeCount - 1); // Go to prev item in list
                }
                else
                {
                    // An empty collection gives no selection, so stepping the offset before any
                    // interval is chosen leaves it unset.
                    return collection.SingleOrDefault(time => time.Index == collection.Count -1); // First item in the list, return to last
                }
            }
        #endregion Helper functions
    }
}

        
/// <summary>
/// Serves both the loop intervals and the offsets: Value is minutes and Index is the list position
/// that Next and Previous step through.
/// </summary>
public class MinuteOption : TimeOption
{
    private int time;
    private int itemCount; // first item, itemCount = 0

    public int Value { get { return time; } set { time = value; } }
    /// <summary>
    /// Singular only for 1: 1 gives "1 min", while 5 gives "5 mins" and 0 gives "0 mins".
    /// </summary>
    public string Display
    {
        get
        {
            if (Value == 1)
            {
                return string.Format("{0} min", Value);
            }
            else 
            {
                return string.Format("{0} mins", Value);
            }
        }
    }
    public int Index { get { return itemCount; } set { itemCount = value; } }

    public MinuteOption(int _time, int _count)
    {
        Value = _time;
        Index = _count;
    }
}
    
/// <summary>
/// Hour-of-day option for the start and end lists, with Value from 0 to 23 and Index as its list
/// position.
/// </summary>
public class HourOption : TimeOption
{
    private int hour;
    private int itemCount; // first item, itemCount = 0
    
    public int Value { get{ return hour; } set { hour = value; } }
    /// <summary>
    /// Converts 0 to 23 into 12-hour labels: 0 gives "12 am", 9 gives "9 am", 12 gives "12 pm" and
    /// 13 gives "1 pm".
    /// </summary>
    public string Display
    {
        get
        {
            if (Value == 0)
            {
                return "12 am";
            }
            else if (Value == 12)
            {
                return "12 pm";
            }
            else if (Value < 12) 
            {
                return string.Format("{0} am", Value); 
            }
            else 
            {
                return string.Format("{0} pm", Value - 12);
            }
        }
    }
    public int Index { get { return itemCount; } set { itemCount = value; } }

    public HourOption(int _hour, int _count)
    {
        Value = _hour;
        Index = _count;
    }
}
/// <summary>
/// Holds the four option references captured when the loop popup opens, which UndoCancelableChanges
/// assigns back on cancel.
/// </summary>
public class SavedLoopSelection
{
    private TimeOption loopTime;
    private TimeOption offset;
    private TimeOption startHour;
    private TimeOption endHour;

    public TimeOption LoopTime { get { return loopTime; } set { loopTime = value; } }
    public TimeOption Offset { get { return offset; } set { offset = value; } }
    public TimeOption StartHour { get { return startHour; } set { startHour = value; } }
    public TimeOption EndHour { get { return endHour; } set { endHour = value; } }
}
