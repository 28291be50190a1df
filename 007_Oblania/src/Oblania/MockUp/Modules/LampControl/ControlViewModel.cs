/*
 * Drives a control tab that switches among six module view models: lamps, keypads, satellites,
 * time triggers, scene builder and master groups. InitializeAsync creates the modules through the
 * IDialogService2 factory, hooks their events and builds the navigation commands, so it must
 * finish before any command, refresh or Cleanup runs. Each GoTo method returns early if its module
 * is already current, then Cleanup_Modules deactivates every active module, CurrentMode is set and
 * RefreshCurrentModeAsync activates the chosen module. If that module's equipment check fails,
 * RefreshCurrentModeAsync falls back to lamp control. The tab listens for hub cloud messages
 * between RefreshCurrentModeAsync and Unsubscribe or Cleanup, and it can also check hub
 * connections and open diagnostics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.InstallationDetail;
using Oblania.MockUp.Modules.KeypadControl;
using Oblania.MockUp.Modules.MasterGroupControl;
using Oblania.MockUp.Modules.Organization;
using Oblania.MockUp.Modules.SatelliteControl;
using Oblania.MockUp.Modules.SceneBuilderControl;
using Oblania.MockUp.Modules.TimeTriggers;
using Oblania.Data.Entities;
using Oblania.Data.Services;

namespace Oblania.MockUp.Modules.LampControl
{
    /// <summary>
    /// tab which allows control of the installation
    /// </summary>
    public class ControlViewModel : PublishLocationViewModel, IViewModel
    {
        /// <summary>
        /// Initializes a new instance of the ControlViewModel class.
        /// </summary>
        public ControlViewModel(IMessenger messenger, IDialogService2 installationsManager, Location location, AppContext wrapperService, ControlContext compatibilityFactory, InstallationDetailModuleViewModel installationDetailModuleViewModel, IPersistenceService persistenceService) : base(location, messenger, persistenceService, installationDetailModuleViewModel)
        {
            // Only the dependencies are stored here; the module view models stay null until
            // InitializeAsync runs. m_showTopTab is the backing field of IsIntegrationEnabled, so
            // integration starts out enabled.
            m_messenger = messenger;
            m_installationsManager = installationsManager;
            m_compatibilityFactory = compatibilityFactory;
            m_location = location;
            m_wrapperService = wrapperService;
            m_installationDetailModuleViewModel = installationDetailModuleViewModel;
            m_persistenceService = persistenceService;
            m_showTopTab = true;
        }

        public async Task InitializeAsync()
        {
            // The modules are created one after another, each awaited, with the lamp module first
            // because it becomes the initial current module. The selection and editing events of
            // the lamp, keypad, satellite, time trigger and scene modules all feed
            // VisibilityToggle, which keeps only the last flag raised.
            m_lampControlViewModel = await m_installationsManager.CreateLampControlViewModel(m_location, m_wrapperService, m_compatibilityFactory, m_installationDetailModuleViewModel);

            m_lampControlViewModel.SelectionChanged += VisibilityToggle;
            m_keyPadControlViewModel = await m_installationsManager.CreateKeypadsViewModel(m_location, m_compatibilityFactory, m_installationDetailModuleViewModel, m_wrapperService);
            m_keyPadControlViewModel.ItemSelectionChanged += VisibilityToggle;
            m_satellitesControlViewModel = await m_installationsManager.CreateSatellitesViewModel(m_location, m_compatibilityFactory, m_installationDetailModuleViewModel, m_wrapperService);
            m_satellitesControlViewModel.ItemSelectedChanged += VisibilityToggle;
            // Whenever the satellite module's publish text changes, IsIntegrationEnabled is
            // updated to match that module's CanPublish.
            m_satellitesControlViewModel.PublishTextChanged += SyncIntegrationEnabled;
            // The time trigger module is the only module handed this owning view model.
            m_timeTriggerViewModel = await m_installationsManager.CreateTimeTriggerModuleViewModel(m_location, m_compatibilityFactory, this, m_installationDetailModuleViewModel, m_wrapperService, m_persistenceService);
            m_timeTriggerViewModel.EditingEnabledChanged += VisibilityToggle;
            m_sceneViewModel = await m_installationsManager.CreateSceneBuilderControlAsync(m_location, m_wrapperService, m_compatibilityFactory, m_installationDetailModuleViewModel);
            m_sceneViewModel.SelectionChanged += VisibilityToggle;
            m_masterGroupViewModel = await m_installationsManager.CreateMasterGroupControlViewModel(m_location, m_wrapperService);

            // Each predicate gates its button. Lamp control and scene builder need at least one
            // group, keypads need a non-null provisioned device, integration needs a third-party
            // IO device, and time triggers need a CPU device or a satellite cloud installation.
            // Control groups, diagnostics, publish and hub verification have no predicate.
            GoToLampControlCommand = new RelayCommand(obj => { GoToLampControlAsync(); }, obj => ControlGroupsExist());
            GoToKeypadControlCommand = new RelayCommand(obj => { GoToKeypadControlAsync(); }, obj => DoHubsOrRoomsExist());
            GoToIntegrationControlCommand = new RelayCommand(obj => { GoToIntegrationControlAsync(); }, obj => DoesThirdPartyEquipment());
            GoToTimeTriggerControlCommand = new RelayCommand(obj => { GoToTimeTriggerAsync(); }, obj => DoesCircadianEquipmentExist());
            GoToSceneBuilderCommand = new RelayCommand(obj => { GoToSceneBuilderAsync(); }, obj => DoGroupsExist());
            GoToControlGroupsCommand = new RelayCommand(obj => { GoToControlGroupsAsync(); });
            DiagnosticsCommand = new RelayCommand(obj => ExecuteDiagnosticsCommand());
            GlobalPublishCommand = new RelayCommand(obj => PublishLocationAsync());
            VerifyHubsCommand = new RelayCommand(obj => UpdateConnectionState());
            // This sets the current module without calling Activate or registering for hub
            // messages. GoToLampControlAsync will therefore return early until another mode has
            // been chosen, and RefreshCurrentModeAsync must be called to activate the lamp module.
            CurrentDeviceControlViewModel = m_lampControlViewModel;
            CurrentMode = ControlMode.LampControl;
            m_showTopTab = true;
        }

        private void SetControlGroupsVisibility()
        {
            // When CompatibilityType holds its enum default, the tab is shown only if some
            // provisioned hub has TelnetEnabled. Any other compatibility type always shows it.
            bool isVisible = m_location.CompatibilityType == default(LocationMetaData.CompatibilityTypes) ? m_location.ProvisionedHubs.Any(t => t.TelnetEnabled) : true;
            ShowControlGroupsTab = isVisible;
        }

        /// <summary>
        /// Gates the lamp control command. It makes the same check as DoGroupsExist.
        /// </summary>
        private bool ControlGroupsExist()
        {
            return m_location.Groups.Any();
        }

        /// <summary>
        /// Used both by the scene builder command and by RefreshCurrentModeAsync before it
        /// activates the scene module.
        /// </summary>
        private bool DoGroupsExist()
        {
            return m_location.Groups.Any();
        }

        internal async Task GoToLampControlAsync()
        {
            // The guard compares the current module instance, not CurrentMode, so a fallback to
            // lamp control still counts as being on lamp control.
            if (m_currentControlViewModel == m_lampControlViewModel)
                return;

            Cleanup_Modules();
            CurrentMode = ControlMode.LampControl;
            await RefreshCurrentModeAsync();
        }

        private bool DoHubsOrRoomsExist()
        {
            // Returns true as soon as the set holds one non-null entry, whatever kind of device it
            // is.
            HashSet<Device> devicesSet = m_location.ProvisionedDevices;
            bool Hubs_Or_Rooms_exist = devicesSet.Where(t => t != null).Any();
            return Hubs_Or_Rooms_exist;
        }

        internal async Task GoToTimeTriggerAsync()
        {
            if (m_currentControlViewModel == m_timeTriggerViewModel)
                return;

            Cleanup_Modules();
            CurrentMode = ControlMode.TimeTriggerControl;
            await RefreshCurrentModeAsync();
        }


        internal async Task GoToSceneBuilderAsync()
        {
            if (m_currentControlViewModel == m_sceneViewModel)
                return;

            Cleanup_Modules();
            CurrentMode = ControlMode.SceneBuilder;
            await RefreshCurrentModeAsync();
        }

        private bool DoesCircadianEquipmentExist()
        {
            // A satellite cloud installation qualifies without looking at devices. Otherwise at
            // least one provisioned device must report HasCPU.
            if (m_location.Type == InstallationTypes.SatelliteCloudInstallation)
                return true;

            HashSet<Device> devicesSet = m_location.ProvisionedDevices;
            bool OnlyCPUExists = devicesSet.Where(t => t.HasCPU).Any();
            return OnlyCPUExists;
        }

        /// <summary>
        /// Unlike the other GoTo methods this returns void, so its caller cannot await the refresh
        /// or observe its exceptions.
        /// </summary>
        internal async void GoToControlGroupsAsync()
        {
            if (m_currentControlViewModel == m_masterGroupViewModel)
                return;

            Cleanup_Modules();
            CurrentMode = ControlMode.ControlGroups;
            await RefreshCurrentModeAsync();
        }

        /// <summary>
        /// Method to determine whether third party equipment exists
        /// </summary>
        private bool DoesThirdPartyEquipment()
        {
            // True when at least one provisioned device has HasThirdPartyIO.
            // RefreshCurrentModeAsync checks this again before it activates integration mode.
            HashSet<Device> devicesSet = m_location.ProvisionedDevices;
            bool Devices_Flag_Exists = devicesSet.Where(t => t.HasThirdPartyIO).Any();
            return Devices_Flag_Exists;
        }


        internal async Task GoToIntegrationControlAsync()
        {
            if (m_currentControlViewModel == m_satellitesControlViewModel)
                return;

            Cleanup_Modules();
            CurrentMode = ControlMode.IntegrationControl;
            await RefreshCurrentModeAsync();
        }

        private void VisibilityToggle(bool obj)
        {
            // The flag is overwritten by whichever subscribed module raised its event last.
            m_closeEditorOverlayToggle = obj;
        }

        internal void SyncIntegrationEnabled()
        {
            // Keeps the integration publish state in step with the satellite module.
            IsIntegrationEnabled = m_satellitesControlViewModel.CanPublish;
        }


        private void Cleanup_Modules()
        {
            // The lamp and keypad modules report their state through IsActivated, while the
            // others use IsActive.
            if (m_lampControlViewModel.IsActivated)
                m_lampControlViewModel.Deactivate();
            if (m_keyPadControlViewModel.IsActivated)
                m_keyPadControlViewModel.Deactivate();
            if (m_satellitesControlViewModel.IsActive)
                m_satellitesControlViewModel.Deactivate();
            if (m_timeTriggerViewModel.IsActive)
                m_timeTriggerViewModel.Deactivate();
            if (m_sceneViewModel.IsActive)
                m_sceneViewModel.Deactivate();
            // The master group module is not deactivated; only a pending refresh flag is cleared.
            if (m_masterGroupViewModel.IsRefreshPending)
                m_masterGroupViewModel.ClearRefreshPending();
        }

        private void ShowTopTab(MessageDefinitions.SatelliteCloudMessage message)
        {
            // A null message, or one without a Cloud, leaves the tab visibility unchanged.
            if (message != null && message.Cloud != null)
            {
                if (message.Cloud.TelnetEnabled)
                {
                    ShowControlGroupsTab = true;
                }
                else
                {
                    // A hub reporting Telnet disabled does not hide the tab outright. The
                    // visibility is recomputed from the location, so the tab stays visible if
                    // another hub has Telnet enabled or the compatibility type is not the default.
                    SetControlGroupsVisibility();
                }
            }
        }

        /// <summary>
        /// Show keypad controls.
        /// </summary>
        internal async Task GoToKeypadControlAsync()
        {
            if (m_currentControlViewModel == m_keyPadControlViewModel)
                return;

            Cleanup_Modules();
            CurrentMode = ControlMode.KeypadControl;
            await RefreshCurrentModeAsync();
        }

        /// <summary>
        /// Refreshes the entire Tab to the new mode.
        /// </summary>
        public async Task RefreshCurrentModeAsync()
        {
            m_isActive = true;
            // Hub cloud messages are only handled while the tab is active. Unsubscribe and Cleanup
            // remove the registration.
            m_messenger.Register<MessageDefinitions.SatelliteCloudMessage>(this, ShowTopTab);
            // The keypad tab shows for the default compatibility type, or otherwise when at least
            // one provisioned device is a Keypad. The integration tab shows only for OblaniaOnly.
            ShowKeypadTab = m_location.CompatibilityType == default(LocationMetaData.CompatibilityTypes) || m_location.ProvisionedDevices.OfType<Keypad>().Any();
            ShowIntegrationTab = m_location.CompatibilityType == LocationMetaData.CompatibilityTypes.OblaniaOnly;
            SetControlGroupsVisibility();
            // IsIntegrationEnabled is reset to true before the switch, and only integration mode
            // overrides it with CanPublish.
            IsIntegrationEnabled = true;
            UpdateHubConnectionStatus();

            switch (m_currentMode)
            {
                case ControlMode.LampControl:
                    m_lampControlViewModel.Activate();
                    CurrentDeviceControlViewModel = m_lampControlViewModel;
                    break;
                case ControlMode.KeypadControl:
                    // ActivateAsync is not awaited, so the keypad module becomes current before
                    // its activation has finished.
                    m_keyPadControlViewModel.ActivateAsync();
                    CurrentDeviceControlViewModel = m_keyPadControlViewModel;
                    break;
                case ControlMode.IntegrationControl:
                    if (DoesThirdPartyEquipment())
                    {
                        m_satellitesControlViewModel.Activate();
                        IsIntegrationEnabled = m_satellitesControlViewModel.CanPublish;
                        CurrentDeviceControlViewModel = m_satellitesControlViewModel;
                    }
                    else
                    {
                        // The field is set directly, bypassing the CurrentMode setter, so no
                        // change notification is raised for the mode. The recursive call repeats
                        // the whole refresh, including registration and tab visibility, and it
                        // ends because the lamp case has no precondition. For example, choosing
                        // integration with no third-party IO device leaves lamp control active.
                        m_currentMode = ControlMode.LampControl;
                        await RefreshCurrentModeAsync();
                    }
                    break;
                case ControlMode.TimeTriggerControl:
                    if (DoesCircadianEquipmentExist())
                    {
                        m_timeTriggerViewModel.Activate();
                        CurrentDeviceControlViewModel = m_timeTriggerViewModel;
                    }
                    else
                    {
                        // Same fallback as integration mode: when no CPU device exists outside a
                        // satellite cloud installation, the mode reverts to lamp control and the
                        // refresh runs again.
                        m_currentMode = ControlMode.LampControl;
                        await RefreshCurrentModeAsync();
                    }
                    break;
                case ControlMode.SceneBuilder:
                    if (DoGroupsExist())
                    {
                        m_sceneViewModel.Activate();
                        CurrentDeviceControlViewModel = m_sceneViewModel;
                    }
                    else
                    {
                        // Without any group the scene builder cannot open, and the tab falls back
                        // to lamp control.
                        m_currentMode = ControlMode.LampControl;
                        await RefreshCurrentModeAsync();
                    }
                    break;
                case ControlMode.ControlGroups:
                    // RefreshSelectionAsync is not awaited, and the master group module has no
                    // Activate call; switching to it only refreshes its selection.
                    m_masterGroupViewModel.RefreshSelectionAsync();
                    CurrentDeviceControlViewModel = m_masterGroupViewModel;
                    break;
            }
        }

        /// <summary>
        /// Deactivates the modules and stops listening for hub messages
        /// </summary>
        public void Unsubscribe()
        {
            // Modules are deactivated but not cleaned up, and the current module stays assigned,
            // so RefreshCurrentModeAsync can reactivate the tab later.
            Cleanup_Modules();
            m_messenger.Unregister<MessageDefinitions.SatelliteCloudMessage>(this, ShowTopTab);
            m_isActive = false;
        }

        /// <summary>
        /// Cleans up all modules and stops listening for hub messages
        /// </summary>
        public override void Cleanup()
        {
            // Every module must exist, so this may only run after InitializeAsync has completed.
            // The messenger registration is then removed and base cleanup runs.
            m_lampControlViewModel.Cleanup();
            m_keyPadControlViewModel.Cleanup();
            m_satellitesControlViewModel.Cleanup();
            m_timeTriggerViewModel.Cleanup();
            m_sceneViewModel.Cleanup();
            m_masterGroupViewModel.Cleanup();
            m_messenger.Unregister<MessageDefinitions.SatelliteCloudMessage>(this, ShowTopTab);
            base.Cleanup();
        }

        /// <summary>
        /// Set true by RefreshCurrentModeAsync and false only by Unsubscribe. Cleanup leaves it as
        /// it was.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return m_isActive;
            }
        }

        public bool ShowKeypadTab
        {
            get { return m_showsKeypad; }
            set
            {
                // Change notification is raised on every assignment, even when the value is
                // unchanged. The same holds for the other two tab flags.
                m_showsKeypad = value;
                RaisePropertyChanged(() => ShowKeypadTab);
            }
        }

        public bool ShowIntegrationTab
        {
            get { return m_showsIntegration; }
            set
            {
                m_showsIntegration = value;
                RaisePropertyChanged(() => ShowIntegrationTab);
            }
        }

        public bool ShowControlGroupsTab
        {
            get { return m_showsControlGroups; }
            set
            {
                m_showsControlGroups = value;
                RaisePropertyChanged(() => ShowControlGroupsTab);
            }
        }

        public bool HubsUnavailable
        {
            get { return m_hubUnavailable; }
            set
            {
                // Unlike the tab flags, a notification is raised only when the value actually
                // changes.
                if (value != m_hubUnavailable)
                {
                    m_hubUnavailable = value;
                    RaisePropertyChanged(() => HubsUnavailable);
                }
            }
        }

        public ViewModelBase CurrentDeviceControlViewModel
        {
            get { return m_currentControlViewModel; }
            set
            {
                // Notifies only when a different module instance is assigned.
                if (m_currentControlViewModel != value)
                {
                    m_currentControlViewModel = value;
                    RaisePropertyChanged(() => CurrentDeviceControlViewModel);
                }
            }
        }

        public ICommand DiagnosticsCommand { get; private set; }

        public ICommand VerifyHubsCommand { get; private set; }

        public ICommand GoToLampControlCommand { get; private set; }

        public ICommand GoToKeypadControlCommand { get; private set; }

        public ICommand GoToIntegrationControlCommand { get; private set; }

        public ICommand GoToTimeTriggerControlCommand { get; private set; }

        public ICommand GoToSceneBuilderCommand { get; private set; }

        public ICommand GoToControlGroupsCommand { get; private set; }

        public ICommand GlobalPublishCommand { get; private set; }

        /// <summary>
        /// Reads and writes m_showTopTab, which the constructor and InitializeAsync also set to
        /// true.
        /// </summary>
        public bool IsIntegrationEnabled
        {
            get { return m_showTopTab; }
            set
            {
                m_showTopTab = value;
                RaisePropertyChanged(() => IsIntegrationEnabled);
            }
        }

        public ControlMode CurrentMode
        {
            get { return m_currentMode; }
            set
            {
                m_currentMode = value;
                RaisePropertyChanged(() => CurrentMode);
            }
        }

        private async Task UpdateConnectionState()
        {
            // A wait cursor and a wait message stay up while every hub's status is refreshed, and
            // the cursor is cleared only after the error handling.
            Mouse.OverrideCursor = Cursors.Wait;
            WaitMessageViewModel wait = await m_installationsManager.CreateWaitMessageAsync("Please wait...", "Checking the connection to your hubs.");
            m_messenger.Send(new MessageDefinitions.ViewModelMessage() { ViewModel = wait });
            try
            {
                await m_wrapperService.UpdateStatusAsync(true);
            }
            catch (ProvisioningException exc)
            {
                // Each provisioning error is recorded as its own HubCommunicationFailure event for
                // the location. The exception is not rethrown, so the flow carries on.
                foreach (ProvisioningError exce in exc.Errors)
                {
                    m_persistenceService.CreateEvent(Oblania.Data.Entities.Event.EventTypes.HubCommunicationFailure, exce.EventMessage, m_location, null);
                }
            }
            catch (System.Exception e)
            {
                // Any other failure is forwarded to listeners as an ExceptionMessage, and the hub
                // status is still recomputed afterward.
                m_messenger.Send(new MessageDefinitions.ExceptionMessage() { Error = e });
            }

            UpdateHubConnectionStatus();

            m_messenger.Send(new MessageDefinitions.FlagMessage());
            Mouse.OverrideCursor = null;

            MessageDefinitions.ViewModelMessage filterDisplay = new MessageDefinitions.ViewModelMessage();

            // The filtered event view is passed true only when every provisioned hub is connected.
            ViewModelBase controller = await m_installationsManager.FilterEventsAsync(!m_hubUnavailable, m_location, m_wrapperService.DBRod);
            filterDisplay.ViewModel = controller;

            m_messenger.Send(filterDisplay);
        }

        private void UpdateHubConnectionStatus()
        {
            // Only clouds with IsProvisioned true are checked, and one disconnected hub is enough
            // to flag them unavailable. For example, with three provisioned hubs of which two are
            // connected, All returns false and HubsUnavailable becomes true. With no provisioned
            // hubs, All on the empty sequence returns true, so HubsUnavailable is false.
            HubsUnavailable = !m_location.SatelliteClouds.Where(t => t.IsProvisioned == true).All((t) => m_wrapperService.IsHubConnected(t));
        }

        /// <summary>
        /// Do diagnostics command here
        /// </summary>
        private async void ExecuteDiagnosticsCommand()
        {
            // The factory builds the diagnostics view, and it is sent out as a ViewModelMessage
            // for display.
            MessageDefinitions.ViewModelMessage filterDisplay = new MessageDefinitions.ViewModelMessage();
            DiagnosticsViewModel diagnosticsView = await m_installationsManager.CreateDiagnosticsAsync(m_location, m_messenger, m_wrapperService, m_persistenceService);
            filterDisplay.ViewModel = diagnosticsView;
            m_messenger.Send(filterDisplay);
        }

        private IMessenger m_messenger;
        /// <summary>
        /// The factory that creates every module, the wait message, the diagnostics view and the
        /// filtered event views.
        /// </summary>
        private IDialogService2 m_installationsManager;
        private ControlContext m_compatibilityFactory;
        private Location m_location;
        private AppContext m_wrapperService;
        private InstallationDetailModuleViewModel m_installationDetailModuleViewModel;
        private IPersistenceService m_persistenceService;
        private bool m_isActive;
        private bool m_hubUnavailable;
        /// <summary>
        /// Written by VisibilityToggle from module selection and editing events.
        /// </summary>
        private bool m_closeEditorOverlayToggle;
        private bool m_showsKeypad;
        private bool m_showsIntegration;
        private bool m_showsControlGroups;
        /// <summary>
        /// Backing field of IsIntegrationEnabled.
        /// </summary>
        private bool m_showTopTab;
        /// <summary>
        /// Read by the switch in RefreshCurrentModeAsync, and assigned directly when a mode falls
        /// back to lamp control.
        /// </summary>
        private ControlMode m_currentMode;
        /// <summary>
        /// The module currently displayed. Each GoTo guard compares against this instance.
        /// </summary>
        private ViewModelBase m_currentControlViewModel;
        private ControlLampsViewModel m_lampControlViewModel;
        private ControlKeypadsViewModel m_keyPadControlViewModel;
        private ControlSatellitesViewModel m_satellitesControlViewModel;
        private TimeTriggerViewModel m_timeTriggerViewModel;
        private SceneBuilderControlViewModel m_sceneViewModel;
        private MasterGroupControlViewModel m_masterGroupViewModel;
    }
}

/// <summary>
/// The control screen (the installation detail's GoToLampControl) and its modules, each made and loaded by the factory
/// (ControlViewModel.InitializeAsync makes the modules).
/// </summary>
public partial interface IDialogService2
{
    /// <summary>
    /// Creates the ControlViewModel itself, whose InitializeAsync then calls the module factories
    /// below.
    /// </summary>
    Task<Oblania.MockUp.Modules.LampControl.ControlViewModel> CreateControlViewModelAsync(Location location, AppContext appContext, ControlContext controlContext, InstallationDetailModuleViewModel installationDetail);

    /// <summary>
    /// The module factories take the same location, AppContext and ControlContext in differing
    /// parameter orders, and the calls in InitializeAsync must match each signature.
    /// </summary>
    Task<Oblania.MockUp.Modules.LampControl.ControlLampsViewModel> CreateLampControlViewModel(Location location, AppContext appContext, ControlContext controlContext, InstallationDetailModuleViewModel installationDetail);

    Task<ControlKeypadsViewModel> CreateKeypadsViewModel(Location location, ControlContext controlContext, InstallationDetailModuleViewModel installationDetail, AppContext appContext);

    Task<ControlSatellitesViewModel> CreateSatellitesViewModel(Location location, ControlContext controlContext, InstallationDetailModuleViewModel installationDetail, AppContext appContext);

    /// <summary>
    /// Unlike the other modules, the time trigger module receives its owning ControlViewModel and
    /// the persistence service.
    /// </summary>
    Task<TimeTriggerViewModel> CreateTimeTriggerModuleViewModel(Location location, ControlContext controlContext, Oblania.MockUp.Modules.LampControl.ControlViewModel controlViewModel, InstallationDetailModuleViewModel installationDetail, AppContext appContext, IPersistenceService persistenceService);

    Task<SceneBuilderControlViewModel> CreateSceneBuilderControlAsync(Location location, AppContext appContext, ControlContext controlContext, InstallationDetailModuleViewModel installationDetail);
}
