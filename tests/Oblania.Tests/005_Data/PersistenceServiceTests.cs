using System;
using System.IO;
using System.Linq;
using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.Data.Services.Helpers;
using Xunit;

namespace Oblania.Tests.Data
{
    /// <summary>
    /// The file store as Program.Main and the view models use it (IPersistenceService), on the test
    /// host's own profile folder (the test project sets HOME); each test starts from an empty store.
    /// </summary>
    public class PersistenceServiceTests : IDisposable
    {
        private const Endpoint TestEndpoint = Endpoint.Test;
        private readonly string root;

        public PersistenceServiceTests()
        {
            string profile = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            Assert.StartsWith(Path.GetTempPath().TrimEnd('/'), profile);
            root = Path.Combine(profile, "Oblania", TestEndpoint.ToString());
            if (Directory.Exists(root))
                Directory.Delete(root, true);
        }

        public void Dispose()
        {
            if (Directory.Exists(root))
                Directory.Delete(root, true);
        }

        [Fact]
        public void CurrentUserAndInstallation_AreStoredAndLoaded()
        {
            IPersistenceService store = new PersistenceService(TestEndpoint);
            var saved = store.SaveUserAsync(new User { Name = "Ada Installer", Email = "ada@installer.example" }).Result;
            Assert.Equal(PersistenceStatus.Successful, saved.Status);

            // A whole installation with a group, saved as "<id>.dat" under Installations.
            var installation = new Location { Title = "Harbour Office" };
            new Group(installation) { Name = "Lobby" };
            Assert.Equal(PersistenceStatus.Successful, store.SaveLocationAsync(installation).Result.Status);
            Assert.True(File.Exists(Path.Combine(store.RootPath, "CurrentUser", "Installations", installation.Id + ".dat")));

            // A new service (as at the next start) reads what the first one wrote.
            IPersistenceService reopened = new PersistenceService(TestEndpoint);
            Assert.Equal("ada@installer.example", reopened.LoadCurrentUserAsync().Result.Item.Email);

            var listed = reopened.LoadAllLocationsAsync().Result.Select(r => r.Item).ToList();
            Assert.Equal("Harbour Office", listed.Single(m => m.Id == installation.Id).Title);

            var loaded = reopened.LoadFullLocationAsync(installation.Id).Result;
            Assert.Equal(PersistenceStatus.Successful, loaded.Status);
            Assert.Equal("Harbour Office", loaded.Item.Title);
            Assert.Equal("Lobby", loaded.Item.Groups.Single().Name);

            // Signing out archives the user's folder as <email>_backup.zip and empties it.
            Assert.Equal(PersistenceStatus.Successful, reopened.LogoutUserAsync().Result.Status);
            Assert.True(File.Exists(Path.Combine(store.RootPath, "ada@installer.example_backup.zip")));
            Assert.Null(new PersistenceService(TestEndpoint).LoadCurrentUserAsync().Result.Item);
            Assert.Empty(reopened.LoadAllLocationsAsync().Result);
        }

        [Fact]
        public void DiscoveredDevice_KeepsItsStatus_WhenStoredAndLoaded()
        {
            IPersistenceService store = new PersistenceService(TestEndpoint);
            var installation = new Location { Title = "Harbour Office" };
            var satellite = new Satellite(installation) { SerialNumber = "4234567890" };
            Assert.Equal(PersistenceStatus.Successful, store.SaveLocationAsync(installation).Result.Status);

            var loaded = new PersistenceService(TestEndpoint).LoadFullLocationAsync(installation.Id).Result.Item;
            Assert.Equal(Device.DeviceStatus.Discovered, loaded.Satellites.Single(s => s.Id == satellite.Id).Status);
        }

