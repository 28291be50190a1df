/*
 * Drives the main window: it picks which module (log-in, sync or installation list) fills
 * CurrentViewModel, shows modal content that arrives over the messenger, and runs a background
 * update check through updater.exe. InitializeAsync must run after construction. It loads the
 * stored user, builds the three modules through the factory, subscribes to their events and to
 * messenger messages, and then picks the first screen. Events raised by the sync module send
 * control back to the installation list or to a chosen location. During shutdown those events
 * decide between closing and flagging pending changes. The flags shuttingDown, syncRetryPending
 * and logOutInProgress carry state from a request to the later sync event that answers it.
 */
using System;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.InstallationDetail;
using Oblania.MockUp.Modules.InstallationRoot;
using Oblania.MockUp.Modules.LogIn;
using Oblania.MockUp.Modules.Syncing;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;

public partial class InstallationSyncViewModel : ViewModelBase, IViewModel
{
    /// <summary>
    /// Holds the last location opened through SelectLocationAsync.
    /// </summary>
    LocationMetaData currentLocation;
    readonly IPersistenceService persistenceService;
    readonly IMessenger messenger;
    readonly IDialogService2 moduleFactory;
    readonly ApplicationService applicationService;
    LogInModuleViewModel logInModule;
    InstallationRootModuleViewModel installationRootModule;
    OblaniaSyncViewModel syncModule;
    /// <summary>
    /// Set once by ShutdownAsync after any leave confirmation, so a repeated exit command returns
    /// early.
    /// </summary>
    bool shutdownRequested;
    User currentUser;
    /// <summary>
    /// Set by ShutdownAsync only when a location is open; OnInstallationSyncRequested and
    /// OnSyncExitAsync read it to end in closing rather than returning to the list.
    /// </summary>
    bool shuttingDown;
    /// <summary>
    /// Set when activating a location item starts a sync; OnLocationSyncFinished clears it and
    /// returns to the list instead of opening the location.
    /// </summary>
    bool syncRetryPending;
    /// <summary>
    /// Set by CheckForUpdate when the updater reports an update; once true, ScheduleUpdateCheck
    /// starts no more checks, and OnSyncCompletedAsync copies it into ShowUpdateBanner.
    /// </summary>
    bool updateAvailable;
    /// <summary>
    /// Ticks hourly at ApplicationIdle priority. It is started only after a check finds no update,
    /// and each tick runs ScheduleUpdateCheck, which stops it again before checking.
    /// </summary>
    readonly System.Windows.Threading.DispatcherTimer updateCheckTimer;

    bool closingWithoutNet;
    /// <summary>
    /// Set to true by MarkClosedWithPendingChanges, which takes the place of shutting down;
    /// FinishExitingCommand then completes the exit.
    /// </summary>
    public bool IsClosingWithoutInternet
    {
        get { return closingWithoutNet; }
        set
        {
            closingWithoutNet = value;
            RaisePropertyChanged(() => IsClosingWithoutInternet);
        }
    }

    bool modalOpen;
    /// <summary>
    /// Set separately from ModalContent by OpenModal, HideModal and the dialog callbacks, so the
    /// overlay flag and its content are changed independently.
    /// </summary>
    public bool IsModal
    {
        get { return modalOpen; }
        set
        {
            modalOpen = value;
            RaisePropertyChanged(() => IsModal);
        }
    }

    bool oblaniaSyncActive;
    /// <summary>
    /// True while the sync module is shown; CheckForUpdate reads it to hold back the update banner,
    /// which OnSyncCompletedAsync shows later.
    /// </summary>
    public bool OblaniaSyncInProgress
    {
        get { return oblaniaSyncActive; }
        set
        {
            oblaniaSyncActive = value;
            RaisePropertyChanged(() => OblaniaSyncInProgress);
        }
    }

    bool updateBannerVisible;
    public bool ShowUpdateBanner
    {
        get { return updateBannerVisible; }
        set
        {
            updateBannerVisible = value;
            RaisePropertyChanged(() => ShowUpdateBanner);
        }
    }

