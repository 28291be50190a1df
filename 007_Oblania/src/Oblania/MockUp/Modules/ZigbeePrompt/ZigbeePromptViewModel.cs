/*
 * Drives a prompt for connecting a dongle and updating its firmware, with bindable flags that
 * report connection and update state to the view. StartMonitoringAsync hooks the controller's
 * DriverError and DeviceReset events and the BackgroundWorker's handlers, and StopMonitoring
 * removes them, so the timeout and the update work only between those calls. A disconnect starts a
 * two-minute DispatcherTimer that sets ConnectionFailed unless a reset stops it first.
 * RetryCommand starts the worker, which polls the update status once a second on a background
 * thread while progress and completion come back on the thread that started it.
 */
#region Using

using System.Windows.Input;

using Oblania.Data.Entities;

using System;
using System.ComponentModel;
using System.Windows.Threading;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Services;
using System.Threading.Tasks;

#endregion

namespace Oblania.MockUp.Modules.ZigbeePrompt
{
    /// <summary>
    /// ZigBeePromptViewModel.
    /// </summary>
    public sealed partial class ZigbeePromptViewModel : ViewModelBase, IViewModel
    {
        /* --- Constants --- */

        private const int maxPollCount = 1500;

        private readonly IMessenger messenger;
        private readonly IPersistenceService persistenceService;
        private readonly ICommand retryCommand;
        /// <summary>
        /// Created on the constructing thread, so Tick runs on that thread's dispatcher, where the
        /// bound properties are changed.
        /// </summary>
        private DispatcherTimer connectionTimer;
        private bool isMonitoring;
        private bool connectionFailed;
        private bool isConnectingToDongle;
        private bool isOutOfDate;
        private bool keepPolling;
        private bool hadFirmwareUpgradeFailure;
        private bool isUpdatingFirmware;
        private int firmwareUpdateProgress;

        #region --- Event Handling ---
        /// <summary>
        /// Backing delegate for ConnectionChanged; add and remove swap it without a lock.
        /// </summary>
        private Action connectionChangedHandlers;

        public event Action ConnectionChanged
        {
            // Compare-and-swap loop: Delegate.Combine builds a new delegate from the value read,
            // and CompareExchange stores it only if the field still holds that value; otherwise
            // the value it returns becomes the new base and the combine is retried, so a
            // concurrent subscription is not lost.
            add
            {
                var oldHandler = this.connectionChangedHandlers;
                var assumed = oldHandler;

                do
                {
                    assumed = oldHandler;
                    var newHandler = (Action)Delegate.Combine(assumed, value);

                    oldHandler = System.Threading.Interlocked.CompareExchange(ref connectionChangedHandlers, newHandler, assumed);
                } while (oldHandler != assumed);
            }

            // Same retry loop with Delegate.Remove; removing a handler that is not subscribed
            // yields the same list, and the swap succeeds unless another thread changed the field
            // in between.
            remove
            {
                var oldHandler = this.connectionChangedHandlers;
                var assumed = oldHandler;

                do
                {
                    assumed = oldHandler;
                    var newHandler = (Action)Delegate.Remove(assumed, value);

                    oldHandler = System.Threading.Interlocked.CompareExchange<Action>(ref this.connectionChangedHandlers, newHandler, assumed);
                } while (oldHandler != assumed);
            }
        }
        #endregion

        /* --- Constructors --- */
        #region --- Constructors ---
        /// <summary>
        /// Initializes a new instance of the <see cref="ZigbeePromptViewModel"/> class. 
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="messageService"></param>
        /// <param name="persistenceService"></param>
        public ZigbeePromptViewModel(ILampGateway controller, IMessenger messageService, IPersistenceService persistenceService)
        {

            this.persistenceService = persistenceService;

            this.messenger = messageService;
            m_controller = controller;
            this.connectionTimer = new DispatcherTimer();
            // RunFirmwareUpdate reads SelectedDevice's Location and Hardware, so it must be set
            // before an update starts, or the worker throws and OnFirmwareUpdateCompleted logs the
            // error.
            this.SelectedDevice = null;

            // Initialize state machine
            this.ConnectionFailed = false;
            this.IsConnectingToDongle = false;
            this.IsOutOfDate = false;
            this.HadFirmwareUpgradeFailure = false;

            // Setup the update thread
            this._doFirmwareUpgrade = new BackgroundWorker { WorkerReportsProgress = true };

            // The worker created above needs WorkerReportsProgress on because RunFirmwareUpdate
            // calls ReportProgress, which throws otherwise; its handlers are attached only in
            // StartMonitoringAsync.
            this.retryCommand = new RelayCommand(this.OnStartFirmwareUpdateRequested);
            // PollDongleAsync loops for as long as this stays true; CheckFirmwareAsync clears it once it has nothing to send.
            this.keepPolling = true;
        }
        #endregion

