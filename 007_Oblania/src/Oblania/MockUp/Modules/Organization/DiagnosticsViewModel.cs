/*
 * Runs an on-demand diagnostics pass over the provisioned devices at one location and turns the
 * results into a tree of items for the view, along with flags for progress, modals and overall
 * connectivity. InitializeAsync registers the message handler, builds the commands and creates the
 * tree view model, and the execute command then calls RunDiagnosticsAsync. That method checks each
 * active network at the same time, then runs a CPU communication pass, then lists devices into the
 * tree in alert-priority order. Each device's Diagnostics object is the shared state: checks write
 * an alert and descriptions to it, and later checks read that alert to decide whether to run.
 * Failures mostly arrive as a ProvisioningException, whose first error is mapped to an alert and
 * often to a logged event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Controller;
using Oblania.Controller.Controller;
using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.Common;
using Oblania.UI.Reporting;
using Event = Oblania.Data.Entities.Event;
using Device = Oblania.Data.Entities.Device;
using LampKind = Oblania.Data.Entities.LampType;

namespace Oblania.MockUp.Modules.Organization
{
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Messaging;
    using System.Windows.Input;
    using System.Threading.Tasks;

    public partial class DiagnosticsViewModel : ViewModelBase, IViewModel
    {
        /// <summary>
        /// The three command fields stay null until InitializeAsync runs, so bindings to the
        /// command properties see null before then.
        /// </summary>
        private ICommand closeCommand;
        private ICommand executeDiagnosticsCommand;
        private ICommand toggleBroadcastAckCommand;

        /// <summary>
        /// Used to receive ClearMessage and to send the close and refresh messages; it is also
        /// handed to every tree item and replacement alert created here.
        /// </summary>
        private readonly IMessenger _messenger;

        /// <summary>
        /// All device and network calls made by the checks go through this (Sync, Diagnostics,
        /// Broadcast and Devices).
        /// </summary>
        private readonly AppContext _controller;
        private readonly IPersistenceService _persistenceService;
        private readonly IDialogService2 _modalNavigationService;
        /// <summary>
        /// The one location whose networks and devices are checked; the checks write to its
        /// devices' Diagnostics, and its two cached flags are cleared after each run.
        /// </summary>
        private Location location;
        private bool diagsRunning;
        private bool _showResults;
        private bool supportsBroadcastAckFlag;
        private NetworkConnectivity overallConnectivityValue;
        /// <summary>
        /// Set by the toggle command and read once when a ClearMessage arrives; see
        /// HandleCloseDiagsAlertModal.
        /// </summary>
        private bool broadcastAckPending;
        private bool _broadcastAckEnabled;
        private int _progressBarMax;
        private int progressValue;
        /// <summary>
        /// Assigned only at the end of InitializeAsync, after its await; until then DeviceListVM is
        /// null and RunDiagnosticsAsync would fail at RootNode.
        /// </summary>
        private FilterableTreeViewModel deviceListViewModel;

        private bool showFindMeFlag;
        private DeviceItemViewModel findMeViewModel;

        private bool _showDiagsAlertModal;
        private DiagnosticsItemViewModel diagsAlertViewModel;

        private bool _showHandleLinearsReplacedModal;
        private ReplacementAlertViewModel _handleLinearsReplacedVM;

        private bool _somethingWentWrong;

        /// <summary>
        /// Set true only when RunDiagnosticsAsync catches an exception that got past every
        /// per-check handler; cleared at the start of each run.
        /// </summary>
        public bool SomethingWentWrong
        {
            get { return _somethingWentWrong; }
            set
            {
                _somethingWentWrong = value;
                RaisePropertyChanged(() => SomethingWentWrong);
            }
        }

        public ICommand CloseWindowCommand {
            get { return closeCommand; }
        }

        public ICommand ExecuteDiagnosticsCommand
        {
            get { return executeDiagnosticsCommand; }
        }

        public ICommand ToggleBroadcastAckCommand
        {
            get { return toggleBroadcastAckCommand; }
        }

        public DeviceItemViewModel FindMeVM
        {
            get { return findMeViewModel; }
            set
            {
                // The reference-typed setters notify only on a change, while the bool and int
                // setters here notify on every assignment, even of the same value.
                if (value != findMeViewModel)
                {
                    findMeViewModel = value;
                    RaisePropertyChanged(() => FindMeVM);
                }
            }
        }

        public bool ShowHandleLinearsReplacedModal
        {
            get { return _showHandleLinearsReplacedModal; }
            set
            {
                _showHandleLinearsReplacedModal = value;
                RaisePropertyChanged(() => ShowHandleLinearsReplacedModal);
            }
        }

        public ReplacementAlertViewModel HandleLinearsReplacedVM
        {
            get { return _handleLinearsReplacedVM; }
            set
            {
                if (value != _handleLinearsReplacedVM)
                {
                    _handleLinearsReplacedVM = value;
                    RaisePropertyChanged(() => HandleLinearsReplacedVM);
                }
            }
        }

        public bool ShowFindMeModal
        {
            get { return showFindMeFlag; }
            set
            {
                showFindMeFlag = value;
                RaisePropertyChanged(() => ShowFindMeModal);
            }
        }

        public DiagnosticsItemViewModel DiagsAlertVM
        {
            get { return diagsAlertViewModel; }
            set
            {
                if (value != diagsAlertViewModel)
                {
                    diagsAlertViewModel = value;
                    RaisePropertyChanged(() => DiagsAlertVM);
                }
            }
        }

        public bool ShowDiagsAlertModal
        {
            get { return _showDiagsAlertModal; }
            set
            {
                _showDiagsAlertModal = value;
                RaisePropertyChanged(() => ShowDiagsAlertModal);
            }
        }

        /// <summary>
        /// True from the start of RunDiagnosticsAsync until after its final cleanup, on the failure
        /// path as well.
        /// </summary>
        public bool DiagsRunning
        {
            get { return diagsRunning; }
            set
            {
                diagsRunning = value;
                RaisePropertyChanged(() => DiagsRunning);
            }
        }

        /// <summary>
        /// Results become visible at the end of every run, whether or not it failed.
        /// </summary>
        public bool ShowResults
        {
            get { return _showResults; }
            set
            {
                _showResults = value;
                RaisePropertyChanged(() => ShowResults);
            }
        }

        /// <summary>
        /// After a successful run, holds the highest Connectivity value found among the location's
        /// Zigbee devices; see GetOverallConnectivity.
        /// </summary>
        public NetworkConnectivity OverallConnectivity
        {
            get { return overallConnectivityValue; }
            set
            {
                overallConnectivityValue = value;
                RaisePropertyChanged(() => OverallConnectivity);
            }
        }

        /// <summary>
        /// Set once in InitializeAsync from LocationRules.HasSatellites and not recomputed between
        /// runs.
        /// </summary>
        public bool SupportsBroadcastAck
        {
            get { return supportsBroadcastAckFlag; }
            set
            {
                supportsBroadcastAckFlag = value;
                RaisePropertyChanged(() => SupportsBroadcastAck);
            }
        }

        public bool BroadcastAckEnabled
        {
            get { return _broadcastAckEnabled; }
            set
            {
                _broadcastAckEnabled = value;
                RaisePropertyChanged(() => BroadcastAckEnabled);
            }
        }

        /// <summary>
        /// One step per Zigbee device, plus one per device with a CPU when the location has
        /// satellites. With 10 Zigbee devices, 3 of which have CPUs, and satellites present, the
        /// max is 13.
        /// </summary>
        public int ProgressBarMax
        {
            get { return _progressBarMax; }
            set
            {
                _progressBarMax = value;
                RaisePropertyChanged(() => ProgressBarMax);
            }
        }

        /// <summary>
        /// Raised from several network checks running at the same time and then by the CPU pass;
        /// reset to 0 at the start of each run.
        /// </summary>
        public int ProgressBarValue
        {
            get { return progressValue; }
            set
            {
                progressValue = value;
                RaisePropertyChanged(() => ProgressBarValue);
            }
        }

        public FilterableTreeViewModel DeviceListVM
        {
            get { return deviceListViewModel; }
        }

        /// <summary>
        /// Only stores dependencies. InitializeAsync must be awaited before any command or
        /// RunDiagnosticsAsync is used.
        /// </summary>
        public DiagnosticsViewModel(Location location, IMessenger msgr, AppContext controller, IPersistenceService persistenceService, IDialogService2 modalNavigationService)
        {
            this.location = location;
            _messenger = msgr;
            _controller = controller;
            _persistenceService = persistenceService;
            _modalNavigationService = modalNavigationService;
        }

        #region async tasks
        public async Task InitializeAsync()
        {
            // register to receive messages
            _messenger.Register<MessageDefinitions.ClearMessage>(this, HandleCloseDiagsAlertModal);

            closeCommand = new RelayCommand(CloseWindow);
            executeDiagnosticsCommand = new RelayCommand(ExecuteDiagnostics);
            toggleBroadcastAckCommand = new RelayCommand(ToggleBroadcastAck);
            ShowResults = false;
            DiagsRunning = false;
            // Uses the same satellite test that RunDiagnosticsAsync applies when deciding whether
            // CPU devices add progress steps.
            SupportsBroadcastAck = LocationRules.HasSatellites(location);

            // Awaited last, so the commands already exist while the tree is being created; the
            // field is set only once this call returns.
            var devList = await _modalNavigationService.CreateFilterableTreeViewAsync();

            deviceListViewModel = devList;
        }

        /// <summary>
        /// Closing is signalled by sending a FlagMessage rather than by closing anything directly.
        /// </summary>
        private void SendCloseWindowMessage()
        {
            _messenger.Send(new MessageDefinitions.FlagMessage());
        }

        /// <summary>
        /// The steps must stay in this order. Device diagnostics are initialized first so the alert
        /// gates read fresh state. The network checks then set alerts that the CPU pass and the
        /// priority listing read, and the tree is filled last from those alerts. Any exception
        /// escaping the steps is logged and flagged, and the finishing flags are set on both paths.
        /// </summary>
        internal async Task RunDiagnosticsAsync()
        {
            DiagsRunning = true;
            ShowResults = false;
            SomethingWentWrong = false;
            try
            {
                // USB and virtual devices are excluded here, so this run does not initialize their
                // Diagnostics.
                InitializeDiagnostics(location.ProvisionedDevices.Where(d => d.DeviceType != DeviceTypes.UsbDevice && !d.IsVirtual));
                var cpuCount = 0;
                // Devices with a CPU add extra progress steps only when the location has
                // satellites.
                if (LocationRules.HasSatellites(location))
                {
                    cpuCount = location.ProvisionedZigbeeDevices.Where(d => d.HasCPU).Count();
                }
                ProgressBarMax = location.ProvisionedZigbeeDevices.Count() + cpuCount;
                ProgressBarValue = 0;
                // The tree is emptied before the network checks start; it stays empty during them
                // and is refilled by RunDeviceChecksAsync.
                DeviceListVM.RootNode.ClearChildren();

                // A snapshot of the linear lamps taken before any check runs, compared with a
                // second snapshot taken afterwards.
                var satList = location.ProvisionedDevices.Where(d => d is Lamp && ((Lamp) d).LampType == LampKind.Linear).ToList();

                var tasks = new List<Task>();
                // One task per active network. They run at the same time, and Task.WhenAll
                // rethrows if any of them faulted, which lands in the catch below.
                foreach (var ntwk in location.ActiveNetworks)
                {
                    tasks.Add(CheckNetworkAsync(ntwk));
                }

                await Task.WhenAll(tasks);
                // Runs only after every network check has finished, because it reads the alerts
                // they set and skips networks whose parent device cannot communicate.
                await RunCommunicationCheckAsync();
                await RunDeviceChecksAsync();
                // Computed over all provisioned Zigbee devices, not only the ones listed in the
                // tree.
                OverallConnectivity = GetOverallConnectivity(location.ProvisionedZigbeeDevices);

                var satList2 = location.ProvisionedDevices.Where(d => d is Lamp && ((Lamp) d).LampType == LampKind.Linear).ToList();
                // Except keeps lamps that are in the first snapshot but missing from the second.
                // The modal therefore shows only when a linear lamp disappeared during the checks;
                // newly added lamps alone do not trigger it.
                if (satList.Except(satList2).Any())
                {
                    ShowLinearsReplaced();
                }

                // Keeps DiagsRunning true for another half second before the results show.
                await Task.Delay(500);
            }
            catch (Exception e)
            {
                // Only exceptions not handled inside the per-check methods reach this point, for
                // example the "only 1 error" exceptions thrown from catch blocks.
                _persistenceService.CreateExceptionEvent(e, location);
                SomethingWentWrong = true;
            }

            // Both cached flags are reset to false after every run, whether it succeeded or
            // failed.
            location.AnalogScalingCached = false;
            location.SupportsRemoteShowCached = false;
            ShowResults = true;
            DiagsRunning = false;
        }

        /// <summary>
        /// Checks one network and then every Zigbee device in it, one after another. When a
        /// multipan-capable location's parent device cannot communicate, all device checks are
        /// skipped. Otherwise the network-wide checks run first, and then each device goes through
        /// a chain of checks gated on its current alert.
        /// </summary>
        private async Task CheckNetworkAsync(Network ntwk)
        {
            await CheckNetworkConnectivityAsync(ntwk);

            // The parent's alert was set by CheckNetworkConnectivityAsync just above, which makes
            // its call only on multipan-capable locations.
            if (location.IsMultipanCapable && ntwk.ParentDevice.Diagnostics.Alert == DiagAlerts.CantCommunicate)
            {
                ntwk.ParentDevice.Diagnostics.UpdatedAt = ServerTime.Now;
                // Adds the network's whole Zigbee device count at once, the same number of steps
                // its devices would have added one by one below.
                ProgressBarValue += ntwk.ProvisionedZigbeeDevices.Count();
            }
            else
            {
                // Emergency mode is checked for every device before the per-device chain, so
                // devices found in emergency mode can be skipped there.
                await CheckMultipanNetworkAsync(ntwk);
                foreach (var device in ntwk.ProvisionedZigbeeDevices)
                    await CheckEmergencyModeAsync(device);

                // Only Lamp devices get the emitter Vf check; it logs events but sets no alert.
                foreach (var device in ntwk.ProvisionedZigbeeDevices.OfType<Lamp>())
                    await CheckEmitterVfAsync(device);

                // Each later check runs only while the alert is still None, NeedsPublish or
                // PoorConnectivity, so the first check that sets any other alert stops the rest
                // for that device. For example, a Satellite whose linear count check sets
                // WrongNumberOfLinears skips the brownout, firmware and dimmer checks.
                foreach (var device in ntwk.ProvisionedZigbeeDevices)
                {
                    // This continue also skips the UpdatedAt stamp and the progress step below, so
                    // each emergency-mode device leaves the bar one step short.
                    if (device.Diagnostics.Alert == DiagAlerts.InEmergencyMode)
                        continue;
                    // Metadata is not fetched for devices already marked CantCommunicate, and such
                    // a device also fails every gate below.
                    if (device.Diagnostics.Alert != DiagAlerts.CantCommunicate)
                        await CheckDeviceMetadataAsync(device);
                    if (device.Diagnostics.Alert == DiagAlerts.None ||
                        device.Diagnostics.Alert == DiagAlerts.NeedsPublish ||
                        device.Diagnostics.Alert == DiagAlerts.PoorConnectivity)
                        await CheckCpuCommunicationAsync(device);
                    if (device.Diagnostics.Alert == DiagAlerts.None ||
                        device.Diagnostics.Alert == DiagAlerts.NeedsPublish ||
                        device.Diagnostics.Alert == DiagAlerts.PoorConnectivity)
                        await CheckLinearsAsync(device);
                    if (device.Diagnostics.Alert == DiagAlerts.None ||
                        device.Diagnostics.Alert == DiagAlerts.NeedsPublish ||
                        device.Diagnostics.Alert == DiagAlerts.PoorConnectivity)
                        await CheckBrownoutAsync(device);
                    if (device.Diagnostics.Alert == DiagAlerts.None ||
                        device.Diagnostics.Alert == DiagAlerts.NeedsPublish ||
                        device.Diagnostics.Alert == DiagAlerts.PoorConnectivity)
                        CheckFirmwareUpdate(device);
                    if (device.Diagnostics.Alert == DiagAlerts.None ||
                        device.Diagnostics.Alert == DiagAlerts.NeedsPublish ||
                        device.Diagnostics.Alert == DiagAlerts.PoorConnectivity)
                        await CheckX2DimmerFaultAsync(device);
                    if (device.Diagnostics.Alert == DiagAlerts.None ||
                        device.Diagnostics.Alert == DiagAlerts.NeedsPublish ||
                        device.Diagnostics.Alert == DiagAlerts.PoorConnectivity)
                        await CheckDimmerFaultAsync(device);
                    // Reached for every device that is not in emergency mode, whatever the checks
                    // found.
                    device.Diagnostics.UpdatedAt = ServerTime.Now;
                    ProgressBarValue += 1;
                }
            }
        }

        /// <summary>
        /// Refreshes all data for one device through the controller's Sync. The first error of a
        /// ProvisioningException picks the alert. MessageFailure gives CantCommunicate with
        /// installer text, IncompatibleDevice gives UnexpectedError with user text, and any other
        /// error gives UnexpectedError with generic text. Any other exception also yields
        /// UnexpectedError and is logged as an exception event.
        /// </summary>
        private async Task CheckDeviceMetadataAsync(Device device)
        {
            try
            {
                await _controller.Sync.UpdateAllDataAsync(device);
            }
            catch (ProvisioningException e)
            {
                // An exception thrown inside a catch block is not caught by the sibling catch
                // below. A ProvisioningException with zero or several errors therefore propagates
                // up to RunDiagnosticsAsync and ends the whole run.
                if (e.Errors.Count() != 1)
                    throw new Exception("Only 1 error should be throw from UpdateAllData");

                var error = e.Errors.First();
                // This is an is test, so subclasses of MessageFailure also land here, unlike the
                // exact GetType comparisons used in most of the other checks.
                if (error is MessageFailure<Device>)
                {
                    device.Diagnostics.Alert = DiagAlerts.CantCommunicate;
                    device.Diagnostics.ShortDescription = error.UserShortMessage;
                    device.Diagnostics.LongDescription = error.InstallerLongMessageHeader + " " + error.InstallerLongMessage;
                    _persistenceService.CreateEvent(Event.EventTypes.Diagnostics, error.EventMessage, location, device);
                }
                else if (error is IncompatibleDevice<Device>)
                {
                    device.LastFailedMessage = "Diags Error - " + error.UserShortMessage;
                    device.Diagnostics.Alert = DiagAlerts.UnexpectedError;
                    device.Diagnostics.ShortDescription = error.UserShortMessage;
                    device.Diagnostics.LongDescription =
                        error.UserLongMessageHeader + " " + error.UserLongMessage;
                    _persistenceService.CreateEvent(Event.EventTypes.Diagnostics, error.EventMessage, location,
                        device);
                }
                else
                {
                    device.LastFailedMessage = "Diags Error - " + error.UserShortMessage;
                    // A fresh UnexpectedError supplies the text that is shown, while
                    // LastFailedMessage keeps the original error's short message.
                    var ex = new UnexpectedError<Device>(device);
                    device.Diagnostics.Alert = DiagAlerts.UnexpectedError;
                    device.Diagnostics.ShortDescription = ex.UserShortMessage;
                    device.Diagnostics.LongDescription =
                        ex.UserLongMessageHeader + " " + ex.UserLongMessage;
                    _persistenceService.CreateEvent(Event.EventTypes.Diagnostics, ex.EventMessage, location,
                        device);
                }
            }
            catch (Exception e)
            {
                var ex = new UnexpectedError<Device>(device);
                device.Diagnostics.Alert = DiagAlerts.UnexpectedError;
                device.Diagnostics.ShortDescription = ex.UserShortMessage;
                device.Diagnostics.LongDescription = ex.UserLongMessageHeader + " " + ex.UserLongMessage;
                _persistenceService.CreateExceptionEvent(e, location, "DoDeviceMetadataUpdate");
            }
        }

        /// <summary>
        /// A second pass over devices with a CPU, run after all networks are checked. Devices still
        /// in a passing state get the health check, and every CPU device adds one progress step
        /// whether it was checked or not.
        /// </summary>
        private async Task RunCommunicationCheckAsync()
        {
            foreach (var ntwk in location.ActiveNetworks)
            {
                if (location.IsMultipanCapable && ntwk.ParentDevice.Diagnostics.Alert == DiagAlerts.CantCommunicate)
                {
                    // A network whose multipan parent cannot communicate adds all of its CPU
                    // devices' steps at once.
                    ProgressBarValue += ntwk.ProvisionedZigbeeDevices.Where(d => d.HasCPU).Count();
                    continue;
                }

                foreach (var device in ntwk.ProvisionedZigbeeDevices.Where(d => d.HasCPU))
                {
                    if (device.Diagnostics.Alert == DiagAlerts.None ||
                        device.Diagnostics.Alert == DiagAlerts.NeedsPublish ||
                        device.Diagnostics.Alert == DiagAlerts.PoorConnectivity)
                        await CheckDeviceHealthAsync(device);
                    ProgressBarValue += 1;
                }
            }
        }

        /// <summary>
        /// Fills the results tree in priority order. For each alert, most severe first, every
        /// Zigbee device currently holding that alert is added, so the tree's order follows this
        /// list. Only each device's alert at this moment matters; nothing here changes alerts.
        /// </summary>
        private async Task RunDeviceChecksAsync()
        {
            var alertPriority = new List<DiagAlerts>
            {
                DiagAlerts.InEmergencyMode,
                DiagAlerts.UnexpectedError,
                DiagAlerts.CantCommunicate,
                DiagAlerts.CantCommunicateWithCpu,
                DiagAlerts.LinearCantCommunicate,
                DiagAlerts.WrongNumberOfLinears,
                // The satellite and linear codes 005's Diagnostics reads (and DB_NULL, which no check sets), most severe
                // first as its TopAlert packs them.
                DiagAlerts.SatelliteOffline,
                DiagAlerts.SatelliteUnknown,
                DiagAlerts.LinearAcLineVoltageFailure,
                DiagAlerts.LinearAcLineVoltageImpossibleValue,
                DiagAlerts.LinearBadPhaseDetected,
                DiagAlerts.LinearLineSenseFailure,
                DiagAlerts.LinearNoLoad,
                DiagAlerts.LinearNotApplied,
                DiagAlerts.UpdateTransferFailure,
                DiagAlerts.NetworkLost,
                DiagAlerts.LinearNoDriver,
                DiagAlerts.LowVoltageDetected,
                DiagAlerts.SatelliteGphyHWError,
                DiagAlerts.DimmerThermalCutoff,
                DiagAlerts.DimmerLockError,
                DiagAlerts.FWUpdateNeeded,
                DiagAlerts.PoorConnectivity,
                DiagAlerts.NeedsPublish,
                DiagAlerts.None,
                DiagAlerts.DB_NULL
            };
            // Guards against the enum gaining a member: a missing alert would leave its devices
            // out of the tree. A count mismatch logs and throws, ending the run with
            // SomethingWentWrong set. Only the counts are compared.
            if (alertPriority.Count() != Enum.GetNames(typeof(DiagAlerts)).Length)
            {
                AppLog.Instance.Error("Each DiagAlert needs to be in the priority array");
                throw new Exception("Each DiagAlert needs to be in the priority array");
            }

            var updatedControllers = new List<Device>();
            foreach (var alert in alertPriority)
            {
                // At the CantCommunicate stage, N4 devices that cannot communicate are listed
                // first and remembered in updatedControllers.
                if (alert == DiagAlerts.CantCommunicate)
                {
                    foreach (var device in location.ProvisionedZigbeeDevices.Where(d => d.DeviceType == DeviceTypes.N4 && d.Diagnostics.Alert == alert))
                    {
                        await UpdateDeviceAsync(device);
                        updatedControllers.Add(device);
                    }
                }

                // On multipan-capable locations, devices whose network parent is a remembered N4
                // are left out at this alert and every later one. Alerts earlier in the list, such
                // as InEmergencyMode, are processed before any N4 is remembered, so those devices
                // are still listed.
                foreach (var device in location.ProvisionedZigbeeDevices.Where(d =>
                    (!location.IsMultipanCapable || !updatedControllers.Contains(d.Network.ParentDevice)) &&
                    d.Diagnostics.Alert == alert))
                {
                    await UpdateDeviceAsync(device);
                }
            }
        }

        /// <summary>
        /// Only multipan-capable locations are checked here; on other locations this does nothing
        /// and the parent's alert stays as initialized.
        /// </summary>
        private async Task CheckNetworkConnectivityAsync(Network ntwk)
        {
            if (location.IsMultipanCapable)
            {
                try
                {
                    await _controller.UpdateNetworksAsync(new HashSet<Network> { ntwk }, true);
                }
                catch (ProvisioningException e)
                {
                    // Only an error of exactly type DongleCommunicationError<SatelliteCloud> marks
                    // the parent. Any other ProvisioningException is dropped and the checks
                    // continue, while exceptions of other types are not caught and fail the
                    // network's task.
                    var error = e.Errors.FirstOrDefault();
                    if (error != null && error.GetType() == typeof(DongleCommunicationError<SatelliteCloud>))
                    {
                        ntwk.ParentDevice.Diagnostics.Alert = DiagAlerts.CantCommunicate;
                        // The parent's connectivity becomes Unknown together with the
                        // CantCommunicate alert.
                        ntwk.ParentDevice.Diagnostics.Connectivity = NetworkConnectivity.Unknown;
                        ntwk.ParentDevice.Diagnostics.ShortDescription = error.InstallerShortMessage;
                        ntwk.ParentDevice.Diagnostics.LongDescription =
                            error.InstallerLongMessageHeader + " " + error.InstallerLongMessage;
                        _persistenceService.CreateEvent(Event.EventTypes.Diagnostics, error.EventMessage, location,
                            ntwk.ParentDevice);
                    }
                }
            }
        }

        /// <summary>
        /// Fetches network metadata, then fills in descriptions for devices already holding
        /// CantCommunicate or PoorConnectivity. A failing metadata call is logged and does not stop
        /// the description step. This runs for every network that reaches the device chain,
        /// multipan or not.
        /// </summary>
        private async Task CheckMultipanNetworkAsync(Network nw)
        {
            try
            {
                await _controller.Diagnostics.UpdateNetworkMetaDataAsync(nw);
            }
            catch (Exception e)
            {
                _persistenceService.CreateExceptionEvent(e, location, "DoNetworkConnectivityCheck");
            }

            foreach (var device in nw.ProvisionedZigbeeDevices)
            {
                if (device.Diagnostics.Alert == DiagAlerts.CantCommunicate)
                {
                    // Empty strings are passed because only the message text of this error is used
                    // here.
                    var ex = new MessageFailure<Device>(device, "", "");
                    device.Diagnostics.ShortDescription = ex.UserShortMessage;
                    device.Diagnostics.LongDescription = ex.InstallerLongMessageHeader + " " + ex.InstallerLongMessage;
                }
                else if (device.Diagnostics.Alert == DiagAlerts.PoorConnectivity)
                {
                    var ex = new PoorConnectivity<Device>(device);
                    device.Diagnostics.ShortDescription = ex.UserShortMessage;
                    device.Diagnostics.LongDescription = ex.InstallerLongMessageHeader + " " + ex.InstallerLongMessage;
                }
            }
        }

        /// <summary>
        /// Only devices with a CPU are queried, and the first error decides the outcome. Exactly
        /// CannotCommunicateWithCpu sets CantCommunicateWithCpu and logs an event, exactly
        /// MessageFailure sets CantCommunicate without an event, and other errors leave the alert
        /// unchanged. Exceptions of other types are logged and not rethrown.
        /// </summary>
        private async Task CheckCpuCommunicationAsync(Device device)
        {
            if (device.HasCPU)
            {
                try
                {
                    await _controller.Diagnostics.UpdateCpuStatusAsync(device);
                }
                catch (ProvisioningException e)
                {
                    var error = e.Errors.FirstOrDefault();
                    if (error != null)
                    {
                        if (error.GetType() == typeof(CannotCommunicateWithCpu<Device>))
                        {
                            device.Diagnostics.Alert = DiagAlerts.CantCommunicateWithCpu;
                            device.Diagnostics.ShortDescription = error.UserShortMessage;
                            device.Diagnostics.LongDescription =
                                error.UserLongMessageHeader + " " + error.UserLongMessage;
                            _persistenceService.CreateEvent(Event.EventTypes.Diagnostics, error.EventMessage,
                                location, device);
                        }
                        else if (error.GetType() == typeof(MessageFailure<Device>))
                        {
                            device.Diagnostics.Alert = DiagAlerts.CantCommunicate;
                            device.Diagnostics.ShortDescription = error.UserShortMessage;
                            device.Diagnostics.LongDescription =
                                error.InstallerLongMessageHeader + " " + error.InstallerLongMessage;
                        }
                    }
                }
                catch (Exception e)
                {
                    _persistenceService.CreateExceptionEvent(e, location, "DoCPUCommunicationCheckAsync", device);
                }
            }
        }

        /// <summary>
        /// Runs only on satellite locations and only for CPU devices. It collects the logical
        /// addresses of every Zigbee device on the same network, then clears status bits, updates
        /// device status and sets ack addresses, all using the same 0xFFFF value. Finally it runs
        /// the broadcast ack test with that value as its single address.
        /// </summary>
        private async Task CheckDeviceHealthAsync(Device device)
        {
            if (!LocationRules.HasSatellites(location) || !device.HasCPU)
                return;

            var logicalAddresses = device.Network.ProvisionedZigbeeDevices.Select(d => d.LogicalAddress).ToList();
            try
            {
                await _controller.Broadcast.ClearBroadcastStatusBitsAsync(device, 0xFFFF);
                await _controller.Devices.UpdateDeviceStatusAsync(location, device, null);
                await _controller.Broadcast.SetBroadcastAckAddressesAsync(device, 0xFFFF, logicalAddresses);
            }
            catch (ProvisioningException e)
            {
                var error = e.Errors.FirstOrDefault();
                // Only an exact MessageFailure stops here with CantCommunicate. Other provisioning
                // errors fall through to the ack test, and non-provisioning exceptions propagate
                // up to the run.
                if (error != null && error.GetType() == typeof(MessageFailure<Device>))
                {
                    device.Diagnostics.Alert = DiagAlerts.CantCommunicate;
                    device.Diagnostics.ShortDescription = error.InstallerShortMessage;
                    device.Diagnostics.LongDescription =
                        error.InstallerLongMessageHeader + " " + error.InstallerLongMessage;
                    return;
                }
            }

            // Reached on success, or after a provisioning error other than MessageFailure.
            await CheckBroadcastAckTestAsync(device, new List<ushort> { 0xFFFF }, logicalAddresses);
        }

        /// <summary>
        /// The results string is cleared first, so the previous run's results are gone even if the
        /// test fails. Each address is tested in turn. A MessageFailure sets CantCommunicate and
        /// returns, skipping any remaining addresses, while other exceptions are logged and the
        /// loop continues.
        /// </summary>
        private async Task CheckBroadcastAckTestAsync(Device device, IEnumerable<ushort> addresses, List<ushort> logicalAddresses)
        {
            device.Diagnostics.BroadcastAckResults = "";
            foreach (var address in addresses)
            {
                try
                {
                    await _controller.Diagnostics.RunBroadcastAckTestAsync(device, address, logicalAddresses);
                }
                catch (ProvisioningException e)
                {
                    var error = e.Errors.FirstOrDefault();
                    if (error != null && error.GetType() == typeof(MessageFailure<Device>))
                    {
                        device.Diagnostics.Alert = DiagAlerts.CantCommunicate;
                        device.Diagnostics.ShortDescription = error.InstallerShortMessage;
                        device.Diagnostics.LongDescription =
                            error.InstallerLongMessageHeader + " " + error.InstallerLongMessage;
                        return;
                    }
                }
                catch (Exception e)
                {
                    _persistenceService.CreateExceptionEvent(e, location, "DoBroadcastAckTest");
                }

                // The alert is read after the test, and the PoorConnectivity text is applied
                // whether that alert came from this test or was already set.
                if (device.Diagnostics.Alert == DiagAlerts.PoorConnectivity)
                {
                    var ex = new PoorConnectivity<Device>(device);
                    device.Diagnostics.ShortDescription = ex.UserShortMessage;
                    device.Diagnostics.LongDescription = ex.InstallerLongMessageHeader + " " + ex.InstallerLongMessage;
                }
            }
        }

        /// <summary>
        /// Only Lamp and Satellite devices are checked. An error of exactly type
        /// DeviceInEmergencyMode&lt;Lamp&gt; sets InEmergencyMode, which makes CheckNetworkAsync
        /// skip the rest of this device's chain. There is no general catch, so other exceptions
        /// fail the whole network task.
        /// </summary>
        private async Task CheckEmergencyModeAsync(Device device)
        {
            if (device is Lamp || device is Satellite)
            {
                try
                {
                    await _controller.Diagnostics.UpdateIsInEmergencyModeAsync(device);
                }
                catch (ProvisioningException e)
                {
                    // As in the other checks, zero or several errors lead to a new exception that
                    // escapes to RunDiagnosticsAsync.
                    if (e.Errors.Count() != 1)
                        throw new Exception("Only 1 error should be thrown from DoEmergencyModeCheckAsync");

                    var error = e.Errors.First();
                    if (error.GetType() == typeof(DeviceInEmergencyMode<Lamp>))
                    {
                        device.Diagnostics.Alert = DiagAlerts.InEmergencyMode;
                        device.Diagnostics.ShortDescription = error.UserShortMessage;
                        device.Diagnostics.LongDescription =
                            error.UserLongMessageHeader + " " + error.UserLongMessage;
                        _persistenceService.CreateEvent(Event.EventTypes.Diagnostics,
                            error.EventMessage, location, device);
                    }
                }
            }
        }

        /// <summary>
        /// Called only for Lamp devices. An EmitterVfStatusError is logged as an event, but the
        /// device's alert is left as it is, so later checks in the chain still run.
        /// </summary>
        private async Task CheckEmitterVfAsync(Device device)
        {
            try
            {
                await _controller.Diagnostics.UpdateEmitterVfStatusAsync(device);
            }
            catch (ProvisioningException e)
            {
                if (e.Errors.Count() != 1)
                    throw new Exception("Only 1 error should be throw from DoEmitterVfCheckAsync");

                var error = e.Errors.First();
                if (error is EmitterVfStatusError<Device>)
                {
                    _persistenceService.CreateEvent(Event.EventTypes.Diagnostics, error.EventMessage, location,
                        device);
                }
            }
        }


        /// <summary>
        /// Satellites only. InvalidLineConditions sets LowVoltageDetected with an event. A
        /// MessageFailure is split by the device it names: the satellite itself gives
        /// CantCommunicate, and any other device gives LinearCantCommunicate with an event. Other
        /// exception types are logged.
        /// </summary>
        private async Task CheckBrownoutAsync(Device device)
        {
            if (device is Satellite)
            {
                try
                {
                    await _controller.Diagnostics.UpdateIsBrownedOutAsync(device as Satellite);
                }
                catch (ProvisioningException e)
                {
                    if (e.Errors.Count() != 1)
                        throw new Exception("only 1 error should be thrown from DoBrownoutCheckAsync");

                    var error = e.Errors.First();
                    if (error.GetType() == typeof(InvalidLineConditions<Satellite>))
                    {
                        device.Diagnostics.Alert = DiagAlerts.LowVoltageDetected;
                        device.Diagnostics.ShortDescription = error.UserShortMessage;
                        device.Diagnostics.LongDescription =
                            error.InstallerLongMessageHeader + " " + error.InstallerLongMessage;
                        _persistenceService.CreateEvent(Event.EventTypes.Diagnostics, error.EventMessage, location,
                            device);
                    }
                    else if (error.GetType() == typeof(MessageFailure<Device>))
                    {
                        var errorDev = ((MessageFailure<Device>) error).Device;
                        if (errorDev.DeviceType == DeviceTypes.Satellite)
                        {
                            device.Diagnostics.Alert = DiagAlerts.CantCommunicate;
                            device.Diagnostics.ShortDescription = error.UserShortMessage;
                            device.Diagnostics.LongDescription =
                                error.InstallerLongMessageHeader + " " + error.InstallerLongMessage;
                        }
                        else
                        {
                            // The device named in the error gets its own LinearCantCommunicate
                            // alert, so its Diagnostics changes even though it is not the device
                            // being checked.
                            errorDev.Diagnostics.Alert = DiagAlerts.LinearCantCommunicate;
                            device.Diagnostics.Alert = DiagAlerts.LinearCantCommunicate;
                            device.Diagnostics.ShortDescription = error.InstallerShortMessage;
                            device.Diagnostics.LongDescription =
                                error.InstallerLongMessageHeader + " " + error.InstallerLongMessage;
                            _persistenceService.CreateEvent(Event.EventTypes.Diagnostics, error.EventMessage,
                                location, device);
                        }
                    }
                }
                catch (Exception e)
                {
                    _persistenceService.CreateExceptionEvent(e, location, "DoBrownoutCheckAsync", device);
                }
            }
        }

        /// <summary>
        /// Satellites only; asks the controller to update the satellite's linear count, passing
        /// false as the second argument. SatelliteGphyHwError and LinearCountMismatch each set
        /// their own alert and log an event, and MessageFailure is split by device in the same way
        /// as in CheckBrownoutAsync.
        /// </summary>
        private async Task CheckLinearsAsync(Device device)
        {
            if (device is Satellite)
            {
                try
                {
                    await _controller.Devices.UpdateDeviceLinearCountAsync(device as Satellite, false);
                }
                catch (ProvisioningException e)
                {
                    if (e.Errors.Count() != 1)
                        throw new Exception("only 1 error should be thrown from CheckAttachedLinears");

                    var error = e.Errors.First();
                    // SatelliteGphyHwError and LinearCountMismatch are compared by exact,
                    // non-generic type.
                    if (error.GetType() == typeof(SatelliteGphyHwError))
                    {
                        device.Diagnostics.Alert = DiagAlerts.SatelliteGphyHWError;
                        device.Diagnostics.ShortDescription = error.UserShortMessage;
                        device.Diagnostics.LongDescription =
                            error.InstallerLongMessageHeader + " " + error.InstallerLongMessage;
                        _persistenceService.CreateEvent(Event.EventTypes.Diagnostics, error.EventMessage, location,
                            device);
                    }
                    else if (error.GetType() == typeof(LinearCountMismatch))
                    {
                        device.Diagnostics.Alert = DiagAlerts.WrongNumberOfLinears;
                        device.Diagnostics.ShortDescription = error.InstallerShortMessage;
                        device.Diagnostics.LongDescription =
                            error.InstallerLongMessageHeader + " " + error.InstallerLongMessage;
                        _persistenceService.CreateEvent(Event.EventTypes.Diagnostics,
                            error.EventMessage, location, device);
                    }
                    else if (error is MessageFailure<Device>)
                    {
                        // Matched with is here, so MessageFailure subclasses count too, unlike the
                        // exact type match in CheckBrownoutAsync.
                        var errorDev = ((MessageFailure<Device>) error).Device;
                        if (errorDev.DeviceType == DeviceTypes.Satellite)
                        {
                            device.Diagnostics.Alert = DiagAlerts.CantCommunicate;
                            device.Diagnostics.ShortDescription = error.UserShortMessage;
                            device.Diagnostics.LongDescription =
                                error.InstallerLongMessageHeader + " " + error.InstallerLongMessage;
                        }
                        else
                        {
                            errorDev.Diagnostics.Alert = DiagAlerts.LinearCantCommunicate;
                            device.Diagnostics.Alert = DiagAlerts.LinearCantCommunicate;
                            device.Diagnostics.ShortDescription = error.InstallerShortMessage;
                            device.Diagnostics.LongDescription =
                                error.InstallerLongMessageHeader + " " + error.InstallerLongMessage;
                            _persistenceService.CreateEvent(Event.EventTypes.Diagnostics, error.EventMessage,
                                location, device);
                        }
                    }
                }
                catch (Exception e)
                {
                    _persistenceService.CreateExceptionEvent(e, location, "DoNumberOfLinearsCheckAsync", device);
                }
            }
        }

        /// <summary>
        /// A synchronous satellite check, run after the linear and brownout checks.
        /// BrownoutFirmwareUpdateRequired sets FWUpdateNeeded and logs no event. There is no
        /// general catch, so other exceptions propagate and end the run.
        /// </summary>
        private void CheckFirmwareUpdate(Device device)
        {
            if (device is Satellite)
            {
                try
                {
                    _controller.Diagnostics.CheckBrownoutFirmware(device as Satellite);
                }
                catch (ProvisioningException e)
                {
                    if (e.Errors.Count() != 1)
                        throw new Exception("only 1 error should be thrown from DoBrownoutFirmwareCheck");

                    var error = e.Errors.First();
                    if (error.GetType() == typeof(BrownoutFirmwareUpdateRequired<Device>))
                    {
                        device.Diagnostics.Alert = DiagAlerts.FWUpdateNeeded;
                        device.Diagnostics.ShortDescription = error.UserShortMessage;
                        device.Diagnostics.LongDescription =
                            error.UserLongMessageHeader + " " + error.UserLongMessage;
                    }
                }
            }
        }

        /// <summary>
        /// Runs only for Keypad devices with IsX2 set and a Dimmer. Exact type matches map thermal
        /// cutoff and lock errors to their alerts with events, and MessageFailure to
        /// CantCommunicate. Any other single error leaves the alert as it is and only logs the
        /// device's DimmerFaultCode in an event.
        /// </summary>
        private async Task CheckX2DimmerFaultAsync(Device device)
        {
            if (device is Keypad && ((Keypad) device).IsX2 && ((Keypad) device).Dimmer != null)
            {
                try
                {
                    await _controller.Diagnostics.UpdateX2DimmerFaultCodeAsync(device as Keypad);
                }
                catch (ProvisioningException e)
                {
                    if (e.Errors.Count() != 1)
                        throw new Exception("only 1 error should be thrown from DoX2DimmerFaultCheckAsync");

                    var error = e.Errors.First();

                    if (error.GetType() == typeof(DimmerThermalCutoff<Device>))
                    {
                        device.Diagnostics.Alert = DiagAlerts.DimmerThermalCutoff;
                        device.Diagnostics.ShortDescription = error.UserShortMessage;
                        device.Diagnostics.LongDescription =
                            error.UserLongMessageHeader + " " + error.UserLongMessage;
                        _persistenceService.CreateEvent(Event.EventTypes.Diagnostics, error.EventMessage, location,
                            device);
                    }
                    else if (error.GetType() == typeof(DimmerLockError<Device>))
                    {
                        device.Diagnostics.Alert = DiagAlerts.DimmerLockError;
                        device.Diagnostics.ShortDescription = error.UserShortMessage;
                        device.Diagnostics.LongDescription =
                            error.UserLongMessageHeader + " " + error.UserLongMessage;
                        _persistenceService.CreateEvent(Event.EventTypes.Diagnostics, error.EventMessage, location,
                            device);
                    }
                    else if (error.GetType() == typeof(MessageFailure<Device>))
                    {
                        device.Diagnostics.Alert = DiagAlerts.CantCommunicate;
                        device.Diagnostics.ShortDescription = error.UserShortMessage;
                        device.Diagnostics.LongDescription =
                            error.InstallerLongMessageHeader + " " + error.InstallerLongMessage;
                    }
                    else
                    {
                        // The logged text uses the fault code already stored in the device's
                        // Diagnostics, not a value taken from the error. With serial A1 and code 7
                        // it reads "Dimmer on A1 has reported fault code - 7".
                        string userMsg = "Dimmer on " + device.SerialNumber + " has reported fault code - " +
                                         device.Diagnostics.DimmerFaultCode;
                        _persistenceService.CreateEvent(Event.EventTypes.Diagnostics, userMsg, location, device);
                    }
                }
                catch (Exception e)
                {
                    _persistenceService.CreateExceptionEvent(e, location, "DoX2DimmerFaultCheckAsync", device);
                }
            }
        }

        /// <summary>
        /// Applies the same mapping as CheckX2DimmerFaultAsync to DistributedController devices
        /// that report HasDimmer and have a Dimmer object. This is the last check in each device's
        /// chain.
        /// </summary>
        private async Task CheckDimmerFaultAsync(Device device)
        {
            if ((device is DistributedController) &&
                ((DistributedController) device).HasDimmer &&
                (((DistributedController) device).Dimmer != null))
            {
                try
                {
                    await _controller.Diagnostics.UpdateDimmerFaultCodeAsync(device as DistributedController);
                }
                catch (ProvisioningException e)
                {
                    if (e.Errors.Count() != 1)
                        throw new Exception(
                            "Only 1 error should be thrown from DoDistributedControllerDimmerFaultCheckAsync");

                    var error = e.Errors.First();

                    if (error.GetType() == typeof(DimmerThermalCutoff<Device>))
                    {
                        device.Diagnostics.Alert = DiagAlerts.DimmerThermalCutoff;
                        device.Diagnostics.ShortDescription = error.UserShortMessage;
                        device.Diagnostics.LongDescription =
                            error.UserLongMessageHeader + " " + error.UserLongMessage;
                        _persistenceService.CreateEvent(Event.EventTypes.Diagnostics, error.EventMessage, location,
                            device);
                    }
                    else if (error.GetType() == typeof(DimmerLockError<Device>))
                    {
                        device.Diagnostics.Alert = DiagAlerts.DimmerLockError;
                        device.Diagnostics.ShortDescription = error.UserShortMessage;
                        device.Diagnostics.LongDescription =
                            error.UserLongMessageHeader + " " + error.UserLongMessage;
                        _persistenceService.CreateEvent(Event.EventTypes.Diagnostics, error.EventMessage, location,
                            device);
                    }
                    else if (error.GetType() == typeof(MessageFailure<Device>))
                    {
                        device.Diagnostics.Alert = DiagAlerts.CantCommunicate;
                        device.Diagnostics.ShortDescription = error.UserShortMessage;
                        device.Diagnostics.LongDescription =
                            error.InstallerLongMessageHeader + " " + error.InstallerLongMessage;
                    }
                    else
                    {
                        string userMsg = "Dimmer on " + device.SerialNumber + " has reported fault code - " +
                                         device.Diagnostics.DimmerFaultCode;
                        _persistenceService.CreateEvent(Event.EventTypes.Diagnostics, userMsg, location, device);
                    }
                }
                catch (Exception e)
                {
                    _persistenceService.CreateExceptionEvent(e, location,
                        "DoDistributedControllerDimmerFaultCheckAsync", device);
                }
            }
        }

        /// <summary>Lists the device's result in the results tree, its find-me and alert buttons joined to this screen.</summary>
        private async Task UpdateDeviceAsync(Device device)
        {
            // A new tree item is built on each call, parented to the root node. RefreshAsync
            // finishes before the node is added, so the item is complete when the tree first shows
            // it.
            var item = new DiagnosticsTreeItem(_messenger, device, _controller, deviceListViewModel.RootNode);
            await item.RefreshAsync();
            deviceListViewModel.AddNode(item);
            // The handlers are attached after the node is added; they open the find-me and alert
            // modals on this view model.
            item.PublishRequested += OnFindMeRequested;
            item.AlertRaised += HandleOpenDiagAlert;
        }

        /// <summary>
        /// Null or empty input counts as Good. Otherwise the devices are sorted by Connectivity in
        /// descending order and the first is taken, so the result is the highest enum value
        /// present: with values 0, 2 and 1 the result is 2.
        /// </summary>
        private NetworkConnectivity GetOverallConnectivity(IEnumerable<Device> devices)
        {
            if (devices == null || devices.Count() == 0)
                return NetworkConnectivity.Good;
            return devices.OrderByDescending(d => d.Diagnostics.Connectivity).First().Diagnostics.Connectivity;
        }

        private void SetBroadcastAckPending()
        {
            broadcastAckPending = true;
        }

        /// <summary>
        /// Sends a RefreshMessage only if the broadcast ack command was used since the last
        /// ClearMessage, then clears the pending flag in all cases, so several toggles lead to one
        /// refresh.
        /// </summary>
        private void HandleCloseDiagsAlertModal(MessageDefinitions.ClearMessage msg)
        {
            if (broadcastAckPending)
            {
                _messenger.Send(new MessageDefinitions.RefreshMessage());
            }
            broadcastAckPending = false;
        }

        /// <summary>
        /// Each device's InitializeDiagnostics(true) runs before any check reads its alert, so the
        /// alert gates start from whatever state that call leaves.
        /// </summary>
        private void InitializeDiagnostics(IEnumerable<Device> devices)
        {
            foreach (var device in devices)
            {
                device.InitializeDiagnostics(true);
            }
        }

        /// <summary>
        /// Only items whose Item is a DiagnosticsTreeItem open the find-me modal; others are
        /// ignored.
        /// </summary>
        private void OnFindMeRequested(DeviceItemViewModel msg)
        {
            if ((msg.Item is DiagnosticsTreeItem))
            {
                FindMeVM = msg;
                ShowFindMeModal = true;
            }
        }

        private void HandleOpenDiagAlert(DiagnosticsItemViewModel msg)
        {
            // Items without an Item leave the alert modal closed.
            if ((msg.Item == null)) return;
            DiagsAlertVM = msg;
            ShowDiagsAlertModal = true;
        }

        private void ShowLinearsReplaced()
        {
            // A new replacement alert view model is created for each run in which a linear lamp
            // disappeared.
            HandleLinearsReplacedVM = new ReplacementAlertViewModel(_messenger);
            ShowHandleLinearsReplacedModal = true;
        }

        private void CloseWindow(object parm)
        {
            SendCloseWindowMessage();
        }

        private void ExecuteDiagnostics(object parm)
        {
            // The returned task is not awaited, so this returns at once while the run continues;
            // progress and results reach the view through property changes.
            RunDiagnosticsAsync();
        }

        private void ToggleBroadcastAck(object parm)
        {
            // Only marks the toggle as pending; the refresh it leads to is sent when the next
            // ClearMessage arrives.
            SetBroadcastAckPending();
        }
        #endregion
    }
}