    bool noInternetBannerVisible;
    public bool ShowNoInternetBanner
    {
        get { return noInternetBannerVisible; }
        set
        {
            noInternetBannerVisible = value;
            RaisePropertyChanged(() => ShowNoInternetBanner);
        }
    }


    ViewModelBase currentContent;
    /// <summary>
    /// Raises a change only when the reference differs, so assigning the module already shown sends
    /// no notification.
    /// </summary>
    public ViewModelBase CurrentViewModel
    {
        get
        {
            return currentContent;
        }
        set
        {
            if (currentContent != value)
            {
                currentContent = value;
                RaisePropertyChanged(() => CurrentViewModel);
            }
        }
    }

    ViewModelBase modalPanel;
    public ViewModelBase ModalContent
    {
        get { return modalPanel; }
        set
        {
            modalPanel = value;
            RaisePropertyChanged(() => ModalContent);
        }
    }

    #region commands

    bool logOutInProgress;
    /// <summary>
    /// OnLogOutRequested writes the backing field directly, and LogOutAsync raises the notification
    /// afterwards.
    /// </summary>
    public bool IsLoggingOut
    {
        get { return logOutInProgress; }
        set
        {
            logOutInProgress = value;
            RaisePropertyChanged(() => IsLoggingOut);
        }
    }

    System.Windows.Input.ICommand upgradeCommand;
    public System.Windows.Input.ICommand UpgradeApplicationCommand { get { return upgradeCommand; } }

    System.Windows.Input.ICommand dismissUpdateCommand;
    public System.Windows.Input.ICommand DismissUpdateCommand { get { return dismissUpdateCommand; } }

    System.Windows.Input.ICommand exitCommand;
    public System.Windows.Input.ICommand ExitApplicationCommand { get { return exitCommand; } }

    System.Windows.Input.ICommand reCheckCommand;
    public System.Windows.Input.ICommand ReCheckInternetCommand { get { return reCheckCommand; } }

    System.Windows.Input.ICommand dismissNoInternetCommand;
    public System.Windows.Input.ICommand DismissNoInternetBannerCommand { get { return dismissNoInternetCommand; } }

    System.Windows.Input.ICommand finishExitCommand;
    public System.Windows.Input.ICommand FinishExitingCommand { get { return finishExitCommand; } }

    #endregion

    #region Construction / Install

    public InstallationSyncViewModel(IMessenger messenger, IDialogService2 moduleFactory, ApplicationService applicationService, IPersistenceService persistenceService)
    {
        updateCheckTimer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.ApplicationIdle);

        // The arguments are days, hours, minutes and seconds, so the interval is one hour.
        updateCheckTimer.Interval = new TimeSpan(0, 1, 0, 0);

        this.persistenceService = persistenceService;
        this.messenger = messenger;
        this.moduleFactory = moduleFactory;
        this.applicationService = applicationService;

        // Only this command exists after construction; the other commands and the modules stay
        // null until InitializeAsync runs.
        upgradeCommand = new RelayCommand(p => LaunchUpdater());

        // The confirmation and error dialogs a screen awaits are this window's modal content from the start.
        messenger.Register<ConfirmationMessages.ShowDialogMessage>(this, m => ShowModalContent(new MessageDefinitions.ViewModelMessage { ViewModel = m.ViewModel }));
        // Closing a confirmation dialog clears both the content and the overlay flag.
        messenger.Register<ConfirmationMessages.CloseDialogMessage>(this, m => { ModalContent = null; IsModal = false; });