        #region Tasks

        /// <summary>
        /// Each call adds all five handlers again, so calling it twice without StopMonitoring in
        /// between runs every handler twice per event. isMonitoring is set through the field, so no
        /// change notification is raised for IsMonitoring. If the controller is already connected
        /// it goes straight to WaitForDongleAsync; otherwise OnDongleConnected does so on the next
        /// reset.
        /// </summary>
        public async Task StartMonitoringAsync()
        {
            this.IsConnectingToDongle = false;
            this.isMonitoring = true;
            this.IsUpdatingFirmware = false;
            this.m_controller.DriverError += OnDongleDisconnected;
            this.m_controller.DeviceReset += OnDongleConnected;
            this._doFirmwareUpgrade.DoWork += RunFirmwareUpdate;
            this._doFirmwareUpgrade.RunWorkerCompleted += OnFirmwareUpdateCompleted;
            this._doFirmwareUpgrade.ProgressChanged += OnFirmwareProgressChanged;

            if (this.m_controller.IsConnected)
            {
                await this.WaitForDongleAsync();
            }
        }

        public async Task InitializeAsync()
        {
        }
        #endregion

        #region Deconstructing
        /// <summary>
        /// Cleanup when we close the window
        /// </summary>
        public void StopMonitoring()
        {
            this.m_controller.DriverError -= OnDongleDisconnected;
            this.m_controller.DeviceReset -= OnDongleConnected;
            this._doFirmwareUpgrade.DoWork -= RunFirmwareUpdate;
            this._doFirmwareUpgrade.RunWorkerCompleted -= OnFirmwareUpdateCompleted;
            this._doFirmwareUpgrade.ProgressChanged -= OnFirmwareProgressChanged;

            // Stopping the timer keeps a pending timeout from setting ConnectionFailed after
            // monitoring ends.
            this.connectionTimer.Stop();

            this.isMonitoring = false;
        }
        #endregion

        #region Timeout and message receipt

        /// <summary>
        /// A reset during monitoring cancels the pending disconnect timeout, clears
        /// ConnectionFailed and goes on to WaitForDongleAsync; resets outside monitoring are
        /// ignored.
        /// </summary>
        private async void OnDongleConnected(object sender, DongleEventArgs e)
        {

            if (this.isMonitoring)
            {
                this.connectionTimer.Stop();
                // Clear time out error
                this.ConnectionFailed = false;
                await this.WaitForDongleAsync();
            }
        }

        /// <summary>
        /// The TimeSpan is 0 days, 0 hours, 2 minutes, 0 seconds, giving the dongle two minutes to
        /// come back before OnConnectionTimeout reports a failure.
        /// </summary>
        private void OnDongleDisconnected(object sender, DongleEventArgs e)
        {

            if (this.isMonitoring)
            {
                this.IsConnectingToDongle = true;
                this.connectionTimer.Interval = new TimeSpan(0, 0, 2, 0);
                this.connectionTimer.Tick += this.OnConnectionTimeout;
                this.connectionTimer.Start();
            }
        }

        /// <summary>
        /// Stops the timer and unsubscribes itself so a disconnect leads to one timeout, then
        /// records a driver timeout event through the persistence service.
        /// </summary>
        private void OnConnectionTimeout(object sender, EventArgs e)
        {
            this.connectionTimer.Stop();
            this.connectionTimer.Tick -= this.OnConnectionTimeout;
            this.ConnectionFailed = true;

            this.persistenceService.CreateEvent(Event.EventTypes.Exception, "USB Driver Timeout");
        }
        #endregion

        #region Main Worker Functions

