/*
 * Sets up and tears down the installation detail view model. The constructor stores its services,
 * the user and the location, resets every status flag, runs data migrations on the location, binds
 * the commands to handlers and captures the current dispatcher. Deactivate undoes activation work,
 * guarded by the isBusy flag: it detaches multipan and publish events, stops polling, deactivates
 * child view models and unregisters messenger handlers. Cleanup runs Deactivate before child and
 * base cleanup. The helpers decide whether device control can be reached, build the export dialog,
 * and pick NotifyCompleted or NotifyLocationSelected when leaving, based on the sync and warning
 * flags.
 */
using System;
using System.Linq;
using System.Windows.Threading;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.Data.Services.Helpers;
using Microsoft.Win32;

namespace Oblania.MockUp.Modules.InstallationDetail
{

    public partial class InstallationDetailModuleViewModel : ViewModelBase, IInstallationDetailCommands, IViewModel
    {
        #region Properties & Fields - Public

        /// <summary>
        /// The setter raises HasError's change notification on every assignment, even when the
        /// value is unchanged.
        /// </summary>
        public bool HasError
        {
            get
            {
                return hasError;
            }
            set
            {
                hasError = value;
                RaisePropertyChanged(() => HasError);
            }
        }

        /// <summary>
        /// Like HasError, this raises its notification on every set.
        /// </summary>
        public bool HasSuccess
        {
            get
            {
                return hasSuccess;
            }
            set
            {
                hasSuccess = value;
                RaisePropertyChanged(() => HasSuccess);
            }
        }

        #endregion



        #region Properties & Fields - Non-Public

        /// <summary>
        /// Reads the ForceRemoteConnection environment variable on each access. A missing variable,
        /// or text that bool.TryParse rejects such as "yes" or "1", gives false. "true" in any
        /// letter case gives true.
        /// </summary>
        private bool IsRemoteConnectionForced
        {
            get
            {
                bool result = false;
                string stringValue = Environment.GetEnvironmentVariable("ForceRemoteConnection");

                if (stringValue != null && bool.TryParse(stringValue, out result))
                {
                    return result;
                }

                return result;
            }
        }

        #endregion



        #region Constructors

        /// <summary>
        /// All fields keep their defaults here: no services, location, commands or dispatcher are
        /// set.
        /// </summary>
        public InstallationDetailModuleViewModel()
            : base()
        {
        }

