/*
 * Runs the installation list screen and the wizard that creates a new installation.
 * InitializeAsync loads every active location into a FilterableTreeViewModel (non-template
 * installations, newest first), builds the template, compatibility and channel lists, subscribes
 * to provisioning-state messages and creates the wired-hub provisioning view model. The ICommand
 * properties wrap relay commands that move the wizard through its steps (create, installation
 * mode, connection type, ask city, provisioning) by switching the IsShowing* flags the view binds
 * to. UpdateSelectionVisibility works out from the two security choices which sub-panel shows.
 * Created or reopened locations are saved and placed in the tree by AddLocationToTree, and tree
 * item callbacks are re-raised as this class's InstallationSelected and InstallationChanged
 * events.
 */
namespace Oblania.MockUp.Modules.InstallationRoot
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Diagnostics;
    using System.Reflection;
    using System.Security.Cryptography;
    using GalaSoft.MvvmLight;
    using System.Linq;
    using Oblania.Data.Services;
    using System.Collections;
    using System.Windows.Data;
    using System.Windows.Input;
    using Oblania.Data.Services.Helpers;
    using System.Linq.Expressions;
    using Oblania.Data.Entities;
    using GalaSoft.MvvmLight.Messaging;
    using Oblania.MockUp.Common;
    using Oblania.MockUp.Modules.Common;

    public sealed partial class InstallationListViewModel : ViewModelBase, IViewModel
    {
        ///////////////////////////////////////////////////////////////////////
        // Members
        ///////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Fires when location is selected.
        /// </summary>
        public event Action<InstallationTreeItem> InstallationSelected;
        /// <summary>
        /// Raised through RaiseInstallationChanged when a tree item built by LoadTemplatesAsync or
        /// AddLocationToTree reports a change through its change callback.
        /// </summary>
        public event Action<InstallationTreeItem> InstallationChanged;
        /// <summary>
        /// Raised only by the sync-all-locations command, and it passes the current
        /// LocationItemList tree to its handlers.
        /// </summary>
        public event Action<FilterableTreeViewModel> LocationItemListChanged;

        private readonly IPersistenceService persistenceService;
        private readonly IMessenger messenger;
        private readonly IDialogService2 provisioningDialogService;
        /// <summary>
        /// Holds the IDataService given to the constructor; here it is used only to build
        /// InstallationTreeItem nodes that have this view model's selected and changed callbacks
        /// wired in.
        /// </summary>
        private readonly IDataService installationTreeFactory;
        private readonly ApplicationService applicationService;
        /// <summary>
        /// Backs LocationItemList. LoadTemplatesAsync replaces the whole tree on each reload.
        /// Assigning this field directly skips the change notification that the property setter
        /// raises.
        /// </summary>
        public FilterableTreeViewModel locationItemList;
        private HashSet<Location> knownLocations;
        private WiredHubProvisioningViewModel wiredHubProvisioningVm;
        private bool isBusy;
        private readonly ICommand goBackCommand;
        private readonly ICommand locationCreateCommand;
        private readonly ICommand syncAllLocationsCommand;
        private bool hasLocations;
        private bool isShowingInstallationCreate;
        private readonly ICommand goToLocationListCommand;
        private readonly ICommand handleCityCommand;
        private readonly ICommand proceedCommand;
        private readonly ICommand selectInstallationTypeCommand;
        private readonly ICommand setInstallationTypeCommand;
        private readonly ICommand selectConnectionTypeCommand;
        private readonly ICommand setConnectionTypeCommand;
        private readonly ICommand showInstallationModesCommand;
        private readonly ICommand logoutCommand;
        private readonly ICommand openOnlineSupportCommand;
        private readonly ICommand goToInstallationTypeCommand;
        private readonly ICommand goToConnectionTypeCommand;
        private readonly ICommand goToFinishProvisioningN4Command;
        private string installationName;
        private bool isSecureInstallation;
        /// <summary>
        /// Set by SetSecureConnection. When true, ContinueFromConnectionType goes on to the
        /// ask-city step; when false it creates the installation at once.
        /// </summary>
        private bool isSecureChoice;
        /// <summary>
        /// SetSecureConnection always sets this to the opposite of isSecureChoice. Both start
        /// false, so neither panel in UpdateSelectionVisibility shows until a connection type is
        /// chosen.
        /// </summary>
        private bool isConnectionSelected;   // Should we show Zigbee Channel selection?
        /// <summary>
        /// CanExecute flag of the proceed command. ShowInstallationModes clears it.
        /// RefreshCurrentUserAsync and ContinueFromConnectionType set it back to true.
        /// </summary>
        private bool canShowInstallationModes;
        private bool isShowingInstallationModes;
        private bool isShowingConnectionDevice;   // Show the connection device equipment etc built out.
        private bool showChannelSelection;   // Show most zigbee channel.
        private bool showCompatibilityTypeSelection;   // Show compatibility list instead.
        private bool isProvisioningN4;
        private bool isShowingAskCity;   // Seeing ask for city
        private bool hasSelectedCity;
        private string selectedCityName;
        private LocationMetaData selectedInstallationTemplate;
        private List<LocationMetaData> availableInstallationTemplates;
        private CompatibilityDescriptor selectedCompatibilityType;
        private List<CompatibilityDescriptor> availableCompatibilityTypes;
        private bool enableBackButton;  // When true show the back button.
        private User currentUser;
        private ListCollectionView availableChannels;
        /// <summary>
        /// GetPendingInstallationItem reads this location. When it is null, no tree item is
        /// produced and InstallationSelected receives null.
        /// </summary>
        private Location pendingLocation;
        private bool databaseCallTimedOut;
        private bool hasInternetAccess;
        private bool enableOpenInstallButton;
        private bool isInstallationBusy;
        private bool isLoadingLocations;
        private bool enableInstallationModesNext;   // Next button on Installation modes.
        private bool enableConnectionNext;   // Next button on Connection.
        /// <summary>
        /// LoadAvailableChannels sets this to 15 by default, and only after the channel grouping
        /// has been added.
        /// </summary>
        private int selectedChannel;

        /// <summary>
        /// The name to give the installation when the user elects to create it.
        /// </summary>
        /// <value>The name of the installation.</value>
        public string InstallationName
        {
            get { return this.installationName; }
            // The setter never stores an empty name. Any non-empty value goes through the
            // naming-convention helper. Null or empty becomes "Installation on " plus today's
            // short date in the current culture. So CancelInstallationCreate (which passes null)
            // and CompleteInstallationAsync (which passes an empty string) both leave a dated
            // default name in place.
            set
            {
                if (false == string.IsNullOrEmpty(value))
                {
                    installationName = StringHelpers.EnforceNamingConventionRules(value);
                }
                else
                {
                    installationName = "Installation on " + DateTime.Now.ToShortDateString();
                }

                this.RaisePropertyChanged(() => this.InstallationName);
            }
        }       

        #region C O N S T R U C T I O N

        /// <summary>
        /// Only stores the services and builds the commands; data loading waits for
        /// InitializeAsync. Each relay command wraps an On* handler. Proceed can run only while
        /// canShowInstallationModes is true, and logout only while a user is loaded and the
        /// application service reports internet access.
        /// </summary>
        public InstallationListViewModel(IDataService dataService, IMessenger messenger, IPersistenceService persistenceService, ApplicationService applicationService, IDialogService2 provisioningDialogService)
        {
            this.applicationService = applicationService;
            this.provisioningDialogService = provisioningDialogService;
            this.persistenceService = persistenceService;
            this.messenger = messenger;
            this.installationTreeFactory = dataService;
            // Starts with an empty tree so LocationItemList is not null before loading. LogOut and
            // AddLocationToTree enumerate RootNode.Children straight away.
            this.locationItemList = new FilterableTreeViewModel();

            // Proceed stays enabled until the first ShowInstallationModes call clears this flag.
            this.canShowInstallationModes = true;
            this.isShowingConnectionDevice = false;  // Show the connection device equipment etc built out.
            this.isProvisioningN4 = false;
            this.isShowingAskCity = false;
            this.enableOpenInstallButton = true;

            this.locationCreateCommand = new RelayCommand(parameter => OnLocationCreate(parameter));
            this.goToLocationListCommand = new RelayCommand(parameter => OnInstallationCreateCancelled(parameter));
            this.syncAllLocationsCommand = new RelayCommand(parameter => OnSyncAllLocations(parameter));
            this.handleCityCommand = new RelayCommand(parameter => OnBeginProvisioning(parameter));
            this.logoutCommand = new RelayCommand(parameter => OnLogout(parameter), parameter => CanExecuteLogout(parameter));
            this.openOnlineSupportCommand = new RelayCommand(parameter => OnOpenOnlineSupport(parameter));
            this.showInstallationModesCommand = new RelayCommand(parameter => OnShowInstallationModes(parameter));
            this.proceedCommand = new RelayCommand(parameter => OnProceed(parameter), parameter => CanExecuteShowInstallationModes(parameter));
            this.selectInstallationTypeCommand = new RelayCommand(parameter => OnShowConnectionDevice(parameter));
            // A typed MvvmLight command, so the view's command parameter must convert to bool;
            // true means a secure installation. setConnectionTypeCommand below works the same way.
            this.setInstallationTypeCommand = new GalaSoft.MvvmLight.Command.RelayCommand<bool>(isSecure => OnSetInstallationType(isSecure));
            this.goToInstallationTypeCommand = new RelayCommand(parameter => OnGoToInstallationType(parameter));
            this.selectConnectionTypeCommand = new RelayCommand(parameter => OnSelectConnectionType(parameter));
            this.setConnectionTypeCommand = new GalaSoft.MvvmLight.Command.RelayCommand<bool>(isSecure => SetSecureConnection(isSecure));
            this.goToConnectionTypeCommand = new RelayCommand(parameter => OnGoToConnectionType(parameter));
            this.goToFinishProvisioningN4Command = new RelayCommand(parameter => OnFinishProvisioning(parameter));

            // Set through the property so the view is told the create panel is hidden.
            this.IsShowingInstallationCreate = false;
        }

        ///////////////////////////////////////////////////////////////////////
        // Startup Activation
        ///////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Return a task that will update any internal state that is dependent
        /// upon the most current base (localized) data.
        /// </summary>
        public async Task InitializeAsync()
        {
            // Runs first so LocationItemList, AvailableInstallationTemplates and the compatibility
            // list are in place before anything binds to them.
            await LoadTemplatesAsync();
            LoadAvailableChannels();
            // This is set to false here and ShowInstallationModes sets it back to true two steps
            // later. The panel ends up showing and proceed ends up disabled.
            this.IsShowingInstallationModes = false;
            UpdateSelectionVisibility();
            ShowInstallationModes();
            // The subscription is keyed on this instance. From then on each
            // ProvisioningStateMessage updates the open-installation and back buttons through
            // HandleProvisioningStatus.
            messenger.Register<MessageDefinitions.ProvisioningStateMessage>(this, HandleProvisioningStatus);
            this.WiredHubProvisioningVM = await provisioningDialogService.CreateWiredHubProvisioningAsync();
            // InstallationPlaceholder has no backing field and is computed from today's date, so
            // the view must be told to read it again.
            RaisePropertyChanged(() => this.InstallationPlaceholder);
            this.EnableBackButton = true;
        }

        #endregion

        #region H A N D L E R   D E L E G A T E S

        /// <summary>
        /// Reloads the tree and templates, reloads the current user, recomputes internet access,
        /// and then resets the wizard to the plain list state.
        /// </summary>
        public async Task RefreshCurrentUserAsync()
        {
            await LoadTemplatesAsync();
            // Recomputes HasLocations from the freshly loaded tree, overwriting the value
            // LoadTemplatesAsync set.
            this.HasLocations = !(locationItemList.Count() == 0);

            PersistenceResult<User> userResult = await persistenceService.LoadCurrentUserAsync();
            // Any status other than Successful leaves no current user, so HasUser is false and the
            // logout command cannot run.
            if (userResult.Status == PersistenceStatus.Successful)
            {
                currentUser = userResult.Item;
            }
            else
            {
                currentUser = null;
            }

            // The stored flag is true only when a user is loaded and the internet is available.
            // The HasInternetAccess getter still reports true for a non-secure installation.
            if (currentUser != null && applicationService.IsInternetAvailable(false))
            {
                this.HasInternetAccess = true;
            }
            else
            {
                this.HasInternetAccess = false;
            }

            // HasUser and CurrentUser are getter-only, so their change has to be announced by hand
            // after currentUser is replaced.
            RaisePropertyChanged(() => this.HasUser);
            RaisePropertyChanged(() => this.CurrentUser);
            this.IsShowingInstallationCreate = false;
            // Re-enables proceed, clears the city flag field and hides the modes panel, so the
            // next create starts from the first step.
            canShowInstallationModes = true;
            hasSelectedCity = false;
            this.IsShowingInstallationModes = false;
            UpdateSelectionVisibility();
        }

        /// <summary>
        /// Backs the logout command's CanExecute. It is false when no user is loaded or when
        /// IsInternetAvailable(false) returns false.
        /// </summary>
        private Boolean CanLogOut()
        {
            // The command can be executed when the user exists.
            return (CurrentUser != null) && applicationService.IsInternetAvailable(false);
        }

        /// <summary>
        /// Logs the logout request and checks whether any installation still needs syncing up. It
        /// then sends an ActiveChangedMessage carrying that flag; whatever acts on the logout
        /// listens for that message.
        /// </summary>
        private void LogOut()
        {
            // Log location change.
            persistenceService.CreateEvent(Event.EventTypes.UserLogOut, "Log out requested on " + Environment.MachineName, (LocationMetaData)null, (Device)null);

            bool hasLocationsToSync = false;
            // Checks only the direct children of the root. The foreach casts each child to
            // InstallationTreeItem, so a child of another type would throw InvalidCastException.
            foreach (InstallationTreeItem locationTreeItem in locationItemList.RootNode.Children)
            {
                if (locationTreeItem.Location.SyncStatus == LocationSyncStatus.SyncUpNeeded)
                {
                    // The loop keeps going after the first match; the result is the same either
                    // way.
                    hasLocationsToSync = true;
                }
            }

            // One extra event is logged when at least one location is still SyncUpNeeded.
            if (hasLocationsToSync)
            {
                persistenceService.CreateEvent(Event.EventTypes.UserLogOut, "Sync needed before logging out.", (LocationMetaData)null, (Device)null);
            }

            MessageDefinitions.ActiveChangedMessage activeChangedMessage = new MessageDefinitions.ActiveChangedMessage(hasLocationsToSync);
            messenger.Send<MessageDefinitions.ActiveChangedMessage>(activeChangedMessage);
        }

        /// <summary>
        /// Opens the support page through the system's default handler for the address. Any
        /// exception from Process.Start is caught and dropped, so a failed launch gives the user no
        /// feedback.
        /// </summary>
        private void OpenOnlineSupport()
        {
            try
            {
                Process.Start("http://www.lighting-vendor.example/support/");
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// An async void method started by the city command. It hides the ask-city panel, marks
        /// provisioning as active and then awaits the provisioning step.
        /// </summary>
        private async void BeginProvisioningAsync()
        {
            this.IsShowingAskCity = false;
            this.IsProvisioningN4 = true;
            await ShowProvisioningStepAsync();
        }

        private void CancelInstallationCreate()
        {
            // Setting OverrideCursor to null restores the normal WPF mouse cursor after any wait
            // cursor. The other step methods below start the same way.
            System.Windows.Input.Mouse.OverrideCursor = null;
            // Create
            this.IsShowingInstallationCreate = false;
            // Through the setter, null becomes the dated default name rather than null.
            this.InstallationName = null;
        }

        /// <summary>
        /// Back navigation from the connection-type step. It clears the provisioning, ask-city and
        /// connection panels and shows the create panel with the modes step.
        /// </summary>
        private void ReturnToInstallationCreate()
        {
            System.Windows.Input.Mouse.OverrideCursor = null;
            this.IsProvisioningN4 = false;
            this.IsShowingAskCity = false;
            this.IsShowingConnectionDevice = false;
            ShowInstallationCreate();
        }


        /// <summary>
        /// Opening the create panel always shows the installation-modes step as well.
        /// </summary>
        private void ShowInstallationCreate()
        {
            this.IsShowingInstallationCreate = true;

            ShowInstallationModes();
        }

        private void ShowInstallationModes()
        {
            this.IsShowingInstallationModes = true;
            // Clearing this flag disables the proceed command until something sets it back to
            // true.
            canShowInstallationModes = false;
        }

        private Boolean CanShowInstallationModes()
        {
            return (canShowInstallationModes);
        }

        /// <summary>
        /// Moves from the modes step to the connection-device step and hides the modes and ask-city
        /// panels.
        /// </summary>
        private void ShowConnectionDevice()
        {
            this.IsShowingInstallationModes = false;
            this.IsShowingAskCity = false;
            this.IsShowingConnectionDevice = true;
        }

        /// <summary>
        /// A secure choice is applied directly. An open choice first shows a confirmation dialog.
        /// If the dialog returns Acknowledged, the method returns with the Next button disabled and
        /// IsSecureInstallation unchanged. Any other result falls through and records the open
        /// installation.
        /// </summary>
        private async Task ConfirmSecurityChoiceAsync(bool isSecure)
        {
            if (!isSecure)
            {
                OperationErrorViewModel confirmDialog = await provisioningDialogService.CreateOperationErrorAsync(
                    "Open Installation",
                    "Your Oblania equipment will remain available for use by other installations and users",
                    "Are you sure you want to proceed with an unsecured installation?",
                    "No",
                    "Proceed");
                ConfirmationResult confirmResult = await confirmDialog.AwaitOperationAsync();
                // This message is sent after the dialog closes, whatever the result was.
                messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
                if (confirmResult == ConfirmationResult.Acknowledged)
                {
                    this.EnableInstallationModesNext = false;
                    return;
                }
            }

            // Setting this also re-raises HasInternetAccess. The visibility step below runs
            // because both the channel panel and the compatibility panel depend on it.
            this.IsSecureInstallation = isSecure;
            this.EnableInstallationModesNext = true;
            UpdateSelectionVisibility();
        }

        /// <summary>
        /// Handles Next on the connection step. It resets the panels and re-enables proceed, then
        /// asks for a city for a secure connection or creates the installation straight away for an
        /// open one.
        /// </summary>
        private void ContinueFromConnectionType()
        {
            System.Windows.Input.Mouse.OverrideCursor = null;
            canShowInstallationModes = true;
            this.IsShowingConnectionDevice = false;
            this.IsShowingInstallationModes = false;
            this.IsProvisioningN4 = false;
            this.IsShowingAskCity = false;

            // If we are going secure we need to ask the customer where they are.
            if (isSecureChoice == true)
            {
                // Only the flag is set here; BeginProvisioningAsync later hides it again.
                ShowAskCity();
            }
            else
            {
                AddInstallationAsync();
            }
        }

        private void ShowAskCity()
        {
            this.IsShowingAskCity = true;
        }

        /// <summary>
        /// Selected a provisioning option.
        /// </summary>
        private void SetSecureConnection(Boolean isSecure)
        {
            isSecureChoice = isSecure;
            isConnectionSelected = !isSecure;
            this.EnableConnectionNext = true;
            UpdateSelectionVisibility();
        }

        /// <summary>
        /// Hands the pending location to InstallationSelected, resets discovery and commissioning,
        /// and returns the wizard to its idle flags. The InstallationName reset produces the dated
        /// default name.
        /// </summary>
        private async Task CompleteInstallationAsync()
        {
            RaiseInstallationSelected(GetPendingInstallationItem());
            discoveryService.ResetDiscovery();
            commissioningService.ResetCommissioning();
            this.IsProvisioningN4 = false;
            this.InstallationName = string.Empty;
            canShowInstallationModes = false;
            // The field is set directly, so no change notification is raised for
            // IsShowingInstallationModes here.
            isShowingInstallationModes = false;
        }

        /// <summary>
        /// Returns null when there is no pending location. Otherwise it flushes the location's
        /// discovered devices and adds the location to the tree, which also saves it.
        /// </summary>
        private InstallationTreeItem GetPendingInstallationItem()
        {
            InstallationTreeItem locationItem = null;

            if (pendingLocation != null)
            {
                // hit the exit door, clear last device seen so another commission of same device doesnt preload
                this.pendingLocation.FlushDiscoveredDevices();

                // Create a location tree view item.
                locationItem = AddLocationToTree(pendingLocation);
            }
            return locationItem;
        }

        /// <summary>
        /// Back navigation into the connection-type step from later steps. It shows only the
        /// connection-device panel.
        /// </summary>
        private void ShowConnectionTypeStep()
        {
            System.Windows.Input.Mouse.OverrideCursor = null;
            this.IsShowingInstallationModes = false;
            this.IsProvisioningN4 = false;
            this.IsShowingConnectionDevice = true;
            this.IsShowingAskCity = false;
        }

        /// <summary>
        /// Builds a new tree from every successfully loaded, active location. Results go into a
        /// HashSet first, so duplicates under LocationMetaData equality collapse to one.
        /// Non-TemplateOnly entries become tree nodes, newest CreatedAt first. IsTemplate entries,
        /// sorted by Title, become the template list. A location that is a template but not
        /// TemplateOnly appears in both lists.
        /// </summary>
        private async Task LoadTemplatesAsync()
        {
            // Reset first so that an empty or fully failed load leaves HasLocations false.
            this.HasLocations = false;
            FilterableTreeViewModel treeViewModel = new FilterableTreeViewModel();
            treeViewModel.UsesMultiSelect = false;
            HashSet<LocationMetaData> locations = new HashSet<LocationMetaData>();

            IEnumerable<PersistenceResult<LocationMetaData>> results = await persistenceService.LoadAllLocationsAsync();
            foreach (PersistenceResult<LocationMetaData> result in results)
            {
                // Failed results and inactive locations are dropped without being logged.
                if (result.Status == PersistenceStatus.Successful && result.Item.IsActive)
                {
                    locations.Add(result.Item);
                }
            }

            // Example: locations created at t1 < t2 < t3 are added to the tree in the order t3,
            // t2, t1.
            List<LocationMetaData> installations = locations
                .Where(location => location.PermissionLevel != InstallationPermissionLevel.TemplateOnly)
                .OrderByDescending(location => location.CreatedAt)
                .ToList();
            foreach (LocationMetaData location in installations)
            {
                // Each node gets callbacks that route its selection and change to this view
                // model's events.
                InstallationTreeItem treeItem = installationTreeFactory.CreateInstallationTreeItem(location,
                    __treeitemInstallationViewModel => { this.RaiseInstallationSelected(__treeitemInstallationViewModel); },
                    applicationService,
                    __treeitemInstallationViewModel => { this.RaiseInstallationChanged(__treeitemInstallationViewModel); },
                    messenger
                    );
                treeViewModel.AddNode(treeItem);
                this.HasLocations = true;
            }

            List<LocationMetaData> templates = new List<LocationMetaData>();
            foreach (LocationMetaData template in locations.Where(location => location.IsTemplate).OrderBy(location => location.Title))
            {
                templates.Add(template);
            }

            // Assigned through the property so the view rebinds. The previous tree instance is
            // dropped.
            this.LocationItemList = treeViewModel;
            this.AvailableInstallationTemplates = templates;

            // Each reload resets the compatibility choice to the standard type, so an earlier
            // choice is lost. The list itself is assigned through the field, so no change
            // notification is raised for AvailableCompatibilityTypes.
            CompatibilityDescriptor standardType = new CompatibilityDescriptor(LocationMetaData.CompatibilityTypes.OblaniaOnly);
            CompatibilityDescriptor hubType = new CompatibilityDescriptor(LocationMetaData.CompatibilityTypes.OblaniaWithHomeworksQS);
            this.SelectedCompatibilityType = standardType;
            availableCompatibilityTypes = new List<CompatibilityDescriptor>();
            availableCompatibilityTypes.Add(standardType);
            availableCompatibilityTypes.Add(hubType);
        }

        /// <summary>
        /// Create a new location
        /// </summary>
        /// <param name="location"></param>
        /// <returns></returns>
        public InstallationTreeItem AddLocationToTree(Location location)
        {
            InstallationTreeItem tmpInstallationTreeItem;

            location.SyncStatus = LocationSyncStatus.SyncUpNeeded;
            // Wait() blocks the calling thread until the save finishes. A failed save comes out
            // here as an AggregateException.
            persistenceService.SaveLocationAsync(location, true).Wait();

            tmpInstallationTreeItem = null;
            
            tmpInstallationTreeItem = installationTreeFactory.CreateInstallationTreeItem(location,
                __treeitemInstallationViewModel => { this.RaiseInstallationSelected(__treeitemInstallationViewModel); },
                applicationService,
                __treeitemInstallationViewModel => { this.RaiseInstallationChanged(__treeitemInstallationViewModel); },
                messenger
                );

            //delete the old location
            FilterableTreeItem oldListITem = LocationItemList.RootNode.Children.Where(item => (item as InstallationTreeItem).Location.Id == location.Id).FirstOrDefault();
            // The lookup above matches on Location.Id and takes only the first match, so at most
            // one old node is removed.
            if (oldListITem != null)
            {
                LocationItemList.RootNode.Children.Remove(oldListITem);
            }

            LocationItemList.AddNode(tmpInstallationTreeItem);

            //notify the system, update the ui too
            LocationItemList.SortChildren(item => (item as InstallationTreeItem).Location.CreatedAt);
            // The tree instance is the same one, but the property change is raised so bindings
            // refresh after the removal, addition and sort.
            RaisePropertyChanged(() => this.LocationItemList);
            HasLocations = true;

            return tmpInstallationTreeItem;
        }

        /// <summary>
        /// Builds the channel list with 15, 20 and 25 first, then every other channel from 11 to 25
        /// in ascending order. That gives 15 entries: 15, 20, 25, 11, 12, 13, 14, 16 ... 19, 21 ...
        /// 24. The entries are grouped by a converter on Channel, and 15 is selected.
        /// </summary>
        private void LoadAvailableChannels()
        {
            var nicelist = new List<ChannelDescriptor>();
            nicelist.Add(new ChannelDescriptor(15, "Channel 15"));
            nicelist.Add(new ChannelDescriptor(20, "Channel 20"));
            nicelist.Add(new ChannelDescriptor(25, "Channel 25"));
            // Channel numbers already in the list are skipped. For example, i = 15 finds one match
            // and adds nothing, while i = 16 finds none and is added.
            for (int i = 11; i <= 25; i++)
            {
                // Look for duplicates
                if (nicelist.Count(channel => channel.Channel == i) == 0)
                {
                    // Add as Other
                    nicelist.Add(new ChannelDescriptor(i, "Channel " + i));
                }
            }
            AvailableChannels = new ListCollectionView(nicelist);
            // If grouping is unavailable, an exception event is logged and the method returns
            // before SelectedChannel is set, leaving its earlier value (0 on first load).
            if (AvailableChannels.GroupDescriptions == null)
            {
                this.persistenceService.CreateEvent(Event.EventTypes.Exception, "Zigbee channel descriptions unexpectedly null.", (LocationMetaData)null, (Device)null);
                return;
            }
            else
            {
                AvailableChannels.GroupDescriptions.Add(new PropertyGroupDescription("Channel", new ChannelCategoryConverter()));
            }
            SelectedChannel = 15;
        }

        /// <summary>
        /// Channel panel: a secure installation plus an open connection choice. Compatibility
        /// panel: a secure installation plus a secure connection choice. A non-secure installation
        /// hides both. Before SetSecureConnection runs, both choice flags are false, so neither
        /// panel shows.
        /// </summary>
        private void UpdateSelectionVisibility()
        {
            // Chanhe visibility of screens and buttons according to choices made.
            if (IsSecureInstallation == true && isSecureChoice == false && isConnectionSelected == true)
            {
                ShowChannelSelection = true;
            }
            else
            {
                ShowChannelSelection = false;
            }
            if(IsSecureInstallation == true && isSecureChoice == true)
            {
                ShowCompatibilityTypeSelection = true;
            }
            else
            {
                ShowCompatibilityTypeSelection = false;
            }
        }

        private void RaiseInstallationSelected(InstallationTreeItem treeItem)
        {
            // The delegate is copied to a local so that an unsubscribe between the null check and
            // the call cannot cause a null dereference. treeItem may itself be null, for example
            // from GetPendingInstallationItem.
            Action<InstallationTreeItem> onLocationSelectedEvent__treeitemInstallationViewModel = InstallationSelected;
            if (onLocationSelectedEvent__treeitemInstallationViewModel != null)
            {
                onLocationSelectedEvent__treeitemInstallationViewModel(treeItem);
            }
        }

        private void RaiseInstallationChanged(InstallationTreeItem treeItem)
        {
            // Same copy-then-invoke pattern as RaiseInstallationSelected.
            Action<InstallationTreeItem> onLocationSelectedEvent__treeitemInstallationViewModel = this.InstallationChanged;
            if (onLocationSelectedEvent__treeitemInstallationViewModel != null)
            {
                onLocationSelectedEvent__treeitemInstallationViewModel(treeItem);
            }
        }
        #endregion

        private void RaiseLocationItemListChanged()
        {
            // Passes the current tree to the LocationItemListChanged handlers when there are any.
            Action<FilterableTreeViewModel> tmpFilterableTreeViewModel = LocationItemListChanged;
            if (tmpFilterableTreeViewModel != null)
            {
                tmpFilterableTreeViewModel(LocationItemList);
            }
        }

        #region M O D E L   D E L E G A T E S

        /// <summary>
        /// Fills in the given location and returns that same instance without saving it. It sets
        /// geography from the chosen city, the title, the security flag, the template, the type,
        /// firmware requirements, the active and sync state, a random network key and a default
        /// level and room, and it logs an InstallationCreated event.
        /// </summary>
        private async Task<Location> CreateInstallationAsync(bool createSecureInstallation, Location location)
        {
            // The lookups are keyed by the display name picked from CityNames. With no city
            // selected, the geographic fields are left as they are.
            if (!string.IsNullOrEmpty(SelectedCityName))
            {
                try
                {
                    decimal longitude = ZipCodeLookup.GetLongitude(SelectedCityName);
                    decimal latitude = ZipCodeLookup.GetLatitude(SelectedCityName);
                    string timeZone = ZipCodeLookup.GetTimeZone(SelectedCityName);
                    string city = ZipCodeLookup.GetCity(SelectedCityName);
                    string state = ZipCodeLookup.GetState(SelectedCityName);
                    location.City = city;
                    location.State = state;
                    location.Long = latitude;
                    location.Lat = longitude;
                    location.TimeZone = timeZone;
                }
                catch
                {
                    // All lookups run before any field is assigned, so a failed lookup leaves no
                    // partial data. The handler clears all five geographic fields, logs the
                    // failure and creation continues.
                    persistenceService.CreateEvent(Event.EventTypes.Exception, "InstallationListView model failed attempting to set geographic information based on city,state", (LocationMetaData)null, (Device)null);
                    location.City = null;
                    location.State = null;
                    location.Long = 0;
                    location.Lat = 0;
                    location.TimeZone = null;
                }
            }

            // The InstallationName setter never stores an empty string, so this default applies
            // only while the name has never been assigned and is still null.
            if (string.IsNullOrEmpty(InstallationName))
            {
                location.Title = "Installation on " + DateTime.Now.ToShortDateString();
            }
            else
            {
                location.Title = InstallationName;
            }

            // The security flag comes from the installation-mode step. The
            // createSecureInstallation parameter only picks Type and compatibility below.
            location.IsSecureInstallation = isSecureInstallation;
            location.InstallationType = "custom";

            // The template is loaded in full by Id. A failed load leaves Template unset and logs
            // nothing.
            if (SelectedInstallationTemplate != null)
            {
                PersistenceResult<Location> templateResult = await persistenceService.LoadFullLocationAsync(SelectedInstallationTemplate.Id);
                if (templateResult.Status == PersistenceStatus.Successful)
                {
                    location.Template = templateResult.Item;
                }
            }

            // SelectedCompatibilityType ignores null in its setter and LoadTemplatesAsync gives it
            // a default, so it is set once templates have loaded.
            if (createSecureInstallation)
            {
                location.Type = InstallationTypes.SatelliteCloudInstallation;
                location.CompatibilityType = SelectedCompatibilityType.CompatibilityType;
            }
            else
            {
                location.Type = InstallationTypes.N1Installation;
            }

            location.LocationUpdateRequiredFirmwareVersions();
            location.IsActive = true;
            location.SyncStatus = LocationSyncStatus.SyncUpNeeded;

            // Sixteen bytes from the cryptographic random number generator. GetNonZeroBytes
            // guarantees that none of them is zero.
            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            byte[] networkKey = new byte[16];
            rng.GetNonZeroBytes(networkKey);
            location.KetranetKey = networkKey;

            // Each new installation starts with level number 1 and one room on it. Both objects
            // receive the location in their constructors and are not stored anywhere else here.
            Level level = new Level(location);
            level.LevelNumber = 1;
            level.Name = "Level 1";

            Room room = new Room(location);
            room.Name = "Base Room";
            room.Level = level;

            // The event is logged here while saving is left to the caller, for example
            // AddLocationToTree.
            persistenceService.CreateEvent(Event.EventTypes.InstallationCreated, "", location, (Device)null);
            return location;
        }

        /// <summary>
        /// Respond to change in provisioning mode.
        /// </summary>
        /// <param name="message"></param>
        private void HandleProvisioningStatus(MessageDefinitions.ProvisioningStateMessage message)
        {
            this.EnableOpenInstallButton = !message.IsProvisioning;
            this.EnableBackButton = message.EnableBackButton;
        }

        #endregion

        private void OnLocationCreate(object parameter)
        {
            ShowInstallationCreate();
        }

        private void OnInstallationCreateCancelled(object parameter)
        {
            CancelInstallationCreate();
        }

        private void OnSyncAllLocations(object parameter)
        {
            RaiseLocationItemListChanged();
        }

        /// <summary>
        /// BeginProvisioningAsync is async void, so this handler returns as soon as the first await
        /// is reached.
        /// </summary>
        private void OnBeginProvisioning(object parameter)
        {
            BeginProvisioningAsync();
        }

        private void OnLogout(object parameter)
        {
            LogOut();
        }

        private Boolean CanExecuteLogout(object parameter)
        {
            return CanLogOut();
        }

        private void OnOpenOnlineSupport(object parameter)
        {
            OpenOnlineSupport();
        }

        private void OnShowInstallationModes(object parameter)
        {
            ShowInstallationModes();
        }

        /// <summary>
        /// Can run only while canShowInstallationModes is true, through
        /// CanExecuteShowInstallationModes.
        /// </summary>
        private void OnProceed(object parameter)
        {
            AddInstallationAsync();
        }

        private Boolean CanExecuteShowInstallationModes(object parameter)
        {
            return CanShowInstallationModes();
        }

        private void OnShowConnectionDevice(object parameter)
        {
            ShowConnectionDevice();
        }

        /// <summary>
        /// The async void method lets the typed command await the confirmation dialog.
        /// </summary>
        private async void OnSetInstallationType(bool isSecure)
        {
            await ConfirmSecurityChoiceAsync(isSecure);
        }

        private void OnGoToInstallationType(object parameter)
        {
            ReturnToInstallationCreate();
        }

        private void OnSelectConnectionType(object parameter)
        {
            ContinueFromConnectionType();
        }

        private void OnGoToConnectionType(object parameter)
        {
            ShowConnectionTypeStep();
        }              

        private void OnFinishProvisioning(object parameter)
        {
            CompleteInstallationAsync();
        }

        /// <summary>
        /// Computed from the stored user, so RefreshCurrentUserAsync raises its change by hand.
        /// </summary>
        public Boolean HasUser
        {
            get
            {
                return (null != currentUser);
            }
        }

        /// <summary>
        /// User selected Installation Template
        /// </summary>
        public LocationMetaData SelectedInstallationTemplate
        {
            get { return this.selectedInstallationTemplate; }
            set
            {
                // Also re-raises HasSetCityNameAndInstallationType, because that gate depends on
                // whether a template is chosen.
                this.selectedInstallationTemplate = value;
                RaisePropertyChanged(() => SelectedInstallationTemplate);
                RaisePropertyChanged(() => HasSetCityNameAndInstallationType);
            }
        }

        /// <summary>
        /// Available Installation Templates
        /// </summary>
        public List<LocationMetaData> AvailableInstallationTemplates
        {
            get { return this.availableInstallationTemplates; }
            set
            {
                this.availableInstallationTemplates = value;
                RaisePropertyChanged(() => AvailableInstallationTemplates);
            }
        }

        /// <summary>
        /// User-selected compatibility type.
        /// </summary>
        public CompatibilityDescriptor SelectedCompatibilityType
        {
            get { return this.selectedCompatibilityType; }
            set
            {
                // Null is ignored, so a binding that pushes null keeps the previous choice and
                // raises no notification.
                if (value != null)
                {
                    this.selectedCompatibilityType = value;
                    RaisePropertyChanged(() => SelectedCompatibilityType);
                }
            }
        }

        /// <summary>
        /// Available compatibility types
        /// </summary>
        public List<CompatibilityDescriptor> AvailableCompatibilityTypes
        {
            get { return this.availableCompatibilityTypes; }
            set
            {
                this.availableCompatibilityTypes = value;
                RaisePropertyChanged(() => AvailableCompatibilityTypes);
            }
        }

        public String InstallationPlaceholder
        {
            // Computed on every read, with the same wording as the default installation name.
            get { return "Installation on " + DateTime.Now.ToShortDateString(); }
        }

        /// <summary>
        /// Does this device have internet access (can write to database).
        /// </summary>
        public Boolean HasInternetAccess
        {
            get
            {
                // A non-secure installation always reports access. Example: a secure installation
                // with the stored flag false reports false.
                return hasInternetAccess || !IsSecureInstallation;
            }
            set
            {
                // The notification is raised even when the value did not change.
                if (value != hasInternetAccess)
                {
                    hasInternetAccess = value;
                }
                RaisePropertyChanged(() => HasInternetAccess);
            }
        }

        /// <summary>
        /// ViewModel Location List, which will show all of the installations.
        /// </summary>
        public FilterableTreeViewModel LocationItemList
        {
            get { return this.locationItemList; }
            set
            {
                this.locationItemList = value;
                RaisePropertyChanged(() => LocationItemList);
            }
        }        

        public Boolean IsShowingInstallationCreate
        {
            get { return isShowingInstallationCreate; }
            set
            {
                isShowingInstallationCreate = value;
                RaisePropertyChanged(() => IsShowingInstallationCreate);
            }
        }

        /// <summary>
        /// Should we enable the open or resume installation button.
        /// Disable it if the user is currently discovering or provisioning.
        /// </summary>
        public Boolean EnableOpenInstallButton
        {
            get { return enableOpenInstallButton; }
            set
            {
                enableOpenInstallButton = value;
                RaisePropertyChanged(() => EnableOpenInstallButton);
            }
        }

        public Boolean HasLocations
        {
            get { return hasLocations; }
            set
            {
                hasLocations = value;
                RaisePropertyChanged(() => HasLocations);
            }
        }

        public ListCollectionView AvailableChannels
        {
            get { return this.availableChannels; }
            set
            {
                this.availableChannels = value;
                RaisePropertyChanged(() => AvailableChannels);
            }
        }

        public WiredHubProvisioningViewModel WiredHubProvisioningVM
        {
            get { return this.wiredHubProvisioningVm; }
            set
            {
                this.wiredHubProvisioningVm = value;
                RaisePropertyChanged(() => WiredHubProvisioningVM);
            }
        }

        /// <summary>
        /// The setter raises no change notification, so a value set in code reaches the view only
        /// when the view reads the property again.
        /// </summary>
        public int SelectedChannel
        {
            get { return this.selectedChannel; }
            set
            {
                this.selectedChannel = value;
            }
        }

        #region C O M M A N D   P R O P E R T I E S
        public ICommand HandleCityCommand
        {
            get { return handleCityCommand; }
        }

        public ICommand GoToLocationListCommand
        {
            get { return goToLocationListCommand; }
        }

        public ICommand GoToInstallationTypeCommand
        {
            get { return goToInstallationTypeCommand; }
        }

        /// <summary>
        /// Opens the create panel and its installation-modes step.
        /// </summary>
        public ICommand GotoLocationCreateCommand
        {
            get { return locationCreateCommand; }
        }

        /// <summary>
        /// Raises LocationItemListChanged with the current tree.
        /// </summary>
        public ICommand GotoSyncAllLocations
        {
            get { return syncAllLocationsCommand; }
        }

        public ICommand LogoutCommand
        {
            get { return logoutCommand; }
        }

        public ICommand OpenOnlineSupportCommand
        {
            get { return openOnlineSupportCommand; }
        }

        /// <summary>
        /// Disabled once ShowInstallationModes has cleared canShowInstallationModes.
        /// </summary>
        public ICommand ProceedCommand
        {
            get { return proceedCommand; }
        }

        public ICommand SelectInstallationTypeCommand
        {
            get { return selectInstallationTypeCommand; }
        }

        public ICommand SetInstallationTypeCommand
        {
            get { return setInstallationTypeCommand; }
        }

        public ICommand SelectConnectionTypeCommand
        {
            get { return selectConnectionTypeCommand; }
        }

        public ICommand SetConnectionTypeCommand
        {
            get { return setConnectionTypeCommand; }
        }

        public ICommand ShowInstallationModesCommand
        {
            get { return showInstallationModesCommand; }
        }

        public ICommand GoToConnectionTypeCommand
        {
            get { return goToConnectionTypeCommand; }
        }

        /// <summary>
        /// Runs CompleteInstallationAsync without awaiting it.
        /// </summary>
        public ICommand GoToFinishProvisioningN4Command
        {
            get { return goToFinishProvisioningN4Command; }
        }
        #endregion

        public User CurrentUser
        {
            get { return this.currentUser; }
        }

        public string CurrentSoftwareVersion
        {
            // Reports the version of the process's entry assembly, not of this library.
            get { return Assembly.GetEntryAssembly().GetName().Version.ToString(); }
        }

        /// <summary>
        /// Show Installation Modes.
        /// </summary>
        public Boolean IsShowingInstallationModes
        {
            get { return isShowingInstallationModes; }
            set
            {
                isShowingInstallationModes = value;
                RaisePropertyChanged(() => IsShowingInstallationModes);
            }
        }

        /// <summary>
        /// Should we enable the next button on the Installation Mode screen.
        /// </summary>
        public Boolean EnableInstallationModesNext
        {
            get { return enableInstallationModesNext; }
            set
            {
                enableInstallationModesNext = value;
                RaisePropertyChanged(() => EnableInstallationModesNext);
            }
        }

        /// <summary>
        /// Should we enable the next button on the Connection Screen?.
        /// </summary>
        public Boolean EnableConnectionNext
        {
            get { return enableConnectionNext; }
            set
            {
                enableConnectionNext = value;
                RaisePropertyChanged(() => EnableConnectionNext);
            }
        }

        public Boolean EnableBackButton
        {
            get { return enableBackButton; }
            set
            {
                enableBackButton = value;
                RaisePropertyChanged(() => EnableBackButton);
            }
        }

        /// <summary>
        /// Show secure etc connection infomation.
        /// </summary>
        public Boolean IsShowingConnectionDevice
        {
            get { return isShowingConnectionDevice; }
            set
            {
                isShowingConnectionDevice = value;
                RaisePropertyChanged(() => IsShowingConnectionDevice);
            }
        }

        public Boolean IsSecureInstallation
        {
            get { return isSecureInstallation; }
            set
            {
                isSecureInstallation = value;
                RaisePropertyChanged(() => IsSecureInstallation);
                // HasInternetAccess is also re-raised because its getter depends on this flag.
                RaisePropertyChanged(() => HasInternetAccess);
            }
        }

        public Boolean ShowChannelSelection
        {
            get { return showChannelSelection; }
            set
            {
                showChannelSelection = value;
                RaisePropertyChanged(() => ShowChannelSelection);
            }
        }

        public Boolean ShowCompatibilityTypeSelection
        {
            get { return showCompatibilityTypeSelection; }
            set
            {
                showCompatibilityTypeSelection = value;
                RaisePropertyChanged(() => ShowCompatibilityTypeSelection);
            }
        }

        #region Shoplog ask City, State

        /// <summary>
        /// Is shown when user selects a new secure installation, after choosing installation mode
        /// </summary>
        public Boolean IsShowingAskCity
        {
            get { return isShowingAskCity; }
            set
            {
                isShowingAskCity = value;
                RaisePropertyChanged(() => IsShowingAskCity);
            }
        }

        public IEnumerable<String> CityNames
        {
            get
            {
                // Copies the lookup's keys on every read. If the one name checked below is
                // present, it is moved to the front; the other keys keep the dictionary's
                // enumeration order.
                List<string> sortedList = new List<string>(ZipCodeLookup.ZipCodes.Keys);
                if (sortedList.Contains("Austin, TX"))
                {
                    sortedList.Remove("Austin, TX");
                    sortedList.Insert(0, "Austin, TX");
                }
                return sortedList;
            }
        }

        public String SelectedCityName
        {
            get { return selectedCityName; }
            set
            {
                // HasSelectedCity changes only when the value actually changes, and a
                // whitespace-only name counts as not selected. The SelectedCityName notification
                // is raised every time.
                if (selectedCityName != value)
                {
                    selectedCityName = value;
                    if (String.IsNullOrWhiteSpace(selectedCityName))
                    {
                        HasSelectedCity = false;
                    }
                    else
                    {
                        HasSelectedCity = true;
                    }
                }
                RaisePropertyChanged(() => SelectedCityName);
            }
        }

        public Boolean HasSelectedCity
        {
            get { return hasSelectedCity; }
            set
            {
                hasSelectedCity = value;
                RaisePropertyChanged(() => HasSelectedCity);
                RaisePropertyChanged(() => HasSetCityNameAndInstallationType);
            }
        }

        /// <summary>
        /// Return true if user selected city is valid and if, for shoplogs, they have selected a template.
        /// </summary>
        public Boolean HasSetCityNameAndInstallationType
        {
            get
            {
                // True only when a city is selected and, if any templates exist, one is chosen.
                // Example: a city with an empty template list gives true; a city with two
                // templates and none chosen gives false.
                return hasSelectedCity && (!AvailableInstallationTemplates.Any() || SelectedInstallationTemplate != null);
            }
        }
        #endregion

        public Boolean IsProvisioningN4
        {
            get { return isProvisioningN4; }
            set
            {
                isProvisioningN4 = value;
                RaisePropertyChanged(() => IsProvisioningN4);
            }
        }

        public Boolean IsLoadingLocations
        {
            get { return isLoadingLocations; }
            set
            {
                isLoadingLocations = value;
                RaisePropertyChanged(() => IsLoadingLocations);
            }
        }

        // A boolean value that is true when database operations timeout (SQL connection not established)
        public Boolean DatabaseCallTimedOut
        {
            get { return databaseCallTimedOut; }
            set
            {
                databaseCallTimedOut = value;
                RaisePropertyChanged(() => DatabaseCallTimedOut);
            }
        }

    }
}

/// <summary>
/// The factory methods the installation list builds its dialogs with.
/// </summary>
public partial interface IDialogService2
{
    /// <summary>
    /// InitializeAsync awaits this once and exposes the result through WiredHubProvisioningVM.
    /// </summary>
    System.Threading.Tasks.Task<Oblania.MockUp.Modules.Common.WiredHubProvisioningViewModel> CreateWiredHubProvisioningAsync();
}
