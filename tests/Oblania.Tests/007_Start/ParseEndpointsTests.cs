using System;
using Xunit;
using DataEndpoint = Oblania.Data.Endpoint;
using SyncEndpoint = Oblania.Sync.Endpoint;

namespace Oblania.Tests.Start
{
    /// <summary>
    /// ArgumentParser.Main takes its endpoints from "/Endpoint name", else from the Environment
    /// setting (ParseEndpoints, beneath the WPF App).
    /// </summary>
    public class ParseEndpointsTests
    {
        [Fact]
        public void EndpointFlag_ChoosesBothEndpoints()
        {
            // Names match without regard to case; the other arguments are passed over.
            var endpoints = ArgumentParser.ParseEndpoints(new[] { "ForceRemoteConnection", "/Endpoint", "local" });

            Assert.Equal(SyncEndpoint.Local, endpoints.Item1);
            Assert.Equal(DataEndpoint.Local, endpoints.Item2);
        }

        [Fact]
        public void NoFlag_UsesTheEnvironmentSetting()
        {
            // The test host has no config section, so the setting's default (Test) applies.
            var endpoints = ArgumentParser.ParseEndpoints(new string[0]);

            Assert.Equal(SyncEndpoint.Test, endpoints.Item1);
            Assert.Equal(DataEndpoint.Test, endpoints.Item2);
        }

        [Fact]
        public void FlagWithoutValue_KeepsProductionAndSkipsTheSetting()
        {
            var endpoints = ArgumentParser.ParseEndpoints(new[] { "/Endpoint" });

            Assert.Equal(SyncEndpoint.Production, endpoints.Item1);
            Assert.Equal(DataEndpoint.Production, endpoints.Item2);
        }

        [Fact]
        public void BadValue_IsRefusedWithAWarning()
        {
            // The warning is a WinForms message box; with no display here, WinForms' own display
            // error shows that the bad value was refused with a warning instead of being taken.
            Assert.Null(Environment.GetEnvironmentVariable("DISPLAY"));

            var error = Xunit.Record.Exception(() => ArgumentParser.ParseEndpoints(new[] { "/Endpoint", "Staging" }));

            Assert.NotNull(error);
            Assert.Contains("MessageBox.Show", error.StackTrace);
        }
    }
}
