/*
 * Drives a wizard that turns the four analog IO ports of the selected satellite into fixtures and
 * writes them back to that satellite as analog IO configurations. Property changes on the port
 * configuration view models are routed through OnPortConfigurationPropertyChanged, which links
 * neighbouring ports according to the chosen analog profile and rebuilds the fixture list. The
 * wizard runs from port configuration through one step per voltage in use to a summary. Snapshots
 * of each state are kept on a stack for the Back command, and both Next and Back write the
 * fixtures into the satellite's configurations first. Loading a satellite does the reverse: it
 * rebuilds ports, fixtures, group trees and group adders from the stored configurations. The
 * static class at the end supplies extension methods that forward to the factory interface.
 */
namespace Oblania.MockUp.Modules.SatelliteControl.AnalogIO
{
    using AnalogVoltage = Oblania.Data.Entities.eAioHardwareConfiguration;
    using AnalogIoDirection = Oblania.Data.Entities.eIoDirection;
    using SinkOrSourceMode = Oblania.Data.Entities.eSinkOrSourceMode;
    using OpenClosedMode = Oblania.Data.Entities.eOpenOrClosedMode;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Messaging;
    using Oblania.Data;
    using Oblania.Data.Entities;
    using Oblania.Data.Services;
    using Oblania.MockUp.Modules.Common;
    using Oblania.MockUp.Modules.LampControl;
    using AnalogProfile = Oblania.Controller.Controller.AnalogProfile;

    /// <summary>
    /// Listens to the satellites view model, the control context and the messenger only between
    /// SubscribeEvents and UnsubscribeEvents, so callers must pair the two. The satellite being
    /// edited is not passed in. It comes from SelectedDevice changes on the satellites view model.
    /// </summary>
    public class SetupAnalogIoViewModel : ViewModelBase, KeypadButtonContext, IViewModel
    {
        private IDialogService2 dialogService;
        /// <summary>
        /// Source of the organisation groups, the root group, group lookup by id and new logical
        /// addresses for master groups.
        /// </summary>
        private Location location;
        private ControlContext controlContext;
        private readonly IMessenger messenger;
        private readonly IPersistenceService persistenceService;
        /// <summary>
        /// Fixture shown in a voltage step. Assign it only through CurrentFixture, whose setter
        /// also handles update suppression, scene builder state and port highlighting.
        /// </summary>
        private AIOFixtureViewModel currentFixture;
        private ColorDirectorViewModel colorDirectorViewModel;
        private readonly ControlSatellitesViewModel controlSatellitesViewModel;
        /// <summary>
        /// Stays null until the first SelectedDevice change. Most methods below dereference it
        /// without a check, so they assume a satellite has been selected.
        /// </summary>
        private Satellite selectedSatellite;
        /// <summary>
        /// The four port view models are replaced each time InitializePorts runs. AssignPortsAsync
        /// disables them one by one by port number 1 to 4.
        /// </summary>
        private PortViewModel portOneViewModel;
        private PortViewModel portTwoViewModel;
        private PortViewModel portThreeViewModel;
        private PortViewModel portFourViewModel;
        /// <summary>
        /// One-based position in WizardSteps. Its setter uses it to mark which step entries are
        /// done.
        /// </summary>
        private int wizardStepIndex;
        /// <summary>
        /// Read and written through CurrentStep, whose setter keeps the three step flags in line
        /// with it.
        /// </summary>
        private WizardStep currentStep;
        private readonly ICommand nextStepCommand;
        private readonly ICommand editCommand;
        private readonly ICommand previousStepCommand;
        private readonly ICommand clearCommand;
        private bool isInPortConfigurationStep;
        private bool isInAIOFixtureConfigurationStep;
        private bool isInSummaryStep;
        private bool showNextButton;
        private bool showBackButton;
        private bool showEditButton;
        private bool showClearButton;
        private bool isColorTrimVisible;
        private string aioFixtureConfigurationText;
        private FilterableTreeViewModel treeViewModel;
        /// <summary>
        /// Holds the configuration list of the satellite whose stored configurations were last
        /// loaded with at least one entry.
        /// </summary>
        private IEnumerable<AnalogIoConfiguration> analogIoConfigurations;
        private string pageTitle;
        private bool isFixtureSelectable;
        private bool isSummaryVisible;
        /// <summary>
        /// Filled from the location's organisation groups by LoadAvailableGroups. Group adders
        /// choose their targets from it.
        /// </summary>
        private ObservableCollection<Group> availableGroups = new ObservableCollection<Group>();
        private GangedOutputViewModel currentGangedOutputVM = new GangedOutputViewModel();
        private ObservableCollection<PortConfigurationViewModel> portConfigurationViewModels = new ObservableCollection<PortConfigurationViewModel>();
        /// <summary>
        /// Read through AIOFixturesBeingConfigured, which sorts it by first port number each time
        /// it is read.
        /// </summary>
        private ObservableCollection<AIOFixtureViewModel> aioFixturesBeingConfigured = new ObservableCollection<AIOFixtureViewModel>();
        private ObservableCollection<Oblania.MockUp.UI.GroupAdderViewModel> groupAdders = new ObservableCollection<Oblania.MockUp.UI.GroupAdderViewModel>();
        /// <summary>
        /// Holds a snapshot of each state that was left by Next. After ResetSteps the bottom entry
        /// is the Initial state.
        /// </summary>
        private Stack<WizardStepState> previousSteps = new Stack<WizardStepState>();
        /// <summary>
        /// Step entries shown as the wizard's header. Each WizardStepState copies this list, but
        /// the entries themselves are shared between copies.
        /// </summary>
        private ObservableCollection<WizardStepViewModel> wizardSteps = new ObservableCollection<WizardStepViewModel>();

        /// <summary>
        /// Set by PrepareFixtureConfiguration from whether the current fixture's analog profile
        /// supports color trim.
        /// </summary>
        public bool IsColorTrimVisible
        {
            get { return isColorTrimVisible; }
            set
            {
                isColorTrimVisible = value;
                RaisePropertyChanged(() => IsColorTrimVisible);
            }
        }

        /// <summary>
        /// Stores the collaborators and builds the four commands. It does not subscribe to
        /// anything; that waits for SubscribeEvents.
        /// </summary>
        public SetupAnalogIoViewModel(IMessenger mssgr, ControlContext controlContext, IDialogService2 dialogService, ControlSatellitesViewModel satellitesVM, Location loc, ColorDirectorViewModel colorDirectorViewModel, IPersistenceService persistenceService)
        {
            this.dialogService = dialogService;
            this.controlContext = controlContext;
            this.controlSatellitesViewModel = satellitesVM;
            this.location = loc;
            this.messenger = mssgr;
            this.persistenceService = persistenceService;
            // Next is the only command with a can-execute check, which requires at least one
            // fixture. Back, Edit and Clear can always execute and are hidden or shown through the
            // Show flags instead.
            nextStepCommand = new RelayCommand(parameter =>
            {
                GoToNextStep();
            }, parameter =>
            {
                return CanGoToNextStep();
            });

            previousStepCommand = new RelayCommand(parameter =>
            {
                GoToPreviousStep();
            });

            editCommand = new RelayCommand(parameter =>
            {
                DoEdit();
            });

            clearCommand = new RelayCommand(parameter =>
            {
                DoClear();
            });

            // Assigned through the property so that bindings get a change notification for the
            // color director.
            ColorDirectorDisplay = colorDirectorViewModel;
        }

        /// <summary>
        /// Order matters here. The steps are reset first so the header shows port configuration.
        /// Then new port view models and port configurations are built. Only after that are the
        /// fixtures, adders and groups cleared, because fixtures from before refer to the old port
        /// view models.
        /// </summary>
        public async Task ResetWizard()
        {
            ResetSteps();
            await InitializePorts();

            AIOFixturesBeingConfigured = new ObservableCollection<AIOFixtureViewModel>();
            GroupAdders = new ObservableCollection<Oblania.MockUp.UI.GroupAdderViewModel>();
            LoadAvailableGroups();
            // HasAnalogIoSupport is computed and has no setter, so this explicit notification is
            // what makes bindings read it again after a reset.
            RaisePropertyChanged(() => HasAnalogIoSupport);
            aioFixtureConfigurationText = "";
        }

        public bool HasAnalogIoSupport
        {
            get
            {
                // Evaluated on every read from the current location; no value is cached.
                return LocationRules.SupportsAnalogIo(location);
            }
        }

        /// <summary>
        /// Creates four fresh, disabled and unselected port view models numbered 1 to 4, then
        /// awaits the port configurations built on them.
        /// </summary>
        public async Task InitializePorts()
        {
            PortViewModel portVM1 = new PortViewModel();
            portVM1.PortName = "Port 1";
            portVM1.PortIndex = 1;
            portVM1.IsEnabled = false;
            portVM1.Location = this.location;
            portVM1.IsSelected = false;
            portOneViewModel = portVM1;
            PortViewModel portVM2 = new PortViewModel();
            portVM2.PortName = "Port 2";
            portVM2.PortIndex = 2;
            portVM2.IsEnabled = false;
            portVM2.Location = this.location;
            portVM2.IsSelected = false;
            portTwoViewModel = portVM2;
            PortViewModel portVM3 = new PortViewModel();
            portVM3.PortName = "Port 3";
            portVM3.PortIndex = 3;
            portVM3.IsEnabled = false;
            portVM3.Location = this.location;
            portVM3.IsSelected = false;
            portThreeViewModel = portVM3;
            PortViewModel portVM4 = new PortViewModel();
            portVM4.PortName = "Port 4";
            portVM4.PortIndex = 4;
            portVM4.IsEnabled = false;
            portVM4.Location = this.location;
            portVM4.IsSelected = false;
            portFourViewModel = portVM4;
            // Runs after all four port view models exist, because the factory is given each port
            // in turn.
            await BuildPortConfigurationsAsync();
        }

