using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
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
        public void BadValue_IsRefusedWithAWarningAndProductionIsUsed()
        {
            // The warning is a WinForms message box, shown on a display.
            var data = new Dictionary<string, object> { { "warning", null }, { "endpoints", null } };
            Display.Run(ParseABadValue, data);

            Assert.Equal("Invalid input parameter", data["warning"]);
            Assert.Equal(Tuple.Create(SyncEndpoint.Production, DataEndpoint.Production), data["endpoints"]);
        }

        // The warning is closed as the user closes it, once it shows; its caption is kept.
        static void ParseABadValue()
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                Form shown = Application.OpenForms.Cast<Form>().LastOrDefault() ?? Form.ActiveForm;
                if (shown == null) return;
                AppDomain.CurrentDomain.SetData("warning", shown.Text);
                shown.Close();
            };
            timer.Start();
            var endpoints = ArgumentParser.ParseEndpoints(new[] { "/Endpoint", "Staging" });
            timer.Stop();
            AppDomain.CurrentDomain.SetData("endpoints", endpoints);
        }
    }
}
