using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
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
using Oblania.MockUp.Modules.Syncing;
using Oblania.Sync;
using Oblania.Tests.Sync;
using Xunit;
using Endpoint = Oblania.Sync.Endpoint;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The installation list's create-a-location and Sync All, against the cloud server replacement. The list's channel
    /// view and the commands' application are the tests' PresentationFramework stand-in. The screens are the factory's:
    /// the root module loads its list (CreateInstallationListAsync) and joins it; the main window (its constructor) is
    /// given its sync screen and the root module's TreeViewRefreshed, the two joins of its InitializeAsync, which reads
    /// the entry assembly's version that the test host lacks. The open installation choice's warning shows in the main
    /// window. Sync All goes the program's way: the list's LocationItemListChanged to the root's handler, the root's
    /// TreeViewRefreshed to the main screen's, which runs the sync screen over the list's items.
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

        static TDelegate Handler<TDelegate>(object screen, string method)
        {
            return (TDelegate)(object)Delegate.CreateDelegate(typeof(TDelegate), screen, method);
        }

        [Fact]
        public void A_created_location_joins_the_list_Sync_All_brings_the_others_up_to_date_and_Logout_warns_of_it()
        {
            string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Oblania", "Local");
            if (Directory.Exists(root)) Directory.Delete(root, true);
            var store = new PersistenceService(Oblania.Data.Endpoint.Local);
            var sync = new DesktopSyncService(store, Endpoint.Local);
            string email = Guid.NewGuid().ToString("N") + "@example.test";
            Assert.Equal(PersistenceStatus.Successful, sync.RegisterDevice("Installer", email, "secret").Result.Status);
            Assert.Equal(PersistenceStatus.Successful, sync.SignIn(email, "secret", "PC-1").Result.Status);
            var service = new ApplicationService(sync);

            // An installation already synced, then renamed on another desktop of the account.
            var shop = new Location { Title = "Shop", IsActive = true };
            Assert.True(sync.UploadLocation(shop).Result);
            using (var web = new WebClient())
                web.UploadValues(fixture.Server.BaseUrl + "api/v4/locations.json?access_token=" + sync.CurrentUser.AccessToken,
                    new NameValueCollection { { "content", new JArray(new JObject { ["id"] = shop.Id, ["title"] = "Shop upstairs",
                        ["is_active"] = true, ["updated_at"] = ServerTime.Now.AddMinutes(1) }).ToString() } });

            // The sync screen takes the UI thread's scheduler: the test's thread is given a context (as SyncScreenTests).
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            var messenger = new Messenger();
            var factory = new ViewModelFactory(null, null, messenger, service, new InstallationTreeItemFactory(), null, store);
            var main = new InstallationSyncViewModel(messenger, factory, service, store);
            var rootModule = factory.CreateInstallationRootModuleAsync(store).Result;
            var syncScreen = factory.CreateSyncAsync(messenger).Result;
            typeof(InstallationSyncViewModel).GetField("syncModule", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, syncScreen);
            rootModule.TreeViewRefreshed += Handler<Action<FilterableTreeViewModel>>(main, "OnSyncTreeRequested");
            Task.Run(() => rootModule.LoadInstallationListAsync()).Wait();
            InstallationListViewModel list = rootModule.installationList;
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

            // GotoSyncAllLocations.
            var synced = new ManualResetEventSlim();
            syncScreen.LocationsSynced += synced.Set;

            list.GotoSyncAllLocations.Execute(null);

            Assert.True(synced.Wait(60000), syncScreen.ErrorText);
            Assert.Same(syncScreen, main.CurrentViewModel);
            var shopNow = store.LoadFullLocationAsync(shop.Id).Result.Item;
            Assert.Equal("Shop upstairs", shopNow.Title);
            Assert.Equal(LocationSyncStatus.Synced, shopNow.SyncStatus);
            Assert.Equal("Warehouse", store.LoadFullLocationAsync(created.Id).Result.Item.Title);

            // Logout tells the main screen an installation still waits to go up.
            bool? unsynced = null;
            messenger.Register<MessageDefinitions.ActiveChangedMessage>(this, m => unsynced = m.Active);
            Assert.True(list.LogoutCommand.CanExecute(null));
            list.LogoutCommand.Execute(null);
            Assert.True(unsynced);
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