        /// <summary>
        /// The location is stored before DataMigrationHelper runs on it. The dispatcher is captured
        /// last, from the thread that constructs the view model.
        /// </summary>
        public InstallationDetailModuleViewModel(
            ApplicationService applicationService,
            IMessenger messenger, 
            IDialogService2 dialogService, 
            ConnectionOpenerBase connectionOpener,
            Location installation, 
            IPersistenceService persistenceService,
            int index,
            User currentUser)
        {

            // Because isBusy starts false, a Deactivate call before activation does nothing and
            // never touches multipanSupport or publishViewModel.
            isBusy = false;

            this.applicationService = applicationService;

            this.persistenceService = persistenceService;

            user = currentUser;
                
            // The dialog service is kept in navigationService and the connection opener in
            // dialogService; the rest of the class reaches them through these field names.
            navigationService = dialogService;

            this.dialogService = connectionOpener;

            selectedIndex = index;

            ZigbeeDongleDisconnected = false;

            HadErrorSettingUpDemo = false;
            HadSuccessSettingUpDemo = false;
            IsTestingGroup = false;

            OutOfSyncWithNetworkConnection = false;
            OutOfSyncWithoutNetworkConnection = false;
            SyncConfirmationError = false;
            SyncRequired = false;

            // These assignments go through the property setters, so each one raises its change
            // notification.
            HasError = false;
            HasSuccess = false;

            ErrorText = "";

            PromptReplaceDevice = false;
            IsReplacingDevice = false;
            RequireReplaceRetry = false;
            IsReplaceSuccessful = false;

            // The integration warning is shown for any compatibility type other than OblaniaOnly.
            DisplayIntegrationWarning = (installation.CompatibilityType != LocationMetaData.CompatibilityTypes.OblaniaOnly);

            // The view model starts in the connecting state; nothing in this file sets it back to
            // false.
            IsConnecting = true;

            this.messenger = messenger;
            location = installation;

            // Migrations run once per construction, on the same Location instance the view model
            // then reads.
            DataMigrationHelper.RunNecessaryMigrations(location);

            #region Command Creation

            // Each command wraps one handler. Only replaceDeviceCommand and settingsToggleCommand
            // get a second delegate, so they are enabled only while CanExecuteRefresh or
            // CanSaveCommand returns true.
            exportCsvCommand = new RelayCommand(HandleRefreshCommand);
            promptReplaceDeviceCommand = new RelayCommand(HandleShowReplacePrompt);
            replaceDeviceCommand = new RelayCommand(HandleConfirmReplace, CanExecuteRefresh);
            cancelReplaceDeviceCommand = new RelayCommand(HandleBeginReplace);
            leaveReplaceDeviceCommand = new RelayCommand(HandleProcessRetry);
            goBackToInstallationRoot = new RelayCommand(HandleRetryCommand);
            promptInstallationDeleteCommand = new RelayCommand(HandleSwitchCommand);
            openSupportCommand = new RelayCommand(HandleDongleCommand);
            promptUpdateInProgressOkCommand = new RelayCommand(HandleLoadCommand);
            settingsToggleCommand = new RelayCommand(HandleSaveCommand, CanSaveCommand);
            promptChangeChannelCommand = new RelayCommand(HandleBeginChannelChange);
            cancelChangeChannelCommand = new RelayCommand(HandleHideChannelPrompts);
            changeChannelCommand = new RelayCommand(HandleSwitchChannel);
            promptConvertToSecureCommand = new RelayCommand(HandleBeginChannelUpdating);
            convertToSecureCommand = new RelayCommand(HandleApplyChannel);
            okDemoCommand = new RelayCommand(HandleOpenPage);
            continueAnywayCommand = new RelayCommand(HandleClosePage);
            retrySyncConfirmationCommand = new RelayCommand(HandleResetPage);
            convertSecureCommandField = new RelayCommand(OnRefreshDevicesRequested);
            promptFileWriteErrorOkCommand = new RelayCommand(OnRefreshNetworksRequested);
            openOnlineSupportCommand = new RelayCommand(OnSyncRequested);
            changeRemoteAccessCommand = new RelayCommand(OnReleaseRequested);
            proceedWithIntegrationCommand = new RelayCommand(OnUnassignRequested);
            // These lambdas ignore the command parameter and call the navigation method directly.
            GoToOrganizationCommand = new RelayCommand(o => ShowOrganization());
            GoToDeviceSettingsCommand = new RelayCommand(o => ShowSettings());
            GoToLampControlCommand = new RelayCommand(o => ShowLampControl());

            #endregion Command Creation

            // Set the dispatcher
            dispatcher = Dispatcher.CurrentDispatcher;
        }

        #endregion

        #region Methods - Public

        /// <summary>
        /// Does the teardown only while isBusy is true. Clearing isBusy at the end makes a second
        /// call, such as the one from Cleanup after an earlier deactivation, a no-op.
        /// </summary>
        public void Deactivate()
        {
            if (isBusy)
            {
                IsOutOfRangeOfInstallation = false;

                // If we are not a multipan installation, unsubscribe from our error and disconnected events
                if (!location.IsMultipanCapable)
                {
                    // The same handler is removed from both DongleRemoved and DongleDisconnected,
                    // so it must match the delegate that was attached to each event.
                    multipanSupport.DongleRemoved -= OnDongleDisconnected;
                    multipanSupport.DongleDisconnected -= OnDongleDisconnected;
                    multipanSupport.Connecting -= OnConnecting;
                }

                // Detached whatever the multipan capability, so publishViewModel must already
                // exist whenever isBusy is true.
                publishViewModel.ReplaceResultReceived -= HandlePublish;

                // Shutdown runs for both multipan and non-multipan installations.
                StopPolling();

                DeactivateChildViewModels();

                // Unregister events in the messenger instance
                UnregisterMessages();

                // Reset only after every unsubscribe step has run; an exception earlier leaves
                // isBusy true.
                isBusy = false;
            }
        }

        /// <summary>
        /// Deactivation comes first so that events and messages are detached before child view
        /// models are cleaned up and the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            Deactivate();
            CleanupChildViewModels();
            base.Cleanup();
        }

        public void StopPolling()
        {
            multipanSupport.ShutDown();
        }

        /// <summary>
        /// Sets the publishing flag and puts publishViewModel into write mode, then sends it in a
        /// ViewModelMessage for a listener to show.
        /// </summary>
        public void BeginPublish()
        {
            IsPublishing = true;
            publishViewModel.EnterWriteMode("Publishing");
            messenger.Send(new MessageDefinitions.ViewModelMessage() { ViewModel = publishViewModel });
        }

