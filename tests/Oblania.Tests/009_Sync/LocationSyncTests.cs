using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.Sync;
using Xunit;
using Endpoint = Oblania.Sync.Endpoint;

namespace Oblania.Tests.Sync
{
    /// <summary>
    /// Location sync and sharing against the cloud server replacement.
    /// </summary>
    [Collection("CloudServer")]
    public class LocationSyncTests
    {
        private readonly CloudServerFixture fixture;

        public LocationSyncTests(CloudServerFixture fixture)
        {
            this.fixture = fixture;
            // The address is a process setting, which the ApplicationService tests point at servers of their own.
            Oblania.Tests.Start.ProgramSettings.Set("LocalCloudUrl", fixture.Server.BaseUrl);
        }

        static PersistenceService NewStore()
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

        static string NewEmail()
        {
            return Guid.NewGuid().ToString("N") + "@example.test";
        }

        // A location uploaded by another desktop of the same account (in its upload's form).
        void Upload(string token, JObject location)
        {
            using (var web = new WebClient())
                web.UploadValues(fixture.Server.BaseUrl + "api/v4/locations.json?access_token=" + token,
                    new NameValueCollection { { "content", new JArray(location).ToString() } });
        }

        static JObject Location(Guid id, string title, DateTime updatedAt, params JObject[] levels)
        {
            return new JObject
            {
                ["id"] = id, ["title"] = title, ["is_active"] = true,
                ["updated_at"] = updatedAt,
                ["levels_attributes"] = new JArray(levels.Cast<object>().ToArray())
            };
        }

        [Fact]
        public void LocationClient_downloads_only_the_locations_changed_since_last_sync()
        {
            var sync = SignedIn(NewStore(), NewEmail());
            string token = sync.CurrentUser.AccessToken;
            DateTime lastSync = ServerTime.Now;
            Guid old = Guid.NewGuid(), changed = Guid.NewGuid(), level = Guid.NewGuid();
            Upload(token, Location(old, "Old shop", lastSync.AddHours(-1)));
            Upload(token, Location(changed, "New shop", lastSync.AddMinutes(1), new JObject { ["id"] = level, ["nickname"] = "Ground floor" }));

            var response = new LocationClient(Endpoint.Local, token).GetChangedSince(lastSync);

            var location = Assert.Single(response.Content);
            Assert.Equal(changed, location.Id);
            Assert.Equal("Ground floor", location.Levels.Single(l => l.Id == level).Name);
        }

        [Fact]
        public void UploadLocation_sends_the_installation_with_its_groups_and_stores_it_as_synced()
        {
            var store = NewStore();
            var sync = SignedIn(store, NewEmail());
            var location = new Location { Title = "Harbour Office", SyncStatus = LocationSyncStatus.SyncUpNeeded };
            new Group(location) { Name = "Lobby" };

            Assert.True(sync.UploadLocation(location).Result);

            Assert.Equal(LocationSyncStatus.Synced, store.LoadFullLocationAsync(location.Id).Result.Item.SyncStatus);
            var uploaded = new LocationClient(Endpoint.Local, sync.CurrentUser.AccessToken).GetChangedSince(ServerTime.Now.AddYears(-1)).Content.Single();
            Assert.Equal("Lobby", uploaded.Groups.Single().Name);
        }

        [Fact]
        public void UploadMetaData_of_an_unchanged_location_needs_no_download()
        {
            var store = NewStore();
            var sync = SignedIn(store, NewEmail());
            var location = new LocationMetaData { Id = Guid.NewGuid(), Title = "Shop", UpdatedAt = ServerTime.Now.AddMinutes(-5), SyncStatus = LocationSyncStatus.Synced };
            Upload(sync.CurrentUser.AccessToken, Location(location.Id, "Shop", location.UpdatedAt));
            store.ClearAllEventsAsync().Wait();

            Assert.True(sync.UploadMetaData(location).Result);

            var events = store.LoadAllEventsAsync().Result.Select(r => r.Item).ToList();
            Assert.Contains(events, e => e.EventType == Event.EventTypes.SyncSuccess && e.LocationId == location.Id);
            Assert.DoesNotContain(events, e => e.EventType == Event.EventTypes.SyncError);
        }

        [Fact]
        public void UpdateMetaData_shares_a_location_with_another_account_only()
        {
            string owner = NewEmail(), friend = NewEmail();
            var friendToken = SignedIn(NewStore(), friend).CurrentUser.AccessToken;
            var store = NewStore();
            var sync = SignedIn(store, owner);
            var location = new LocationMetaData { Id = Guid.NewGuid(), Title = "Shop", UpdatedAt = ServerTime.Now, SyncStatus = LocationSyncStatus.Synced };
            Upload(sync.CurrentUser.AccessToken, Location(location.Id, "Shop", location.UpdatedAt));
            var friendsLocations = new LocationClient(Endpoint.Local, friendToken);
            Assert.Empty(friendsLocations.GetChangedSince(ServerTime.Now.AddYears(-1)).Content);

            var shared = sync.UpdateMetaData(location, friend).Result;
            var unknown = sync.UpdateMetaData(location, NewEmail()).Result;

            Assert.Equal(PersistenceStatus.Successful, shared.Status);
            Assert.Equal(location.Id, friendsLocations.GetChangedSince(ServerTime.Now.AddYears(-1)).Content.Single().Id);
            Assert.Equal(PersistenceStatus.SyncError, unknown.Status);
            Assert.Equal("No user with this email", unknown.Error);
        }
    }
}