        /// <summary>
        /// The flags are reset on every request, but the worker is started only when idle, because
        /// RunWorkerAsync throws InvalidOperationException on a busy BackgroundWorker; a retry
        /// during an update therefore only clears HadFirmwareUpgradeFailure.
        /// </summary>
        private void BeginFirmwareUpdate()
        {
            //  Start the update thread
            this.IsUpdatingFirmware = true;
            this.HadFirmwareUpgradeFailure = false;
            if (!this._doFirmwareUpgrade.IsBusy)
            {
                this._doFirmwareUpgrade.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Raised on the thread that started the worker once RunFirmwareUpdate returns or throws.
        /// </summary>
        private async void OnFirmwareUpdateCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.HadFirmwareUpgradeFailure = false;
            // Order matters: reading e.Result after an error or cancellation rethrows instead of
            // returning, so Cancelled and Error are checked first.
            if (!e.Cancelled && e.Error == null && (bool)e.Result)
            {
                // Succeeded
                await this.WaitForDongleAsync();
            }
            else
            {
                if (e.Error != null)
                {
                    var errorMessage = $"Exception in _doFirmwareUpgrade_DoWork: {e.Error}";
                    this.persistenceService.CreateEvent(Event.EventTypes.Exception, errorMessage);
                }
                // A failure without an exception, such as a false Result, sets the same two flags
                // but writes no event.
                this.IsUpdatingFirmware = true;
                this.HadFirmwareUpgradeFailure = true;
            }
        }

        /// <summary>
        /// Runs on a BackgroundWorker thread, so it sets no bound property directly; progress
        /// reaches the view only through ReportProgress.
        /// </summary>
        private void RunFirmwareUpdate(object sender, DoWorkEventArgs e)
        {
            var timeout = this.SelectedDevice.Location.FirmwareUpgradeTimeout;
            DongleSession convert = new DongleSession();                
            this.m_controller.ResetElapsedTimer(ref convert.UInt64);

            const int updateFrequencySeconds = 32;
            var updateStatus = this.m_controller.UpgradeDeviceFirmware(new DongleSession { UInt64 = 0 },
                System.IO.Path.Combine(this.persistenceService.FirmwarePath, this.SelectedDevice.Hardware.FirmwareFileName),
                timeout, 0, updateFrequencySeconds);

            // Polls once a second for at most maxPollCount passes, 1500 × 1 s, roughly 25 minutes,
            // whatever timeout was passed to the controller; if the status is still incomplete
            // then, Result is false and the completion handler takes the failure path.
            var failsafe = 0;
            while (!updateStatus.IsComplete && failsafe < maxPollCount)
            {
                // BackgroundWorker passes itself as the sender of DoWork; if the sender is
                // anything else, the update ends with Result taken from IsCompleteWithTimeout.
                BackgroundWorker workerThread = sender as BackgroundWorker;
                if (null == workerThread)
                {
                    this.persistenceService.CreateEvent(Event.EventTypes.Exception, "Failed to initialize background worker for FW upgrade. Aborted.");
                    e.Result = updateStatus.IsCompleteWithTimeout;
                    return;
                }
                workerThread.ReportProgress(updateStatus.ProgressPercentage, null);
                System.Threading.Thread.Sleep(1000);
                ++failsafe;
            }
            // failsafe counts passes, so the logged seconds leave out time spent outside the sleep
            // and are 0 when the status was complete at the first check.
            AppLog.Instance.WriteLine("Total time for firmware update: {0} seconds.", failsafe);
            e.Result = updateStatus.IsComplete;
        }

        /// <summary>
        /// ProgressChanged arrives on the thread that started the worker, so the bound property is
        /// set there.
        /// </summary>
        private void OnFirmwareProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.FirmwareUpdateProgress = e.ProgressPercentage;
        }
        #endregion

        #region Commands
        private void OnStartFirmwareUpdateRequested(object param)
        {
            this.BeginFirmwareUpdate();
        }

        #endregion

        /// <summary>
        /// Checks the flag every 100 ms, so the returned task ends within about 100 ms of
        /// keepPolling turning false.
        /// </summary>
        public async Task PollDongleAsync()
        {
            while (this.keepPolling)
            {
                await Task.Delay(100);
            }
        }

        #region Properties

        public ICommand RetryCommand
        {
            get { return this.retryCommand; }
        }

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value is unchanged;
        /// the properties below follow the same pattern.
        /// </summary>
        public bool IsMonitoring
        {
            get { return this.isMonitoring; }
            set
            {
                this.isMonitoring = value;
                this.RaisePropertyChanged(() => IsMonitoring);
            }
        }

        public bool HadFirmwareUpgradeFailure
        {
            get { return this.hadFirmwareUpgradeFailure; }
            set
            {
                this.hadFirmwareUpgradeFailure = value;
                this.RaisePropertyChanged(() => HadFirmwareUpgradeFailure);
            }
        }

        public bool IsUpdatingFirmware
        {
            get { return this.isUpdatingFirmware; }
            set
            {

                this.isUpdatingFirmware = value;
                this.RaisePropertyChanged(() => this.IsUpdatingFirmware);
            }
        }

        public int FirmwareUpdateProgress
        {
            get { return this.firmwareUpdateProgress; }
            set
            {
                this.firmwareUpdateProgress = value;
                this.RaisePropertyChanged(() => this.FirmwareUpdateProgress);
            }
        }

        public bool IsOutOfDate
        {
            get { return this.isOutOfDate; }
            set
            {
                this.isOutOfDate = value;
                this.RaisePropertyChanged(() => this.IsOutOfDate);
            }
        }

        public bool IsConnectingToDongle
        {
            get { return this.isConnectingToDongle; }
            set
            {
                this.isConnectingToDongle = value;
                this.RaisePropertyChanged(() => this.IsConnectingToDongle);
            }
        }
        #endregion

        public bool ConnectionFailed
        {
            get { return this.connectionFailed; }
            set
            {
                this.connectionFailed = value;
                this.RaisePropertyChanged(() => this.ConnectionFailed);
            }
        }
    }
}