        /// <summary>
        /// Clears the publishing flag and returns ChannelSelection to PublishStatus.Unknown, ready
        /// for the next publish.
        /// </summary>
        public void EndPublish()
        {
            IsPublishing = false;
            ChannelSelection = PublishStatus.Unknown;
        }

        #endregion

        #region Methods - Non-Public

        private void RegisterMessages()
        {
            // Each message type is paired with one handler; UnregisterMessages must remove the
            // same pairs with the same delegates.
            messenger.Register<MessageDefinitions.StopMessage>(this, HandleFirmwareEvent);
            messenger.Register<MessageDefinitions.PauseMessage>(this, StartTesting);
            messenger.Register<MessageDefinitions.ResumeMessage>(this, StopTesting);
            messenger.Register<MessageDefinitions.SidebarModeMessage>(this, SetSidebarMode);
            messenger.Register<MessageDefinitions.LightContentMessage>(this, HandleUnusedEventA);
            messenger.Register<MessageDefinitions.NotificationMessage>(this, HandleUnusedEventB);
            messenger.Register<MessageDefinitions.ContentTargetSelectedMessage>(this, RemoveGroupTargets);
            messenger.Register<MessageDefinitions.ExceptionMessage>(this, HandleExceptionEvent);
        }

        private void UnregisterMessages()
        {
            // Each Unregister mirrors a Register above, or RefreshAsync's LocationChangedMessage, with
            // the same handler. A handler added to one list but not the other stays subscribed
            // after deactivation.
            messenger.Unregister<MessageDefinitions.StopMessage>(this, HandleFirmwareEvent);
            messenger.Unregister<MessageDefinitions.PauseMessage>(this, StartTesting);
            messenger.Unregister<MessageDefinitions.ResumeMessage>(this, StopTesting);
            messenger.Unregister<MessageDefinitions.SidebarModeMessage>(this, SetSidebarMode);
            messenger.Unregister<MessageDefinitions.LightContentMessage>(this, HandleUnusedEventA);
            messenger.Unregister<MessageDefinitions.NotificationMessage>(this, HandleUnusedEventB);
            messenger.Unregister<MessageDefinitions.ContentTargetSelectedMessage>(this, RemoveGroupTargets);
            messenger.Unregister<MessageDefinitions.ExceptionMessage>(this, HandleExceptionEvent);
            messenger.Unregister<MessageDefinitions.LocationChangedMessage>(this, ReleaseDevice);
        }

        private void HideIntegrationWarning()
        {
            DisplayIntegrationWarning = false;
        }

        /// <summary>
        /// Builds a save dialog with the title as the file name and the Documents folder as the
        /// start folder. For example, a title "North/East" becomes "North East".
        /// </summary>
        private SaveFileDialog CreateExportDialog(string extension)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.FileName = location.Title.Replace("/", " ");
            // The default extension stays ".dat" whatever extension is passed in; the filter is
            // the only part that uses the argument.
            dialog.DefaultExt = ".dat";
            // For ".csv" the filter reads "Oblania documents (.csv)|*.csv".
            dialog.Filter = "Oblania documents (" + extension + ")|*" + extension;
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

