using System;
using System.IO;
using System.Linq;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.Sync;
using Xunit;
using Endpoint = Oblania.Sync.Endpoint;

namespace Oblania.Tests.Sync
{
    /// <summary>
    /// Starts the cloud server replacement (stubs/CloudServer) on a free 127.0.0.1 port, gives it one
    /// firmware release to serve, and points the Local endpoint at it.
    /// </summary>
    public sealed class CloudServerFixture : IDisposable
    {
        public readonly CloudServer Server;
        public readonly string ReleasesDir = Path.Combine(Path.GetTempPath(), "oblania-releases-" + Guid.NewGuid().ToString("N"));
        public readonly Guid FirmwareId = Guid.NewGuid();
        public readonly byte[] FirmwareImage = { 0xCF, 1, 2, 3, 4 };

        public CloudServerFixture()
        {
            Directory.CreateDirectory(Path.Combine(ReleasesDir, "firmware"));
            File.WriteAllBytes(Path.Combine(ReleasesDir, "firmware", "lamp.bin"), FirmwareImage);
            File.WriteAllText(Path.Combine(ReleasesDir, "firmware", "lamp.json"),
                "{\"id\":\"" + FirmwareId + "\",\"title\":\"Lamp 2.1\",\"file\":\"lamp.bin\",\"updated_at\":\"2026-01-01T00:00:00\"}");
            Server = new CloudServer(Loopback.FreePort(), ReleasesDir);
            Server.Start();
            Oblania.Tests.Start.ProgramSettings.Set("LocalCloudUrl", Server.BaseUrl);
        }

        public void Dispose()
        {
            Server.Dispose();
            Directory.Delete(ReleasesDir, true);
        }
    }

    [CollectionDefinition("CloudServer")]
    public class CloudServerCollection : ICollectionFixture<CloudServerFixture> { }

    /// <summary>
    /// DesktopSyncService and 009's clients against the cloud server replacement, as the LogIn,
    /// Syncing and InstallationRoot screens call them. Each desktop keeps its data in the
    /// PersistenceService store of one data endpoint.
    /// </summary>
    [Collection("CloudServer")]
    public class SyncTests
    {
        private readonly CloudServerFixture fixture;

        public SyncTests(CloudServerFixture fixture)
        {
            this.fixture = fixture;
            // The address is a process setting, which the ApplicationService tests point at servers of their own.
            Oblania.Tests.Start.ProgramSettings.Set("LocalCloudUrl", fixture.Server.BaseUrl);
        }

        static string NewEmail()
        {
            return Guid.NewGuid().ToString("N") + "@example.test";
        }

        // Each desktop is the program's own PersistenceService under <home>/Oblania/<store>, emptied
        // first: a store holds one user's installations.
        static PersistenceService NewStore(Oblania.Data.Endpoint store)
        {
            string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Oblania", store.ToString());
            if (Directory.Exists(root)) Directory.Delete(root, true);
            return new PersistenceService(store);
        }

        static DesktopSyncService SignedIn(PersistenceService store, string email)
        {
            var sync = new DesktopSyncService(store, Endpoint.Local);
            Assert.Equal(PersistenceStatus.Successful, sync.RegisterDevice("Installer", email, "secret").Result.Status);
            Assert.Equal(PersistenceStatus.Successful, sync.SignIn(email, "secret", "PC-1").Result.Status);
            return sync;
        }

        [Fact]
        public void Registering_a_taken_email_gives_the_server_error()
        {
            string email = NewEmail();
            var sync = new DesktopSyncService(NewStore(Oblania.Data.Endpoint.Local), Endpoint.Local);
            Assert.Equal(PersistenceStatus.Successful, sync.RegisterDevice("Installer", email, "secret").Result.Status);

            var again = sync.RegisterDevice("Other", email, "secret").Result;

            Assert.Equal(PersistenceStatus.SyncError, again.Status);
            Assert.Equal("This email is already in use", again.Error);
        }

        [Fact]
        public void Sign_in_whose_user_cannot_be_saved_reports_the_save_failure()
        {
            string email = NewEmail();
            var sync = new DesktopSyncService(NewStore(Oblania.Data.Endpoint.Local), Endpoint.Local);
            Assert.Equal(PersistenceStatus.Successful, sync.RegisterDevice("Installer", email, "secret").Result.Status);
            // A folder stands where the store first writes the user file, so the user can't be saved.
            string blocker = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Oblania", "Local", "CurrentUser", "user_temp.dat");
            Directory.CreateDirectory(blocker);
            try
            {
                var signIn = sync.SignIn(email, "secret", "PC-1").Result;

                Assert.Equal(PersistenceStatus.FileIOError, signIn.Status);
                Assert.Null(sync.CurrentUser.AccessToken);
            }
            finally
            {
                Directory.Delete(blocker);
            }
        }

        [Fact]
        public void RegistrationClient_registers_this_desktop_with_the_signed_in_token()
        {
            var sync = SignedIn(NewStore(Oblania.Data.Endpoint.Local), NewEmail());
            string deviceId = Guid.NewGuid().ToString();

            var result = new RegistrationClient(Endpoint.Local).Register(deviceId, Environment.MachineName, 3, sync.CurrentUser.AccessToken);

            Assert.True(result.Success);
            Assert.Contains(fixture.Server.Registrations, r => (string)r["DeviceId"] == deviceId);
        }

        // The firmware check asks only for the releases published since the desktop's last sync, so a release from
        // before it is not sent again.
        [Fact]
        public void ReleaseClient_gets_only_the_firmware_releases_published_since_the_last_sync()
        {
            var releases = new ReleaseClient(Endpoint.Local);

            Assert.Contains(releases.GetFirmwareReleasesSince(new DateTime(2025, 12, 1)).Content, r => r.Id == fixture.FirmwareId);
            Assert.DoesNotContain(releases.GetFirmwareReleasesSince(new DateTime(2026, 2, 1)).Content, r => r.Id == fixture.FirmwareId);
        }

        [Fact]
        public void FlushPendingChanges_downloads_the_new_firmware_releases()
        {
            var store = NewStore(Oblania.Data.Endpoint.Local);
            var sync = new DesktopSyncService(store, Endpoint.Local);

            Assert.True(sync.FlushPendingChanges().Result);

            var release = store.LoadFirmwareReleasesAsync().Result.Item.Single(r => r.Id == fixture.FirmwareId);
            Assert.False(store.FirmwareImageDownloadNeededAsync(release).Result);
        }
    }
}