        public string AIOFixtureConfigurationText
        {
            get { return aioFixtureConfigurationText; }
            set
            {
                aioFixtureConfigurationText = value;
                RaisePropertyChanged(() => AIOFixtureConfigurationText);
            }
        }

        public ObservableCollection<Oblania.MockUp.UI.GroupAdderViewModel> GroupAdders
        {
            get { return groupAdders; }
            set
            {
                groupAdders = value;
                RaisePropertyChanged(() => GroupAdders);
            }
        }

        public FilterableTreeViewModel TreeViewModel
        {
            get { return treeViewModel; }
            set
            {
                treeViewModel = value;
                RaisePropertyChanged(() => TreeViewModel);
            }

        }

        /// <summary>
        /// Moving between fixtures ends update suppression and turns off scene building on the old
        /// fixture before the new one is set up. The lamp control panel is shown only when the new
        /// fixture shows the trigger setup view.
        /// </summary>
        public AIOFixtureViewModel CurrentFixture
        {
            get { return currentFixture; }
            private set
            {
                // Hidden first so that it stays hidden for a null fixture or any fixture without
                // the trigger setup view.
                controlSatellitesViewModel.IsLampControlVisible = false;
                if (currentFixture != null)
                {
                    currentFixture.EndSuppressUpdates();
                    currentFixture.SetSceneBuilderState(false);
                }
                currentFixture = value;
                if (currentFixture != null)
                {
                    currentFixture.BeginSuppressUpdates();
                    // The view type is refreshed before it is read on the next line, so the lamp
                    // control choice uses the current view type.
                    currentFixture.UpdatePortConfigurationView();
                    if (currentFixture.PortConfigurationViewType == PortConfigurationViewType.TriggerSetupView)
                    {
                        controlSatellitesViewModel.IsLampControlVisible = true;
                        currentFixture.SetSceneBuilderState(true);
                    }
                }
                // Marks the ports of the new fixture as selected and clears the selection on all
                // others. Assigning null therefore deselects every port.
                foreach (AIOFixtureViewModel fixture in AIOFixturesBeingConfigured)
                {
                    foreach (PortViewModel term in fixture.PortViewModels)
                    {
                        term.IsSelected = fixture == value;
                    }
                }
                RaisePropertyChanged(() => CurrentFixture);
            }
        }

        public ObservableCollection<Group> AvailableGroups
        {
            get { return availableGroups; }
            set
            {
                availableGroups = value;
                RaisePropertyChanged(() => AvailableGroups);
            }
        }

        public ObservableCollection<WizardStepViewModel> WizardSteps
        {
            get { return wizardSteps; }
            set
            {
                wizardSteps = value;
                RaisePropertyChanged(() => WizardSteps);
            }
        }

        /// <summary>
        /// Marks every entry whose one-based position is at most the new index as done. For
        /// example, an index of 2 over four steps marks entries 1 and 2 done and entries 3 and 4
        /// not done.
        /// </summary>
        public int WizardStepIndex
        {
            get { return wizardStepIndex; }
            set
            {
                wizardStepIndex = value;
                for (int i = 0; i < WizardSteps.Count; i++)
                {
                    if (i + 1 <= value)
                    {
                        WizardSteps[i].IsDone = true;
                    }
                    else
                    {
                        WizardSteps[i].IsDone = false;
                    }
                }
                RaisePropertyChanged(() => WizardStepIndex);
            }
        }

        public bool IsInPortConfigurationStep
        {
            get { return isInPortConfigurationStep; }
            set
            {
                isInPortConfigurationStep = value;
                RaisePropertyChanged(() => IsInPortConfigurationStep);
            }
        }
        public bool IsInAIOFixtureConfigurationStep
        {
            get { return isInAIOFixtureConfigurationStep; }
            set
            {
                isInAIOFixtureConfigurationStep = value;
                RaisePropertyChanged(() => IsInAIOFixtureConfigurationStep);
            }
        }
        public bool IsInSummaryStep
        {
            get { return isInSummaryStep; }
            set
            {
                isInSummaryStep = value;
                RaisePropertyChanged(() => IsInSummaryStep);
            }
        }

        public ObservableCollection<PortConfigurationViewModel> PortConfigurationViewModels
        {
            get { return portConfigurationViewModels; }
            set
            {
                portConfigurationViewModels = value;
                RaisePropertyChanged(() => PortConfigurationViewModels);
            }
        }

        public GangedOutputViewModel CurrentGangedOutputVM
        {
            get { return this.currentGangedOutputVM; }
            set
            {
                this.currentGangedOutputVM = value;
                RaisePropertyChanged(() => CurrentGangedOutputVM);
            }
        }

        public ObservableCollection<AIOFixtureViewModel> AIOFixturesBeingConfigured
        {
            get
            {
                // Sorts in place on every read, keyed on the first port's number. Every fixture in
                // the list must therefore have at least one port, or reading PortIndex from the
                // null FirstOrDefault result throws.
                Oblania.Data.Utilities.Sort(aioFixturesBeingConfigured, fixture => fixture.PortViewModels.FirstOrDefault().PortIndex);
                return aioFixturesBeingConfigured;
            }
            set
            {
                aioFixturesBeingConfigured = value;
                RaisePropertyChanged(() => AIOFixturesBeingConfigured);
            }
        }

        public bool ShowNextButton
        {
            get { return showNextButton; }
            set
            {
                showNextButton = value;
                RaisePropertyChanged(() => ShowNextButton);
            }
        }

        public bool ShowBackButton
        {
            get { return showBackButton; }
            set
            {
                showBackButton = value;
                RaisePropertyChanged(() => ShowBackButton);
            }
        }

        public bool ShowEditButton
        {
            get { return showEditButton; }
            set
            {
                showEditButton = value;
                RaisePropertyChanged(() => ShowEditButton);
            }
        }

        public bool ShowClearButton
        {
            get { return showClearButton; }
            set
            {
                showClearButton = value;
                RaisePropertyChanged(() => ShowClearButton);
            }
        }

        public ICommand GoToNextStepCommand
        {
            get { return nextStepCommand; }
        }

        public ICommand DoEditCommand
        {
            get { return editCommand; }

        }

        public ICommand DoClearCommand
        {
            get { return clearCommand; }

        }

        public ICommand GoToPreviousStepCommand
        {
            get { return previousStepCommand; }
        }

        /// <summary>
        /// Port configuration counts as complete once at least one fixture exists, whatever its
        /// settings.
        /// </summary>
        private bool CanGoToNextStep()
        {
            bool complete = true;
            if (AIOFixturesBeingConfigured.Count == 0)
            {
                complete = false;
            }
            return complete;
        }

        /// <summary>
        /// The setter raises no change notification, unlike most properties here.
        /// </summary>
        public bool IsFixtureSelectable
        {
            get { return isFixtureSelectable; }
            set { isFixtureSelectable = value; }
        }

        public bool IsSummaryVisible
        {
            get { return isSummaryVisible; }
            set { isSummaryVisible = value; }
        }

        public ColorDirectorViewModel ColorDirectorDisplay
        {
            get { return colorDirectorViewModel; }
            private set
            {
                colorDirectorViewModel = value;
                RaisePropertyChanged(() => ColorDirectorDisplay);
            }
        }

        /// <summary>
        /// The control context handler is removed before it is added, so calling this twice still
        /// leaves a single subscription. The satellites view model handler and the messenger
        /// registration get no such guard.
        /// </summary>
        public void SubscribeEvents()
        {
            this.controlSatellitesViewModel.PropertyChanged += OnControlSatellitesPropertyChanged;
            this.colorDirectorViewModel.Activate();
            this.controlContext.LightContentChanged -= OnLightContentChanged;
            this.controlContext.LightContentChanged += OnLightContentChanged;
            this.messenger.Register<MessageDefinitions.PortConfigurationMessage>(this, OnPortConfigurationRemoved);
        }

        /// <summary>
        /// Reverses SubscribeEvents, including deactivating the color director that SubscribeEvents
        /// activated.
        /// </summary>
        public void UnsubscribeEvents()
        {
            this.controlSatellitesViewModel.PropertyChanged -= OnControlSatellitesPropertyChanged;
            this.controlContext.LightContentChanged -= OnLightContentChanged;
            this.colorDirectorViewModel.Deactivate();
            this.messenger.Unregister<MessageDefinitions.PortConfigurationMessage>(this, OnPortConfigurationRemoved);
        }

