using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json.Linq;
using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.InstallationRoot;
using Oblania.MockUp.Modules.LogIn;
using Oblania.MockUp.Modules.Syncing;
using Oblania.Sync;
using Oblania.Tests.Sync;
using Xunit;
using Endpoint = Oblania.Sync.Endpoint;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The installation list's create-a-location, Sync All and share, against the cloud server replacement. The list's
    /// channel view and the commands' application are the tests' PresentationFramework stand-in. The screens are the
    /// factory's, joined by the main window's own start (InitializeAsync): its root module loads the list, and the
    /// list's requests come to the main window (Sync All through the root's TreeViewRefreshed to its sync screen, the
    /// share dialog and the open installation choice's warning as its modal content).
    /// </summary>
    [Collection("CloudServer")]
    public class InstallationListScreenTests
    {
        private readonly CloudServerFixture fixture;

        public InstallationListScreenTests(CloudServerFixture fixture)
        {
            this.fixture = fixture;
            Oblania.Tests.Start.ProgramSettings.Set("LocalCloudUrl", fixture.Server.BaseUrl);
        }

        /// <summary>The UI thread's context as the tests give it: what it is posted runs on the pool with this context,
        /// where the main window's start makes its sync screen after its first await.</summary>
        sealed class UiContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => ThreadPool.QueueUserWorkItem(_ => { SetSynchronizationContext(this); d(state); });
        }

        /// <summary>The main window started as the program starts it; its installation list, once loaded.</summary>
        static InstallationListViewModel Started(InstallationSyncViewModel main)
        {
            SynchronizationContext.SetSynchronizationContext(new UiContext());
            main.InitializeAsync().Wait();
            var rootModule = (InstallationRootModuleViewModel)main.CurrentViewModel;
            Assert.True(SpinWait.SpinUntil(() => rootModule.installationList != null && !main.IsModal, 60000));
            return rootModule.installationList;
        }

        /// <summary>The program's store of the Local endpoint, its folder emptied first.</summary>
        static PersistenceService EmptyLocalStore()
        {
            string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Oblania", "Local");
            if (Directory.Exists(root)) Directory.Delete(root, true);
            return new PersistenceService(Oblania.Data.Endpoint.Local);
        }

        static DesktopSyncService SignedIn(PersistenceService store, string email)
        {
            var sync = new DesktopSyncService(store, Endpoint.Local);
            Assert.Equal(PersistenceStatus.Successful, sync.RegisterDevice("Installer", email, "secret").Result.Status);
            Assert.Equal(PersistenceStatus.Successful, sync.SignIn(email, "secret", "PC-1").Result.Status);
            return sync;
        }

        [Fact]
        public void A_created_location_joins_the_list_Sync_All_brings_the_others_up_to_date_and_Logout_warns_of_it()
        {
            var store = EmptyLocalStore();
            var sync = SignedIn(store, Guid.NewGuid().ToString("N") + "@example.test");
            var service = new ApplicationService(sync);

            // An installation already synced, then renamed on another desktop of the account.
            var shop = new Location { Title = "Shop", IsActive = true };
            Assert.True(sync.UploadLocation(shop).Result);
            using (var web = new WebClient())
                web.UploadValues(fixture.Server.BaseUrl + "api/v4/locations.json?access_token=" + sync.CurrentUser.AccessToken,
                    new NameValueCollection { { "content", new JArray(new JObject { ["id"] = shop.Id, ["title"] = "Shop upstairs",
                        ["is_active"] = true, ["updated_at"] = ServerTime.Now.AddMinutes(1) }).ToString() } });

            var messenger = new Messenger();
            var factory = new ViewModelFactory(null, null, messenger, service, new InstallationTreeItemFactory(), null, store);
            var main = new InstallationSyncViewModel(messenger, factory, service, store);
            InstallationListViewModel list = Started(main);
            Assert.True(list.HasInternetAccess);

            // GotoLocationCreate, named, an open connection (no hub to ask the city for) chosen.
            list.GotoLocationCreateCommand.Execute(null);
            Assert.True(list.IsShowingInstallationCreate);
            InstallationTreeItem selected = null;
            list.InstallationSelected += item => selected = item;
            list.InstallationName = "Warehouse";
            list.SetConnectionTypeCommand.Execute(false);
            Task.Run(() => list.SelectConnectionTypeCommand.Execute(null));

            Assert.True(SpinWait.SpinUntil(() => selected != null, 60000));
            Assert.Equal("Warehouse", selected.Location.Title);
            var created = store.LoadFullLocationAsync(selected.Location.Id).Result.Item;
            Assert.Equal(LocationSyncStatus.SyncUpNeeded, created.SyncStatus);
            Assert.Single(created.Levels.Single().Rooms);
            Assert.Equal(2, list.LocationItemList.RootNode.Children.Count);
            // Choosing the created installation syncs it on the sync screen first (SyncLocationAsync); that ends before Sync All.
            Assert.True(SpinWait.SpinUntil(() => !main.OblaniaSyncInProgress && main.CurrentViewModel is InstallationRootModuleViewModel, 60000));

            // GotoSyncAllLocations: the main window's sync screen syncs them and hands back to the list, which it reloads.
            OblaniaSyncViewModel syncScreen = null;
            var synced = new ManualResetEventSlim();
            main.PropertyChanged += (s, e) => { if (main.CurrentViewModel is OblaniaSyncViewModel shown) syncScreen = shown; else if (syncScreen != null) synced.Set(); };

            list.GotoSyncAllLocations.Execute(null);

            Assert.True(synced.Wait(60000), syncScreen?.ErrorText);
            var rootModule = (InstallationRootModuleViewModel)main.CurrentViewModel;
            Assert.True(SpinWait.SpinUntil(() => rootModule.installationList != list && !main.IsModal, 60000));
            list = rootModule.installationList;
            var shopNow = store.LoadFullLocationAsync(shop.Id).Result.Item;
            Assert.Equal("Shop upstairs", shopNow.Title);
            Assert.Equal(LocationSyncStatus.Synced, shopNow.SyncStatus);
            Assert.Equal("Warehouse", store.LoadFullLocationAsync(created.Id).Result.Item.Title);

            // Logout tells the main screen an installation still waits to go up: it syncs first, on its sync screen. The
            // sync logs out once it ends well, which takes a display (the desktop information reads the screen size).
            bool? unsynced = null;
            messenger.Register<MessageDefinitions.ActiveChangedMessage>(this, m => unsynced = m.Active);
            Assert.True(list.LogoutCommand.CanExecute(null));
            list.LogoutCommand.Execute(null);
            Assert.True(unsynced);
            Assert.Same(syncScreen, main.CurrentViewModel);
            Assert.True(SpinWait.SpinUntil(() => syncScreen.IsShowingError || main.CurrentViewModel is LogInModuleViewModel, 120000));
        }

        // A logout waits for the sync of an installation still to go up; when that sync fails (its error ignored), the
        // user is told and returned to the list signed in, and the logout is dropped, so no later sync logs out.
        [Fact]
        public void A_logout_whose_sync_fails_is_dropped_and_the_user_stays_on_the_list()
        {
            var store = EmptyLocalStore();
            var sync = SignedIn(store, Guid.NewGuid().ToString("N") + "@example.test");
            var shop = new Location { Title = "Shop", IsActive = true };
            Assert.True(sync.UploadLocation(shop).Result);
            var messenger = new Messenger();
            var service = new ApplicationService(sync);
            var main = new InstallationSyncViewModel(messenger, new ViewModelFactory(null, null, messenger, service, new InstallationTreeItemFactory(), null, store), service, store);
            var list = Started(main);
            list.LocationItemList.RootNode.Children.Cast<InstallationTreeItem>().Single(i => i.Location.Id == shop.Id).Location.SyncStatus = LocationSyncStatus.SyncUpNeeded;
            Oblania.Tests.Start.ProgramSettings.Set("LocalCloudUrl", "http://127.0.0.1:" + Loopback.FreePort() + "/");

            list.LogoutCommand.Execute(null);

            var syncScreen = Assert.IsType<OblaniaSyncViewModel>(main.CurrentViewModel);
            Assert.True(SpinWait.SpinUntil(() => syncScreen.IsShowingError, 60000));
            syncScreen.IgnoreErrorCommand.Execute(null);
            ConfirmationDialogTests.Shown<GeneralErrorViewModel>(main).CloseCommand.Execute(null);
            Assert.True(SpinWait.SpinUntil(() => main.CurrentViewModel is InstallationRootModuleViewModel, 60000));
            Assert.False(main.IsLoggingOut);
        }

        [Fact]
        public void Share_with_a_user_closes_the_dialog_and_lists_the_installation_for_them_an_unknown_email_or_no_cloud_shows_the_error()
        {
            var store = EmptyLocalStore();
            string friend = Guid.NewGuid().ToString("N") + "@example.test";
            var sync = SignedIn(store, friend);
            sync = SignedIn(store, Guid.NewGuid().ToString("N") + "@example.test");
            var shop = new Location { Title = "Shop", IsActive = true };
            Assert.True(sync.UploadLocation(shop).Result);
            var messenger = new Messenger();
            var service = new ApplicationService(sync);
            var main = new InstallationSyncViewModel(messenger, new ViewModelFactory(null, null, messenger, service, new InstallationTreeItemFactory(), null, store), service, store);
            var item = Started(main).LocationItemList.RootNode.Children.Cast<InstallationTreeItem>().Single(i => i.Location.Id == shop.Id);

            item.ShareInstallCommand.Execute(null);
            var dialog = ConfirmationDialogTests.Shown<ShareInstallViewModel>(main);
            dialog.Email = "nobody@example.test";
            dialog.ShareCommand.Execute(null);
            Assert.True(SpinWait.SpinUntil(() => dialog.Error == "No user with this email", 30000), dialog.Error);
            Oblania.Tests.Start.ProgramSettings.Set("LocalCloudUrl", "http://127.0.0.1:" + Loopback.FreePort() + "/");
            dialog.Email = friend;
            dialog.ShareCommand.Execute(null);
            Assert.True(SpinWait.SpinUntil(() => dialog.Error == "Check Internet connection and try again", 30000), dialog.Error);
            Assert.Same(dialog, main.ModalContent);

            Oblania.Tests.Start.ProgramSettings.Set("LocalCloudUrl", fixture.Server.BaseUrl);
            dialog.ShareCommand.Execute(null);
            ConfirmationDialogTests.Closed(main);
            Assert.Null(dialog.Error);
            Assert.Equal(PersistenceStatus.Successful, sync.SignIn(friend, "secret", "PC-2").Result.Status);
            Assert.Contains(new LocationClient(Endpoint.Local, sync.CurrentUser.AccessToken).GetAll().Content, l => l.Id == shop.Id);
        }

        // The open installation choice, its warning answered in the main window.
        static void Answer(InstallationListViewModel list, InstallationSyncViewModel main, Func<OperationErrorViewModel, System.Windows.Input.ICommand> button)
        {
            Task.Run(() => list.SetInstallationTypeCommand.Execute(false));
            button(ConfirmationDialogTests.Shown<OperationErrorViewModel>(main)).Execute(null);
        }

        [Fact]
        public void An_open_installation_is_chosen_only_once_its_warning_is_passed()
        {
            var messenger = new Messenger();
            var factory = new ViewModelFactory(null, null, messenger, null, null, null, null);
            var list = new InstallationListViewModel(new InstallationTreeItemFactory(), messenger, null, null, factory);
            InstallationSyncViewModel main = ConfirmationDialogTests.MainWindow(messenger);

            list.SetInstallationTypeCommand.Execute(true);
            Assert.True(list.IsSecureInstallation);
            Assert.True(list.EnableInstallationModesNext);

            // The warning's first button is No.
            Answer(list, main, w => w.CancelCommand);
            Assert.True(SpinWait.SpinUntil(() => !list.EnableInstallationModesNext, 30000));
            Assert.True(list.IsSecureInstallation);

            Answer(list, main, w => w.RetryCommand);
            Assert.True(SpinWait.SpinUntil(() => !list.IsSecureInstallation && list.EnableInstallationModesNext, 30000));
        }
    }
}
