using System.Configuration;
using Oblania.Data;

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
}
