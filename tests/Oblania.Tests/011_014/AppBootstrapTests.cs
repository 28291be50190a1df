using System;
using System.Collections.Generic;
using System.IO;
using com.oblania.API.Implementation;
using com.oblania.API.Interfaces;
using Xunit;

namespace Oblania.Tests.Part011_014
{
    // ArgumentParser.Main calls AppBootstrap.Initialize before any use of the API library: it makes the
    // profile's data folder and hands DependencyFactory the platform's services.
    public class AppBootstrapTests
    {
        [Fact]
        public void TheStartHandsTheApiLibraryThePlatformsServicesAndTheSettingsTheirFolder()
        {
            string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".kot", "data");
            if (Directory.Exists(data)) Directory.Delete(data, true);

            AppBootstrap.Initialize();

            Assert.Equal("LanDiscovery", DependencyFactory.CreateUPnPUDPSender().GetType().Name);
            Assert.Equal("WebSocketClient", DependencyFactory.CreateClientWebSocket().GetType().Name);
            Assert.NotNull(DependencyFactory.CreateLogger());

            // The settings store writes into the folder the start made.
            ISettings settings = DependencyFactory.Resolver.Resolve<ISettings>();
            var values = new Dictionary<string, string> { { "profile", "installer" } };
            settings.GetType().GetMethod("Save").Invoke(settings, new object[] { "bootstrap", values });
            var loaded = (Dictionary<string, string>)settings.GetType().GetMethod("Load").Invoke(settings, new object[] { "bootstrap" });
            Assert.Equal("installer", loaded["profile"]);
            Assert.True(File.Exists(Path.Combine(data, "bootstrap")));
        }
    }
}