            return dialog;
        }

        private void CheckFirmwarePropagation()
        {
            // Only the first propagator entry is checked. An empty collection gives null, and the
            // prompt is then left unchanged.
            var model = location.FirmwarePropagatorInfo.FirstOrDefault();

            if (model != null && model.IsRunning)
            {
                PromptUpdateInProgress = true;
            }
        }

        /// <summary>
        /// Resets the detection of the demo failing
        /// </summary>
        private void ClearErrorFlag()
        {
            HadErrorSettingUpDemo = false;
        }

        /// <summary>
        /// Unlike ClearErrorFlag, this also clears the success flag.
        /// </summary>
        private void ClearErrorAndSuccessFlags()
        {
            HadErrorSettingUpDemo = false;
            HadSuccessSettingUpDemo = false;
        }

        private void ToggleRemoteAccess()
        {
            // Flips the backing field, not the IsShowingSettings property, so the only
            // notifications raised are the two below.
            isShowingSettings = !isShowingSettings;

            RaisePropertyChanged(() => ChangeRemoteAccessCommandText);
            RaisePropertyChanged(() => SupportsRemoteAccess);
        }

        private bool CanToggleRemoteAccess()
        {
            // Toggling is blocked while a secure conversion is running or the organization view
            // model is provisioning.
            return !isConvertingToSecure && !_organizationViewModel.IsProvisioning;
        }

        private bool CanExecuteAlways()
        {
            return true;
        }

        private bool IsLocationReady()
        {
            return LocationRules.IsFirmwareCurrent(location);
        }

        /// <summary>
        /// Returns false and sets CanGoToDeviceControl to false when firmware is out of date. If
        /// firmware is current, it sets CanGoToDeviceControl to true, then returns false while
        /// provisioning or when nothing can be controlled.
        /// </summary>
        private bool EvaluateDeviceControlAccess()
        {
            if (!LocationRules.IsFirmwareCurrent(location))
            {
                CanGoToDeviceControl = false;

                // Collects the required version for each device type so the check below can pick
                // which message to show.
                string[] requiredVersions = new string[]
                {
                    location.RequiredLampFwVersion,
                    location.RequiredLinearFwVersion,
                    location.RequiredKeypadFwVersion,
                    location.RequiredSatelliteFwVersion,
                    location.RequiredDistributedControllerFwVersion,
                    location.RequiredHubFwVersion
                };

                // If every entry passes MatchesRequiredLampFirmware, a single-version message is
                // shown; otherwise each device type's requirement is listed.
                if (requiredVersions.All(MatchesRequiredLampFirmware))
                {
                    CannotGoToDeviceControlReason = "All provisioned devices must have at least firmware version " + location.RequiredLampFwVersion + " or greater to continue programming this installation." + Environment.NewLine
                        + "We have detected at least one device does not meet this requirement. Please use Oblania Tech Tool to firmware update your devices.";
                }
                else
                {
                    CannotGoToDeviceControlReason = "Required Firmware Versions: " + Environment.NewLine
                        + "Lamps: " + location.RequiredLampFwVersion + Environment.NewLine
                        + "Linear: " + location.RequiredLinearFwVersion + Environment.NewLine
                        + "Keypads: " + location.RequiredKeypadFwVersion + Environment.NewLine
                        + "N3s: " + location.RequiredSatelliteFwVersion + Environment.NewLine
                        + "N2s: " + location.RequiredDistributedControllerFwVersion + Environment.NewLine
                        + "N4s: " + location.RequiredHubFwVersion + Environment.NewLine
                        + "We have detected at least one device does not meet these requirements. Please use Oblania Tech Tool to firmware update your devices.";
                }

                // The provisioning and content checks below are skipped when firmware is not
                // current.
                return false;
            }

            CanGoToDeviceControl = true;

            // Provisioning also hides the settings view through the IsShowingSettings property.
            if (_organizationViewModel.IsProvisioning)
            {
                IsShowingSettings = false;
                return false;
            }

            // Returns false only when there are no groups, no DMX fixtures on provisioned
            // satellites, no usable satellite control, and no keypad with third-party IO. For
            // example, zero groups and zero fixtures, one ready satellite with satellite control
            // supported gives true.
            if (!location.Groups.Any())
            {
                if (!DmxFixtureFinder.FlattenFixtures(location.Satellites.Where(IsSatelliteProvisioned).ToList()).Any())
                {
                    // Satellite control counts only when at least one satellite is ready and the
                    // location supports satellite control.
                    if (!location.Satellites.Where(IsSatelliteReady).Any() || !LocationRules.SupportsSatelliteControl(location))
                    {
                        if (!location.Keypads.Where(IsKeypadProvisionedWithThirdPartyIO).Any())
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Runs when the view is left, as OnPromptDismissed shows. Any out-of-sync flag is first
        /// logged as a timestamp event.
        /// </summary>
        private void UpdateSyncState()
        {
            if (OutOfSyncWithNetworkConnection || OutOfSyncWithoutNetworkConnection)
            {
                persistenceService.CreateEvent(Event.EventTypes.TimeStamp, "Timestamp mismatch - Left the installation", location, null);
            }

            // Any pending warning, sync problem, required sync-down or required software upgrade
            // sends NotifyCompleted instead of NotifyLocationSelected.
            if (DisplayIntegrationWarning
                || OutOfSyncWithNetworkConnection
                || OutOfSyncWithoutNetworkConnection
                || SyncConfirmationError
                || location.SyncStatus == LocationSyncStatus.SyncDownRequired
                || location.SoftwareUpgradeRequired)
            {
                NotifyCompleted();
                return;
            }

            NotifyLocationSelected();
        }

        /// <summary>
        /// Clears the update prompt first, then runs the leave logic in UpdateSyncState.
        /// </summary>
        private void OnPromptDismissed()
        {
            PromptUpdateInProgress = false;
            UpdateSyncState();
        }

        private void ShowUpdatePrompt()
        {
            PromptUpdateInProgress = true;
        }

        #endregion
    }
}
