using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Oblania.Tests
{
    public class TimeTriggerShowInstallerTests
    {
        [Fact]
        public void CopiesBundledShowsOverUserCopiesAndKeepsSharedOnesTheUserHas()
        {
            var root = Path.Combine(Path.GetTempPath(), "ttsi-" + Guid.NewGuid().ToString("N"));
            var home = Path.Combine(root, "home");
            var work = Path.Combine(root, "work");
            var userShows = Path.Combine(home, "Oblania", "Time Trigger Shows");
            Directory.CreateDirectory(Path.Combine(work, "Shows"));
            Directory.CreateDirectory(Path.Combine(work, "Oblania Time Trigger Shows"));
            Directory.CreateDirectory(userShows);
            try
            {
                File.WriteAllText(Path.Combine(work, "Shows", "Sunrise.KTRA"), "bundled sunrise");
                File.WriteAllText(Path.Combine(work, "Shows", "Party.KTRA"), "bundled party");
                File.WriteAllText(Path.Combine(userShows, "Party.KTRA"), "old party");
                File.WriteAllText(Path.Combine(work, "Oblania Time Trigger Shows", "Party.KTRA"), "shared party");
                File.WriteAllText(Path.Combine(work, "Oblania Time Trigger Shows", "Evening.csv"), "shared evening");

                var exe = Path.Combine(Path.GetDirectoryName(typeof(TimeTriggerShowInstallerTests).Assembly.Location), "TimeTriggerShowInstaller.exe");
                var start = new ProcessStartInfo("mono", "\"" + exe + "\"")
                {
                    WorkingDirectory = work,
                    UseShellExecute = false,
                };
                start.EnvironmentVariables["HOME"] = home;
                using (var process = Process.Start(start))
                {
                    Assert.True(process.WaitForExit(60000));
                    Assert.Equal(0, process.ExitCode);
                }

                Assert.Equal("bundled sunrise", File.ReadAllText(Path.Combine(userShows, "Sunrise.KTRA")));
                Assert.Equal("bundled party", File.ReadAllText(Path.Combine(userShows, "Party.KTRA")));
                Assert.Equal("shared evening", File.ReadAllText(Path.Combine(userShows, "Evening.csv")));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
