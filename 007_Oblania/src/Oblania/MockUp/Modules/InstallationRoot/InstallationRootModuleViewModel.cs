/*
 * Switches the main view between a tree of installations and the detail screen of one opened
 * installation, and passes tree clicks, double clicks and refreshes on as its own events.
 * LoadInstallationListAsync has to run first: it builds the list, subscribes to it, and makes the
 * list the current view model. OpenInstallationAsync loads a location and its template through the
 * persistence service, then shows a detail view model built from the list's selected channel and
 * current user. The detail's callbacks either close the installation after a leave check or return
 * to the list. Every load and dialog sends messenger messages, and the wait cursor stays up until
 * loading ends.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.InstallationDetail;

namespace Oblania.MockUp.Modules.InstallationRoot
{
    //==========================================================================
    //  Class:      InstallationRootModuleViewModel.
    //==========================================================================
    public sealed class InstallationRootModuleViewModel : ViewModelBase, IViewModel
    {
        /// Event to notify that an installation was selected.
        public event Action<LocationMetaData> InstallationChosen;
        /// Event to notify that an installation was opened.
        public event Action<LocationMetaData> LocationItemActivated;

        /// Event to notify that the installation tree was refreshed.
        public event Action<FilterableTreeViewModel> TreeViewRefreshed;

        /// Event to notify that an installation was closed.
        public event Action<Location> LocationClosed;

        /// <summary>
        /// Sends the wait dialog as a ViewModelMessage before each load, and sends a FlagMessage
        /// after each load or dialog in this class.
        /// </summary>
        private readonly IMessenger mMessenger;
        private readonly IPersistenceService rPersistenceService;
        /// <summary>
        /// The ViewModel used to display a tree of installations.
        /// </summary>
        public InstallationListViewModel installationList;
        /// <summary>
        /// Holds the last detail view model that OpenInstallationAsync created. Closing or
        /// returning does not set it back to null, so ActiveLocation compares it with the displayed
        /// view model.
        /// </summary>
        private InstallationDetailModuleViewModel rInstallationDeatilsViewModel;

        private User mUser;

        /// <summary>
        /// After a successful load this holds either installationList or
        /// rInstallationDeatilsViewModel.
        /// </summary>
        private ViewModelBase mCurrentViewModel;
        /// The location shown by the installation detail, if it is displayed.
        public Location ActiveLocation
        {
            get
            {
                // Gives a location only while the detail view model is the one displayed. Once
                // ShowInstallationListAsync puts the list back, this returns null even though the
                // detail field is still set.
                if (mCurrentViewModel != null &&
                    rInstallationDeatilsViewModel != null &&
                    mCurrentViewModel == rInstallationDeatilsViewModel)
                {
                    return rInstallationDeatilsViewModel.CurrentLocation;
                }

                return null;
            }
        }

        /// The ViewModel currently displayed in the main view.
        public ViewModelBase CurrentViewModel
        {
            get { return mCurrentViewModel; }
            set
            {
                mCurrentViewModel = value;
                // The MVVM Light expression overload raises PropertyChanged for
                // "CurrentViewModel", so a bound view swaps its content.
                this.RaisePropertyChanged(() => CurrentViewModel);
            }
        }
        /// <summary>
        /// Maps a Guid key to a detail view model. ForgetInstallationDetail removes entries, and
        /// removing an absent key has no effect.
        /// </summary>
        private Dictionary<Guid, InstallationDetailModuleViewModel> mChannelToModuleMap = new Dictionary<Guid, InstallationDetailModuleViewModel>();

        private IDialogService2 rWindowService;
        private bool mDongleUnavailable;
        public bool IsDongleUnavailable
        {
            get { return mDongleUnavailable; }
            set
            {

                mDongleUnavailable = value;
                this.RaisePropertyChanged(() => IsDongleUnavailable);
            }
        }
        //------------------------------------------------------------------
        //  Constructor:    InstallationRootModuleViewModel.
        //------------------------------------------------------------------

        public InstallationRootModuleViewModel(IDialogService2 bjm, IMessenger bjn, IPersistenceService bjo)
        {
            // bjm, bjn and bjo are stored as given, and all later loads and dialogs share them.
            mMessenger = bjn;
            rWindowService = bjm;
            rPersistenceService = bjo;
            // Setting this through the property raises PropertyChanged even though the object is
            // still being constructed.
            IsDongleUnavailable = false; 
        }
        /// <summary>
        /// Initialize data.
        /// </summary>
        public async Task InitializeAsync()
        {
        }
        /// Initialize root of the tree at first.
        public async Task LoadInstallationListAsync()
        {
            // The wait dialog is created and sent before any slow work, so a listener can show it
            // while the list loads.
            var waitingmsgViewModel = await rWindowService.CreateWaitMessageAsync("Loading", "Loading your list of installations.");
            mMessenger.Send(new MessageDefinitions.ViewModelMessage() { ViewModel = waitingmsgViewModel });

            // Mouse.OverrideCursor applies the wait cursor to the whole application until it is
            // set back to null further down.
            Mouse.OverrideCursor = Cursors.Wait;

            installationList = await rWindowService.CreateInstallationListAsync(rPersistenceService);

            // Only the direct children of the root node are notified here, not deeper descendants.
            foreach (InstallationTreeItem browseLocation in installationList.LocationItemList.RootNode.Children)
            {
                browseLocation.NotifyLocationChanged();
            }

            // The list becomes the displayed view model before the user refresh is awaited, so the
            // tree appears while that refresh runs.
            CurrentViewModel = installationList;

            await installationList.RefreshCurrentUserAsync();

            mMessenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());

            Mouse.OverrideCursor = null;

            // Handlers are attached only after loading finishes. DetachInstallationList removes
            // these same three, so the two calls belong in pairs.
            installationList.InstallationSelected += OnInstallationTreeNodeClicked;
            installationList.InstallationChanged += OnInstallationTreeNodeDoubleClick;
            installationList.LocationItemListChanged += OnTreeModuleRemoved;
        }

        /// Stop listening to the installation list and release it.
        public void DetachInstallationList()
        {
            // Requires an earlier LoadInstallationListAsync; if installationList is null this
            // throws. After it runs, OpenInstallationAsync, ShowInstallationListAsync and Cleanup
            // need a new load before they can be used.
            installationList.InstallationSelected -= OnInstallationTreeNodeClicked;
            installationList.InstallationChanged -= OnInstallationTreeNodeDoubleClick;
            installationList.LocationItemListChanged -= OnTreeModuleRemoved;
            installationList = null;
        }

        /// Load an installation and display its details.
        public async Task OpenInstallationAsync(LocationMetaData location)
        {
            var waitingmsgViewModel = await rWindowService.CreateWaitMessageAsync("Loading", "Loading your installation.");
            mMessenger.Send(new MessageDefinitions.ViewModelMessage() { ViewModel = waitingmsgViewModel });
            
            Mouse.OverrideCursor = Cursors.Wait;

            // Loads the full location by the metadata's Id. Status decides between the detail path
            // and the fallback to the list.
            var result = await rPersistenceService.LoadFullLocationAsync(location.Id);
            if (result.Status == PersistenceStatus.Successful)
            {
                var selected = result.Item;

                // If a location names a template (TemplateId is not empty) but has none attached,
                // the template is loaded with the same call and cast to TemplatedItem. If that
                // load fails, Template stays null and opening goes on anyway.
                if (selected.TemplateId != Guid.Empty && selected.Template == null)
                {
                    var tempResult = await rPersistenceService.LoadFullLocationAsync(selected.TemplateId);
                    if (tempResult.Status == PersistenceStatus.Successful)
                    {
                        selected.Template = (Oblania.Data.TemplatedItem) tempResult.Item;
                    }
                }

                // Uses installationList.SelectedChannel as the installation id and
                // installationList.CurrentUser, so the list must already be loaded.
                rInstallationDeatilsViewModel = await rWindowService.CreateInstallationDetailAsync(result.Item, rPersistenceService, installationList.SelectedChannel, installationList.CurrentUser);

                // Both handlers below remove these two subscriptions before they clean up the
                // detail.
                rInstallationDeatilsViewModel.LocationCallback += CloseInstallation;
                rInstallationDeatilsViewModel.CompletedCallback += ReturnMainWindow;
               
                // The detail is displayed before RefreshAsync is awaited. The wait cursor is
                // cleared only after that refresh has finished.
                CurrentViewModel = rInstallationDeatilsViewModel;
                mMessenger.Send(new MessageDefinitions.FlagMessage());

                await rInstallationDeatilsViewModel.RefreshAsync();

                Mouse.OverrideCursor = null;

                // Log event
                rPersistenceService.CreateEvent(Event.EventTypes.InstallationOpened, "", location);
            }
            else
            {
                // On a failed load no detail view model is created, and the list is shown again.
                mMessenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());

                Mouse.OverrideCursor = null;

                await ShowInstallationListAsync();
            }
        }

        /// <summary>
        /// The Guid named decisionFile is the key looked up in mChannelToModuleMap.
        /// </summary>
        public void ForgetInstallationDetail(Guid decisionFile)
        {
            mChannelToModuleMap.Remove(decisionFile);
        }

        /// <summary>
        /// if devices were added but not published, user could choose whether to leave or not
        /// Return false if user decides to return and publish
        /// </summary>
        public async Task<bool> ConfirmLeaveAsync(Location location)
        {
            // The dialog appears only when devices were added without a publish attempt since.
            // Otherwise leaving is allowed at once and true is returned.
            if (location.NoPublishAttemptSinceDeviceAdded)
            {
                var confirmationDialogViewModel = await rWindowService.CreateOperationErrorAsync(
                         "Unpublished Installation",
                         "You have added devices but not published this installation",
                         "The new devices will not be usable until you publish this installation.  Would you like to return to Design Studio to publish or exit without publishing?",
                         "Exit", "Return");

                var result = await confirmationDialogViewModel.AwaitOperationAsync();

                mMessenger.Send(new MessageDefinitions.FlagMessage());

                // A Confirmed result returns false, so the caller keeps the installation open. Any
                // other result falls through and returns true.
                if (result == ConfirmationResult.Confirmed)
                    return false;
            } 
            return true;

        }

        /// Notify that an installation is closed, once the user agrees to leave it.
        private async void CloseInstallation(Location location)
        {
            // If the leave check returns false, nothing is unsubscribed or cleaned up, and the
            // detail stays as it is.
            if (await ConfirmLeaveAsync(location))
            {
                if (rInstallationDeatilsViewModel != null)
                {
                    // Unsubscribing before Cleanup keeps a late callback from reaching this object
                    // again. The connection is disposed only if it implements IDisposable.
                    rInstallationDeatilsViewModel.LocationCallback -= CloseInstallation;
                    rInstallationDeatilsViewModel.CompletedCallback -= ReturnMainWindow;
                    rInstallationDeatilsViewModel.Cleanup();
                    (rInstallationDeatilsViewModel.Connection as IDisposable)?.Dispose();
                }

                // CurrentViewModel is not changed here; only the LocationClosed event is raised.
                RaiseLocationClosed(location);
            }
        }

        private async void ReturnMainWindow()
        {
            // Does the same teardown as CloseInstallation but without asking to confirm, and then
            // shows the list again.
            if (rInstallationDeatilsViewModel != null)
            {
                rInstallationDeatilsViewModel.LocationCallback -= CloseInstallation;
                rInstallationDeatilsViewModel.CompletedCallback -= ReturnMainWindow;
                rInstallationDeatilsViewModel.Cleanup();
                (rInstallationDeatilsViewModel.Connection as IDisposable)?.Dispose();
            }

            await ShowInstallationListAsync();
        }

        /// Notify that an installation is selected.
        private void OnInstallationTreeNodeClicked(InstallationTreeItem browseLocation)
        {
            // Any detail view model created earlier is cleaned up on a single click, whether or
            // not it is still displayed.
            if (rInstallationDeatilsViewModel != null)
            {
                this.rInstallationDeatilsViewModel.Cleanup();
            }
            
            // Passes on the node's LocationMetaData, not the node itself.
            RaiseInstallationChosen(browseLocation.Location);
        }

        /// Notify that an installation is opened.
        private void OnInstallationTreeNodeDoubleClick(InstallationTreeItem browseLocation)
        {
            RaiseLocationItemActivated(browseLocation.Location);
        }
        /// Notify that the installation tree was refreshed.
        private void OnTreeModuleRemoved(FilterableTreeViewModel model)
        {
            // Each LocationItemListChanged from the list is forwarded as TreeViewRefreshed with
            // the same model.
            RaiseTreeViewRefreshed(model);
        }

        private void RaiseInstallationChosen(LocationMetaData location)
        {
            // The null-conditional Invoke means raising an event with no subscribers does nothing.
            InstallationChosen?.Invoke(location);
        }

        private void RaiseLocationItemActivated(LocationMetaData location)
        {
            LocationItemActivated?.Invoke(location);
        }

        private void RaiseTreeViewRefreshed(FilterableTreeViewModel model)
        {
            TreeViewRefreshed?.Invoke(model);
        }

        private void RaiseLocationClosed(Location location)
        {
            LocationClosed?.Invoke(location);
        }

        private async Task ShowInstallationListAsync()
        {
            // The list is displayed first, and only then is the current user refreshed, just as in
            // LoadInstallationListAsync.
            CurrentViewModel = installationList;

            await installationList.RefreshCurrentUserAsync();
        }

        public override void Cleanup()
        {
            // MVVM Light's base Cleanup unregisters this instance from its messenger. The next
            // line needs installationList to be non-null.
            base.Cleanup();
            installationList.InstallationSelected -= OnInstallationTreeNodeClicked;
        }
    }
}

/// <summary>
/// The factory methods the installation root module builds its screens and dialogs with.
/// </summary>
public partial interface IDialogService2
{
    /// <summary>
    /// Builds the list view model that LoadInstallationListAsync displays and subscribes to.
    /// </summary>
    Task<Oblania.MockUp.Modules.InstallationRoot.InstallationListViewModel> CreateInstallationListAsync(IPersistenceService persistenceService);
    /// <summary>
    /// The root module passes the list's SelectedChannel as installationId and the list's
    /// CurrentUser as user.
    /// </summary>
    Task<InstallationDetailModuleViewModel> CreateInstallationDetailAsync(Location location, IPersistenceService persistenceService, int installationId, User user);
}
