using System;
using System.IO;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Xunit;

namespace Oblania.Tests.Start
{
    /// <summary>
    /// The start's storage steps as ArgumentParser.Main joins them (OpenStorage): the store of the
    /// data endpoint is migrated, then the signed-in user is read for crash reports. Mono reads
    /// the profile folder once per process, so the endpoint's folder of the profile is set aside
    /// for each test and put back after it.
    /// </summary>
    public class StartStorageTests : IDisposable
    {
        private const Oblania.Data.Endpoint TestEndpoint = Oblania.Data.Endpoint.Local;
        private readonly string endpointFolder;
        private readonly string setAside;

        public StartStorageTests()
        {
            endpointFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Oblania", TestEndpoint.ToString());
            setAside = endpointFolder + ".set-aside-" + Guid.NewGuid().ToString("N");
            if (Directory.Exists(endpointFolder))
                Directory.Move(endpointFolder, setAside);
        }

        public void Dispose()
        {
            if (Directory.Exists(endpointFolder))
                Directory.Delete(endpointFolder, true);
            if (Directory.Exists(setAside))
                Directory.Move(setAside, endpointFolder);
        }

        [Fact]
        public void EmptyProfile_StartsWithoutAUser()
        {
            Assert.Equal("not available", ArgumentParser.OpenStorage(TestEndpoint));
            // The store of the endpoint is in place for the program.
            Assert.True(Directory.Exists(Path.Combine(endpointFolder, "CurrentUser")));
        }

        [Fact]
        public void StoredUser_IsReadForCrashReports()
        {
            var stored = new PersistenceService(TestEndpoint);
            var saved = stored.SaveUserAsync(new User { Name = "Ada Installer", Email = "ada@installer.example" }).Result;
            Assert.Equal(PersistenceStatus.Successful, saved.Status);

            Assert.Equal("Ada Installer <ada@installer.example>", ArgumentParser.OpenStorage(TestEndpoint));
        }
    }
}