        [Fact]
        public void FirmwareListAndImages_AreStoredAndLoaded()
        {
            IPersistenceService store = new PersistenceService(TestEndpoint);
            var release = new FirmwareRelease { Id = Guid.NewGuid(), Title = "Lamp 1.5", FirmwareInfo = new Oblania.Data.Entities.FirmwareInfo { Url = "http://127.0.0.1/fw/lamp.kimg" } };

            Assert.Equal(PersistenceStatus.Successful, store.SaveFirmwareReleasesAsync(new[] { release }).Result.Status);
            Assert.True(store.FirmwareImageDownloadNeededAsync(release).Result);
            Assert.Equal(PersistenceStatus.Successful, store.SaveFirmwareImageAsync(release, new byte[] { 1, 2, 3 }).Result.Status);
            Assert.False(store.FirmwareImageDownloadNeededAsync(release).Result);

            IPersistenceService reopened = new PersistenceService(TestEndpoint);
            Assert.Equal("Lamp 1.5", reopened.LoadFirmwareReleasesAsync().Result.Item.Single().Title);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(reopened.FirmwarePath, release.FirmwareFileName)));
        }

        [Fact]
        public void PresetsAndPublicContent_AreStoredAndLoaded()
        {
            IPersistenceService store = new PersistenceService(TestEndpoint);
            var presets = new LightContentCategory { Id = Guid.NewGuid(), Title = "My presets" };
            presets.LightContent.Add(new LightContent { Title = "Sunset glow" });
            var shared = new LightContentCategory { Id = Guid.NewGuid(), Title = "Warm whites", IsPublic = true };

            Assert.Equal(PersistenceStatus.Successful, store.SavePrivateContentAsync(presets).Result.Status);
            Assert.Equal(PersistenceStatus.Successful, store.SavePublicContentAsync(shared).Result.Status);

            IPersistenceService reopened = new PersistenceService(TestEndpoint);
            var loadedPresets = reopened.LoadPrivateContentAsync().Result.Single().Item;
            Assert.Equal("My presets", loadedPresets.Title);
            Assert.Equal("Sunset glow", loadedPresets.LightContent.Single().Title);
            Assert.True(File.Exists(Path.Combine(store.RootPath, "CurrentUser", "Private Content", "presets.dat")));
            var content = reopened.LoadPublicContentAsync().Result.Single().Item;
            Assert.Equal(shared.Id, content.Id);
            Assert.True(content.IsPublic);
        }

        [Fact]
        public void CrashHandlerExceptionEvent_IsStoredAndLogged()
        {
            IPersistenceService store = new PersistenceService(TestEndpoint);
            var location = new LocationMetaData { Id = Guid.NewGuid() };

            store.CreateExceptionEvent(new InvalidOperationException("hub went away"), location, "Unhandled");

            var evt = store.LoadAllEventsAsync().Result.Single().Item;
            Assert.Equal(Event.EventTypes.Exception, evt.EventType);
            Assert.Equal(location.Id, evt.LocationId);
            Assert.StartsWith("Unhandled\nhub went away", evt.EventData);
            Assert.Contains("hub went away", File.ReadAllText(Path.Combine(store.RootPath, "CurrentUser", "exceptions.log")));

            // Other event types stay out of exceptions.log.
            Assert.Equal(PersistenceStatus.Successful, store.ClearAllEventsAsync().Result.Status);
            store.CreateEvent(Event.EventTypes.Diagnostics, "lamp ok");
            Assert.DoesNotContain("lamp ok", File.ReadAllText(Path.Combine(store.RootPath, "CurrentUser", "exceptions.log")));
        }

        [Fact]
        public void Migrate_WithNoLegacyDatabase_LeavesTheStoreAsItIs()
        {
            var store = new PersistenceService(TestEndpoint);
            DateTime lastSync = new DateTime(2025, 3, 1, 12, 0, 0, DateTimeKind.Utc);
            store.SaveUserAsync(new User { Name = "Ada Installer", Email = "ada@installer.example", LastSync = lastSync }).Wait();
            var installation = new Location { Title = "Harbour Office" };
            store.SaveLocationAsync(installation).Wait();
            Assert.False(File.Exists(DbHelper.GetDatabaseName(TestEndpoint)));

            store.Migrate();

            // A migration sets the user's last sync ten years back (a full sync follows it) and adds the legacy
            // installations: without the legacy store neither happens.
            User user = new PersistenceService(TestEndpoint).LoadCurrentUserAsync().Result.Item;
            Assert.Equal("ada@installer.example", user.Email);
            Assert.Equal(lastSync, user.LastSync.ToUniversalTime());
            Assert.Equal(installation.Id, store.LoadAllLocationsAsync().Result.Single().Item.Id);
        }
    }

    /// <summary>The model upgrades InstallationDetail runs on an opened installation.</summary>
    public class DataMigrationHelperTests
    {
        [Fact]
        public void RunNecessaryMigrations_UpgradesA19InstallationTo30()
        {
            var install = new Location { CreatedDSVersion = "1.8", CurrentDSVersion = "1.8" };
            install.CreateNewGroup();
            Group kitchen = install.CreateNewGroup();
            kitchen.Name = "Kitchen";

            DataMigrationHelper.RunNecessaryMigrations(install);

            Assert.Equal("3.0", install.CurrentDSVersion);
            Group installation = install.Groups.Single(g => g.Name == "Installation" && g != kitchen && g.SubGroups.Contains(kitchen));
            // The former top-level group is named by a descriptor (descriptors are kept in lower case).
            Assert.Contains("kitchen", kitchen.Descriptors);
        }

        [Fact]
        public void RunNecessaryMigrations_MovesTheGroupsOfAnInstallationSavedAt19()
        {
            var install = new Location { CreatedDSVersion = "1.9", CurrentDSVersion = "1.9" };
            Group kitchen = install.CreateNewGroup();

            DataMigrationHelper.RunNecessaryMigrations(install);

            Assert.Contains(install.Groups, g => g.Name == "Installation" && g.SubGroups.Contains(kitchen));
        }
    }
}
