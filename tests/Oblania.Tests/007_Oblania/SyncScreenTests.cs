using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.Syncing;
using Oblania.Sync;
using Xunit;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The cloud jobs of the start's screens through ApplicationService on 009's DesktopSyncService, against the cloud
    /// server replacement (the sync tests' server): the sync screen's error with Retry and Ignore.
    /// The screen's constructor builds WPF-dispatched commands Mono can't load, so it is made without it.
    /// </summary>
    [Collection("CloudServer")]
    public class SyncScreenTests
    {
        static T Make<T>(params object[] fields)
        {
            var screen = (T)FormatterServices.GetUninitializedObject(typeof(T));
            for (int i = 0; i < fields.Length; i += 2)
                typeof(T).GetField((string)fields[i], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(screen, fields[i + 1]);
            return screen;
        }

        static void Run(object screen, string method)
        {
            screen.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, new object[] { null });
        }

        static ApplicationService NewService(out PersistenceService persistence)
        {
            string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Oblania", Oblania.Data.Endpoint.Local.ToString());
            if (Directory.Exists(root)) Directory.Delete(root, true);
            persistence = new PersistenceService(Oblania.Data.Endpoint.Local);
            return new ApplicationService(new DesktopSyncService(persistence, Endpoint.Local));
        }

        [Fact]
        public void A_failed_sync_shows_its_error_Ignore_finishes_it_unsynced_and_Retry_runs_it_again()
        {
            var service = NewService(out var persistence);
            var screen = Make<OblaniaSyncViewModel>("_SyncService", service, "_PersistenceService", persistence, "_uiThreadScheduler", TaskScheduler.Default);
            var finished = new BlockingCollection<bool>();
            screen.SyncCompleted += finished.Add;

            screen.StartSync();
            Assert.True(SpinWait.SpinUntil(() => screen.IsShowingError, 60000), "no user is signed in: the sync fails");
            Assert.StartsWith("Failed to sync.", screen.ErrorText);
            Run(screen, "MethodToCommandIgnore");
            Assert.False(finished.Take());

            Run(screen, "MethodToCommandRetry");
            Assert.False(screen.IsShowingError);
            Assert.True(SpinWait.SpinUntil(() => screen.IsShowingError, 60000), "Retry runs the sync again, which fails again");
            Assert.Equal(0, finished.Count);
        }
    }
}
