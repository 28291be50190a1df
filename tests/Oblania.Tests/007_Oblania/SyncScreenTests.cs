using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.Sync;
using Oblania.Tests.Sync;
using Xunit;
using Endpoint = Oblania.Sync.Endpoint;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The Syncing screen's start-up sync (OblaniaSyncViewModel.StartSync, the screen made by the factory on
    /// ApplicationService over 009's DesktopSyncService) against the cloud server replacement, with a signed-in user.
    /// It runs with a display: the sync uploads the desktop information, which reads the screen size.
    /// </summary>
    [Collection("CloudServer")]
    public class SyncScreenTests
    {
        private readonly CloudServerFixture fixture;

        public SyncScreenTests(CloudServerFixture fixture)
        {
            this.fixture = fixture;
        }

        // The sync completes, having uploaded the desktop information and the events. With the user's token refused it
        // fails: the error shows, Ignore finishes the sync unsynced; Retry, once the token is good again, runs it again
        // and it completes.
        [Fact]
        public void The_sync_uploads_the_desktop_information_and_a_refused_one_shows_its_error_with_Ignore_and_Retry()
        {
            string email = Guid.NewGuid().ToString("N") + "@example.test";
            Oblania.Tests.Start.ProgramSettings.Set("LocalCloudUrl", fixture.Server.BaseUrl);
            string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Oblania", Oblania.Data.Endpoint.Local.ToString());
            if (Directory.Exists(root)) Directory.Delete(root, true);
            var signIn = new DesktopSyncService(new PersistenceService(Oblania.Data.Endpoint.Local), Endpoint.Local);
            Assert.Equal(PersistenceStatus.Successful, signIn.RegisterDevice("Installer", email, "secret").Result.Status);
            Assert.Equal(PersistenceStatus.Successful, signIn.SignIn(email, "secret", "PC-1").Result.Status);

            Display.Run(SyncThroughTheScreen, new Dictionary<string, object> { { "cloud", fixture.Server.BaseUrl } });

            var info = fixture.Server.DesktopInfoOf(email);
            Assert.StartsWith("{Width=", (string)info["resolution"]);
            Assert.Contains(fixture.Server.ItemsOf("events"), e => (string)e["event_data"] == "Initial Sync starting");
            var store = new PersistenceService(Oblania.Data.Endpoint.Local);
            Assert.True(store.LoadCurrentUserAsync().Result.Item.LastSync > ServerTime.Now.AddHours(-1));
        }

        static void SyncThroughTheScreen()
        {
            Oblania.Tests.Start.ProgramSettings.Set("LocalCloudUrl", (string)AppDomain.CurrentDomain.GetData("cloud"));
            // The screen is made on the UI thread, whose context its continuations run on.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            var persistence = new PersistenceService(Oblania.Data.Endpoint.Local);
            var sync = new DesktopSyncService(persistence, Endpoint.Local);
            var screen = new ViewModelFactory(null, null, new Messenger(), new ApplicationService(sync), null, null, persistence).CreateSyncAsync(new Messenger()).Result;
            var finished = new BlockingCollection<bool>();
            screen.SyncCompleted += finished.Add;
            bool done;

            screen.StartSync();
            Assert.True(SpinWait.SpinUntil(() => finished.Count > 0 || screen.IsShowingError, 120000), "the sync did not finish");
            Assert.False(screen.IsShowingError, string.Join("\n", persistence.LoadAllEventsAsync().Result.Select(e => e.Item.EventData)));
            Assert.True(finished.Take());

            string token = sync.CurrentUser.AccessToken;
            sync.CurrentUser.AccessToken = "refused";
            screen.StartSync();
            Assert.True(SpinWait.SpinUntil(() => screen.IsShowingError, 120000), "no error shown");
            Assert.StartsWith("Failed to sync.", screen.ErrorText);
            screen.IgnoreErrorCommand.Execute(null);
            Assert.True(finished.TryTake(out done, 30000));
            Assert.False(done);
            Assert.Contains(persistence.LoadAllEventsAsync().Result, e => e.Item.EventData == "User clicked to ignore sync failure.");

            screen.StartSync();
            Assert.True(SpinWait.SpinUntil(() => screen.IsShowingError, 120000), "no error shown");
            sync.CurrentUser.AccessToken = token;
            screen.RetryCommand.Execute(null);
            Assert.False(screen.IsShowingError);
            Assert.True(finished.TryTake(out done, 60000), "the retried sync did not finish");
            Assert.True(done);
        }
    }
}
