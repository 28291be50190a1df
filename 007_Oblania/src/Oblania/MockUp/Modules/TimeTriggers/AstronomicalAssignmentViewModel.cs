/*
 * Lets a user pick an astronomical setting and a signed hours:minutes offset for the base class's
 * TimeTrigger, and writes each choice straight onto that trigger. The setting names come from
 * AstronomicalSettingType. The offset list is built once, in quarter-hour steps. Offsets move
 * between the trigger's stored form and the displayed form through MonthlyOptions, and a typed
 * offset that fails IsValidOffset is replaced by the last accepted one.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;

namespace Oblania.MockUp.Modules.TimeTriggers
{
    /// <summary>
    /// ViewModel that inherits from TimeTriggerViewModelBase to drive
    /// the AstronomicalAssignmentView
    /// </summary>
    public class AstronomicalAssignmentViewModel : TimeTriggerViewModelBase
    {
        private const string DefaultOffset = "0 0";

        IMessenger messenger;
        readonly ControlContext context;

        ObservableCollection<string> astronomicalOffsets;

        string selectedOffset;
        ObservableCollection<string> astronomicalSettings = new ObservableCollection<string>(Enum.GetNames(typeof(AstronomicalSettingType)));
        string lastValidOffset = "+0:00";

        public ObservableCollection<string> AstronomicalSettings { get { return astronomicalSettings; } }

        public string SelectedAstronomicalSetting
        {
            get
            {
                return Enum.GetName(typeof(AstronomicalSettingType), Trigger.AstronomicalSetting);
            }
            set
            {
                // The name's index in the list is cast straight to the enum, so this relies on the
                // enum values being 0, 1, 2… in the order Enum.GetNames lists them.
                Trigger.AstronomicalSetting = (AstronomicalSettingType) astronomicalSettings.IndexOf(value);
                RaisePropertyChanged(() => SelectedAstronomicalSetting);
            }
        }

        public ObservableCollection<string> AstronomicalOffsets
        {
            get { return astronomicalOffsets; }
            set
            {
                astronomicalOffsets = value;
                RaisePropertyChanged(() => AstronomicalOffsets);
            }
        }

        public string SelectedAstronomicalOffset
        {
            get
            {
                // A trigger with no offset gets DefaultOffset on first read, so reading this
                // property also changes the trigger.
                if (Trigger.AstronomicalOffset == null)
                {
                    Trigger.AstronomicalOffset = DefaultOffset;
                }
                return MonthlyOptions.ToDisplayedOffset(Trigger.AstronomicalOffset);
            }
            set
            {
                if (!IsValidOffset(value))
                {
                    // Re-enters this setter with the last valid value, which sets selectedOffset
                    // and stores it; the outer call then stores it again and raises the change so
                    // the view rereads it.
                    SelectedAstronomicalOffset = lastValidOffset;
                }
                else
                {
                    selectedOffset = value;
                    lastValidOffset = value;
                }
                Trigger.AstronomicalOffset = MonthlyOptions.ToStoredOffset(selectedOffset);
                RaisePropertyChanged(() => SelectedAstronomicalOffset);
            }
        }

        public AstronomicalAssignmentViewModel(IMessenger aMessenger, IDialogService2 aDialogService,
            Location aLocation, ControlContext aContext, KeypadButtonContext aButtonContext,
            TimeTrigger aTimeTrigger)
            : base(aMessenger, aContext, aDialogService, aLocation, aButtonContext, aTimeTrigger)
        {
            messenger = aMessenger;
            context = aContext;
            PopulateAstronomicalOffsets();
        }

        void PopulateAstronomicalOffsets()
        {
            AstronomicalOffsets = new ObservableCollection<string>();
            // Decimal steps of 0.25 land exactly on -4 and 4, giving 33 entries.
            for (decimal i = -4.0m; i <= 4.0m; i = i + 0.25m)
            {
                // The cast truncates toward zero: for -1.25 the whole part is -1, the leftover
                // 0.25 gives 15 minutes, and the entry is "-1:15".
                int whLeft = (int) i;
                decimal leftover = Math.Abs(i - whLeft);
                int whRight = (int)(leftover * 60);
                // The sign comes from i, not from the whole part, so -0.25 becomes "-0:15".
                string sign = "+";
                if (i < 0)
                    sign = "-";
                string value = sign + Math.Abs(whLeft) + ":" + whRight.ToString("D2");
                AstronomicalOffsets.Add(value);
            }
        }

        /// <summary>
        /// Requires a colon, a leading + or - on the hours, and only digits in the hours and
        /// minutes: "+1:15" passes, while "1:15" and "+1:1a" fail.
        /// </summary>
        bool IsValidOffset(string value)
        {
            if (!value.Contains(':'))
                return false;
            string[] parts = value.Split(':');
            if(parts[0].StartsWith("-") || parts[0].StartsWith("+"))
                parts[0] = parts[0].Substring(1);
            else
                return false;
            Regex regex = new Regex(@"[^\d]");
            string replacement = regex.Replace(parts[0], "");
            if(!replacement.Equals(parts[0]))
                return false;
            replacement = regex.Replace(parts[1], "");
            if (!replacement.Equals(parts[1]))
                return false;
            return true;
        }
    }
}