        // The first update check starts at construction, before InitializeAsync subscribes the
        // timer's Tick handler.
        ScheduleUpdateCheck();
    }

    /// <summary>
    /// Order matters: user load and version bookkeeping, then the modules, commands and messenger
    /// registrations, then the first screen, and last the timer Tick hook.
    /// </summary>
    public async Task InitializeAsync()
    {
        // The entry assembly's version string is compared with the one stored on the user.
        string appVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();

        var userResult = await persistenceService.LoadCurrentUserAsync();
        if (userResult.Status == PersistenceStatus.Successful)
        {
            currentUser = userResult.Item;
        }
        else
        {
            currentUser = null;
        }

        // Only when the stored version differs is the user saved, blocking on Wait, and a
        // SoftwareUpgrade event logged, so each new version is recorded once per stored user.
        if (currentUser != null && currentUser.CurrentWindowsAppVersion != appVersion)
        {
            currentUser.CurrentWindowsAppVersion = appVersion;
            persistenceService.SaveUserAsync(currentUser).Wait();
            persistenceService.CreateEvent(Event.EventTypes.SoftwareUpgrade, appVersion, null, null);
        }

        // ApplicationOpened is logged only when a user could be loaded.
        if (currentUser != null)
            persistenceService.CreateEvent(Event.EventTypes.ApplicationOpened, $"Design Studio, {Environment.MachineName}", null, null);

        // Choosing an installation starts a metadata sync, activating an item may re-sync it, a
        // tree refresh syncs every listed item, and closing a location uploads or saves it.
        installationRootModule = await moduleFactory.CreateInstallationRootModuleAsync(this.persistenceService);
        installationRootModule.InstallationChosen += SyncLocationAsync;
        installationRootModule.LocationItemActivated += OnSyncLocationRequested;
        installationRootModule.TreeViewRefreshed += OnSyncTreeRequested;
        installationRootModule.LocationClosed += OnInstallationSyncRequested;
        logInModule = await moduleFactory.CreateLogInModuleAsync();
        logInModule.UserAuthenticated += OnUserLoggedIn;
        // Sync outcomes come back through the four events below and decide the next screen.
        syncModule = await moduleFactory.CreateSyncAsync(this.messenger);
        syncModule.SyncCompleted += OnSyncCompletedAsync;
        syncModule.MetaDataSynced += OnLocationSyncFinished;
        syncModule.LocationSyncCompleted += OnSyncExitAsync;
        syncModule.LocationsSynced += OnSyncCanceled;

        ShowNoInternetBanner = false;
        ShowUpdateBanner = false;
        IsLoggingOut = false;

        dismissUpdateCommand = new RelayCommand(p => DismissUpdateBanner());
        exitCommand = new RelayCommand(p => ShutdownAsync());
        reCheckCommand = new RelayCommand(p => RetryInternetCheck());
        dismissNoInternetCommand = new RelayCommand(p => DismissNoInternetBanner());
        finishExitCommand = new RelayCommand(p => CloseApplication());

        // Most of these messages drive the modal overlay; LocationMessage marks a location for
        // upload, and ActiveChangedMessage starts a logout.
        messenger.Register<MessageDefinitions.CallbackMessage>(this, ShowModalDialog);
        messenger.Register<MessageDefinitions.ViewModelMessage>(this, ShowModalContent);
        messenger.Register<MessageDefinitions.FlagMessage>(this, CloseModal);
        messenger.Register<MessageDefinitions.RefreshMessage>(this, OpenModal);
        messenger.Register<MessageDefinitions.ResetMessage>(this, HideModal);
        messenger.Register<MessageDefinitions.LocationMessage>(this, MarkLocationForSync);
        messenger.Register<MessageDefinitions.ActiveChangedMessage>(this, OnLogOutRequested);

        // In release builds with internet, a user without an access token goes to log-in and
        // anyone else syncs first; debug builds or offline starts open the installation list
        // directly.
        if (AppFlags.IsRelease && applicationService.IsInternetAvailable(false))
        {
            if (currentUser == null || currentUser.AccessToken == null)
            {
                ShowLogIn();
            }
            else
            {
                ShowSyncModule();
            }
        }
        else
        {
            ShowInstallationAsync();
        }

        updateCheckTimer.Tick += OnUpdateTimerTick;
    }

    private void OnUpdateTimerTick(object sender, EventArgs e)
    {
        ScheduleUpdateCheck();
    }

    #endregion

    #region Commands

    /// <summary>
    /// Logs ApplicationClosed with the machine name, then asks the WPF application to shut down.
    /// </summary>
    void CloseApplication()
    {
        persistenceService.CreateEvent(Event.EventTypes.ApplicationClosed, Environment.MachineName, null, null);
        System.Windows.Application.Current.Shutdown();
        ScheduleUpdateCheck();
    }

    /// <summary>
    /// With an open location the user must first confirm leaving, and declining aborts. The
    /// confirmation happens before the shutdownRequested guard, so it can be asked again.
    /// </summary>
    private async void ShutdownAsync()
    {
        Location location = null;
        if (installationRootModule.ActiveLocation != null)
        {
            location = installationRootModule.ActiveLocation;
            if (!await installationRootModule.ConfirmLeaveAsync(location))
                return;
        }

        if (shutdownRequested)
            return;

        shutdownRequested = true;
        // Reaches CloseModal, which clears any overlay before shutdown proceeds.
        messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());

        try
        {
            if (installationRootModule != null && installationRootModule.CurrentViewModel != null && installationRootModule.CurrentViewModel is InstallationDetailModuleViewModel)
            {
                (installationRootModule.CurrentViewModel as InstallationDetailModuleViewModel).StopPolling();
            }

            // An open location goes through the normal close path with shuttingDown set, so its
            // upload or save ends in closing or in the pending-changes state.
            if (location != null)
            {
                shuttingDown = true;
                OnInstallationSyncRequested(location);
            }
            else
            {
                // With no open location, the app stays open in the closing-without-internet state
                // when HasUnsyncedLocationsAsync reports true.
                bool result = await HasUnsyncedLocationsAsync();
                if (result)
                {
                    MarkClosedWithPendingChanges();
                }
                else
                {
                    CloseApplication();
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception is logged and the application is closed anyway.
            persistenceService.CreateExceptionEvent(ex, null, "Failure on shut down : ", null);
            CloseApplication();
        }
    }

    private void MarkClosedWithPendingChanges()
    {
        // Records the event and raises the flag instead of shutting down.
        persistenceService.CreateEvent(Event.EventTypes.ClosedWithPendingChanges, Environment.MachineName, null, null);
        IsClosingWithoutInternet = true;
    }

    /// <summary>
    /// Sleeps the current thread.
    /// </summary>
    /// <param name="milliSeconds"></param>
    void Pause(int milliSeconds)
    {
        System.Threading.Thread.Sleep(milliSeconds);
    }

    void MarkLocationForSync(MessageDefinitions.LocationMessage m)
    {
        // A message without a location is ignored; otherwise the location is marked SyncUpNeeded
        // and saved without awaiting.
        if (m.Location != null)
        {
            m.Location.SyncStatus = LocationSyncStatus.SyncUpNeeded;
            persistenceService.SaveLocationAsync(m.Location, true);
        }
    }

    void OnLogOutRequested(MessageDefinitions.ActiveChangedMessage m)
    {
        // The flag stays set when Active is true, so that OnSyncCompletedAsync runs the logout
        // once the sync finishes; when Active is false the logout runs at once.
        logOutInProgress = true;

        if (m.Active)
        {
            ShowSyncModule();
            return;
        }

        LogOutAsync();
    }

    /// <summary>
    /// On success the installation list is detached and the log-in module is shown on its
    /// create-account view. On failure an Exception event is logged and an error dialog is sent
    /// over the messenger, which ShowModalContent displays.
    /// </summary>
    async Task LogOutAsync()
    {
        RaisePropertyChanged(() => IsLoggingOut);

        var logoutResult = await persistenceService.LogoutUserAsync();
        bool logoutSucceeded = true;
        if (logoutResult.Status != PersistenceStatus.Successful)
        {
            logoutSucceeded = false;
            persistenceService.CreateEvent(Event.EventTypes.Exception, "Logout did not complete successfully", null, null);
        }

        if (logoutSucceeded)
        {
            IsLoggingOut = false;
            installationRootModule.DetachInstallationList();
            logInModule.SwitchToCreateAccount();
            CurrentViewModel = logInModule;
        }
        else
        {
            IsLoggingOut = false;
            var showContentMessage = new MessageDefinitions.ViewModelMessage {
                ViewModel = await moduleFactory.CreateGeneralErrorAsync("Failed to Log Out", "Something unexpected happened when trying to log out of your account.", "Make sure no other programs are accessing files in your Oblania folder and try again. If this problem continues please contact Oblania Support.") };
            messenger.Send<MessageDefinitions.ViewModelMessage>(showContentMessage);
        }
    }

    void ShowModalDialog(MessageDefinitions.CallbackMessage message)
    {
        CommandTarget target = message.Target;
        // Both callbacks run the sender's own callback first and then drop the overlay flag;
        // ModalContent is left as it is.
        target.SuccessCallback = () =>
        {
            if (message.Success != null)
                message.Success();
            IsModal = false;
        };
        target.FailureCallback = () =>
        {
            if (message.Failure != null)
                message.Failure();
            IsModal = false;
        };
        ModalContent = target.GetViewModel();
        IsModal = true;
    }

    void ShowModalContent(MessageDefinitions.ViewModelMessage msg)
    {
        ModalContent = msg.ViewModel;
        IsModal = true;
    }

    void CloseModal(MessageDefinitions.FlagMessage msg)
    {
        ModalContent = null;
        IsModal = false;

        var windows = System.Windows.Application.Current.Windows;
        // When the message's Flag is set and more than one window is open, the window at index 1
        // of Application.Windows is brought forward.
        if (windows.Count > 1 && msg.Flag)
            windows[1].Activate();
    }

    void OpenModal(MessageDefinitions.RefreshMessage msg)
    {
        IsModal = true;
    }

    void HideModal(MessageDefinitions.ResetMessage msg)
    {
        IsModal = false;
    }

    /// <summary>
    /// Tell updater.exe to run and check for updates.
    /// </summary>
    void LaunchUpdater()
    {
        // Starts updater.exe with /checknow and does not wait for it.
        var info = new System.Diagnostics.ProcessStartInfo("updater.exe", "/checknow");
        System.Diagnostics.Process.Start(info);
    }

    void DismissUpdateBanner()
    {
        ShowUpdateBanner = false;
    }

    void RetryInternetCheck()
    {
        ShowNoInternetBanner = false;
        // The wait cursor covers the check called with true, which blocks the UI thread; both
        // outcomes reset the cursor.
        System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
        if (applicationService.IsInternetAvailable(true))
        {
            System.Windows.Input.Mouse.OverrideCursor = null;
            ShowNoInternetBanner = false;

            // When online, the routing matches startup but without the release-build check.
            if (currentUser == null || currentUser.AccessToken == null)
            {
                ShowLogIn();
            }
            else
            {
                ShowSyncModule();
            }
        }
        else
        {
            System.Windows.Input.Mouse.OverrideCursor = null;
            ShowNoInternetBanner = true;
        }
    }

    void DismissNoInternetBanner()
    {
        ShowNoInternetBanner = false;
    }

    #endregion

    #region Control Flow

    private void ShowLogIn()
    {
        CurrentViewModel = logInModule;
        logInModule.SwitchToCreateAccount();
    }

    /// <summary>
    /// Going offline only adds the banner, and the list is still shown; as async void, callers
    /// continue before the list finishes loading.
    /// </summary>
    async void ShowInstallationAsync()
    {
        if (!applicationService.IsInternetAvailable(false))
            ShowNoInternetBanner = true;

        CurrentViewModel = installationRootModule;

        await installationRootModule.LoadInstallationListAsync();
    }

    async void SelectLocationAsync(LocationMetaData location)
    {
        currentLocation = location;
        CurrentViewModel = installationRootModule;
        await installationRootModule.OpenInstallationAsync(currentLocation);
    }

    /// <summary>
    /// Hides the update banner while syncing; OnSyncCompletedAsync restores it from
    /// updateAvailable.
    /// </summary>
    private void ShowSyncModule()
    {
        ShowUpdateBanner = false;
        OblaniaSyncInProgress = true;
        CurrentViewModel = syncModule;
        syncModule.StartSync();
    }

    /// <summary>
    /// Stops the timer and, if no update is known yet, runs CheckForUpdate on a task; only
    /// exceptions thrown by StartNew itself are caught here.
    /// </summary>
    void ScheduleUpdateCheck()
    {
        updateCheckTimer.Stop();
        if (!updateAvailable)
        {
            try
            {
                Task.Factory.StartNew(CheckForUpdate);
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// When online, the metadata sync answers through OnLocationSyncFinished, which opens the
    /// location because syncRetryPending is unset; offline, the location opens directly.
    /// </summary>
    async void SyncLocationAsync(LocationMetaData location)
    {
        ShowNoInternetBanner = false;
        if (applicationService.IsInternetAvailable(false))
        {
            OblaniaSyncInProgress = true;
            CurrentViewModel = syncModule;
            syncModule.SyncMetaData(location);
        }
        else
        {
            SelectLocationAsync(location);
        }
    }

    private void OnSyncLocationRequested(LocationMetaData metaData)
    {
        if (applicationService.IsInternetAvailable(false))
        {
            syncRetryPending = true;
            CurrentViewModel = syncModule;
            // A location with sync disabled gets its status updated rather than a metadata sync.
            if (metaData.SyncStatus == LocationSyncStatus.SyncDisabled)
            {
                syncModule.UpdateLocationSyncStatus(metaData);
            }
            else
            {
                syncModule.SyncMetaData(metaData);
            }
            return;
        }

        ShowInstallationAsync();
    }

    private void OnSyncTreeRequested(FilterableTreeViewModel filteredTreeViewInstallations)
    {
        if (applicationService.IsInternetAvailable(false))
        {
            // Sets the field directly, so no change notification is raised for
            // OblaniaSyncInProgress here.
            oblaniaSyncActive = true;
            CurrentViewModel = syncModule;
            // Syncs the children of the tree's root node, passing 0 as the second argument;
            // completion arrives through SyncCompleted.
            syncModule.SyncLocationItems(filteredTreeViewInstallations.RootNode.Children, 0);
            return;
        }

        ShowInstallationAsync();
    }

    private void OnInstallationSyncRequested(Location manuallyDeliveredEditedLocation)
    {
        // Online, and with a status that is neither SyncDisabled nor SyncDownRequired: mark the
        // location for upload, flush its discovered devices, save it while blocking, then upload
        // it; the answer comes through OnSyncExitAsync.
        if (applicationService.IsInternetAvailable(false) &&
            manuallyDeliveredEditedLocation.SyncStatus != LocationSyncStatus.SyncDisabled &&
            manuallyDeliveredEditedLocation.SyncStatus != LocationSyncStatus.SyncDownRequired)
        {
            manuallyDeliveredEditedLocation.SyncStatus = LocationSyncStatus.SyncUpNeeded;
            manuallyDeliveredEditedLocation.FlushDiscoveredDevices();
            persistenceService.SaveLocationAsync(manuallyDeliveredEditedLocation, true).Wait();

            OblaniaSyncInProgress = true;
            CurrentViewModel = syncModule;
            syncModule.UploadLocation(manuallyDeliveredEditedLocation);
            return;
        }

        // Offline or excluded: every status except SyncDisabled, SyncDownRequired and the enum's
        // default value is turned into SyncUpNeeded before saving.
        if (manuallyDeliveredEditedLocation.SyncStatus != LocationSyncStatus.SyncDisabled &&
            manuallyDeliveredEditedLocation.SyncStatus != LocationSyncStatus.SyncDownRequired &&
            manuallyDeliveredEditedLocation.SyncStatus != default(LocationSyncStatus))
        {
            manuallyDeliveredEditedLocation.SyncStatus = LocationSyncStatus.SyncUpNeeded;
        }

        manuallyDeliveredEditedLocation.FlushDiscoveredDevices();
        persistenceService.SaveLocationAsync(manuallyDeliveredEditedLocation, true).Wait();

        // During shutdown, a location still not Synced or SyncDisabled while offline leaves the
        // app in the pending-changes state; any other case closes it.
        if (shuttingDown)
        {
            if (manuallyDeliveredEditedLocation.SyncStatus != LocationSyncStatus.SyncDisabled && manuallyDeliveredEditedLocation.SyncStatus != LocationSyncStatus.Synced &&
                !applicationService.IsInternetAvailable(false))
            {
                MarkClosedWithPendingChanges();
                return;
            }

            CloseApplication();
            return;
        }

        ShowInstallationAsync();
    }

    private async void OnSyncCompletedAsync(bool success)
    {
        OblaniaSyncInProgress = false;

        // The banner held back during sync appears now if a check found an update.
        ShowUpdateBanner = updateAvailable;

        // A logout that was waiting for this sync only goes ahead if every installation synced;
        // otherwise the logout is dropped, and the user is told and returned to the list still
        // signed in.
        if (logOutInProgress)
        {
            if (success)
            {
                LogOutAsync();
            }
            else
            {
                IsLoggingOut = false;
                var errorViewModel = await moduleFactory.CreateGeneralErrorAsync("Unable to Logout", "Not all of your installations have been synced", "Unfortunately not all of your installations could be synced. If this problem continues please contact Oblania Support.");
                await errorViewModel.ConfirmAsync();

                ShowInstallationAsync();
            }
        }
        else
        {
            ShowInstallationAsync();
        }
    }

    /// <summary>
    /// Handles MetaDataSynced: after an item-activation sync it returns to the list; after choosing
    /// an installation it opens that location.
    /// </summary>
    private async void OnLocationSyncFinished(LocationMetaData location)
    {
        OblaniaSyncInProgress = false;
        if (syncRetryPending)
        {
            syncRetryPending = false;
            ShowInstallationAsync();
        }
        else
        {
            SelectLocationAsync(location);
        }
    }

    /// <summary>
    /// Handles LocationsSynced by simply returning to the list.
    /// </summary>
    private void OnSyncCanceled()
    {
        OblaniaSyncInProgress = false;
        ShowInstallationAsync();
    }

    /// <summary>
    /// Handles LocationSyncCompleted. Outside shutdown it returns to the list. During shutdown it
    /// closes only when closeRequested is true and HasUnsyncedLocationsAsync reports false;
    /// otherwise pending changes are flagged.
    /// </summary>
    private async void OnSyncExitAsync(bool closeRequested)
    {
        OblaniaSyncInProgress = false;

        if (!shuttingDown)
        {
            ShowInstallationAsync();
            return;
        }

        if (!closeRequested || await HasUnsyncedLocationsAsync())
        {
            MarkClosedWithPendingChanges();
        }
        else
        {
            CloseApplication();
        }
    }

    /// <summary>
    /// Stores the authenticated user and runs a sync before the list is shown.
    /// </summary>
    private void OnUserLoggedIn(User user)
    {
        currentUser = user;
        ShowSyncModule();
    }

    /// <summary>
    /// Runs on a background task and looks for updater.exe in the current directory. It runs it
    /// with /justcheck and waits at most 60000 ms, that is 60 seconds. Exit code 0 marks an update
    /// as available, shows the banner unless a sync is running, and broadcasts EmptyMessage. A
    /// non-zero exit or a process still running after the wait restarts the hourly timer. A missing
    /// file or a null process leaves the timer stopped.
    /// </summary>
    void CheckForUpdate()
    {
        string updaterPath = System.IO.Path.Combine(Environment.CurrentDirectory, "updater.exe");
        if (System.IO.File.Exists(updaterPath))
        {
            var info = new System.Diagnostics.ProcessStartInfo(updaterPath, "/justcheck");
            var process = System.Diagnostics.Process.Start(info);
            if (process != null)
            {
                process.WaitForExit(60000);
                if (process.HasExited && process.ExitCode == 0)
                {
                    updateAvailable = true;
                    if (!OblaniaSyncInProgress)
                    {
                        ShowUpdateBanner = true;
                    }
                    messenger.Send<MessageDefinitions.EmptyMessage>(new MessageDefinitions.EmptyMessage());
                    return;
                }

                updateCheckTimer.Start();
            }
        }
    }

    #endregion
}

/// <summary>
/// The factory methods the main window builds its modules and dialogs with.
/// </summary>
public partial interface IDialogService2
{
    /// <summary>
    /// Receives the persistence service that the window itself was given.
    /// </summary>
    Task<InstallationRootModuleViewModel> CreateInstallationRootModuleAsync(IPersistenceService persistenceService);
    Task<LogInModuleViewModel> CreateLogInModuleAsync();
    /// <summary>
    /// The sync module is built with the window's messenger.
    /// </summary>
    Task<OblaniaSyncViewModel> CreateSyncAsync(IMessenger messenger);
}
