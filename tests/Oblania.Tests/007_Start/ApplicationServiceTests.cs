using System;
using System.IO;
using Oblania.Data.Services;
using Oblania.Sync;
using Xunit;

namespace Oblania.Tests.Start
{
    [CollectionDefinition("ApplicationService", DisableParallelization = true)]
    public class ApplicationServiceCollection { }

    /// <summary>
    /// The screens' reachability check through ApplicationService on the program's sync
    /// service (DesktopSyncService), against the cloud server replacement on 127.0.0.1, on the test
    /// host's own profile folder. Runs alone: the Local endpoint's address is a process setting.
    /// </summary>
    [Collection("ApplicationService")]
    public class ApplicationServiceTests
    {

        static ApplicationService NewService()
        {
            string profile = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            Assert.StartsWith(Path.GetTempPath().TrimEnd('/'), profile);
            string root = Path.Combine(profile, "Oblania", Oblania.Data.Endpoint.Local.ToString());
            if (Directory.Exists(root)) Directory.Delete(root, true);
            return new ApplicationService(new DesktopSyncService(new PersistenceService(Oblania.Data.Endpoint.Local), Endpoint.Local));
        }

        [Fact]
        public void InternetAvailability_is_remembered_until_a_forced_check()
        {
            var server = new CloudServer(Loopback.FreePort());
            server.Start();
            ProgramSettings.Set("LocalCloudUrl", server.BaseUrl);
            var service = NewService();

            Assert.True(service.IsInternetAvailable(true));
            server.Dispose();
            Assert.True(service.IsInternetAvailable(false));
            Assert.False(service.IsInternetAvailable(true));
        }
    }
}