        /// <summary>
        /// Handles only the SelectedDevice property. It keeps selectedSatellite in step with the
        /// satellites view model and reloads the wizard when the user switches from one satellite
        /// to another.
        /// </summary>
        private async void OnControlSatellitesPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedDevice")
            {
                var satellite = this.controlSatellitesViewModel.SelectedSatellite;
                // Reloads only when both the old and the new satellite are non-null and differ.
                // The first selection, or a change to or from null, just records the satellite
                // without loading its configurations.
                if ((selectedSatellite != null) && (satellite != null) && (!selectedSatellite.Equals(satellite)))
                {
                    selectedSatellite = satellite;
                    // The fixtures are cleared before the reload so that none from the previous
                    // satellite are left when the wizard is rebuilt.
                    AIOFixturesBeingConfigured.Clear();
                    await this.SaveSatelliteConfigurations(satellite);
                }
                else
                {
                    selectedSatellite = satellite;
                }


                // Gives the satellite an analog input master group at the next free logical
                // address of the location if it has none yet.
                if ((selectedSatellite != null) && (selectedSatellite.AnalogInputMasterGroup == null))
                {
                    try
                    {
                        selectedSatellite.AnalogInputMasterGroup = new MasterGroup(location.GetNextGroupLogicalAddress(), location);
                    }
                    catch (Exception exc)
                    {
                        // Any failure while allocating the address or building the group is
                        // replaced by a new exception with this message, and the original
                        // exception is not attached.
                        throw new Exception("Cannot initialize Analog IO Master Group: limit 1024 reached on location");
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the color director for the control context's selected group whenever light
        /// content changes.
        /// </summary>
        private void OnLightContentChanged(LightContent lightContent)
        {
            colorDirectorViewModel.LoadLightContent(controlContext.SelectedGroup, lightContent, false, true);
        }

        /// <summary>
        /// Matches fixtures to the port by PortViewModel reference through Contains. Matching
        /// fixtures are gathered in a separate list first, because removing items while enumerating
        /// an ObservableCollection throws.
        /// </summary>
        private void RemoveFixturesWithPort(PortConfigurationViewModel portConfiguration)
        {
            List<AIOFixtureViewModel> fixturesToRemove = new List<AIOFixtureViewModel>();

            foreach (AIOFixtureViewModel fixt in AIOFixturesBeingConfigured)
            {
                if (fixt.PortViewModels.Contains(portConfiguration.PortViewModel))
                {
                    fixturesToRemove.Add(fixt);
                }
            }

            foreach (AIOFixtureViewModel fixt in fixturesToRemove)
            {
                AIOFixturesBeingConfigured.Remove(fixt);
            }
        }

        /// <summary>
        /// The factory creates the fixture. It then receives the given ports and copies voltage,
        /// direction, profile and both mode settings from the port configuration. Any existing
        /// fixture that shares a port number with the new one is replaced.
        /// </summary>
        private async Task AddFixtureAsync(List<PortViewModel> ports, PortConfigurationViewModel portConfiguration)
        {
            AIOFixtureViewModel fixtureVM = await dialogService.CreateAIOFixtureViewModelAsync(controlContext, selectedSatellite, this, portConfiguration);

            foreach (PortViewModel port in ports)
            {
                fixtureVM.PortViewModels.Add(port);
            }
            fixtureVM.Voltage = portConfiguration.Voltage;
            fixtureVM.IODirection = portConfiguration.SelectedIo;
            fixtureVM.AnalogProfile = portConfiguration.SelectedAnalogProfile;
            fixtureVM.SinkOrSourceMode = portConfiguration.SelectedSinkOrSource;
            fixtureVM.OpenOrClosedMode = portConfiguration.SelectedOpenOrClosed;

            // Drops every fixture that uses any of the new fixture's port numbers. For example,
            // with fixtures on ports 1 and 2 and a new RGB fixture on ports 2, 3 and 4, only the
            // port 1 fixture is kept.
            var fixtures = AIOFixturesBeingConfigured.ToList();
            fixtures.RemoveAll(fixture => fixture.PortViewModels.Any(port =>
                fixtureVM.PortViewModels.Any(newPort =>
                newPort.PortIndex == port.PortIndex)));
            // Assigning a new collection raises a change for the whole list. The new fixture is
            // then appended and placed in port order by the sorting getter.
            AIOFixturesBeingConfigured = new ObservableCollection<AIOFixtureViewModel>(fixtures);
            AIOFixturesBeingConfigured.Add(fixtureVM);
        }

        /// <summary>
        /// Works out how many consecutive ports the chosen profile uses, sets up the following
        /// ports to match and creates one fixture over them. Ports past port 4 do not exist, so a
        /// multi-port profile near the end gets fewer ports.
        /// </summary>
        private async Task AssignPortsAsync(PortConfigurationViewModel portConfiguration, ObservableCollection<PortConfigurationViewModel> portConfigurations)
        {
            int portCount = 0;
            // Four-port profiles are the RGBI, RGBW and four-port linked ones. Three-port profiles
            // are RGB, CCT-Duv-I and three-port linked. The two-port profiles are CCTI, two-port
            // linked, both photocell profiles and both ganged output profiles. Any other profile
            // uses a single port.
            switch (portConfiguration.SelectedAnalogProfile)
            {
                case AnalogProfile.RGBI:
                case AnalogProfile.RGBW:
                case AnalogProfile.FourPortLinked:
                    portCount = 4;
                    break;
                case AnalogProfile.RGB:
                case AnalogProfile.CctDuvI:
                case AnalogProfile.ThreePortLinked:
                    portCount = 3;
                    break;
                case AnalogProfile.Ccti:
                case AnalogProfile.TwoPortLinked:
                case AnalogProfile.LevitonDimmingPhotocell:
                case AnalogProfile.LevitonDimmingPhotocellMasterIntensity:
                case AnalogProfile.GangedOutput:
                case AnalogProfile.GangedOutputPlusOblaniaPowerPack:
                    portCount = 2;
                    break;
                default:
                    portCount = 1;
                    break;
            }

            // Sink or source is enabled for every voltage except contact closure. This method does
            // not disable it here, but the photocell branch below disables it again.
            if (portConfiguration.Voltage != AnalogVoltage.ContactClosure)
            {
                portConfiguration.SinkOrSourceIsEnabled = true;
            }
            portConfiguration.ConfigurationMode = 1;

            // A single-port profile disables only the matching port view model and creates a
            // one-port fixture.
            if (portCount == 1)
            {
                switch (portConfiguration.PortViewModel.PortIndex)
                {
                    case 1:
                        portOneViewModel.IsEnabled = false;
                        break;
                    case 2:
                        portTwoViewModel.IsEnabled = false;
                        break;
                    case 3:
                        portThreeViewModel.IsEnabled = false;
                        break;
                    case 4:
                        portFourViewModel.IsEnabled = false;
                        break;
                }

                await AddFixtureAsync(new List<PortViewModel>() { portConfiguration.PortViewModel }, portConfiguration);
                return;
            }

            List<PortViewModel> ports = new List<PortViewModel>();
            ports.Add(portConfiguration.PortViewModel);

            // Both photocell profiles force the first port to source with its sink or source
            // choice locked. The next port is linked as a normally open contact-closure input. For
            // example, a photocell on port 2 links port 3; on port 4 there is no port 5, so the
            // fixture has one port.
            if (portConfiguration.SelectedAnalogProfile == AnalogProfile.LevitonDimmingPhotocell ||
                portConfiguration.SelectedAnalogProfile == AnalogProfile.LevitonDimmingPhotocellMasterIntensity)
            {
                portConfiguration.SinkOrSourceIsEnabled = false;
                portConfiguration.SelectSinkOrSource(SinkOrSourceMode.Source);

                PortConfigurationViewModel pcvmcontact =
                    portConfigurations.FirstOrDefault(pcvm => pcvm.PortViewModel.PortIndex == portConfiguration.PortViewModel.PortIndex + 1);
                if (pcvmcontact != null)
                {
                    ConfigureLinkedPort(pcvmcontact, AnalogVoltage.ContactClosure, portConfiguration.SelectedAnalogProfile,
                        AnalogIoDirection.Input, OpenClosedMode.NormallyOpen, SinkOrSourceMode.Source);
                    ports.Add(pcvmcontact.PortViewModel);
                }
            }
            else if (portConfiguration.SelectedAnalogProfile == AnalogProfile.GangedOutput ||
                portConfiguration.SelectedAnalogProfile == AnalogProfile.GangedOutputPlusOblaniaPowerPack)
            {
                // Ganged output links the next port as a contact-closure output that takes the
                // first port's open/closed mode. As in the photocell branch, the pair only links
                // if that next port exists.
                PortConfigurationViewModel pcvmcontact =
                    portConfigurations.FirstOrDefault(pcvm => pcvm.PortViewModel.PortIndex == portConfiguration.PortViewModel.PortIndex + 1);
                if (pcvmcontact != null)
                {
                    ConfigureLinkedPort(pcvmcontact, AnalogVoltage.ContactClosure, portConfiguration.SelectedAnalogProfile,
                           AnalogIoDirection.Output, portConfiguration.SelectedOpenOrClosed, SinkOrSourceMode.Source);
                    pcvmcontact.OpenOrClosedIsEnabled = true;
                    ports.Add(pcvmcontact.PortViewModel);
                }
            }
            else
            {
                // The general case copies the first port's voltage, profile, direction and modes
                // onto each following port. For example, RGB on port 3 links port 4 at offset 1;
                // offset 2 finds no port 5 and is skipped, so the fixture gets two ports.
                for (int offset = 1; offset < portCount; offset++)
                {
                    PortConfigurationViewModel pcvm = portConfigurations.FirstOrDefault(candidate =>
                        candidate.PortViewModel.PortIndex == portConfiguration.PortViewModel.PortIndex + offset);
                    if (pcvm != null)
                    {
                        ConfigureLinkedPort(pcvm, portConfiguration.Voltage, portConfiguration.SelectedAnalogProfile, portConfiguration.SelectedIo,
                            portConfiguration.SelectedOpenOrClosed, portConfiguration.SelectedSinkOrSource);
                        ports.Add(pcvm.PortViewModel);
                    }
                }
            }
            await AddFixtureAsync(ports, portConfiguration);
        }

        /// <summary>
        /// Forces a follower port to the first port's settings and then disables it. The profile is
        /// added to the follower's profile list when it is missing, so that SelectAnalogProfile can
        /// find it.
        /// </summary>
        private void ConfigureLinkedPort(PortConfigurationViewModel portConfiguration, AnalogVoltage voltage, AnalogProfile analogProfile,
            AnalogIoDirection direction, OpenClosedMode openOrClosed, SinkOrSourceMode sinkOrSource)
        {
            portConfiguration.SelectVoltage(voltage);

            if (!portConfiguration.AnalogProfileCollection.Contains(analogProfile))
            {
                portConfiguration.AnalogProfileCollection.Add(analogProfile);
            }
            // Direction is chosen before the profile because the follower's list of profiles may
            // depend on it, and the profile was added above for this reason.
            portConfiguration.SelectIo(direction);

            portConfiguration.SelectAnalogProfile(analogProfile);
            portConfiguration.SelectOpenOrClosed(openOrClosed);
            portConfiguration.SelectSinkOrSource(sinkOrSource);
            portConfiguration.IsEnabled = false;
        }

        /// <summary>
        /// Copies the sink or source mode changed on one port onto its fixture and onto every port
        /// configuration of that fixture. Handlers are detached around the copy, so writing
        /// SelectedSinkOrSource on sibling ports does not call this method again for each of them.
        /// </summary>
        private async Task SyncSinkOrSourceAsync(PortConfigurationViewModel portConfiguration)
        {
            DetachPropertyHandlers();
            var fixture = FindFixtureForPort(portConfiguration);
            if (fixture != null)
            {
                fixture.SinkOrSourceMode = portConfiguration.SelectedSinkOrSource;

                foreach (PortConfigurationViewModel pcvw in PortConfigurationViewModels)
                {
                    if (fixture.PortViewModels.Contains(pcvw.PortViewModel))
                    {
                        pcvw.SelectedSinkOrSource = fixture.SinkOrSourceMode;
                    }
                }
            }
            AttachPropertyHandlers();

        }

        /// <summary>
        /// The same as SyncSinkOrSourceAsync, but for the open or closed mode.
        /// </summary>
        private async Task SyncOpenOrClosedAsync(PortConfigurationViewModel portConfiguration)
        {
            DetachPropertyHandlers();
            var fixture = FindFixtureForPort(portConfiguration);
            if (fixture != null)
            {
                fixture.OpenOrClosedMode = portConfiguration.SelectedOpenOrClosed;

                foreach (PortConfigurationViewModel pcvw in PortConfigurationViewModels)
                {
                    if (fixture.PortViewModels.Contains(pcvw.PortViewModel))
                    {
                        pcvw.SelectedOpenOrClosed = fixture.OpenOrClosedMode;
                    }
                }
            }
            AttachPropertyHandlers();
        }

        /// <summary>
        /// Only outputs carry a fixture name. The port must already belong to a fixture, because
        /// FindFixtureForPort returns null otherwise and the assignment would then throw.
        /// </summary>
        private void UpdateFixtureName(PortConfigurationViewModel portConfiguration)
        {
            if (portConfiguration.SelectedIo == AnalogIoDirection.Output)
            {
                AIOFixtureViewModel fixture = FindFixtureForPort(portConfiguration);
                fixture.Name = portConfiguration.OutputName;
            }
        }

        /// <summary>
        /// Finds the fixture by port number rather than by view model reference. It pushes the port
        /// configuration's voltage onto every port of that fixture, and does nothing when no
        /// fixture uses the port.
        /// </summary>
        private void UpdatePortVoltages(PortConfigurationViewModel portConfiguration)
        {
            AIOFixtureViewModel fixture = AIOFixturesBeingConfigured.FirstOrDefault(candidate =>
                candidate.PortViewModels.Any(port =>
                port.PortIndex == portConfiguration.PortViewModel.PortIndex));
            if (fixture != null)
            {
                foreach (PortViewModel pvm in fixture.PortViewModels)
                {
                    pvm.Voltage = portConfiguration.Voltage;
                }
            }
        }

        /// <summary>
        /// A direction change only refreshes the profile choices here. Fixtures are rebuilt when
        /// the profile itself changes.
        /// </summary>
        private void OnSelectedIoChanged(PortConfigurationViewModel portConfiguration)
        {
            portConfiguration.RefreshProfileOptions();
        }

        /// <summary>
        /// Removes the fixtures on the port first so that AssignPortsAsync starts clean. Handlers
        /// are detached while the ports are assigned, because linking calls SelectAnalogProfile on
        /// following ports, which would otherwise re-enter this method once per follower.
        /// </summary>
        private async Task OnAnalogProfileChangedAsync(PortConfigurationViewModel portConfiguration)
        {
            RemoveFixturesWithPort(portConfiguration);
            DetachPropertyHandlers();
            await AssignPortsAsync(portConfiguration, PortConfigurationViewModels);
            AttachPropertyHandlers();
        }

        /// <summary>
        /// Pairs with AttachPropertyHandlers. Both work on the current PortConfigurationViewModels,
        /// so that collection must not be swapped between the two calls.
        /// </summary>
        private void DetachPropertyHandlers()
        {
            foreach (PortConfigurationViewModel pcvm in PortConfigurationViewModels)
            {
                pcvm.PropertyChanged -= OnPortConfigurationPropertyChanged;
            }
        }

        private void AttachPropertyHandlers()
        {
            foreach (PortConfigurationViewModel pcvm in PortConfigurationViewModels)
            {
                pcvm.PropertyChanged += OnPortConfigurationPropertyChanged;
            }
        }

        /// <summary>
        /// Builds a new collection each time, so any earlier references to AvailableGroups keep the
        /// old list.
        /// </summary>
        private void LoadAvailableGroups()
        {
            AvailableGroups = new ObservableCollection<Group>();
            foreach (Group grp in this.location.OrgGroups)
            {
                AvailableGroups.Add(grp);
            }
        }

        /// <summary>
        /// Sends a content target message for each stored configuration before clearing the list,
        /// because the loop has nothing to enumerate after ClearAnalogIoConfigurations. It then
        /// rebuilds the wizard from the now empty satellite and announces a root group update.
        /// </summary>
        private async Task ClearAndSaveAsync(Satellite satellite)
        {
            foreach (AnalogIoConfiguration configuration in satellite.AnalogIoConfigurations)
            {
                messenger.Send(new MessageDefinitions.ContentTargetSelectedMessage { Target = configuration, Tag = this });
            }
            satellite.ClearAnalogIoConfigurations();
            await SaveSatelliteConfigurations(satellite);
            messenger.Send(new MessageDefinitions.GroupUpdatedMessage { Tag = this, Group = location.RootGroup });
        }

        /// <summary>
        /// Runs when the messenger reports a removed port configuration. It resets that port and
        /// drops its fixture and its stored configuration, writes the remaining fixtures back and
        /// then reloads the wizard from the satellite. Handlers stay detached during the reset, so
        /// the default profile chosen there is not handled as a user change.
        /// </summary>
        private async void OnPortConfigurationRemoved(MessageDefinitions.PortConfigurationMessage message)
        {
            DetachPropertyHandlers();
            PortConfigurationViewModel portConfiguration = message.PortConfiguration;
            int portNumber = portConfiguration.PortViewModel.PortIndex;
            portConfiguration.ResetPortConfiguration();
            portConfiguration.UpdateDefaultProfile();
            RemoveFixturesWithPort(portConfiguration);
            // Stored configurations are keyed by their first port. Removing a port that only
            // followed another therefore finds no configuration here, although its fixture was
            // still removed above.
            AnalogIoConfiguration configuration = selectedSatellite.AnalogIoConfigurations.FirstOrDefault(config => config.FirstPortNumber == portNumber);
            if (configuration != null)
            {
                selectedSatellite.RemoveAnalogIoConfiguration(configuration);
            }
            // Writes the remaining fixtures back before the reload on the next lines reads the
            // satellite again.
            SaveAnalogIoConfigurations();
            AttachPropertyHandlers();
            await SaveSatelliteConfigurations(selectedSatellite);
            messenger.Send(new MessageDefinitions.GroupUpdatedMessage { Tag = this, Group = location.RootGroup });
        }

        /// <summary>
        /// Rebuilds the whole wizard from the satellite's stored configurations, although it writes
        /// nothing to them itself. It makes four fresh port configurations, restores each
        /// configuration's settings on its first port and recreates its fixture. It also restores
        /// trigger or group settings and then installs the new port configurations. Any exception
        /// is recorded through the persistence service and not rethrown.
        /// </summary>
        public async Task SaveSatelliteConfigurations(Satellite satellite)
        {
            try
            {
                await ResetWizard();
                ObservableCollection<PortConfigurationViewModel> portConfigurations = new ObservableCollection<PortConfigurationViewModel>();
                portConfigurations.Add(await dialogService.CreatePortConfigurationViewModelAsync(dialogService, portOneViewModel, satellite));
                portConfigurations.Add(await dialogService.CreatePortConfigurationViewModelAsync(dialogService, portTwoViewModel, satellite));
                portConfigurations.Add(await dialogService.CreatePortConfigurationViewModelAsync(dialogService, portThreeViewModel, satellite));
                // Handlers are attached to these new port configurations only at the end. The
                // Select calls below therefore do not reach OnPortConfigurationPropertyChanged,
                // and AssignPortsAsync is called directly instead.
                portConfigurations.Add(await dialogService.CreatePortConfigurationViewModelAsync(dialogService, portFourViewModel, satellite));

                foreach (AnalogIoConfiguration configuration in satellite.AnalogIoConfigurations)
                {
                    // First port numbers are one-based and the list is zero-based. For example, a
                    // configuration starting on port 3 selects the entry at index 2.
                    int portIndex = (int)configuration.FirstPortNumber - 1;
                    PortConfigurationViewModel portConfiguration = portConfigurations[portIndex];
                    portConfiguration.SelectVoltage(configuration.AIOHardwareConfiguration);
                    portConfiguration.SelectIo(configuration.IoDirection);
                    // The profile options are refreshed after the direction is set and before the
                    // profile is chosen, so that the stored profile is among the offered ones.
                    portConfiguration.RefreshProfileOptions();
                    portConfiguration.SelectAnalogProfile(configuration.AnalogProfile);
                    portConfiguration.SelectOpenOrClosed(configuration.OpenOrClosedMode);
                    portConfiguration.SelectSinkOrSource(configuration.SinkOrSourceMode);
                    portConfiguration.OutputName = configuration.Name;
                    // Linking ports and creating the fixture here means the fixture lookup on the
                    // following lines finds the fixture just made.
                    await AssignPortsAsync(portConfiguration, portConfigurations);
                    UpdateFixtureName(portConfiguration);
                    AIOFixtureViewModel fixture = FindFixtureForPort(portConfiguration);

                    // An input fixture gets its triggers, keypad link, occupancy and fade settings
                    // restored and its group tree built.
                    if (configuration.IoDirection == AnalogIoDirection.Input)
                    {
                        await fixture.AddTriggersAsync(configuration.Triggers);
                        fixture.WaitTimeSec = configuration.WaitTimeSec;
                        fixture.SelectedKeypad = configuration.LinkedKeypad;
                        if (fixture.SelectedKeypad != null)
                        {
                            // First throws when the linked keypad has no button with the stored
                            // number, which sends the whole load to the catch block.
                            fixture.SelectedKeypadButton = fixture.SelectedKeypad.Buttons
                                .Where(button => button.BtnNum == configuration.SelectedKeypadButtonNum).First();
                        }
                        fixture.OccSensorOnIntensity = configuration.OccOnIntensity;
                        fixture.WaitTimeSec = configuration.WaitTimeSec;
                        fixture.BrightnessOverrideEnabled = configuration.BrightnessOverrideEnable;
                        fixture.AlwaysApplyEnabled = configuration.AlwaysApplyEnable;
                        fixture.OnFadeTime = configuration.OnFadeTime;
                        fixture.OnIntensity = configuration.OnIntensity;
                        fixture.OffFadeTime = configuration.OffFadeTime;
                        fixture.OffIntensity = configuration.OffIntensity;
                        BuildFixtureTree(fixture);
                    }
                    else
                    {
                        // An output fixture gets its name restored and group adders built. For
                        // contact closure the open or closed mode is applied; for every other
                        // voltage the sink or source mode is applied.
                        portConfiguration.OutputName = configuration.Name;
                        BuildGroupAdders(fixture);
                        if (configuration.AIOHardwareConfiguration == AnalogVoltage.ContactClosure)
                        {
                            portConfiguration.SelectOpenOrClosed(configuration.OpenOrClosedMode);
                        }
                        else
                        {
                            portConfiguration.SelectSinkOrSource(configuration.SinkOrSourceMode);
                        }
                        // A 0-10V output whose profile is not a ganged output profile and not
                        // already Intensity is shown as Intensity. For example, a stored 0-10V
                        // output with the one-to-one output profile comes back as Intensity.
                        if (portConfiguration.SelectedAnalogProfile != AnalogProfile.GangedOutput
                            && portConfiguration.SelectedAnalogProfile != AnalogProfile.GangedOutputPlusOblaniaPowerPack
                            && portConfiguration.SelectedAnalogProfile != AnalogProfile.Intensity
                            && configuration.AIOHardwareConfiguration == AnalogVoltage.ZeroToTen)
                        {
                            portConfiguration.SelectedAnalogProfile = AnalogProfile.Intensity;
                        }
                        // The ganged output voltages are copied onto every output fixture,
                        // whatever its profile.
                        fixture._gangedOutputVM.CcOffVoltage = configuration.GangedOutputOffVoltage;
                        fixture._gangedOutputVM.CcOnVoltage = configuration.GangedOutputOnVoltage;
                    }
                }

                // With no stored configurations, the port configurations that ResetWizard built
                // stay in place and the ones made here are not used.
                if (satellite.AnalogIoConfigurations.Any())
                {
                    PortConfigurationViewModels = new ObservableCollection<PortConfigurationViewModel>(portConfigurations);
                    foreach (PortConfigurationViewModel pcvm in PortConfigurationViewModels)
                    {
                        pcvm.PropertyChanged += OnPortConfigurationPropertyChanged;
                        pcvm.AnalogProfileDeactivated += OnAnalogProfileDeactivated;
                        pcvm.AnalogProfileActivated += OnAnalogProfileActivated;
                    }
                    analogIoConfigurations = satellite.AnalogIoConfigurations;
                }
            }
            catch (Exception exception)
            {
                persistenceService.CreateExceptionEvent(exception, null, "", null);
            }
        }

        /// <summary>
        /// Runs only for a provisioned satellite. It writes each fixture into the stored
        /// configuration that has the same first port, or adds a new configuration when none
        /// exists. Configurations that no fixture claimed are removed, outputs without groups are
        /// added to the root group and a start message is sent.
        /// </summary>
        public void SaveAnalogIoConfigurations()
        {
            if (selectedSatellite != null && selectedSatellite.IsProvisioned)
            {
                List<AnalogIoConfiguration> keptConfigurations = new List<AnalogIoConfiguration>();
                foreach (AIOFixtureViewModel df in AIOFixturesBeingConfigured)
                {
                    int index = -1;
                    try
                    {
                        // When no configuration matches, FindIndex gives -1. ElementAt then throws
                        // ArgumentOutOfRangeException, and the catch block below handles that
                        // case. For example, a new fixture on port 2 with stored configurations
                        // only for ports 1 and 3 goes through the catch block and adds a new
                        // configuration.
                        index = selectedSatellite.AnalogIoConfigurations.ToList().FindIndex(config =>
                            config.FirstPortNumber == df.GetFirstPortNumber());
                        df.SaveToConfiguration(selectedSatellite.AnalogIoConfigurations.ElementAt(index));
                        keptConfigurations.Add(selectedSatellite.AnalogIoConfigurations.ElementAt(index));
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        var newConfiguration = df.CreateConfiguration();
                        selectedSatellite.AddAnalogIoConfiguration(newConfiguration);
                        keptConfigurations.Add(newConfiguration);
                    }
                }
                List<AnalogIoConfiguration> configurationsToRemove = new List<AnalogIoConfiguration>();

                // Any configuration not written or added in the loop above is no longer backed by
                // a fixture and is removed.
                foreach (AnalogIoConfiguration configr in selectedSatellite.AnalogIoConfigurations)
                {
                    if (!keptConfigurations.Contains(configr))
                    {
                        configurationsToRemove.Add(configr);
                    }
                }
                selectedSatellite.RemoveAnalogIoConfigations(configurationsToRemove);
                AddUnassignedOutputsToRoot(selectedSatellite);
                messenger.Send(new MessageDefinitions.StartMessage());
            }
        }

        /// <summary>
        /// Drops all fixtures. The port configurations and the satellite's stored configurations
        /// are left as they are.
        /// </summary>
        public void ClearFixtures()
        {
            AIOFixturesBeingConfigured = new ObservableCollection<AIOFixtureViewModel>();
        }

        /// <summary>
        /// Uses selectedSatellite as it is at that moment, which is null during any reset before
        /// the first satellite is chosen. The new list replaces PortConfigurationViewModels before
        /// handlers are hooked, so the handlers go on the new entries.
        /// </summary>
        private async Task BuildPortConfigurationsAsync()
        {
            ObservableCollection<PortConfigurationViewModel> portConfigurations = new ObservableCollection<PortConfigurationViewModel>();
            portConfigurations.Add(await dialogService.CreatePortConfigurationViewModelAsync(dialogService, portOneViewModel, selectedSatellite));
            portConfigurations.Add(await dialogService.CreatePortConfigurationViewModelAsync(dialogService, portTwoViewModel, selectedSatellite));
            portConfigurations.Add(await dialogService.CreatePortConfigurationViewModelAsync(dialogService, portThreeViewModel, selectedSatellite));
            portConfigurations.Add(await dialogService.CreatePortConfigurationViewModelAsync(dialogService, portFourViewModel, selectedSatellite));
            PortConfigurationViewModels = portConfigurations;
            HookUpPortConfigurations();
        }

        /// <summary>
        /// Goes through the field rather than the property; both hold the same collection here.
        /// </summary>
        private void HookUpPortConfigurations()
        {
            foreach (PortConfigurationViewModel portConfiguration in portConfigurationViewModels)
            {
                HookUpPortConfiguration(portConfiguration);
            }
        }

        /// <summary>
        /// Hooks the change handler together with the profile activation events, which reset the
        /// ports that follow this one.
        /// </summary>
        private void HookUpPortConfiguration(PortConfigurationViewModel portConfiguration)
        {
            portConfiguration.PropertyChanged += OnPortConfigurationPropertyChanged;
            portConfiguration.AnalogProfileDeactivated += OnAnalogProfileDeactivated;
            portConfiguration.AnalogProfileActivated += OnAnalogProfileActivated;
        }

        /// <summary>
        /// Returns the first fixture whose ports include this port configuration's view model by
        /// reference, or null when no fixture does.
        /// </summary>
        private AIOFixtureViewModel FindFixtureForPort(PortConfigurationViewModel portConfiguration)
        {
            AIOFixtureViewModel fixture = null;
            foreach (AIOFixtureViewModel aioVM in AIOFixturesBeingConfigured)
            {
                if (aioVM.PortViewModels.Contains(portConfiguration.PortViewModel))
                {
                    fixture = aioVM;
                    break;
                }
            }

            return fixture;
        }

        /// <summary>
        /// Lists one step per distinct voltage, in the order the voltages first appear among the
        /// sorted fixtures. For example, fixtures on port 1 at 0-24V, port 2 at 0-10V and port 3 at
        /// 0-24V give the 0-24V step and then the 0-10V step. Voltages other than these three add
        /// no step.
        /// </summary>
        private List<WizardStep> GetVoltageSteps()
        {
            List<WizardStep> steps = new List<WizardStep>();
            foreach (AIOFixtureViewModel fixture in AIOFixturesBeingConfigured)
            {
                switch (fixture.Voltage)
                {
                    case AnalogVoltage.ZeroToTen:
                        if (!steps.Contains(WizardStep.Voltage0To10))
                        {
                            steps.Add(WizardStep.Voltage0To10);
                        }
                        break;
                    case AnalogVoltage.ZeroToTwentyFour:
                        if (!steps.Contains(WizardStep.Voltage0To24))
                        {
                            steps.Add(WizardStep.Voltage0To24);
                        }
                        break;
                    case AnalogVoltage.ContactClosure:
                        if (!steps.Contains(WizardStep.ContactClosure))
                        {
                            steps.Add(WizardStep.ContactClosure);
                        }
                        break;
                }
            }
            return steps;
        }

        /// <summary>
        /// Maps a voltage step back to its voltage. Any other step falls to contact closure.
        /// </summary>
        private AnalogVoltage GetVoltageForStep(WizardStep step)
        {
            switch (step)
            {
                case WizardStep.Voltage0To10:
                    return AnalogVoltage.ZeroToTen;
                case WizardStep.Voltage0To24:
                    return AnalogVoltage.ZeroToTwentyFour;
                case WizardStep.ContactClosure:
                    return AnalogVoltage.ContactClosure;
                default:
                    return AnalogVoltage.ContactClosure;
            }
        }

        /// <summary>
        /// Keeps the three step flags consistent: at most one of them is true, and all are false
        /// for the Initial step.
        /// </summary>
        private WizardStep CurrentStep
        {
            get { return currentStep; }
            set
            {
                currentStep = value;
                IsInPortConfigurationStep = value == WizardStep.PortConfiguration;
                IsInAIOFixtureConfigurationStep = value == WizardStep.Voltage0To10
                    || value == WizardStep.Voltage0To24
                    || value == WizardStep.ContactClosure;
                IsInSummaryStep = value == WizardStep.Summary;
                RaisePropertyChanged(() => CurrentStep);
            }
        }

        /// <summary>
        /// Applies a snapshot and sets the buttons for its step. The step list is applied before
        /// the index, so the done marks go to the new list. The fixture is applied before the
        /// switch, because PrepareFixtureConfiguration reads CurrentFixture.
        /// </summary>
        private void ApplyStepState(WizardStepState state)
        {
            WizardSteps = state.Steps;
            CurrentStep = state.Step;
            WizardStepIndex = state.StepIndex;
            CurrentFixture = state.Fixture;
            switch (CurrentStep)
            {
                case WizardStep.PortConfiguration:
                    // Port links are disabled on return to port configuration.
                    // PrepareFixtureConfiguration enables them again for multi-port fixtures.
                    ResetPortLinks();
                    ShowNextButton = true;
                    ShowBackButton = false;
                    ShowEditButton = false;
                    ShowClearButton = true;
                    break;
                case WizardStep.Voltage0To10:
                case WizardStep.ContactClosure:
                case WizardStep.Voltage0To24:
                    PrepareFixtureConfiguration();
                    ShowNextButton = true;
                    ShowBackButton = true;
                    ShowEditButton = false;
                    ShowClearButton = false;
                    break;
                case WizardStep.Summary:
                    RefreshSummaries();
                    ShowNextButton = false;
                    ShowBackButton = true;
                    ShowEditButton = true;
                    ShowClearButton = false;
                    break;
            }
        }

        /// <summary>
        /// Picks the state that follows the given one. The summary and any other step go to
        /// GetStateAfterSummary.
        /// </summary>
        private WizardStepState GetNextStepState(WizardStepState state)
        {
            switch (state.Step)
            {
                case WizardStep.Initial:
                    return CreatePortConfigurationState();
                case WizardStep.PortConfiguration:
                    return GetStateAfterPortConfiguration(state);
                case WizardStep.Voltage0To10:
                case WizardStep.ContactClosure:
                case WizardStep.Voltage0To24:
                    return GetStateAfterVoltageStep(state);
                default:
                    return GetStateAfterSummary(state);
            }
        }

        /// <summary>
        /// The port configuration state always has a single step entry, index 1 and no fixture.
        /// </summary>
        private WizardStepState CreatePortConfigurationState()
        {
            ObservableCollection<WizardStepViewModel> steps = new ObservableCollection<WizardStepViewModel>();
            steps.Add(new WizardStepViewModel(1, "PORT CONFIGURATION"));
            return new WizardStepState(steps, WizardStep.PortConfiguration, 1, null);
        }

        /// <summary>
        /// Takes a snapshot before moving, writes the fixtures into the satellite, applies the next
        /// state and only then pushes the snapshot, so Back returns to the state that was left.
        /// </summary>
        private void GoToNextStep()
        {
            WizardStepState state = new WizardStepState(WizardSteps, CurrentStep, WizardStepIndex, CurrentFixture);
            SaveAnalogIoConfigurations();
            ApplyStepState(GetNextStepState(state));
            previousSteps.Push(state);
        }

        /// <summary>
        /// Edit reloads the wizard from the satellite's stored configurations, which puts it back
        /// at port configuration.
        /// </summary>
        private async void DoEdit()
        {
            await SaveSatelliteConfigurations(selectedSatellite);
        }

        /// <summary>
        /// Shows a destructive confirmation through the messenger and waits for it. Only a
        /// confirmed result clears and saves the satellite.
        /// </summary>
        private async void DoClear()
        {
            Oblania.MockUp.Common.DestructiveConfirmationViewModel confirmationVM = await dialogService.CreateDestructiveConfirmationAsync("Are you sure?", "Are you sure you want to remove all Analog settings on this satellite?", "Cancel", "Delete", false);
            messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = confirmationVM });
            ConfirmationResult result = await confirmationVM.ConfirmAsync();
            if (result == ConfirmationResult.Confirmed)
            {
                await ClearAndSaveAsync(selectedSatellite);
                SaveAnalogIoConfigurations();
            }
            // The flag message is sent whether the user confirmed or cancelled.
            messenger.Send(new MessageDefinitions.FlagMessage());
        }

        /// <summary>
        /// Pop throws on an empty stack. Back is hidden in port configuration, where the stack
        /// holds only the Initial snapshot, which keeps this from being reached there.
        /// </summary>
        private void GoToPreviousStep()
        {
            WizardStepState state = previousSteps.Pop();
            SaveAnalogIoConfigurations();
            ApplyStepState(state);
        }

        /// <summary>
        /// Records the Initial state, moves to port configuration and leaves the Initial snapshot
        /// as the only entry on the stack.
        /// </summary>
        private void ResetSteps()
        {
            CurrentStep = WizardStep.Initial;
            WizardStepState state = new WizardStepState(WizardSteps, CurrentStep, WizardStepIndex, CurrentFixture);
            ApplyStepState(GetNextStepState(state));
            previousSteps.Clear();
            previousSteps.Push(state);
        }

        /// <summary>
        /// Without any voltage steps the wizard stays on port configuration. Otherwise it numbers
        /// one entry per voltage step from 2, adds the summary as the last entry and starts on the
        /// first voltage step with the first fixture of that voltage. For example, two voltages
        /// give entries 1 to 4 with the summary as entry 4.
        /// </summary>
        private WizardStepState GetStateAfterPortConfiguration(WizardStepState state)
        {
            List<WizardStep> voltageSteps = GetVoltageSteps();
            if (voltageSteps.Count == 0)
            {
                return CreatePortConfigurationState();
            }
            ObservableCollection<WizardStepViewModel> steps = new ObservableCollection<WizardStepViewModel>(state.Steps);
            AIOFixtureViewModel fixtureViewmodel = null;
            int stepNumber = 2;
            foreach (WizardStep step in voltageSteps)
            {
                string title = "";
                switch (step)
                {
                    case WizardStep.Voltage0To10:
                        title = "0-10V";
                        break;
                    case WizardStep.Voltage0To24:
                        title = "0-24V";
                        break;
                    case WizardStep.ContactClosure:
                        title = "CONTACT CLOSURE";
                        break;
                }
                steps.Add(new WizardStepViewModel(stepNumber, title));
                stepNumber++;
            }
            steps.Add(new WizardStepViewModel(stepNumber, "SUMMARY"));
            foreach (AIOFixtureViewModel df in AIOFixturesBeingConfigured)
            {
                if (df.Voltage == GetVoltageForStep(voltageSteps[0]))
                {
                    fixtureViewmodel = df;
                    break;
                }
            }
            return new WizardStepState(steps, voltageSteps[0], 2, fixtureViewmodel);
        }

        /// <summary>
        /// Moves to the next fixture of the same voltage that comes later in the sorted list. When
        /// there is none, it advances the index and goes to the next voltage step with its first
        /// fixture, or to the summary with no fixture after the last voltage step. For example,
        /// 0-24V fixtures on ports 1 and 3 take two Next presses before the 0-10V step.
        /// </summary>
        private WizardStepState GetStateAfterVoltageStep(WizardStepState state)
        {
            // A copy, so that the snapshot pushed by GoToNextStep is not changed by the edits
            // below.
            WizardStepState nextState = new WizardStepState(state);
            List<WizardStep> voltageSteps = GetVoltageSteps();
            for (int i = AIOFixturesBeingConfigured.IndexOf(state.Fixture) + 1; i < AIOFixturesBeingConfigured.Count; i++)
            {
                if (AIOFixturesBeingConfigured[i].Voltage == state.Fixture.Voltage)
                {
                    nextState.Fixture = AIOFixturesBeingConfigured[i];
                    return nextState;
                }
            }
            nextState.StepIndex++;
            int stepPosition = voltageSteps.IndexOf(state.Step);
            if (stepPosition == voltageSteps.Count - 1)
            {
                nextState.Step = WizardStep.Summary;
                nextState.Fixture = null;
                return nextState;
            }
            nextState.Step = voltageSteps[stepPosition + 1];
            foreach (AIOFixtureViewModel fixture in AIOFixturesBeingConfigured)
            {
                if (fixture.Voltage == GetVoltageForStep(nextState.Step))
                {
                    nextState.Fixture = fixture;
                    break;
                }
            }
            return nextState;
        }

        /// <summary>
        /// The summary has no following state. Next is hidden there, and this returns the same
        /// state.
        /// </summary>
        private WizardStepState GetStateAfterSummary(WizardStepState state)
        {
            return state;
        }

        /// <summary>
        /// Adds each stored output that has no groups to the root group and announces a root group
        /// update for each one added.
        /// </summary>
        private void AddUnassignedOutputsToRoot(Satellite satellite)
        {
            foreach (AnalogIoConfiguration configuration in satellite.AnalogIoConfigurations)
            {
                if (configuration.IoDirection == AnalogIoDirection.Output && !configuration.Groups.Any())
                {
                    location.RootGroup.AddAnalogOut(configuration);
                    messenger.Send(new MessageDefinitions.GroupUpdatedMessage { Tag = this, Group = location.RootGroup });
                }
            }
        }

        /// <summary>
        /// The last remaining adder is never deleted. When the last adder in the list goes, the one
        /// before it becomes the last and gets its add control back.
        /// </summary>
        private void OnGroupAdderDeleteRequested(Oblania.MockUp.UI.GroupAdderViewModel groupAdder)
        {
            if (GroupAdders.Count > 1 && GroupAdders.Contains(groupAdder))
            {
                SetGroupAdderHandlers(groupAdder, true);
                if (GroupAdders.IndexOf(groupAdder) == GroupAdders.Count - 1)
                {
                    GroupAdders[GroupAdders.Count - 2].SetAddEnabled(true);
                }
                GroupAdders.Remove(groupAdder);
            }
        }

        private void OnGroupAdded()
        {
            AddGroupAdder(GroupAdders);
        }

        /// <summary>
        /// A new adder is added only while there are fewer adders than non-null available groups.
        /// Its source list leaves out groups that existing adders already target.
        /// </summary>
        private void AddGroupAdder(ObservableCollection<Oblania.MockUp.UI.GroupAdderViewModel> adders)
        {
            if (GroupAdders.Count < AvailableGroups.Count(group => group != null))
            {
                Oblania.MockUp.UI.GroupAdderViewModel groupAdder = new Oblania.MockUp.UI.GroupAdderViewModel(GetRemainingGroupsForNewAdder(GroupAdders), AvailableGroups);
                InsertGroupAdder(groupAdder, adders, null);
            }
        }

        /// <summary>
        /// Only the newest adder keeps its add controls; all earlier ones are disabled. Add is
        /// turned off once the adder count reaches the size of the adder's source list. The target
        /// is the given group, or otherwise the first group that no adder in the list has chosen.
        /// </summary>
        private void InsertGroupAdder(Oblania.MockUp.UI.GroupAdderViewModel groupAdder, ObservableCollection<Oblania.MockUp.UI.GroupAdderViewModel> adders, Group selectedGroup = null)
        {
            adders.Add(groupAdder);
            if (adders.Count > 1)
            {
                for (int i = 0; i < adders.Count - 1; i++)
                {
                    adders[i].DisableAddControls();
                }
            }
            SetGroupAdderHandlers(groupAdder, false);
            if (adders.Count == groupAdder.SourceGroups.Count)
            {
                groupAdder.SetAddEnabled(false);
            }
            else
            {
                groupAdder.SetAddEnabled(true);
            }
            if (selectedGroup == null)
            {
                groupAdder.SelectedTarget = GetRemainingGroups(adders).FirstOrDefault();
                return;
            }
            groupAdder.SelectedTarget = selectedGroup;
        }

        /// <summary>
        /// The same method adds or removes both handlers, so subscription and unsubscription stay
        /// paired.
        /// </summary>
        private void SetGroupAdderHandlers(Oblania.MockUp.UI.GroupAdderViewModel groupAdder, bool remove)
        {
            if (!remove)
            {
                groupAdder.GroupAdded += OnGroupAdded;
                groupAdder.DeleteRequested += OnGroupAdderDeleteRequested;
                return;
            }
            groupAdder.GroupAdded -= OnGroupAdded;
            groupAdder.DeleteRequested -= OnGroupAdderDeleteRequested;
        }

        /// <summary>
        /// Returns the available groups minus those already targeted by the given adders. Adders
        /// with no target remove nothing.
        /// </summary>
        private ObservableCollection<Group> GetRemainingGroups(ObservableCollection<Oblania.MockUp.UI.GroupAdderViewModel> adders)
        {
            ObservableCollection<Group> groups = new ObservableCollection<Group>(AvailableGroups);
            foreach (Oblania.MockUp.UI.GroupAdderViewModel adder in adders)
            {
                groups.Remove(adder.SelectedTarget);
            }
            return groups;
        }

        /// <summary>
        /// Computes the same set as GetRemainingGroups.
        /// </summary>
        private ObservableCollection<Group> GetRemainingGroupsForNewAdder(ObservableCollection<Oblania.MockUp.UI.GroupAdderViewModel> adders)
        {
            ObservableCollection<Group> groups = new ObservableCollection<Group>(AvailableGroups);
            foreach (Oblania.MockUp.UI.GroupAdderViewModel adder in adders)
            {
                groups.Remove(adder.SelectedTarget);
            }
            return groups;
        }

        /// <summary>
        /// Resets the ports that followed this one under the dropped profile, by the number of
        /// extra ports that profile used. Single-port profiles reset none, two-port profiles reset
        /// one, three-port profiles two and four-port profiles three.
        /// </summary>
        private void OnAnalogProfileDeactivated(PortViewModel port, AnalogProfile analogProfile)
        {
            switch (analogProfile)
            {
                case AnalogProfile.MasterI:
                case AnalogProfile.Cct:
                case AnalogProfile.Photocell:
                case AnalogProfile.OccupancyMode:
                case AnalogProfile.VacancyMode:
                case AnalogProfile.OneToOne:
                case AnalogProfile.Intensity:
                case AnalogProfile.OneToOneOutput:
                case AnalogProfile.MasterBrightnessOnOff:
                case AnalogProfile.MasterBrightnessOff:
                case AnalogProfile.VacancyModeLinkedToKeypad:
                case AnalogProfile.OblaniaPowerPack:
                case AnalogProfile.OccupancyModeLinkedToKeypad:
                case AnalogProfile.ADR:
                    ResetPortRange(port.PortIndex, 0);
                    break;
                case AnalogProfile.Ccti:
                case AnalogProfile.TwoPortLinked:
                case AnalogProfile.LevitonDimmingPhotocell:
                case AnalogProfile.LevitonDimmingPhotocellMasterIntensity:
                case AnalogProfile.GangedOutput:
                case AnalogProfile.GangedOutputPlusOblaniaPowerPack:
                    ResetPortRange(port.PortIndex, 1);
                    break;
                case AnalogProfile.RGB:
                case AnalogProfile.CctDuvI:
                case AnalogProfile.ThreePortLinked:
                    ResetPortRange(port.PortIndex, 2);
                    break;
                case AnalogProfile.RGBI:
                case AnalogProfile.RGBW:
                case AnalogProfile.FourPortLinked:
                    ResetPortRange(port.PortIndex, 3);
                    break;
            }
        }

        /// <summary>
        /// Activating a linked or single-port output profile resets the following ports by its
        /// extra port count. Other profiles reset nothing on activation.
        /// </summary>
        private void OnAnalogProfileActivated(PortViewModel port, AnalogProfile analogProfile)
        {
            switch (analogProfile)
            {
                case AnalogProfile.OneToOne:
                case AnalogProfile.OneToOneOutput:
                case AnalogProfile.OblaniaPowerPack:
                case AnalogProfile.ADR:
                    ResetPortRange(port.PortIndex, 0);
                    break;
                case AnalogProfile.TwoPortLinked:
                    ResetPortRange(port.PortIndex, 1);
                    break;
                case AnalogProfile.ThreePortLinked:
                    ResetPortRange(port.PortIndex, 2);
                    break;
                case AnalogProfile.FourPortLinked:
                    ResetPortRange(port.PortIndex, 3);
                    break;
            }
        }

        /// <summary>
        /// Port numbers are one-based and the list is zero-based, so starting at the port's own
        /// number reaches the ports after it. For example, port 2 with a count of 2 resets the
        /// entries at index 2 and 3, which are ports 3 and 4. The end is capped at 4, so port 4
        /// resets nothing.
        /// </summary>
        private void ResetPortRange(int startIndex, int count)
        {
            int end = startIndex + count > 4 ? 4 : startIndex + count;
            for (int i = startIndex; i < end; i++)
            {
                PortConfigurationViewModels[i].ResetPortConfiguration();
            }
        }

        private void ResetPortLinks()
        {
            foreach (PortConfigurationViewModel pcvm in PortConfigurationViewModels)
            {
                pcvm.PortViewModel.IsEnabled = false;
            }
        }

        /// <summary>
        /// Reloads the groups, and for each fixture enables its ports when it spans more than one,
        /// builds the group tree once and refreshes the trigger setup. It then binds the tree,
        /// adders, ganged output and color trim to the current fixture. A null current fixture is
        /// logged as an exception event and leaves those bindings unchanged.
        /// </summary>
        private void PrepareFixtureConfiguration()
        {
            LoadAvailableGroups();
            foreach (AIOFixtureViewModel fixture in AIOFixturesBeingConfigured)
            {
                if (fixture.PortViewModels.Count > 1)
                {
                    foreach (PortViewModel port in fixture.PortViewModels)
                    {
                        port.IsEnabled = true;
                    }
                }
                if (fixture.FilterTree == null)
                {
                    BuildFixtureTree(fixture);
                }
                fixture.UpdateTriggerSetup();
            }
            if (CurrentFixture == null)
            {
                persistenceService.CreateEvent(Event.EventTypes.Exception, "Current Fixture was null so Group Adder View Models were not updated.", null, null);
                return;
            }
            TreeViewModel = CurrentFixture.FilterTree;
            GroupAdders = CurrentFixture.GroupAdders;
            CurrentGangedOutputVM = CurrentFixture._gangedOutputVM;
            IsColorTrimVisible = AnalogProfileRules.SupportsColorTrim(CurrentFixture.AnalogProfile);
        }

        /// <summary>
        /// Builds a group tree for the fixture from the location's root group, with nothing checked
        /// except the groups stored in the fixture's configuration. Trim controls are shown
        /// according to the stored profile, or the fixture's profile when there is no
        /// configuration. Calls to the factory and the tree are waited on synchronously.
        /// </summary>
        private void BuildFixtureTree(AIOFixtureViewModel fixture)
        {
            // A fixture with no matching stored configuration gives an index of -1, and then the
            // tree is built with nothing checked.
            int index = selectedSatellite.AnalogIoConfigurations.ToList().FindIndex(config => config.FirstPortNumber == fixture.GetFirstPortNumber());
            AnalogIoConfiguration configuration = index >= 0 ? selectedSatellite.AnalogIoConfigurations.ElementAt(index) : null;
            fixture.FilterTree = dialogService.CreateFilterableTreeViewModelAsync().Result;
            fixture.FilterTree.UsesScrollBar = true;
            fixture.FilterTree.MinimalDisplay = true;
            FilterableTreeItem rootNode = fixture.FilterTree.RootNode;
            Group rootGroup = location.RootGroup;
            EnhancedGroupTreeItem rootItem = dialogService.CreateEnhancedGroupTreeItemAsync(rootGroup, rootNode, true, true).Result;
            rootNode.AddChild(rootItem);
            rootItem.ReloadChildrenAsync().Wait();
            List<EnhancedGroupTreeItem> treeItems = rootItem.GetDescendants()
                .Where(item => item is EnhancedGroupTreeItem)
                .Cast<EnhancedGroupTreeItem>()
                .ToList();
            treeItems.Add(rootItem);
            foreach (EnhancedGroupTreeItem item in treeItems)
            {
                item.RequireAllChildren = false;
                item.MaxTrimIsVisible = AnalogProfileRules.SupportsTrim(selectedSatellite.Location, configuration != null ? configuration.AnalogProfile : fixture.AnalogProfile);
                item.MinTrimIsVisible = AnalogProfileRules.SupportsTrim(selectedSatellite.Location, configuration != null ? configuration.AnalogProfile : fixture.AnalogProfile);
            }

            // A master brightness trigger checks the groups of its master group; any other
            // configuration checks its configured groups, looked up by id. Each group must appear
            // in the tree, because First throws otherwise.
            IEnumerable<Group> groups = configuration == null ? Enumerable.Empty<Group>() : configuration.IsMasterBrightnessTrigger
                ? configuration.MasterGroup.Groups.Cast<Group>()
                : configuration.GroupConfigs.Select(groupConfig => FindGroupForConfig(groupConfig));
            foreach (Group group in groups)
            {
                EnhancedGroupTreeItem item = treeItems.First(treeItem => treeItem.Group == group);
                item.SetCheckedRecursive(true);
                if (AnalogProfileRules.SupportsTrim(configuration.Location, configuration.AnalogProfile))
                {
                    item.MinTrim = configuration.GetLowTrim(group);
                    item.MaxTrim = configuration.GetHighTrim(group);
                }
            }
            // Expands the ancestors of every item whose checked state differs from its parent's,
            // so that partial selections deeper in the tree are visible when it opens.
            foreach (EnhancedGroupTreeItem item in treeItems)
            {
                if (item != rootItem && item.IsChecked != (item.Parent as EnhancedGroupTreeItem).IsChecked)
                {
                    item.ExpandAncestors();
                }
            }
        }

        /// <summary>
        /// Builds one adder for each direct parent group of the fixture's stored configuration that
        /// is also among the available groups. A matching stored configuration must exist;
        /// otherwise the -1 index makes ElementAt throw.
        /// </summary>
        private void BuildGroupAdders(AIOFixtureViewModel fixture)
        {
            fixture.GroupAdders = new ObservableCollection<Oblania.MockUp.UI.GroupAdderViewModel>();
            int index = selectedSatellite.AnalogIoConfigurations.ToList().FindIndex(config => config.FirstPortNumber == fixture.GetFirstPortNumber());
            AnalogIoConfiguration configuration = selectedSatellite.AnalogIoConfigurations.ElementAt(index);
            foreach (Group group in configuration.DirectParentGroups)
            {
                Oblania.MockUp.UI.GroupAdderViewModel groupAdder = new Oblania.MockUp.UI.GroupAdderViewModel(GetRemainingGroups(fixture.GroupAdders), AvailableGroups);
                if (AvailableGroups.Contains(group))
                {
                    Group availableGroup = AvailableGroups[AvailableGroups.IndexOf(group)];
                    InsertGroupAdder(groupAdder, fixture.GroupAdders, availableGroup);
                }
            }
        }

        public string PageTitle
        {
            get { return pageTitle; }
            set
            {
                pageTitle = value;
                RaisePropertyChanged(() => PageTitle);
            }
        }

        /// <summary>
        /// Refreshes the fixtures' summaries one after another. Callers do not wait for this
        /// method, so the summary step can appear before the refresh finishes.
        /// </summary>
        private async void RefreshSummaries()
        {
            foreach (AIOFixtureViewModel fixture in AIOFixturesBeingConfigured)
            {
                await fixture.RefreshSummariesAsync();
            }
        }

        /// <summary>
        /// The property names compared here must match the names that PortConfigurationViewModel
        /// raises. Any other property change is ignored.
        /// </summary>
        private async void OnPortConfigurationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PortConfigurationViewModel portConfiguration = sender as PortConfigurationViewModel;
            switch (e.PropertyName)
            {
                case "SelectedIo":
                    {
                        OnSelectedIoChanged(portConfiguration);
                    }
                    break;
                case "SelectedSinkOrSource":
                    {
                        await SyncSinkOrSourceAsync(portConfiguration);
                    }
                    break;
                case "SelectedOpenOrClosed":
                    {
                        await SyncOpenOrClosedAsync(portConfiguration);
                    }
                    break;
                case "OutputName":
                    {
                        UpdateFixtureName(portConfiguration);
                    }
                    break;
                case "Voltage":
                    {
                        UpdatePortVoltages(portConfiguration);
                    }
                    break;
                case "SelectedAnalogProfile":
                    {
                        await OnAnalogProfileChangedAsync(portConfiguration);
                    }
                    break;
            }
        }

