/*
 * A view model for configuring one analog port. Picking a drive mode (Voltage) sets the direction
 * to Input, rebuilds AnalogProfileCollection for that mode, direction and port name, then picks a
 * default profile and shows or hides the controls that fit the mode. SelectedIo and the
 * sink/source and open/closed selections do not rebuild anything by themselves, so
 * RefreshProfileOptions must be called after a direction change. Deleting the configuration goes
 * through a confirmation dialog, and the result is broadcast over the messenger. The fields set up
 * by InitializeAsync must exist before any Select method or index setter runs.
 */
namespace Oblania.MockUp.Modules.SatelliteControl.AnalogIO
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Oblania.Controller.Controller;
    using Oblania.Data;
    using Oblania.Data.Entities;
    using Oblania.MockUp.Common;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Messaging;
    using AnalogVoltage = Oblania.Data.Entities.eAioHardwareConfiguration;
    using AnalogIoDirection = Oblania.Data.Entities.eIoDirection;
    using SinkOrSourceMode = Oblania.Data.Entities.eSinkOrSourceMode;
    using OpenClosedMode = Oblania.Data.Entities.eOpenOrClosedMode;

    public class PortConfigurationViewModel : ViewModelBase, IViewModel
    {
        /// <summary>
        /// Raised by UpdateDefaultProfile with the owning port and the profile it is leaving.
        /// </summary>
        public event Action<PortViewModel, AnalogProfile> AnalogProfileDeactivated;
        /// <summary>
        /// Raised through OnAnalogProfileActivated with the owning port and the new profile.
        /// </summary>
        public event Action<PortViewModel, AnalogProfile> AnalogProfileActivated;

        /// <summary>
        /// The option lists stay null until InitializeAsync creates them, and the index setters
        /// read them.
        /// </summary>
        private ObservableCollection<AnalogVoltage> voltages;
        private ObservableCollection<AnalogIoDirection> inputOutput;
        private ObservableCollection<AnalogProfile> analogProfileCollection;
        private ObservableCollection<AnalogProfile> defaultAnalogProfileCollection;
        private ObservableCollection<SinkOrSourceMode> sinkOrSource;
        private ObservableCollection<OpenClosedMode> openOrClosed;
        private PortViewModel portViewModel;
        private Satellite satellite;
        private AnalogVoltage voltage;
        private AnalogIoDirection selectedIo;
        private AnalogProfile analogProfile;
        private OpenClosedMode selectedOpenOrClosed;
        private SinkOrSourceMode selectedSinkOrSource;
        private ICommand clearConfigCommand;
        private IMessenger messenger;
        private IDialogService2 dialogService;
        private bool voltagesAreEnabled;
        private bool ioIsEnabled;
        private bool ioIsVisible;
        private bool analogProfileIsEnabled;
        private bool analogProfileIsVisible;
        private bool sinkOrSourceIsEnabled;
        private bool sinkOrSourceIsVisible;
        private bool openOrClosedIsEnabled;
        private bool openOrClosedIsVisible;
        /// <summary>
        /// Only its getter reads this field; the IsEnabled setter passes its value on to the five
        /// per-control flags.
        /// </summary>
        private bool isEnabled = true;
        private bool outputNameIsVisible;
        private int selectedSinkOrSourceIndex;
        private int selectedOpenOrClosedIndex;
        private int selectedVoltageIndex;
        private int selectedIoIndex;
        /// <summary>
        /// Starts at -1, meaning no profile is selected until a rebuild or a caller chooses one.
        /// </summary>
        private int selectedProfileIndex = -1;
        private string outputName = "";
        /// <summary>
        /// Only the value 1 changes behaviour: it lets UpdateDefaultProfile swap in a default
        /// profile.
        /// </summary>
        private int configurationMode;

        /// <summary>
        /// Only stores the dependencies; the option lists and the command are built later by
        /// InitializeAsync.
        /// </summary>
        public PortConfigurationViewModel(IMessenger messenger, IDialogService2 dialogService, PortViewModel portViewModel, Satellite sat)
        {
            this.PortViewModel = portViewModel;
            this.messenger = messenger;
            this.dialogService = dialogService;
            this.satellite = sat;
        }

        /// <summary>
        /// A plain field with no change notification, so bindings are not told when it changes.
        /// </summary>
        public int ConfigurationMode
        {
            get { return this.configurationMode; }
            set { this.configurationMode = value; }
        }

        /// <summary>
        /// Null until InitializeAsync has run, because the RelayCommand is created there.
        /// </summary>
        public ICommand ClearConfigCommand
        {
            get { return this.clearConfigCommand; }
        }

        /// <summary>
        /// Runs fully synchronously even though it returns a Task. It must run before any
        /// selection, because the setters call IndexOf on these collections and would throw while
        /// they are null.
        /// </summary>
        public async Task InitializeAsync()
        {
            this.IsEnabled = true;
            this.voltages = new ObservableCollection<AnalogVoltage>();
            this.inputOutput = new ObservableCollection<AnalogIoDirection>();
            this.analogProfileCollection = new ObservableCollection<AnalogProfile>();
            this.defaultAnalogProfileCollection = new ObservableCollection<AnalogProfile>();
            this.sinkOrSource = new ObservableCollection<SinkOrSourceMode>();
            this.openOrClosed = new ObservableCollection<OpenClosedMode>();
            this.clearConfigCommand = new RelayCommand(this.ClearConfig);

            // The order here fixes the meaning of SelectedVoltageIndex: 0 is 0-10V, 1 is no
            // control, 2 is constant current.
            this.Voltages.Add(AnalogVoltage.Voltage0to10);
            this.Voltages.Add(AnalogVoltage.VoltageNoControl);
            this.Voltages.Add(AnalogVoltage.VoltageConstantCurrent);

            // Index 0 is Input and 1 is Output; ResetForCCorZeroEInput relies on IndexOf(Input) to
            // set both SelectedIo and SelectedIoIndex.
            this.InputOutput.Add(AnalogIoDirection.Input);
            this.InputOutput.Add(AnalogIoDirection.Output);

            this.SinkOrSource.Add(SinkOrSourceMode.Sink);
            this.SinkOrSource.Add(SinkOrSourceMode.Source);

            this.OpenOrClosed.Add(OpenClosedMode.Closed);
            this.OpenOrClosed.Add(OpenClosedMode.Open);

            // A negative index fails the range check in the setter, so Voltage keeps its default
            // and no reset or rebuild runs; only the index changes.
            this.SelectedVoltageIndex = -1;
        }

        public bool VoltagesAreEnabled
        {
            get { return this.voltagesAreEnabled; }
            set
            {
                this.voltagesAreEnabled = value;
                this.RaisePropertyChanged(() => this.VoltagesAreEnabled);
            }
        }

        /// <summary>
        /// Gets or sets port view model.
        /// </summary>
        public PortViewModel PortViewModel
        {
            get { return this.portViewModel; }
            set
            {
                this.portViewModel = value;
                this.RaisePropertyChanged(() => this.PortViewModel);
            }
        }

        public ObservableCollection<OpenClosedMode> OpenOrClosed
        {
            get
            {
                return this.openOrClosed;
            }
            set
            {
                this.openOrClosed = value;
                this.RaisePropertyChanged(() => this.OpenOrClosed);
            }
        }

        public bool OpenOrClosedIsEnabled
        {
            get { return this.openOrClosedIsEnabled; }
            set
            {
                this.openOrClosedIsEnabled = value;
                this.RaisePropertyChanged(() => this.OpenOrClosedIsEnabled);
            }
        }

        public bool OpenOrClosedIsVisible
        {
            get { return this.openOrClosedIsVisible; }
            set
            {
                this.openOrClosedIsVisible = value;
                this.RaisePropertyChanged(() => this.OpenOrClosedIsVisible);
            }
        }

        public ObservableCollection<SinkOrSourceMode> SinkOrSource
        {
            get
            {
                return this.sinkOrSource;
            }
            set
            {
                this.sinkOrSource = value;
                this.RaisePropertyChanged(() => this.SinkOrSource);
            }
        }

        public bool SinkOrSourceIsEnabled
        {
            get { return this.sinkOrSourceIsEnabled; }
            set
            {
                this.sinkOrSourceIsEnabled = value;
                this.RaisePropertyChanged(() => this.SinkOrSourceIsEnabled);
            }
        }

        public bool SinkOrSourceIsVisible
        {
            get { return this.sinkOrSourceIsVisible; }
            set
            {
                this.sinkOrSourceIsVisible = value;
                this.RaisePropertyChanged(() => this.SinkOrSourceIsVisible);
            }
        }

        /// <summary>
        /// Each assignment restarts the port layout: the direction goes back to Input, the profile
        /// list is rebuilt and the first profile is selected, even if the value is unchanged.
        /// </summary>
        public AnalogVoltage Voltage
        {
            get
            {
                return this.voltage;
            }

            set
            {
                this.voltage = value;
                this.ResetForCCorZeroEInput();
                this.RaisePropertyChanged(() => this.Voltage);
            }
        }

        /// <summary>
        /// Valid indexes go through the Voltage setter and its full reset. Out-of-range values such
        /// as -1 only store the index. For example, 2 selects constant current, and 5 leaves
        /// Voltage unchanged.
        /// </summary>
        public int SelectedVoltageIndex
        {
            get
            {
                return this.selectedVoltageIndex;
            }

            set
            {
                this.selectedVoltageIndex = value;
                if (value >= 0 && this.Voltages.Count > value)
                {
                    this.Voltage = this.Voltages[value];
                }

                this.RaisePropertyChanged(() => this.SelectedVoltageIndex);
            }
        }

        /// <summary>
        /// Stores the direction only; the profile list is not rebuilt until RefreshProfileOptions
        /// runs.
        /// </summary>
        public AnalogIoDirection SelectedIo
        {
            get
            {
                return this.selectedIo;
            }

            set
            {
                this.selectedIo = value;
                this.RaisePropertyChanged(() => this.SelectedIo);
            }
        }

        /// <summary>
        /// Like SelectedVoltageIndex, an in-range index also sets SelectedIo, and -1 only clears
        /// the index.
        /// </summary>
        public int SelectedIoIndex
        {
            get
            {
                return this.selectedIoIndex;
            }

            set
            {
                this.selectedIoIndex = value;
                if (this.InputOutput.Count > value && value >= 0)
                {
                    this.SelectedIo = this.InputOutput[value];
                }

                this.RaisePropertyChanged(() => this.SelectedIoIndex);
            }
        }

        public bool IoIsEnabled
        {
            get { return this.ioIsEnabled; }
            set
            {
                this.ioIsEnabled = value;
                this.RaisePropertyChanged(() => this.IoIsEnabled);
            }
        }

        public bool IoIsVisible
        {
            get { return this.ioIsVisible; }
            set
            {
                this.ioIsVisible = value;
                this.RaisePropertyChanged(() => this.IoIsVisible);
            }
        }

        /// <summary>
        /// UpdateDefaultProfile runs against the outgoing profile before the new value is stored,
        /// so AnalogProfileDeactivated can fire for the old profile.
        /// </summary>
        public AnalogProfile SelectedAnalogProfile
        {
            get
            {
                return this.analogProfile;
            }

            set
            {
                this.UpdateDefaultProfile();
                this.analogProfile = value;
                this.RaisePropertyChanged(() => this.SelectedAnalogProfile);
            }
        }

        /// <summary>
        /// An in-range index goes through SelectedAnalogProfile and so through
        /// UpdateDefaultProfile; -1 stores the index and leaves the current profile in place.
        /// </summary>
        public int SelectedProfileIndex
        {
            get
            {
                return this.selectedProfileIndex;
            }

            set
            {
                this.selectedProfileIndex = value;
                if (this.AnalogProfileCollection.Count > value && value >= 0)
                {
                    this.SelectedAnalogProfile = this.AnalogProfileCollection[value];
                }

                this.RaisePropertyChanged(() => this.SelectedProfileIndex);
            }
        }

        /// <summary>
        /// DeleteButtonIsVisible is computed from this flag, so its change is raised here too.
        /// </summary>
        public bool AnalogProfileIsEnabled
        {
            get { return this.analogProfileIsEnabled; }
            set
            {
                this.analogProfileIsEnabled = value;
                this.RaisePropertyChanged(() => this.AnalogProfileIsEnabled);
                this.RaisePropertyChanged(() => this.DeleteButtonIsVisible);
            }
        }

        public bool AnalogProfileIsVisible
        {
            get { return this.analogProfileIsVisible; }
            set
            {
                this.analogProfileIsVisible = value;
                this.RaisePropertyChanged(() => this.AnalogProfileIsVisible);
                this.RaisePropertyChanged(() => this.DeleteButtonIsVisible);
            }
        }

        /// <summary>
        /// Returns true for a fixed set of twelve profiles and false for every other one, including
        /// RGB, the linked and ganged profiles and EmergencyMode.
        /// </summary>
        private bool analogProfileIsCustom(AnalogProfile aProfile)
        {
            AnalogProfile profile = aProfile;
            if (profile == AnalogProfile.MasterI || profile == AnalogProfile.Cct
                || profile == AnalogProfile.Photocell || profile == AnalogProfile.OccupancyMode
                || profile == AnalogProfile.VacancyMode || profile == AnalogProfile.OneToOne
                || profile == AnalogProfile.Intensity || profile == AnalogProfile.OneToOneOutput
                || profile == AnalogProfile.VacancyModeLinkedToKeypad || profile == AnalogProfile.OblaniaPowerPack
                || profile == AnalogProfile.OccupancyModeLinkedToKeypad || profile == AnalogProfile.ADR)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Acts only when the current profile is outside the set checked by analogProfileIsCustom
        /// and ConfigurationMode is 1. It raises the deactivation event for the current profile,
        /// then stores a default chosen from the voltage and direction fields.
        /// </summary>
        public void UpdateDefaultProfile()
        {
            if (!this.analogProfileIsCustom(this.analogProfile) && this.ConfigurationMode == 1)
            {
                this.OnAnalogProfileDeactivated(this.analogProfile);

                // Constant current maps to OneToOne for Input and OneToOneOutput otherwise; both
                // other voltages map to Cct.
                if (this.voltage == AnalogVoltage.VoltageConstantCurrent)
                {
                    if (this.selectedIo == AnalogIoDirection.Input)
                    {
                        this.analogProfile = AnalogProfile.OneToOne;
                    } else
                    {
                        this.analogProfile = AnalogProfile.OneToOneOutput;
                    }
                } else
                {
                    this.analogProfile = AnalogProfile.Cct;
                }
                
            }
        }

        /// <summary>
        /// Has no backing field; the setters of AnalogProfileIsEnabled and AnalogProfileIsVisible
        /// raise its change.
        /// </summary>
        public bool DeleteButtonIsVisible
        {
            get
            {
                return this.AnalogProfileIsVisible && this.AnalogProfileIsEnabled;
            }
        }

        public ObservableCollection<AnalogProfile> AnalogProfileCollection
        {
            get { return this.analogProfileCollection; }
            set
            {
                this.analogProfileCollection = value;
                this.RaisePropertyChanged(() => this.AnalogProfileCollection);
            }
        }

        public ObservableCollection<AnalogIoDirection> InputOutput
        {
            get { return this.inputOutput; }
            set
            {
                this.inputOutput = value;
                this.RaisePropertyChanged(() => this.InputOutput);
            }
        }

        public ObservableCollection<AnalogVoltage> Voltages
        {
            get { return this.voltages; }
            set
            {
                this.voltages = value;
                this.RaisePropertyChanged(() => this.Voltages);
            }
        }

        /// <summary>
        /// Unlike the voltage, direction and profile index setters, this one does not update
        /// SelectedSinkOrSource; the two are kept in step only by SelectSinkOrSource.
        /// </summary>
        public int SelectedSinkOrSourceIndex
        {
            get
            {
                return this.selectedSinkOrSourceIndex;
            }

            set
            {
                this.selectedSinkOrSourceIndex = value;
                this.RaisePropertyChanged(() => this.SelectedSinkOrSourceIndex);
            }
        }

        public SinkOrSourceMode SelectedSinkOrSource
        {
            get
            {
                return this.selectedSinkOrSource;
            }

            set
            {
                this.selectedSinkOrSource = value;
                this.RaisePropertyChanged(() => this.SelectedSinkOrSource);
            }
        }

        /// <summary>
        /// It does not update SelectedOpenOrClosed either; SelectOpenOrClosed sets both.
        /// </summary>
        public int SelectedOpenOrClosedIndex
        {
            get
            {
                return this.selectedOpenOrClosedIndex;
            }

            set
            {
                this.selectedOpenOrClosedIndex = value;
                this.RaisePropertyChanged(() => this.SelectedOpenOrClosedIndex);
            }
        }

        public OpenClosedMode SelectedOpenOrClosed
        {
            get
            {
                return this.selectedOpenOrClosed;
            }

            set
            {
                this.selectedOpenOrClosed = value;
                this.RaisePropertyChanged(() => this.SelectedOpenOrClosed);
            }
        }

        /// <summary>
        /// The setter does not store its value or raise a change for IsEnabled itself. false
        /// disables the voltage, direction, profile, sink/source and open/closed controls, and true
        /// enables all five.
        /// </summary>
        public bool IsEnabled
        {
            get { return this.isEnabled; }
            set
            {
                // opened is always true, so the else-if branch runs exactly when value is true.
                bool opened = true;
                bool closed = value;

                if (!closed)
                {
                    this.VoltagesAreEnabled = false;
                    this.IoIsEnabled = false;
                    this.AnalogProfileIsEnabled = false;
                    this.SinkOrSourceIsEnabled = false;
                    this.OpenOrClosedIsEnabled = false;
                }
                else if (closed == opened)
                {
                    this.VoltagesAreEnabled = true;
                    this.IoIsEnabled = true;
                    this.AnalogProfileIsEnabled = true;
                    this.SinkOrSourceIsEnabled = true;
                    this.OpenOrClosedIsEnabled = true;
                }
            }
        }

        public bool OutputNameIsVisible
        {
            get { return this.outputNameIsVisible; }
            set
            {
                this.outputNameIsVisible = value;
                this.RaisePropertyChanged(() => this.OutputNameIsVisible);
            }
        }

        public string OutputName
        {
            get
            {
                return this.outputName;
            }

            set
            {
                this.outputName = value;
                this.RaisePropertyChanged(() => this.OutputName);
            }
        }

        /// <summary>
        /// Returns the port to its unconfigured look: every selection index is -1, the dependent
        /// controls and the output name are hidden, and the owning port is disabled.
        /// </summary>
        public void ResetPortConfiguration()
        {
            // -1 clears only the voltage index; the Voltage value itself is kept because the
            // setter skips out-of-range indexes.
            this.SelectedVoltageIndex = -1;

            this.SelectedIoIndex = -1;
            this.IoIsVisible = false;

            this.SelectedProfileIndex = -1;
            this.AnalogProfileIsVisible = false;

            this.SinkOrSourceIsVisible = false;
            this.OpenOrClosedIsVisible = false;

            this.IsEnabled = true;
            // Disables the owning PortViewModel, while the IsEnabled call above re-enables the
            // controls of this view model.
            this.portViewModel.IsEnabled = false;

            this.OutputNameIsVisible = false;
        }

        /// <summary>
        /// Asks the dialog service for a confirmation view model with the texts shown here and
        /// isDestructive set to false, then waits for the user's answer.
        /// </summary>
        public async Task ConfirmDeleteAsync()
        {
            var confirmation = await this.dialogService.CreateDestructiveConfirmationAsync(
                                "Are you sure?",
                                "Are you sure you want to delete the configuration?",
                                "Cancel",
                                "Delete",
                                false);

            // The confirmation is broadcast before it is awaited, so any subscriber gets it while
            // it is still pending.
            var deleteMessage = new MessageDefinitions.ViewModelMessage { ViewModel = confirmation };

            this.messenger.Send(deleteMessage);

            // Only Confirmed leads to the deletion message; any other result skips it.
            ConfirmationResult result = await confirmation.ConfirmAsync();

            if (result == ConfirmationResult.Confirmed)
            {
                this.messenger.Send(new MessageDefinitions.PortConfigurationMessage() { PortConfiguration = this });
            }

            // Sent on both paths, after the deletion message when there is one.
            this.messenger.Send(new MessageDefinitions.FlagMessage());
        }

        /// <summary>
        /// Selects the voltage type.
        /// </summary>
        /// <param name="vol">0-10V, Constant Current, or No Control</param>
        public void SelectVoltage(AnalogVoltage vol)
        {
            // Assigning the index re-enters the Voltage setter when vol is in Voltages, so the
            // reset and rebuild run a second time. A value missing from Voltages leaves Voltage at
            // vol with an index of -1.
            this.Voltage = vol;
            this.SelectedVoltageIndex = this.Voltages.IndexOf(vol);
        }

        /// <summary>
        /// Sets the input or output type
        /// </summary>
        /// <param name="io">Input or Output</param>
        public void SelectIo(AnalogIoDirection io)
        {
            // SelectedIo is set before the index, and the index setter assigns the same value
            // again when it is found. The profile list is not refreshed here.
            this.SelectedIo = io;
            this.SelectedIoIndex = this.InputOutput.IndexOf(io);
        }

        /// <summary>
        /// Sets the analog profile.
        /// </summary>
        /// <param name="ap">Analog profile</param>
        public void SelectAnalogProfile(AnalogProfile ap)
        {
            // A profile missing from the current collection stays selected, with
            // SelectedProfileIndex set to -1.
            this.SelectedAnalogProfile = ap;
            this.SelectedProfileIndex = this.AnalogProfileCollection.IndexOf(ap);
        }

        /// <summary>
        /// Sets whether the output is closed or opened (active high or low)
        /// </summary>
        /// <param name="ooc">Open or Closed</param>
        public void SelectOpenOrClosed(OpenClosedMode ooc)
        {
            this.SelectedOpenOrClosed = ooc;
            this.SelectedOpenOrClosedIndex = this.OpenOrClosed.IndexOf(ooc);
        }

        /// <summary>
        /// Sets whether the output is sinking or sourcing
        /// </summary>
        /// <param name="sos">Sink or Source</param>
        public void SelectSinkOrSource(SinkOrSourceMode sos)
        {
            // Both helpers here and above set the value first and then its IndexOf position,
            // because their index setters do not map back to the value.
            this.SelectedSinkOrSource = sos;
            this.SelectedSinkOrSourceIndex = this.SinkOrSource.IndexOf(sos);
        }

        /// <summary>
        /// Raises the AnalogProfileDeactivated event.
        /// </summary>
        /// <param name="profile">Analog Profile.</param>
        protected virtual void OnAnalogProfileDeactivated(AnalogProfile profile)
        {
            // Checks for subscribers first, because invoking a null event would throw.
            if (this.AnalogProfileDeactivated != null)
                this.AnalogProfileDeactivated(this.PortViewModel, profile);
        }

        /// <summary>
        /// Raises the AnalogProfileActivated event.
        /// </summary>
        /// <param name="profile">Analog Profile.</param>
        protected virtual void OnAnalogProfileActivated(AnalogProfile profile)
        {
            if (this.AnalogProfileActivated != null)
                this.AnalogProfileActivated(this.PortViewModel, profile);
        }

        private void deleteRuntimeProfile()
        {
            // The returned task is not awaited, so the command returns at the first await inside
            // ConfirmDeleteAsync.
            this.ConfirmDeleteAsync();
        }

        /// <summary>
        /// Chooses one of four profile lists from Voltage and SelectedIo. Input paths hide the
        /// output name, and output paths set and show it.
        /// </summary>
        public void RefreshProfileOptions()
        {
            AnalogVoltage voltage = this.Voltage;

            // Only constant current has its own lists. 0-10V and no control share the other
            // branch, so an Output port with no control gets the 0-10V output list and name.
            if (voltage == AnalogVoltage.VoltageConstantCurrent)
            {
                if (this.SelectedIo == AnalogIoDirection.Input)
                {
                    this.ResetForOneToOneInput();
                    this.ResetForCCorZeroEOutput();
                    return;
                }

                // Reached only for constant current with Output, which gives a name such as "CC
                // Output Port 1".
                this.UpdateOneToOneOutput();
                this.UpdateIOName(AnalogVoltage.VoltageConstantCurrent);
            }
            else
            {
                // Input with 0-10V or no control passes the actual voltage on, so the no-control
                // case can drop the photocell profiles.
                if (this.SelectedIo == AnalogIoDirection.Input)
                {
                    this.UpdateAnalogProfilesForCCorZeroEOutput(this.Voltage);
                    this.ResetForCCorZeroEOutput();
                    return;
                }

                this.UpdateZeroToTenOutput();
                this.UpdateIOName(AnalogVoltage.Voltage0to10);
            }
        }

        /// <summary>
        /// Always offers Intensity. Ports 1 to 3 also get the two ganged options when the satellite
        /// has a power pack. For example, Port 2 with a power pack gets 3 entries, and Port 4 gets
        /// only Intensity.
        /// </summary>
        private void UpdateZeroToTenOutput()
        {
            var kpp = LocationRules.HasOblaniaPowerPack(this.satellite);
            this.AnalogProfileCollection.Clear();
            this.AnalogProfileCollection.Add(AnalogProfile.Intensity);
            // The match is on the exact port name string, so any other name gets only the base
            // entry.
            switch (this.PortViewModel.PortName)
            {
                case "Port 1":
                case "Port 2":
                case "Port 3":
                    if (kpp)
                    {
                        this.AnalogProfileCollection.Add(AnalogProfile.GangedOutput);
                        this.AnalogProfileCollection.Add(AnalogProfile.GangedOutputPlusOblaniaPowerPack);
                    }
                    break;
            }

            // Sorting happens before the selection, so Intensity is looked up by value rather than
            // by where it was added.
            this.SortAnalogProfiles();
            this.SelectedProfileIndex = this.AnalogProfileCollection.IndexOf(AnalogProfile.Intensity);
        }

        /// <summary>
        /// The list is three base profiles, then port-specific ones, then seven shared ones. Port 3
        /// without photocell support gets 3+2+7=12 entries. Port 1 with it gets 3+10+7=20, which
        /// drops to 18 under no control.
        /// </summary>
        private void UpdateAnalogProfilesForCCorZeroEOutput(AnalogVoltage aVoltageType)
        {
            bool pp = LocationRules.SupportsDimmingPhotocell(this.satellite);
            
            this.AnalogProfileCollection.Clear();
            this.AnalogProfileCollection.Add(AnalogProfile.Intensity);
            this.AnalogProfileCollection.Add(AnalogProfile.MasterI);
            this.AnalogProfileCollection.Add(AnalogProfile.Cct);

            // Port 4 and any unmatched name add nothing here and end with the 10 base and shared
            // entries.
            switch (this.PortViewModel.PortName)
            {
                case "Port 4":
                    break;
                case "Port 1":
                    this.AnalogProfileCollection.Add(AnalogProfile.RGB);
                    this.AnalogProfileCollection.Add(AnalogProfile.RGBI);
                    this.AnalogProfileCollection.Add(AnalogProfile.RGBW);
                    this.AnalogProfileCollection.Add(AnalogProfile.Ccti);
                    this.AnalogProfileCollection.Add(AnalogProfile.CctDuvI);
                    this.AnalogProfileCollection.Add(AnalogProfile.TwoPortLinked);
                    this.AnalogProfileCollection.Add(AnalogProfile.ThreePortLinked);
                    this.AnalogProfileCollection.Add(AnalogProfile.FourPortLinked);
                    if (pp)
                    {
                        this.AnalogProfileCollection.Add(AnalogProfile.LevitonDimmingPhotocell);
                        this.AnalogProfileCollection.Add(AnalogProfile.LevitonDimmingPhotocellMasterIntensity);
                    }
                    break;
                case "Port 2":
                    this.AnalogProfileCollection.Add(AnalogProfile.RGB);
                    this.AnalogProfileCollection.Add(AnalogProfile.Ccti);
                    this.AnalogProfileCollection.Add(AnalogProfile.CctDuvI);
                    this.AnalogProfileCollection.Add(AnalogProfile.TwoPortLinked);
                    this.AnalogProfileCollection.Add(AnalogProfile.ThreePortLinked);
                    if (pp)
                    {
                        this.AnalogProfileCollection.Add(AnalogProfile.LevitonDimmingPhotocell);
                        this.AnalogProfileCollection.Add(AnalogProfile.LevitonDimmingPhotocellMasterIntensity);
                    }
                    break;
                case "Port 3":
                    this.AnalogProfileCollection.Add(AnalogProfile.Ccti);
                    this.AnalogProfileCollection.Add(AnalogProfile.TwoPortLinked);
                    if (pp)
                    {
                        this.AnalogProfileCollection.Add(AnalogProfile.LevitonDimmingPhotocell);
                        this.AnalogProfileCollection.Add(AnalogProfile.LevitonDimmingPhotocellMasterIntensity);
                    }
                    break;
            }

            // Added for every port after the switch, so these never depend on the port name.
            this.AnalogProfileCollection.Add(AnalogProfile.VacancyMode);
            this.AnalogProfileCollection.Add(AnalogProfile.OccupancyModeLinkedToKeypad);
            this.AnalogProfileCollection.Add(AnalogProfile.VacancyModeLinkedToKeypad);
            this.AnalogProfileCollection.Add(AnalogProfile.OccupancyMode);
            this.AnalogProfileCollection.Add(AnalogProfile.MasterBrightnessOff);
            this.AnalogProfileCollection.Add(AnalogProfile.MasterBrightnessOnOff);
            this.AnalogProfileCollection.Add(AnalogProfile.OneToOne);


            // Remove returns false when the items were never added, so this is harmless when
            // photocell dimming is not supported.
            if (aVoltageType == AnalogVoltage.VoltageNoControl)
            {
                this.AnalogProfileCollection.Remove(AnalogProfile.LevitonDimmingPhotocell);
                this.AnalogProfileCollection.Remove(AnalogProfile.LevitonDimmingPhotocellMasterIntensity);
            }

            this.SortAnalogProfiles();
            // The MasterI selection is replaced when this runs from ResetForCCorZeroEInput, which
            // then selects index 0 of the sorted list.
            this.SelectedProfileIndex = this.AnalogProfileCollection.IndexOf(AnalogProfile.MasterI);
        }

        /// <summary>
        /// Not sorted, so OneToOneOutput stays at index 0 and an available power pack profile
        /// follows it at index 1.
        /// </summary>
        private void UpdateOneToOneOutput()
        {
            bool kpp = LocationRules.HasOblaniaPowerPack(this.satellite);

            this.AnalogProfileCollection.Clear();
            this.AnalogProfileCollection.Add(AnalogProfile.OneToOneOutput);

            if (kpp)
            {
                this.AnalogProfileCollection.Add(AnalogProfile.OblaniaPowerPack);
            }

            this.SelectedProfileIndex = this.AnalogProfileCollection.IndexOf(AnalogProfile.OneToOneOutput);
        }

        /// <summary>
        /// Builds the constant-current input list without sorting. OneToOne is first, then the
        /// linked options (Port 1 gets three, Port 2 two, Port 3 one), then six shared entries,
        /// then the optional ADR and EmergencyMode entries.
        /// </summary>
        private void ResetForOneToOneInput()
        {
            this.AnalogProfileCollection.Clear();

            this.AnalogProfileCollection.Add(AnalogProfile.OneToOne);
            switch (this.PortViewModel.PortName)
            {
                case "Port 1":
                    this.AnalogProfileCollection.Add(AnalogProfile.TwoPortLinked);
                    this.AnalogProfileCollection.Add(AnalogProfile.ThreePortLinked);
                    this.AnalogProfileCollection.Add(AnalogProfile.FourPortLinked);
                    break;
                case "Port 2":
                    this.AnalogProfileCollection.Add(AnalogProfile.TwoPortLinked);
                    this.AnalogProfileCollection.Add(AnalogProfile.ThreePortLinked);
                    break;
                case "Port 3":
                    this.AnalogProfileCollection.Add(AnalogProfile.TwoPortLinked);
                    break;
            }

            this.AnalogProfileCollection.Add(AnalogProfile.VacancyMode);
            this.AnalogProfileCollection.Add(AnalogProfile.VacancyModeLinkedToKeypad);
            this.AnalogProfileCollection.Add(AnalogProfile.OccupancyModeLinkedToKeypad);
            this.AnalogProfileCollection.Add(AnalogProfile.OccupancyMode);
            this.AnalogProfileCollection.Add(AnalogProfile.MasterBrightnessOff);
            this.AnalogProfileCollection.Add(AnalogProfile.MasterBrightnessOnOff);

            // ADR depends on the satellite's location, not on the port.
            if (LocationRules.HasProviewCommercial(this.satellite.Location))
            {
                this.AnalogProfileCollection.Add(AnalogProfile.ADR);
            }

            if (LocationRules.HasZigBee(this.satellite.Location))
            {
                // EmergencyMode is left out only when another satellite is the location's
                // emergency satellite and neither that satellite nor this one has provisioned
                // lamps.
                if (this.satellite.ProvisionedLamps.Count() != 0 || this.satellite.Location.ZigbeeEmergencyModeSatellite == null || this.satellite.Location.ZigbeeEmergencyModeSatellite.Equals(this.satellite) || this.satellite.Location.ZigbeeEmergencyModeSatellite.ProvisionedLamps.Count() != 0)
                {
                    this.AnalogProfileCollection.Add(AnalogProfile.EmergencyMode);
                }
            }

            this.SelectedProfileIndex = this.AnalogProfileCollection.IndexOf(AnalogProfile.OneToOne);
        }

        /// <summary>
        /// Runs on every Voltage assignment. It enables and shows the direction and profile
        /// controls, forces the direction to Input, rebuilds the profiles, then sets visibility for
        /// the mode. The order matters: the rebuild reads SelectedIo, so the direction must be set
        /// first.
        /// </summary>
        private void ResetForCCorZeroEInput()
        {
            this.IsEnabled = true;
            this.IoIsEnabled = true;
            this.IoIsVisible = true;
            this.AnalogProfileIsEnabled = true;
            this.AnalogProfileIsVisible = true;

            // Set through the index, so SelectedIo and SelectedIoIndex both point at Input.
            this.SelectedIoIndex = this.InputOutput.IndexOf(AnalogIoDirection.Input);
            this.RefreshProfileOptions();
            // A voltage outside these three cases keeps the rebuilt list's own default selection
            // and leaves the sink/source and open/closed flags as they are.
            switch (this.Voltage)
            {
                case AnalogVoltage.VoltageNoControl:
                    this.IoIsEnabled = false;
                    this.SinkOrSourceIsEnabled = false;
                    this.SinkOrSourceIsVisible = false;
                    this.OpenOrClosedIsVisible = false;
                    // Disabling the direction control keeps a no-control port on Input. Index 0 is
                    // the first profile after sorting.
                    this.SelectedProfileIndex = 0;
                    break;
                case AnalogVoltage.Voltage0to10:
                    this.SinkOrSourceIsEnabled = true;
                    this.SinkOrSourceIsVisible = true;
                    this.OpenOrClosedIsVisible = false;
                    this.SelectedProfileIndex = 0;
                    break;
                case AnalogVoltage.VoltageConstantCurrent:
                    // In the constant-current input list, index 0 is OneToOne, so this matches the
                    // selection already made by ResetForOneToOneInput.
                    this.SelectedProfileIndex = 0;
                    this.OpenOrClosedIsEnabled = true;
                    this.OpenOrClosedIsVisible = true;
                    this.SinkOrSourceIsVisible = false;
                    break;
            }
        }

        /// <summary>
        /// Any voltage other than constant current gives the 0-10V prefix, for example "0-10V
        /// Output Port 2".
        /// </summary>
        private void UpdateIOName(AnalogVoltage aVoltage)
        {
            if (aVoltage == AnalogVoltage.VoltageConstantCurrent)
            {
                this.OutputName = "CC Output " + this.PortViewModel.PortName;
            }
            else
            {
                this.OutputName = "0-10V Output " + this.PortViewModel.PortName;
            }

            this.OutputNameIsVisible = true;
        }

        /// <summary>
        /// Only hides the name; OutputName keeps its last text.
        /// </summary>
        private void ResetForCCorZeroEOutput()
        {
            this.OutputNameIsVisible = false;
        }

        /// <summary>
        /// Passes the profile value itself as the sort key.
        /// </summary>
        private void SortAnalogProfiles()
        {
            Utilities.Sort(this.AnalogProfileCollection, pp => pp);
        }

        /// <summary>
        /// The command parameter is ignored.
        /// </summary>
        private void ClearConfig(object parameter)
        {
            this.deleteRuntimeProfile();
        }
    }
}

/// <summary>
/// The confirmation the analog IO screens ask before they delete a port's configuration (ViewModelFactory.TreeItems).
/// </summary>
public partial interface IDialogService2
{
    /// <summary>
    /// Returns a confirmation view model; ConfirmDeleteAsync broadcasts it and then awaits its
    /// ConfirmAsync result.
    /// </summary>
    System.Threading.Tasks.Task<Oblania.MockUp.Common.DestructiveConfirmationViewModel> CreateDestructiveConfirmationAsync(string title, string message, string cancelText, string confirmText, bool isDestructive);
}
