/*
 * Drives the hub provisioning screen. A filterable tree supplies the selected hubs, and the
 * provision command runs each selected satellite cloud through provisioning and then PAN setup on
 * the AppContext. Outcomes become persistence events and on-screen messages.
 * LoadTreeViewModelAsync must run before any selection change or provisioning, since those read
 * N4ListVM. Button state is recomputed in UpdateButtonStates and also broadcast as a
 * ProvisioningStateMessage so other screens can enable their back and open-installation buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Device = Oblania.Data.Entities.Device;
using Location = Oblania.Data.Entities.Location;

namespace Oblania.MockUp.Modules.Common
{
    public partial class WiredHubProvisioningViewModel : ViewModelBase, IViewModel
    {
        private readonly ICommand provisionHubCommand;
        private readonly ICommand refreshCommand;
        private bool isSecureInstallation;
        private bool enableProvisionButton;
        private string statusText;
        private FilterableTreeViewModel hubTreeViewModel;
        private IDialogService2 hubTreeLoader;
        private IPersistenceService persistenceService;
        private IMessenger messenger;
        private Location location;
        /// <summary>
        /// Codes handed out by NextProvisioningCode; it must be non-null before that method runs.
        /// </summary>
        private List<int> provisionResults;
        private string textMessage;
        private bool canRefreshHubList;
        private bool isProvisioning;
        private bool showProvisionError;
        private ApplicationService applicationService;
        private AppContext networkProv;
        private readonly ProvisioningSettings provisioningSettings = new ProvisioningSettings();

        /// <summary>The hub connection ProvisionHubAsync(viewModel, location) is handed (networkProv).</summary>
        private AppContext provisioningService => networkProv;

        public event Action ProvisioningChanged;

        public ICommand ProvisionHubCommand { get { return provisionHubCommand; } }

        public ICommand RefreshCommand { get { return refreshCommand; } }

        /// <summary>
        /// Counts the location's provisioned satellite clouds, or zero without a location;
        /// UpdateButtonStates bases the back and open-installation flags on it.
        /// </summary>
        public int ProvisionedHubCount
        {
            get
            {
                if (location == null) { return 0; }
                return location.SatelliteClouds.Where(dev => dev.IsProvisioned).Count();
            }
        }

        /// <summary>
        /// True when any hub is provisioned while the installation is not secure, and also when no
        /// location is set; either case blocks provisioning. With IsSecureInstallation true and a
        /// location set, it is false.
        /// </summary>
        public bool HasUnsecuredProvisionedHubs
        {
            get
            {
                if (location == null) { return true; }

                return location.SatelliteClouds.Where(dev => dev.IsProvisioned).Count() > 0 && !IsSecureInstallation;
            }
        }

        public bool CanRefreshHubList
        {
            get { return canRefreshHubList; }

            set
            {
                canRefreshHubList = value;
                RaisePropertyChanged(() => CanRefreshHubList);
            }
        }

        public bool EnableProvisionButton
        {
            get { return enableProvisionButton; }

            set
            {
                enableProvisionButton = value;
                RaisePropertyChanged(() => EnableProvisionButton);
            }
        }

        public bool IsSecureInstallation
        {
            get { return isSecureInstallation; }

            set
            {
                isSecureInstallation = value;
                RaisePropertyChanged(() => IsSecureInstallation);
            }
        }

        public bool ShowHubProvisioningError
        {
            get { return showProvisionError; }

            set
            {
                showProvisionError = value;
                RaisePropertyChanged(() => ShowHubProvisioningError);
            }
        }

        public FilterableTreeViewModel N4ListVM { get { return hubTreeViewModel; } }

        public string ShowTextMessage
        {
            get { return textMessage; }

            set
            {
                textMessage = value;
                RaisePropertyChanged(() => ShowTextMessage);
            }
        }

        /// <summary>
        /// Leaves every service null, so loading and provisioning cannot run on an instance built
        /// this way.
        /// </summary>
        public WiredHubProvisioningViewModel()
        {
        }

        /// <summary>
        /// Starts secure and wires both commands; location and AppContext stay null here, so
        /// ProvisionedHubCount reads zero and HasUnsecuredProvisionedHubs reads true until they are
        /// set.
        /// </summary>
        public WiredHubProvisioningViewModel(IDialogService2 treeLoader, IPersistenceService persistence, IMessenger messageBus, ApplicationService appService)
        {
            IsSecureInstallation = true;
            applicationService = appService;
            provisionHubCommand = new RelayCommand(OnProvisionHubExecuted);
            refreshCommand = new RelayCommand(OnRefreshExecuted);
            hubTreeLoader = treeLoader;
            persistenceService = persistence;
            messenger = messageBus;
        }

        /// <summary>
        /// The organization screen's hub tab: the same screen, for the open installation and its connection (the hub
        /// list loads when the tab opens, ProvisionHubAsync(appContext, location)).
        /// </summary>
        public WiredHubProvisioningViewModel(IMessenger messageBus, IDialogService2 treeLoader, Location location, AppContext appContext, IPersistenceService persistence)
            : this(treeLoader, persistence, messageBus, null)
        {
            this.location = location;
            networkProv = appContext;
        }

        /// <summary>
        /// Builds the hub tree, re-evaluates buttons on each selection change, and listens for
        /// removed devices until Cleanup unregisters.
        /// </summary>
        public async Task LoadTreeViewModelAsync()
        {
            IsSecureInstallation = true;
            hubTreeViewModel = await hubTreeLoader.CreateFilterableTreeViewAsync();
            hubTreeViewModel.SelectionChanged += RefreshHubStateAsync;
            messenger.Register<MessageDefinitions.DeviceRemovedMessage>(this, OnDeviceChanged);
        }

        public override void Cleanup()
        {
            messenger.Unregister<MessageDefinitions.DeviceRemovedMessage>(this, OnDeviceChanged);
            base.Cleanup();
        }

        /// <summary>
        /// Selection handler for the hub tree; it only recomputes button states.
        /// </summary>
        internal async void RefreshHubStateAsync()
        {
            UpdateButtonStates();
        }

        /// <summary>
        /// Alternates between 20 and 25, picking 20 on a tie, and records the choice. With results
        /// [20, 25, 20], twenties 2 exceed twentyFives 1, so 25 is added and returned.
        /// </summary>
        private int NextProvisioningCode()
        {
            int twenties = provisionResults.Where(code => code == 20).Count();
            int twentyFives = provisionResults.Where(code => code == 25).Count();
            int code = 0;
            if (twenties <= twentyFives) { code = 20; }
            else { code = 25; }
            provisionResults.Add(code);
            return code;
        }

        internal async Task ProvisionHubAsync()
        {
            ShowHubProvisioningError = false;
            bool hasError = false;
            Mouse.OverrideCursor = Cursors.Wait;
            AppLog.Instance.Info("Provision Hub button works");
            // Set before UpdateButtonStates so that call locks refresh and provision and tells
            // listeners provisioning is underway.
            isProvisioning = true;
            UpdateButtonStates(); // disable all buttons

            // Hubs are processed one at a time; a failed hub sets hasError but the loop goes on
            // with the rest.
            foreach (var item in N4ListVM.GetSelectedItems())
            {
                // Rechecked before every item because an earlier hub may have become provisioned;
                // once a provisioned hub exists on an insecure installation, the remaining
                // selections are skipped.
                if (HasUnsecuredProvisionedHubs) { break; }
                if (item is SatelliteCloudTreeItem)
                {
                    item.Remarks = "Processing...";
                    bool provisioned = await ProvisionSelectedNetwork(item as SatelliteCloudTreeItem);
                    if (!provisioned) { hasError = true; }
                }
            }

            bool succeeded = true;

            try
            {
                // PAN setup runs once after the loop, even when every hub failed or none was
                // selected.
                await provisioningService.PanSetup.SetupPANs();
            }
            catch (ProvisioningException pex)
            {
                succeeded = false;
                // Only a single error is expected here. Any other count escapes as a plain
                // Exception to the caller.
                if (pex.Errors.Count() != 1)
                {
                    throw new Exception("SetupPANs should throw only 1 error");
                }
                ProvisioningError error = pex.Errors.FirstOrDefault();
                if (error != null)
                {
                    persistenceService.CreateEvent(Event.EventTypes.ErrorCondition, error.EventMessage, location, null);
                }
            }
            catch (Exception ex)
            {
                succeeded = false;
                persistenceService.CreateExceptionEvent(ex, location, string.Empty, null);
            }

            // A setup failure shows the general message. Remote access is checked only on success,
            // and is switched off on the location when some hub cannot support it.
            if (!succeeded)
            {
                ShowTextMessage = "Something went wrong configuring your hubs. Please confirm your hubs are connected correctly and click Publish Everything in Device Control to fully configure them.";
            }
            else if (location.RemoteAccessEnabled && !LocationRules.SupportsRemoteAccess(location))
            {
                ShowTextMessage = "One or more of your hubs does not support remote access.  Please update the hub firmware using Tech Tool and then re-enable remote access.";
                location.RemoteAccessEnabled = false;
            }

            // Cursor and flag are restored here only on normal completion; after an exception,
            // OnProvisionHubExecuted does it.
            Mouse.OverrideCursor = null;
            if (hasError) { ShowHubProvisioningError = true; }

            isProvisioning = false;
            UpdateButtonStates();
        }

        private void UpdateButtonStates()
        {
            // While provisioning, everything is locked and listeners are told to disable their
            // back and open-installation buttons.
            if (isProvisioning)
            {
                CanRefreshHubList = false;
                EnableProvisionButton = false;
                messenger.Send(new MessageDefinitions.ProvisioningStateMessage { EnableBackButton = false, EnableOpenInstallButton = false, IsProvisioning = isProvisioning });
                return;
            }

            CanRefreshHubList = true;
            FilterableTreeItem selected = N4ListVM.GetSelectedItems().FirstOrDefault();
            // Provision is enabled only for a satellite cloud as first selection with no unsecured
            // provisioned hubs. The sent flags are complementary: with 2 provisioned hubs back is
            // off and open-installation on; with 0, the reverse.
            if (selected != null && selected is SatelliteCloudTreeItem && !HasUnsecuredProvisionedHubs) { EnableProvisionButton = true; }
            else { EnableProvisionButton = false; }
            messenger.Send(new MessageDefinitions.ProvisioningStateMessage { EnableBackButton = ProvisionedHubCount == 0, EnableOpenInstallButton = ProvisionedHubCount > 0, IsProvisioning = isProvisioning });
        }

        private void OnDeviceChanged(MessageDefinitions.DeviceRemovedMessage message)
        {
            // Messages tagged with this view model are ignored, and only satellite cloud removals
            // refresh the provisioned count.
            if (!this.Equals(message.Tag) && message.Device is SatelliteCloud)
            {
                RaisePropertyChanged(() => ProvisionedHubCount);
            }
        }

        /// <summary>
        /// Any exception from ProvisionHubAsync, including the one for an unexpected error count,
        /// is logged as an event, and the cursor, provisioning flag and buttons are reset.
        /// </summary>
        private async void OnProvisionHubExecuted(object parameter)
        {
            try
            {
                await ProvisionHubAsync();
            }
            catch (Exception ex)
            {
                persistenceService.CreateExceptionEvent(ex, location, string.Empty, null);
                Mouse.OverrideCursor = null;
                isProvisioning = false;
                UpdateButtonStates();
            }
        }

        private void OnRefreshExecuted(object parameter)
        {
            GetUnprovisionedSatelliteCloudsAsync(0);
        }
    }
}