        public void OnSaveCompleted(Task task)
        {
        }

        /// <summary>
        /// Throws when the location has no group with the configuration's group id.
        /// </summary>
        private Group FindGroupForConfig(AnalogIOGroupConfiguration groupConfig)
        {
            return location.Groups.First(group => group.Id == groupConfig.GroupId);
        }

        /// <summary>
        /// A snapshot of the wizard's position: the step list, the current step, the one-based
        /// index and the fixture being edited.
        /// </summary>
        private class WizardStepState
        {
            public ObservableCollection<WizardStepViewModel> Steps;
            public WizardStep Step;
            public int StepIndex;
            public AIOFixtureViewModel Fixture;

            public WizardStepState(ObservableCollection<WizardStepViewModel> steps, WizardStep step, int stepIndex, AIOFixtureViewModel fixture)
            {
                // Copies the list of step entries but not the entries themselves, so done marks
                // set later show in every snapshot that shares them.
                Steps = new ObservableCollection<WizardStepViewModel>(steps);
                Step = step;
                StepIndex = stepIndex;
                Fixture = fixture;
            }

            public WizardStepState(WizardStepState other)
            {
                Steps = new ObservableCollection<WizardStepViewModel>(other.Steps);
                Step = other.Step;
                StepIndex = other.StepIndex;
                Fixture = other.Fixture;
            }
        }

