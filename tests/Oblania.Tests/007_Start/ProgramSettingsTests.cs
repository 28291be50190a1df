using System.Configuration;
using Oblania.Data;
using EndpointUrls = Oblania.Sync.EndpointUrls;
using Xunit;

namespace Oblania.Tests.Start
{
    /// <summary>
    /// The program's settings (007's Properties.Settings, read through Settings.Default): the tests point
    /// the addresses the code names at this machine through them.
    /// </summary>
    public static class ProgramSettings
    {
        public static SettingsBase Default =>
            (SettingsBase)typeof(Endpoint).Assembly.GetType("Oblania.MockUp.Properties.Settings", true)
                .GetProperty("Default").GetValue(null);

        public static void Set(string name, string value)
        {
            Default[name] = value;
        }
    }

    // The address is a process setting that the cloud tests read: this runs alone, with the ApplicationService tests.
    [Collection("ApplicationService")]
    public class ProgramSettingsTests
    {
        [Fact]
        public void Local_endpoint_reads_its_address_from_the_settings()
        {
            object before = ProgramSettings.Default["LocalCloudUrl"];
            try
            {
                ProgramSettings.Set("LocalCloudUrl", "http://127.0.0.1:3004/");
                Assert.Equal("http://127.0.0.1:3004/", EndpointUrls.Address(Oblania.Sync.Endpoint.Local));
            }
            finally
            {
                ProgramSettings.Default["LocalCloudUrl"] = before;
            }
        }
    }
}
