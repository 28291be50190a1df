/*
 * Backs an installation's home screen: it sorts the location's groups into pending and published
 * entry lists, tracks whether installation is in progress and whether any devices exist, and shows
 * lamp diagnostics gathered in the background. StartDiagnosticsAsync launches a worker that loops
 * forever but blocks on m_PollGate, so lamps are queried only between Start, which loads the
 * groups and opens the gate when IsInstalling is true, and Stop, which closes it. Each polling
 * pass requests status from the provisioned lamps, writes the readings into one log per lamp and
 * hands the set to OnLampLogsUpdated, which recomputes the min, max and average statistics. The
 * refresh command only raises Changed for whoever hosts this view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;

using Oblania.Controller.Response;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.LampControl;
using Oblania.Sync;

namespace Oblania.MockUp.Modules.InstallationDetail {
    public sealed partial class InstallationHomeViewModel : ViewModelBase, IInstallationDetailHost {
        /// <summary>
        /// Guards Start and Stop against repeated calls; Start also rechecks it after its await.
        /// </summary>
        private bool m_IsActive;
        /// <summary>
        /// Read by the worker between lamps; clearing it in Stop ends the current pass after the
        /// lamp being queried.
        /// </summary>
        private bool m_ShouldPoll;
        /// <summary>
        /// Created unsignaled, so the diagnostics worker blocks until Start sets it; Stop resets it
        /// so the worker halts at its next WaitOne.
        /// </summary>
        private ManualResetEvent m_PollGate;
        private ObservableCollection<GroupEntryViewModel> m_PublishedEntries;
        private ObservableCollection<GroupEntryViewModel> m_PendingEntries;

        private readonly ICommand m_RefreshCommand;
        private readonly IMessenger m_Messenger;
        private readonly Location m_Location;
        private readonly Network m_Network;
        private bool m_IsInstalling;
        private bool m_HasDevices;
        private readonly IDialogService2 m_DialogService;
        private readonly ILampGateway m_LampGateway;
        private BackgroundWorker m_LogWorker;

        private FirmwareRelease m_FirmwareUpdate;
        private double m_MinTemperature;
        private double m_MaxTemperature;
        private double m_AverageTemperature;
        private int m_MinUsageHours;
        private int m_MaxUsageHours;
        private double m_AverageUsageHours;
        private double m_MinOnTime;
        private double m_MaxOnTime;
        private double m_AvgOnTime;
        private string m_LastDiagnosticsCheck;
        private bool m_HasLogs;

        public event Action Changed;

        public Boolean IsActive {
            get { return m_IsActive; }
        }

        public FirmwareRelease FirmwareUpdate {
            get { return m_FirmwareUpdate; }
            set {
                m_FirmwareUpdate = value;
                RaisePropertyChanged(() => FirmwareUpdate);
            }
        }

        public Double MinTemperature {
            get { return m_MinTemperature; }
            set {
                m_MinTemperature = value;
                RaisePropertyChanged(() => MinTemperature);
            }
        }

        public Double MaxTemperature {
            get { return m_MaxTemperature; }
            set {
                m_MaxTemperature = value;
                RaisePropertyChanged(() => MaxTemperature);
            }
        }

        public Double AverageTemperature {
            get { return m_AverageTemperature; }
            set {
                m_AverageTemperature = value;
                RaisePropertyChanged(() => AverageTemperature);
            }
        }

        public int MinUsageHours {
            get { return m_MinUsageHours; }
            set {
                m_MinUsageHours = value;
                RaisePropertyChanged(() => MinUsageHours);
            }
        }

        public int MaxUsageHours {
            get { return m_MaxUsageHours; }
            set {
                m_MaxUsageHours = value;
                RaisePropertyChanged(() => MaxUsageHours);
            }
        }

        public double AverageUsageHours {
            get { return m_AverageUsageHours; }
            set {
                m_AverageUsageHours = value;
                RaisePropertyChanged(() => AverageUsageHours);
            }
        }

        public double MinOnTime {
            get { return m_MinOnTime; }
            set {
                m_MinOnTime = value;
                RaisePropertyChanged(() => MinOnTime);
            }
        }

        public double MaxOnTime {
            get { return m_MaxOnTime; }
            set {
                m_MaxOnTime = value;
                RaisePropertyChanged(() => MaxOnTime);
            }
        }

        public double AvgOnTime {
            get { return m_AvgOnTime; }
            set {
                m_AvgOnTime = value;
                RaisePropertyChanged(() => AvgOnTime);
            }
        }

        public string LastDiagnositcsCheck {
            get { return m_LastDiagnosticsCheck; }
            set {
                m_LastDiagnosticsCheck = value;
                RaisePropertyChanged(() => LastDiagnositcsCheck);
            }
        }

        public Boolean HasLogs {
            get { return m_HasLogs; }
            set {
                m_HasLogs = value;
                RaisePropertyChanged(() => HasLogs);
            }
        }

        public ObservableCollection<GroupEntryViewModel> PublishedEntries {
            get { return m_PublishedEntries; }
            set {
                m_PublishedEntries = value;
                RaisePropertyChanged(() => PublishedEntries);
            }
        }

        public ObservableCollection<GroupEntryViewModel> PendingEntries {
            get { return m_PendingEntries; }
            set {
                m_PendingEntries = value;
                RaisePropertyChanged(() => PendingEntries);
            }
        }
        
        public Boolean IsInstalling {
            get { return m_IsInstalling; }
            set {
                m_IsInstalling = value;
                // A DisableRequest carrying the new value goes out on every set, even when the
                // value is unchanged, including the set in the constructor.
                m_Messenger.Send(m_IsInstalling ? new MessageDefinitions.DisableRequest(true) : new MessageDefinitions.DisableRequest(false));
                RaisePropertyChanged(() => IsInstalling);
            }
        }
        
        public Boolean HasDevices {
            get { return m_HasDevices; }
            set {
                m_HasDevices = value;
                RaisePropertyChanged(() => HasDevices);
            }
        }
        
        public Location Location {
            get { return m_Location; }
        }
        
        public ICommand RefreshCommand {
            get { return m_RefreshCommand; }
        }
        
        public InstallationHomeViewModel(
            IMessenger messenger,
            IDialogService2 dialogService,
            Location location,
            Network network,
            ILampGateway lampGateway,
            ControlContext context) {
            m_PollGate = new ManualResetEvent(false);

            m_Messenger = messenger;
            m_DialogService = dialogService;
            m_Location = location;
            m_Network = network;
            m_LampGateway = lampGateway;

            m_RefreshCommand = new RelayCommand(OnRefreshCommandExecuted);
            m_PublishedEntries = new ObservableCollection<GroupEntryViewModel>();
            m_PendingEntries = new ObservableCollection<GroupEntryViewModel>();

            // Defaults until LoadGroupEntriesAsync computes the real values from the location.
            IsInstalling = true;
            HasDevices = true;
        }

        /// <summary>
        /// Has no await, so it returns as soon as the worker is started. Each call adds another
        /// worker looping on the same gate.
        /// </summary>
        public async Task StartDiagnosticsAsync() {
            m_LogWorker = new BackgroundWorker();

            m_LogWorker.DoWork += OnUpdateLampLogs;

            m_LogWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Called from the worker thread with one log per lamp that answered, so the property
        /// notifications below are raised on that thread. The worker calls it only with a non-empty
        /// set.
        /// </summary>
        private void OnLampLogsUpdated(IEnumerable<LampLog> set) {
            if (set.Any()) {
                HasLogs = true;
                // Shows the relative time of the newest log by CreatedAt.
                LastDiagnositcsCheck = set.OrderByDescending(log => log.CreatedAt).First().ToRelativeTime();
            } else {
                HasLogs = false;
                LastDiagnositcsCheck = "Never";
            }

            // Ptat readings are shifted down by 50 before display, e.g. a reading of 75 shows as
            // 25; the results are rounded to two decimals.
            var minTemp = set.Min(x => x.Ptat) - 50d;
            var maxTemp = set.Max(x => x.Ptat) - 50d;
            var avgTemp = set.Average(x => x.Ptat) - 50d;

            MinTemperature = Math.Round(minTemp, 2);
            MaxTemperature = Math.Round(maxTemp, 2);

            var minOnTime = set.Min(x => x.CumulativeWattHours);
            var maxOnTime = set.Max(x => x.CumulativeWattHours);
            var avgOnTime = set.Average(x => x.CumulativeWattHours);

            // Integer division by 3600 drops the remainder, e.g. 7199 gives 1, whereas the average
            // further down is a double and keeps its fraction.
            MinUsageHours = minOnTime / 60 / 60;
            MaxUsageHours = maxOnTime / 60 / 60;

            var minPowerOnTime = set.Min(x => x.CumulativeOnTime);
            var maxPowerOnTime = set.Max(x => x.CumulativeOnTime);
            var avgPowerOnTime = set.Average(x => x.CumulativeOnTime);

            // Dividing by float constants keeps the fraction, e.g. 5400 becomes 1.5 before
            // rounding to two places.
            MinOnTime = Math.Round(minPowerOnTime / 60f / 60f, 2);
            MaxOnTime = Math.Round(maxPowerOnTime / 60f / 60f, 2);

            AverageTemperature = Math.Round(avgTemp, 2);
            AverageUsageHours = Math.Round(avgOnTime / 60 / 60, 2);
            AvgOnTime = Math.Round(avgPowerOnTime / 60d / 60d, 2);
        }

        /// <summary>
        /// Never returns; WaitOne parks the loop whenever the gate is reset, and the empty catch
        /// swallows any failure from a lamp request or the statistics update so the next pass still
        /// runs.
        /// </summary>
        private void OnUpdateLampLogs(Object sender, DoWorkEventArgs e) {
            while (true) {
                m_PollGate.WaitOne();

                try {
                    var entries = new HashSet<LampLog>();

                    foreach (var lamp in m_Location.Lamps.Where(x => x.IsProvisioned)) {
                        // Each lamp is queried synchronously in turn, with a 50 ms pause after
                        // each reply or timeout before the next request.
                        var status = m_LampGateway.RequestStatus(AddressFactory.FromDevice(lamp));
                        status.WaitForComplete();

                        Thread.Sleep(50);

                        if (status.ResponseReceived) {
                            // A lamp keeps a single reused log: its first entry is overwritten
                            // with fresh readings, and a new log is created and attached only when
                            // the lamp has none; lamps without a response contribute nothing to
                            // the pass.
                            if (lamp.Logs.Any()) {
                                var existing = lamp.Logs.FirstOrDefault();
                                if (existing == null) continue;

                                existing.Lamp = lamp;
                                existing.Location = m_Location;
                                existing.Intensity = 0;
                                existing.WhiteLevel = 0;
                                existing.ChromaticityX = 0;
                                existing.ChromaticityY = 0;
                                existing.IsOn = 0;
                                existing.Vb = 0;
                                existing.Ptat = status.Response.Ptat;
                                existing.PowerCycleCount = status.Response.PowerCycleCount;
                                existing.CumulativeOnTime = (int)status.Response.CumulativeOnTime;
                                existing.CumulativeWattHours = 0;

                                entries.Add(existing);
                            } else {
                                var newLog = new LampLog {
                                    Lamp = lamp,
                                    Location = m_Location,
                                    Intensity = 0,
                                    WhiteLevel = 0,
                                    ChromaticityX = 0,
                                    ChromaticityY = 0,
                                    IsOn = 0,
                                    Vb = 0,
                                    Ptat = status.Response.Ptat,
                                    PowerCycleCount = status.Response.PowerCycleCount,
                                    CumulativeOnTime = (int)status.Response.CumulativeOnTime,
                                    CumulativeWattHours = 0
                                };

                                lamp.Logs.Add(newLog);
                                entries.Add(newLog);
                            }
                        }

                        // Checked after each lamp so Stop ends the pass early; the partial set
                        // collected so far is still published.
                        if (!m_ShouldPoll) break;
                    }

                    // The 60-second pause follows only a pass with data; when no lamp responded
                    // the loop goes straight back to the gate and, if it is still open, polls
                    // again at once.
                    if (entries.Count != 0) {
                        OnLampLogsUpdated(entries);
                        Thread.Sleep(60000);
                    }
                } catch { }
            }
        }

        private void OnToggleInstallation() {
            // Copying the delegate first means a subscriber removed on another thread between the
            // null check and the call cannot cause a null invocation.
            var handler = Changed;

            if (handler != null) {
                handler();
            }
        }

        private void OnToggleInstallationViewModel() {
            OnToggleInstallation();
        }

        /// <summary>
        /// async void, so callers cannot await it; load failures are caught here and sent through
        /// the messenger. After a failed load m_IsActive stays true, so Stop must run before Start
        /// does anything again.
        /// </summary>
        public async void Start() {
            if (m_IsActive) return;
            m_IsActive = true;

            // Awaited, so the IsInstalling check below sees the value set by this load. A failed
            // load is reported and opens no polling.
            try {
                await LoadGroupEntriesAsync();
            } catch (Exception ex) {
                m_Messenger.Send(new MessageDefinitions.ExceptionMessage { Error = ex });
                return;
            }
            // Stop may have run during the await; in that case the gate is left closed.
            if (!m_IsActive) return;

            // Polling opens only when some group has emitters; otherwise the worker stays blocked.
            if (IsInstalling) {
                m_PollGate.Set();
            }

            m_ShouldPoll = true;
        }

        /// <summary>
        /// A worker inside its 60-second sleep finishes that sleep before blocking on the reset
        /// gate.
        /// </summary>
        public void Stop() {
            if (!m_IsActive) return;

            m_ShouldPoll = false;
            m_PollGate.Reset();
            m_IsActive = false;
        }

        /// <summary>
        /// Groups are processed in LogicalAddress order and their entry view models are created one
        /// after another through the dialog service.
        /// </summary>
        public async Task LoadGroupEntriesAsync() {
            var grEntries = new ObservableCollection<GroupEntryViewModel>();
            var customEntries = new ObservableCollection<GroupEntryViewModel>();
            var hasEntries = false;

            foreach (var group in m_Location.Groups.OrderBy(x => x.LogicalAddress)) {
                if (group.Emitters.Count() > 0) hasEntries = true;
                var groupEntryViewModel = await m_DialogService.CreateGroupEntryAsync(group, true);

                // A group with no default light content and a zero default chromaticity X counts
                // as pending; any other group goes to the published list.
                if (group.DefaultLightContent == null && group.DefaultChromaticityX == 0) {
                    grEntries.Add(groupEntryViewModel);
                } else {
                    customEntries.Add(groupEntryViewModel);
                }
            }

            // Installing means at least one group has emitters; without that, provisioned
            // satellites or keypads still count as devices.
            IsInstalling = hasEntries;
            if (IsInstalling) {
                HasDevices = true;
            } else {
                if (m_Location.Satellites.Where(x => x.IsProvisioned).Count() > 0 ||
                    m_Location.Keypads.Where(x => x.IsProvisioned).Count() > 0) {
                    HasDevices = true;
                } else {
                    HasDevices = false;
                }
            }

            // Both lists are replaced whole after the loop, so the view gets each finished list in
            // a single change notification.
            PendingEntries = grEntries;
            PublishedEntries = customEntries;
        }

        /// <summary>
        /// Only raises Changed; nothing is reloaded here.
        /// </summary>
        private void OnRefreshCommandExecuted(object parameter) {
            OnToggleInstallationViewModel();
        }
    }
}