        /// <summary>
        /// The numeric values follow the usual order of the steps. The three voltage steps appear
        /// only when a fixture uses that voltage.
        /// </summary>
        private enum WizardStep
        {
            Initial = 0,
            PortConfiguration = 1,
            Voltage0To10 = 2,
            ContactClosure = 3,
            Voltage0To24 = 4,
            Summary = 5,
        }
    }
}

/// <summary>The analog IO setup's fixtures and port configurations, as the factory makes them.</summary>
public partial interface IDialogService2
{
    /// <summary>
    /// Creates the fixture view model for a port configuration. The fixture setup calls it through
    /// the CreateAIOFixtureViewModelAsync extension below.
    /// </summary>
    System.Threading.Tasks.Task<Oblania.MockUp.Modules.SatelliteControl.AnalogIO.AIOFixtureViewModel> CreateAioFixtureViewModelAsync(ControlContext context, Oblania.Data.Entities.Satellite satellite, KeypadButtonContext channelContext, Oblania.MockUp.Modules.SatelliteControl.AnalogIO.PortConfigurationViewModel portConfigurationModel);

    /// <summary>
    /// Creates the port configuration view model for one port of a satellite. The loader is passed
    /// in as a separate argument, and the wizard passes the factory itself.
    /// </summary>
    System.Threading.Tasks.Task<Oblania.MockUp.Modules.SatelliteControl.AnalogIO.PortConfigurationViewModel> CreatePortConfigurationAsync(IDialogService2 loader, Oblania.MockUp.Modules.SatelliteControl.AnalogIO.PortViewModel port, Oblania.Data.Entities.Satellite satellite);
}

