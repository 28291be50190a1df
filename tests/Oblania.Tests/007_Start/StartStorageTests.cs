using System;
using System.IO;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Xunit;

namespace Oblania.Tests.Start
{
    /// <summary>
    /// The start's storage steps as ArgumentParser.Main joins them (OpenStorage): the store of the
    /// data endpoint is migrated, then the signed-in user is read for crash reports. The test host
    /// runs on its own profile folder (the test project sets HOME); each test starts from an empty store.
    /// </summary>
    public class StartStorageTests : IDisposable
    {
        private const Oblania.Data.Endpoint TestEndpoint = Oblania.Data.Endpoint.Production; // a store no other test class uses
        private readonly string endpointFolder;

        public StartStorageTests()
        {
            string profile = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            Assert.StartsWith(Path.GetTempPath().TrimEnd('/'), profile);
            endpointFolder = Path.Combine(profile, "Oblania", TestEndpoint.ToString());
            if (Directory.Exists(endpointFolder))
                Directory.Delete(endpointFolder, true);
        }

        public void Dispose()
        {
            if (Directory.Exists(endpointFolder))
                Directory.Delete(endpointFolder, true);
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
