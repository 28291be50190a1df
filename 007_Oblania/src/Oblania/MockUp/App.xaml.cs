/*
 * Starts the WPF application. The dispatcher helper is initialized once for the type, and startup
 * then loads the installation sync view model through Bootstrapper and shows it in a WindowView.
 */
using Oblania.MockUp.Common;
using Oblania.MockUp.ViewModel;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Threading;
using System.Windows;
using System;

namespace Oblania.MockUp {
    public partial class App : Application {
        private WindowView DSWindow;

        static App() {
            // Runs before any App instance exists, so dispatcher helpers are ready by the time
            // OnStartup runs.
            DispatcherHelper.Initialize();
        }

        /// <summary>
        /// Base startup finishes first, and the window is created and shown only after the awaited
        /// load completes.
        /// </summary>
        protected async override void OnStartup(StartupEventArgs e) {
            base.OnStartup(e);
            InstallationSyncViewModel viewModelBase = await new Bootstrapper().LoadDataAsync();

            WindowView DSWindowRightNow = new WindowView {
                DataContext = viewModelBase
            };

            this.DSWindow = DSWindowRightNow;

            this.DSWindow.Show();

        }

        protected void OnSessionEnding(object sender, SessionEndingCancelEventArgs e) {
            this.DSWindow.Close();
            e.Cancel = true;
        }

    }
}