/// <summary>The analog IO setup's makers, each a call of the factory's.</summary>
public static class SetupAnalogIoFactoryNames
{
    /// <summary>
    /// Forwards to CreateAioFixtureViewModelAsync with the same arguments, under the name the
    /// wizard uses.
    /// </summary>
    public static System.Threading.Tasks.Task<Oblania.MockUp.Modules.SatelliteControl.AnalogIO.AIOFixtureViewModel> CreateAIOFixtureViewModelAsync(this IDialogService2 factory, ControlContext context, Oblania.Data.Entities.Satellite satellite, KeypadButtonContext channelContext, Oblania.MockUp.Modules.SatelliteControl.AnalogIO.PortConfigurationViewModel portConfigurationModel)
        => factory.CreateAioFixtureViewModelAsync(context, satellite, channelContext, portConfigurationModel);

    /// <summary>
    /// Forwards to CreatePortConfigurationAsync and returns its task unchanged.
    /// </summary>
    public static System.Threading.Tasks.Task<Oblania.MockUp.Modules.SatelliteControl.AnalogIO.PortConfigurationViewModel> CreatePortConfigurationViewModelAsync(this IDialogService2 factory, IDialogService2 loader, Oblania.MockUp.Modules.SatelliteControl.AnalogIO.PortViewModel port, Oblania.Data.Entities.Satellite satellite)
        => factory.CreatePortConfigurationAsync(loader, port, satellite);

    /// <summary>
    /// Forwards to the factory's CreateFilterableTreeViewAsync. BuildFixtureTree reads the result
    /// synchronously.
    /// </summary>
    public static System.Threading.Tasks.Task<Oblania.MockUp.Modules.Common.FilterableTreeViewModel> CreateFilterableTreeViewModelAsync(this IDialogService2 factory)
        => factory.CreateFilterableTreeViewAsync();
}
