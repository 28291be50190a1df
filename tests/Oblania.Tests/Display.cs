using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Oblania.Tests
{
    /// <summary>
    /// Runs a test's step in an application domain of its own with a display (Xvfb): WinForms (the screen size the
    /// desktop information reads, a message box) stays broken for the whole domain once it was first used without a
    /// display, as other tests here use it. The step reads and writes the domain's data; what it throws fails the test.
    /// </summary>
    internal static class Display
    {
        internal static void Run(CrossAppDomainDelegate step, Dictionary<string, object> data)
        {
            string display = null;
            for (int n = new Random().Next(100, 900); display == null; n++)
                if (!File.Exists("/tmp/.X" + n + "-lock") && !File.Exists("/tmp/.X11-unix/X" + n)) display = ":" + n;
            Process xvfb = null;
            AppDomain domain = null;
            try
            {
                xvfb = Process.Start(new ProcessStartInfo("Xvfb", display + " -nolisten tcp") { UseShellExecute = false, RedirectStandardError = true });
                for (int i = 0; i < 100 && !File.Exists("/tmp/.X11-unix/X" + display.Substring(1)); i++) Thread.Sleep(100);
                Environment.SetEnvironmentVariable("DISPLAY", display);
                domain = AppDomain.CreateDomain("Display", null, Path.GetDirectoryName(typeof(Display).Assembly.Location), null, false);
                foreach (var entry in data) domain.SetData(entry.Key, entry.Value);
                domain.SetData("step", step);
                domain.DoCallBack(RunStep);
                Assert.Equal("", domain.GetData("error") ?? "");
                foreach (string key in new List<string>(data.Keys)) data[key] = domain.GetData(key);
            }
            finally
            {
                Environment.SetEnvironmentVariable("DISPLAY", null);
                if (domain != null) AppDomain.Unload(domain);
                if (xvfb != null) { xvfb.Kill(); xvfb.WaitForExit(); }
            }
        }

        static void RunStep()
        {
            try
            {
                ((CrossAppDomainDelegate)AppDomain.CurrentDomain.GetData("step"))();
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData("error", e.ToString());
            }
        }
    }
}
