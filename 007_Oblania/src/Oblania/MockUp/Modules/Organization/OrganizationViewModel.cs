/*
 * Drives an installation's organization screen: the installation tree, the lists of discovered
 * devices, group suggestions and virtual devices, the hubs tab and the details pane. The
 * constructor only stores its services. InitializeAsync builds the child view models and lists,
 * wires their events and creates the commands, so it must finish before the commands,
 * IsProvisioning or Cleanup are used. Choosing a tab in the add-to-installation panel runs
 * RunStartupAsync, which loads that tab's content from the installation tree's current selection.
 * Provisioning state, processing state and the location's settings feed the commands' CanExecute
 * checks and the tooltip and title texts the view binds to.
 */
namespace Oblania.MockUp.Modules.Organization
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;

    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.CommandWpf;
    using GalaSoft.MvvmLight.Messaging;
    using Oblania.Data.Entities;
    using Oblania.Data.Services;
    using Oblania.MockUp.Modules.Common;
    using Oblania.MockUp.Enums;
    using Oblania.Types;
    using AppContext = global::AppContext;

    public partial class OrganizationViewModel : PublishLocationViewModel, IViewModel
    {
        #region Fields

        private IMessenger _messenger;

        private IDialogService2 _dialogService;

        /// <summary>
        /// Read for the compatibility type, the hub rules, the satellite clouds and the devices the
        /// installation already holds.
        /// </summary>
        private Location _location;

        /// <summary>
        /// Supplies the lock state and the partition connectivity checks used by CanAddRemoveHubs
        /// and UpdateHubsUnavailable.
        /// </summary>
        private AppContext _appContext;

        private IPersistenceService _persistenceService;

        private OverlayService _overlayService;

        /// <summary>
        /// Exposed read-only through FinishProvisioningText, whose getter raises no change
        /// notification.
        /// </summary>
        private string finishProvisioningText;

        /// <summary>
        /// Backs HubsUnavailable, which UpdateHubsUnavailable sets when any provisioned satellite
        /// cloud's partition is disconnected.
        /// </summary>
        private bool hubsUnavailable;

        /// <summary>
        /// Backs CanAddNewGroup, the CanExecute of AddNewGroupCommand.
        /// </summary>
        private bool _canAddNewGroup;

        private string _cannotAddNewGroupHoverMessage;

        // A discovery run's state: the network searched, how far, what it found and provisioned.
        private Network targetNetwork;

        private DiscoveryRange discoveryRange;

        private IEnumerable<Device> discoveredDevices;

        private HashSet<Device> provisionedDevices;

        private bool isDiscovering;

        private bool hasPendingDiscovery;

        // Refreshing the discovered list and adding its devices stop at the ZigBee device limit.
        private bool _canRefresh = true;

        /// <summary>
        /// Together with IsProvisioning, decides whether ProvisionDevicesCommand can run. It starts
        /// true.
        /// </summary>
        private bool _canSave = true;

        #endregion

        #region Constructors

        /// <summary>
        /// The child view models, lists and commands are not created here but in InitializeAsync,
        /// so they stay null until it has run.
        /// </summary>
        public OrganizationViewModel(IMessenger messenger, IDialogService2 dialogService, Location location, AppContext appContext, IPersistenceService persistenceService, IInstallationDetailCommands installationDetailCommands)
            : base(location, messenger, persistenceService, installationDetailCommands)
        {
            _messenger = messenger;
            _dialogService = dialogService;
            _location = location;
            _appContext = appContext;
            _appContext = appContext;
            _persistenceService = persistenceService;
            _overlayService = new OverlayService();
        }

        #endregion

        #region Async Methods

        public async Task InitializeAsync()
        {
            // The hubs tab view model is built and its tree loaded before the installation tree.
            // Later steps, such as the IsProvisioning setter and the tab handlers, read
            // MyDevicesVM, so everything up to the command creation must already be in place.
            AddHubsVM = new WiredHubProvisioningViewModel(_messenger, _dialogService, _location, _appContext, _persistenceService);
            await AddHubsVM.LoadTreeViewModelAsync();

            MyDevicesVM = new LocationViewModel(_messenger, _dialogService, _appContext, _location);
            MyDevicesVM.SetPersistenceService(_persistenceService);
            await MyDevicesVM.InitializeAsync();
            // The lists are the factory's tree views (the organization's discovered, group
            // suggestion and virtual device lists).
            DiscoveryListVM = await _dialogService.CreateFilterableTreeViewAsync();
            // DiscoveryListVM gets two PropertyChanged handlers. This one retitles the list when
            // its root is replaced, and the one added further down clears its selection when its
            // search text changes.
            DiscoveryListVM.PropertyChanged += DiscoveryTreeItem_ChildrenChanged;
            DetailsVM = new DetailsViewModel(_messenger, _appContext, _dialogService);
            NewGroupSuggestionsListVM = await _dialogService.CreateFilterableTreeViewAsync();
            // The group suggestion list shows no header.
            NewGroupSuggestionsListVM.ShowTitle = false;
            // Checking a suggestion decides whether the group selected in the installation can take it.
            NewGroupSuggestionsListVM.SelectionChanged += () => UpdateAddGroupState(NewGroupSuggestionsListVM.GetSelectedItems(), MyDevicesVM.GetSelectedTreeItems());

            VirtualDeviceListVM = await _dialogService.CreateFilterableTreeViewAsync();
            // Listen for Filter Changes
            DiscoveryListVM.PropertyChanged += DiscoveryListVM_PropertyChanged;
            // The virtual device list shares the search-text handler, so filtering either list
            // clears that list's selection and rechecks the virtual device button.
            VirtualDeviceListVM.PropertyChanged += DiscoveryListVM_PropertyChanged;
            VirtualDeviceListVM.SelectionChanged += UpdateCanAddVirtualDevice;
            // Cleanup unregisters this same message type and handler pair.
            _messenger.Register<MessageDefinitions.DeviceRemovedMessage>(this, OnSupportsDSChanged);

            // Start and refresh differ only in the flag passed to AddDevices: false for
            // StartNewDiscoveryCommand, true for RefreshDiscoveryCommand. Refresh is only offered
            // while provisioning and while _canRefresh holds.
            StartNewDiscoveryCommand = new RelayCommand(() => AddDevices(false), () => CanAddDevices);
            RefreshDiscoveryCommand = new RelayCommand(() => AddDevices(true), () => IsProvisioning && _canRefresh);
            ProvisionDevicesCommand = new RelayCommand(ProvisionDevicesAsync, () => IsProvisioning && _canSave);
            FinishDiscoveryCommand = new RelayCommand(async () => await CloseProvisioningPopup(), () => IsProvisioning);
            AddNewGroupCommand = new RelayCommand(async () => await AddNewSubGroup(), () => CanAddNewGroup);
            // The virtual device, hub check, diagnostics and publish commands have no CanExecute,
            // so they are always enabled.
            AddVirtualDeviceCommand = new RelayCommand(async () => await OnAddVirtualDevice());
            // Managing hubs only switches the panel to HubsTab. The tab setter's RunStartupAsync
            // then sets IsAddingHubs and starts hub provisioning.
            ManageHubsCommand = new RelayCommand(() => AddToInstallPanelSelectedTab = HubsTab, () => CanAddRemoveHubs);
            VerifyHubsCommand = new RelayCommand(CheckHubConnection);
            DiagnosticsCommand = new RelayCommand(async () => await DisplayDiagnosticsAsync());
            PublishCommand = new RelayCommand(async () => await PublishLocationAsync());

            // The virtual devices tab is hidden only for OblaniaWithHomeworksQS locations.
            ShowAddVirtualDevicesTab = _location.CompatibilityType != LocationMetaData.CompatibilityTypes.OblaniaWithHomeworksQS;
            UpdateShowAddDevicesPopup();
            // Set last, so starting a discovery is enabled only once everything above exists. It
            // still stays off while IsProcessing is true.
            CanAddDevices = true;
        }

        /// <summary>
        /// Undoes InitializeAsync's registrations, its own and those of the installation tree and the hubs tab, so a
        /// closed installation's screen stops receiving messages.
        /// </summary>
        public override void Cleanup()
        {
            // Assumes InitializeAsync has run, since MyDevicesVM and AddHubsVM are created there
            // and are used here without a null check.
            _messenger.Unregister<MessageDefinitions.DeviceRemovedMessage>(this, OnSupportsDSChanged);
            MyDevicesVM.Cleanup();
            AddHubsVM.Cleanup();
            base.Cleanup();
        }

        #endregion

        #region Public Properties

        private bool _showAddVirtualDevicesTab;

        public bool ShowAddVirtualDevicesTab
        {
            get { return _showAddVirtualDevicesTab; }
            set
            {
                _showAddVirtualDevicesTab = value;
                RaisePropertyChanged(() => ShowAddVirtualDevicesTab);
            }
        }

        private int _addToInstallPanelSelectedTab;

        public int AddToInstallPanelSelectedTab
        {
            get
            {
                return _addToInstallPanelSelectedTab;
            }

            set
            {
                // Only a real change reloads the tab. Selecting the tab already shown runs
                // nothing.
                if (value != _addToInstallPanelSelectedTab)
                {
                    _addToInstallPanelSelectedTab = value;
                    RaisePropertyChanged(() => AddToInstallPanelSelectedTab);
                    // RunStartupAsync is started and not awaited, so the setter returns before hub
                    // provisioning on the hubs tab completes.
                    RunStartupAsync();
                }
            }
        }

        public WiredHubProvisioningViewModel AddHubsVM { get; private set; }

        public LocationViewModel MyDevicesVM { get; private set; }

        public FilterableTreeViewModel DiscoveryListVM { get; private set; }

        public DetailsViewModel DetailsVM { get; private set; }

        public FilterableTreeViewModel NewGroupSuggestionsListVM { get; private set; }

        public FilterableTreeViewModel VirtualDeviceListVM { get; private set; }

        private bool _isAddDevicesPopupOpen;

        /// <summary>
        /// Read-only. Only ClearState writes its backing field.
        /// </summary>
        public bool IsAddDevicesPopupOpen
        {
            get { return _isAddDevicesPopupOpen; }
        }

        public bool SupportsDS
        {
            get
            {
                // Worked out from the location on every read, not cached.
                return LocationRules.SupportsDS(_location);
            }
        }

        public string FinishProvisioningText { get { return finishProvisioningText; } }

        private bool _isAddingHubs;

        public bool IsAddingHubs
        {
            get { return _isAddingHubs; }
            set
            {
                _isAddingHubs = value;
                RaisePropertyChanged(() => IsAddingHubs);
            }
        }

        private bool _showFinishProvisioningPopup;

        public bool ShowFinishProvisioningPopup
        {
            get { return _showFinishProvisioningPopup; }
            set
            {
                _showFinishProvisioningPopup = value;
                RaisePropertyChanged(() => ShowFinishProvisioningPopup);
            }
        }

        private bool _isProvisioning;

        public bool IsProvisioning
        {
            get
            {
                return _isProvisioning;
            }
            set
            {
                if (value != _isProvisioning)
                {
                    // Entering provisioning leaves hub adding, but leaving provisioning does not
                    // turn hub adding back on.
                    if (value == true)
                    {
                        IsAddingHubs = false;
                    }

                    _isProvisioning = value;
                    // Pushed to the installation tree, so this setter must not run before
                    // InitializeAsync creates MyDevicesVM. DiscoveryListVM is null-checked;
                    // MyDevicesVM is not.
                    MyDevicesVM.IsProvisioning = _isProvisioning;
                    if (DiscoveryListVM != null)
                    {
                        // The discovered list shows its title, the device count summary, only
                        // while provisioning.
                        DiscoveryListVM.ShowTitle = _isProvisioning;
                    }
                    RaisePropertyChanged(() => IsProvisioning);
                    // CanAddRemoveHubs reads IsProvisioning, so it is raised again here.
                    RaisePropertyChanged(() => CanAddRemoveHubs);
                }
            }
        }

        private bool _canAddVirtualDevice;

        public bool CanAddVirtualDevice
        {
            get
            {
                return _canAddVirtualDevice;
            }
            set
            {
                _canAddVirtualDevice = value;
                RaisePropertyChanged(() => CanAddVirtualDevice);
            }
        }

        public bool CanAddNewGroup
        {
            get
            {
                return _canAddNewGroup;
            }
            set
            {
                _canAddNewGroup = value;
                RaisePropertyChanged(() => CanAddNewGroup);
            }
        }

        public string CannotAddNewGroupHoverMessage
        {
            get
            {
                return _cannotAddNewGroupHoverMessage;
            }
            set
            {
                _cannotAddNewGroupHoverMessage = value;
                RaisePropertyChanged(() => CannotAddNewGroupHoverMessage);
            }
        }

        bool _canAddDevices;

        public bool CanAddDevices
        {
            get
            {
                // Also reads IsProcessing, which is why the IsProcessing setter raises
                // CanAddDevices too.
                return _canAddDevices && IsProcessing == false;
            }

            set
            {
                _canAddDevices = value;
                RaisePropertyChanged(() => CanAddDevices);
            }
        }

        private bool _isProcessing;

        public bool IsProcessing
        {
            get
            {
                return _isProcessing;
            }

            set
            {
                _isProcessing = value;
                RaisePropertyChanged(() => IsProcessing);
                RaisePropertyChanged(() => CanAddDevices);
                // Raised because the tooltip text also depends on IsProcessing.
                RaisePropertyChanged(() => AddHubToolTipMessage);
            }
        }

        public string AddHubToolTipMessage
        {
            get
            {
                // Processing and the Belridor compatibility type both select the provisioning
                // message. All other cases get the Belridor grouping text.
                if (IsProcessing || _location.CompatibilityType == LocationMetaData.CompatibilityTypes.OblaniaOnly)
                {
                    // For example, an OblaniaOnly location gets this text even when nothing is
                    // processing.
                    return "Adding additional devices disabled until the current selection is finished provisioning.";
                }
                else
                {
                    return "When using the Belridor Control System, lamps cannot be added to groups containing other groups or the top level group. ";
                }
            }
        }

        private string _addVirtualDeviceButtonName;

        public string AddVirtualDeviceButtonName
        {
            get { return _addVirtualDeviceButtonName; }
            set
            {
                _addVirtualDeviceButtonName = value;
                RaisePropertyChanged(() => AddVirtualDeviceButtonName);
            }
        }

        private string _addGroupButtonName;

        public string AddGroupButtonName
        {
            get { return _addGroupButtonName; }
            set
            {
                _addGroupButtonName = value;
                RaisePropertyChanged(() => AddGroupButtonName);
            }
        }

        public string AddDeviceButtonName
        {
            // A blank or whitespace-only name gives "Add to Installation"; a name of "Hall" gives
            // "Add to Hall".
            get => $"Add to {(string.IsNullOrWhiteSpace(_installationName) ? "Installation" : _installationName)}";
        }

        private string _installationName;

        public string AddDeviceTargetName
        {
            get => _installationName;
            set
            {
                _installationName = value;
                RaisePropertyChanged(() => AddDeviceTargetName);
                // The button text is built from the same field, so both are raised.
                RaisePropertyChanged(() => AddDeviceButtonName);
            }
        }

        private int _selectedDevicesCount;

        internal string DeviceCountSummary
        {
            get
            {
                // Worked example with 12 counted devices: with a target name set this gives "Hub
                // has 11 devices, 38 can be added."; with no name it gives "Installation has 12
                // devices, 38 can be added." The room left always comes from the uncorrected
                // count.
                var count = _selectedDevicesCount;
                var title = "Installation";
                if (!string.IsNullOrWhiteSpace(_installationName))
                {
                    title = "Hub";
                    count -= 1; // don't count hub
                }

                // "device" stays singular only when the shown count is exactly 1.
                return $"{title} has {count} device{(count == 1 ? "" : "s")}, {50 - _selectedDevicesCount} can be added.";
            }
        }

        public int AddedDeviceCount
        {
            get => _selectedDevicesCount;
            set
            {
                // Setting the count does not retitle the discovered list. Its title reads
                // DeviceCountSummary only when the list's RootNode changes.
                _selectedDevicesCount = value;
                RaisePropertyChanged(() => AddedDeviceCount);
            }
        }

        private bool _showAddDevicesPopup;

        public bool ShowAddDevicesPopup
        {
            get
            {
                return _showAddDevicesPopup;
            }

            set
            {
                _showAddDevicesPopup = value;
                RaisePropertyChanged(() => ShowAddDevicesPopup);
            }
        }

        #region Discovered Devices Tab Properties

        private int _discoveredLampsCount;

        public int DiscoveredLampsCount
        {
            get
            {
                return _discoveredLampsCount;
            }

            set
            {
                // Each discovered count raises PropertyChanged only when its value actually
                // changes.
                if (value != _discoveredLampsCount)
                {
                    _discoveredLampsCount = value;
                    RaisePropertyChanged(() => DiscoveredLampsCount);
                }
            }
        }

        private int _discoveredKeypadsCount;

        public int DiscoveredKeypadsCount
        {
            get
            {
                return _discoveredKeypadsCount;
            }

            set
            {
                if (value != _discoveredKeypadsCount)
                {
                    _discoveredKeypadsCount = value;
                    RaisePropertyChanged(() => DiscoveredKeypadsCount);
                }
            }
        }

        private int _discoveredHubsCount;

        public int DiscoveredHubsCount
        {
            get
            {
                return _discoveredHubsCount;
            }

            set
            {
                if (value != _discoveredHubsCount)
                {
                    _discoveredHubsCount = value;
                    RaisePropertyChanged(() => DiscoveredHubsCount);
                }
            }
        }

        private int _discoveredSatellitesCount;

        public int DiscoveredSatellitesCount
        {
            get
            {
                return _discoveredSatellitesCount;
            }

            set
            {
                if (value != _discoveredSatellitesCount)
                {
                    _discoveredSatellitesCount = value;
                    RaisePropertyChanged(() => DiscoveredSatellitesCount);
                }
            }
        }

        private bool _reachedZigbeeDeviceLimit;

        public bool ReachedZigbeeDeviceLimit
        {
            get { return _reachedZigbeeDeviceLimit; }
            // Raised on every set, even when the value is unchanged, unlike the discovered counts.
            set
            {
                _reachedZigbeeDeviceLimit = value;
                RaisePropertyChanged(() => ReachedZigbeeDeviceLimit);
            }
        }

        #endregion

        public Location Location
        {
            get { return _location; }
        }

        public bool CanAddRemoveHubs
        {
            get
            {
                // All three must hold: the location allows hub changes, the app is not locked, and
                // no provisioning is running. It is raised again by the IsProvisioning setter and
                // by SelectedItemChanged.
                return _location.CanAddRemoveHubs && !_appContext.IsLocked && IsProvisioning == false;
            }
        }

        public bool HubsUnavailable
        {
            get { return hubsUnavailable; }
            set
            {
                // Raised only on a real change.
                if (value != hubsUnavailable)
                {
                    hubsUnavailable = value;
                    RaisePropertyChanged(() => HubsUnavailable);
                }
            }
        }

        #endregion

        #region Commands

        public ICommand AddVirtualDeviceCommand { get; private set; }

        public ICommand AddNewGroupCommand { get; private set; }

        public ICommand VerifyHubsCommand { get; private set; }

        public ICommand ManageHubsCommand { get; private set; }

        public ICommand PublishCommand { get; private set; }

        public ICommand StartNewDiscoveryCommand { get; private set; }

        public ICommand RefreshDiscoveryCommand { get; private set; }

        public ICommand ProvisionDevicesCommand { get; private set; }

        public ICommand FinishDiscoveryCommand { get; private set; }

        public ICommand DiagnosticsCommand { get; private set; }

        #endregion

        #region IViewModel Implementation

        public void ClearState()
        {
            // The popup is hidden and the flag reset only when the flag is set. Otherwise the call
            // does nothing.
            if (_isAddDevicesPopupOpen == false)
            {
                return;
            }

            ShowAddDevicesPopup = false;
            _isAddDevicesPopupOpen = false;
        }

        public void SelectedItemChanged()
        {
            // Only raises CanAddRemoveHubs again, so the view rereads it.
            RaisePropertyChanged(() => CanAddRemoveHubs);
        }

        #endregion

        #region Async Public Methods

        public void UpdateHubsUnavailable()
        {
            // Starts true, so a location with no provisioned satellite clouds leaves
            // HubsUnavailable false.
            bool hubsAvailable = true;
            foreach (var satelliteCloud in _location.SatelliteClouds.Where(IsCloudProvisioned))
            {
                // The first disconnected partition is enough to mark hubs unavailable, and the
                // loop stops there.
                if (_appContext.IsPartitionConnected(satelliteCloud) == false)
                {
                    hubsAvailable = false;
                    break;
                }
            }

            HubsUnavailable = !hubsAvailable;
            // The installation tree's satellite clouds are refreshed on every call, whatever the
            // result.
            MyDevicesVM.RefreshSatelliteClouds();
        }

        #endregion 

        #region Tabs and Lists

        // The add-to-installation panel's tabs, in the view's order.
        private const int DiscoveredTab = 0;

        private const int GroupsTab = 1;

        private const int VirtualDevicesTab = 2;

        /// <summary>
        /// Also the tab ManageHubsCommand switches to.
        /// </summary>
        private const int HubsTab = 3;

        /// <summary>
        /// What the selected tab shows is loaded when it opens: the group suggestions and the
        /// virtual device button for the group selected in the installation, the hub list for
        /// the hubs tab, the add-devices prompt for the discovered tab.
        /// </summary>
        private async Task RunStartupAsync()
        {
            // A tab index outside the four constants loads nothing.
            switch (AddToInstallPanelSelectedTab)
            {
                case DiscoveredTab:
                    UpdateShowAddDevicesPopup();
                    break;
                case GroupsTab:
                    // The group and virtual device tabs read the installation tree's selection at
                    // the moment the tab opens.
                    AddNewGroup(MyDevicesVM.GetSelectedTreeItems());
                    break;
                case VirtualDevicesTab:
                    UpdateAddVirtualDeviceButton(MyDevicesVM.GetSelectedTreeItems());
                    break;
                case HubsTab:
                    IsAddingHubs = true;
                    // IsAddingHubs is set before the await, so it is already true while
                    // ProvisionHubAsync runs.
                    await AddHubsVM.ProvisionHubAsync(_appContext, _location);
                    break;
            }
        }

        /// <summary>The last discovery run's devices listed again, without a new search (those the installation doesn't hold yet).</summary>
        private Task ReloadDevicesAsync()
        {
            // A null discoveredDevices gives an empty list. Devices the location already holds,
            // matched by LongAddress, are dropped, and ToList fixes the result before it is passed
            // on.
            var devices = (discoveredDevices ?? Enumerable.Empty<Device>()).Where(d => _location.GetExisitingDeviceFromMAC(d.LongAddress) == null).ToList();
            return UpdateDiscoveryListAsync(devices);
        }

        /// <summary>The discovered list was replaced or refilled: its title counts the devices again.</summary>
        private void DiscoveryTreeItem_ChildrenChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Other property changes are ignored. DeviceCountSummary is read at this moment, so
            // AddedDeviceCount and AddDeviceTargetName must already be current.
            if (e.PropertyName == nameof(FilterableTreeViewModel.RootNode))
            {
                DiscoveryListVM.TitleText = DeviceCountSummary;
            }
        }

        /// <summary>A list's filter changed: what it hides is no longer selected, so no hidden device is added.</summary>
        private void DiscoveryListVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(FilterableTreeViewModel.SearchText))
            {
                (sender as FilterableTreeViewModel).ClearSelections();
                // Rechecked for both lists, including after a change to the discovered list's
                // search.
                UpdateCanAddVirtualDevice();
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Keeps only the deepest groups of the selection: a group is dropped when it is an
        /// ancestor of another group in the same set. For example, with A holding B holding C and
        /// all three given, B names A and C names B and A, so only C is returned.
        /// </summary>
        private IEnumerable<GroupTreeItem> FilterForExistingGroups(IEnumerable<GroupTreeItem> groups)
        {
            HashSet<GroupTreeItem> existingGroups = new HashSet<GroupTreeItem>();
            foreach (var group in groups)
            {
                // Only ancestors accepted by IsGroupElement are considered, mapped through
                // AsGroupElement for comparison with the input.
                var ancestors = group.AllAncestors.Where(IsGroupElement).Select(AsGroupElement);
                foreach (var ancestor in ancestors)
                {
                    if (groups.Contains(ancestor))
                    {
                        existingGroups.Add(ancestor);
                    }
                }
            }

            // The result is a lazy query, so groups is enumerated again when the caller iterates
            // it.
            return groups.Where(a => (existingGroups.Contains(a) == false));
        }

        #endregion
    }
}
