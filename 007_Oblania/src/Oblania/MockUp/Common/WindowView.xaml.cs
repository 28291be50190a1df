using Oblania.Types;
using Oblania.MockUp.Properties;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace Oblania.MockUp.Common
{
    /// <summary>
    /// Interaction logic for WindowView.xaml
    /// </summary>
    public partial class WindowView : Window
    {
        private InstallationSyncViewModel _viewModelBase;

        public WindowView()
        {
            System.Windows.Shell.WindowChrome dsWindowChrome = new System.Windows.Shell.WindowChrome();
            dsWindowChrome.GlassFrameThickness = new Thickness(0);
            dsWindowChrome.CornerRadius = new CornerRadius(0);
            // A 5-pixel caption height leaves almost no native drag area; dragging is done by the
            // header Border instead.
            dsWindowChrome.CaptionHeight = 5;

            System.Windows.Shell.WindowChrome.SetWindowChrome(this, dsWindowChrome);
            // Subscribed before InitializeComponent so the hook is added once the handle exists.
            this.SourceInitialized += new System.EventHandler(WindowView_SourceInitialized);
            this.InitializeComponent();

            this.btnControlBoxMinimizeButton.Click += new RoutedEventHandler(WindowMinimizeButton_Click);
            this.btnControlBoxMaximizeButton.Click += new RoutedEventHandler(WindowMaximizeButton_Click);
            // Added after the XAML Closing handler, so view models are cleaned up after placement
            // is saved and the exit command runs.
            this.Closing += CleanupViewModels_Closing;
            this.Loaded += DSWindow_Loaded;
        }

        #region Events
        /// <summary>
        /// Minimizes the window when the Minimize Button, found on Navigation bar, is clicked
        /// </summary>
        private void WindowMinimizeButton_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Maximizes the window when the Restore/Maximize Button, found on Navigation bar, is clicked
        /// </summary>
        private void WindowMaximizeButton_Click(object sender, RoutedEventArgs e)
        {
            minimizeAndMaximize();
        }

        private void minimizeAndMaximize()
        {
            if (this.WindowState == WindowState.Maximized)
            {
                this.RestoreWindow();
            }
            else
            {
                this.Maximize();
            }
        }

        /// <summary>
        /// Restore/Maximize the window when the navigation bar is double clicked
        /// </summary>
        private void MainWindowNavigation_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A double click toggles state; the first click of it has already started DragMove.
            if (e.ClickCount == 2)
            {
                this.minimizeAndMaximize();
            }
            else if ((e.LeftButton == MouseButtonState.Pressed) && (e.ClickCount == 1))
            {
                // DragMove throws unless the left button is down, hence the Pressed check.
                this.DragMove();
            }
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // Placement is applied once the handle exists but before the window is first shown.
            WindowPlacementStore.RestoreWindowPlacement(new WindowInteropHelper(this).Handle, Settings.Default.MainWindowPlacement);
        }

        private void DSWindow_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // Closing is always cancelled; shutdown is left to the exit command.
                e.Cancel = true;
                Settings.Default.MainWindowPlacement = WindowPlacementStore.CaptureWindowPlacement(new WindowInteropHelper(this).Handle);
                Settings.Default.Save();
                // _viewModelBase is set on Loaded; if the window closes earlier this throws and
                // the catch swallows it.
                this._viewModelBase.ExitApplicationCommand.Execute(null);
            }
            catch
            {
                //It doesn't matter if it couldn't be saved
            }
        }
        #endregion Events

        /// <summary>
        /// Restore the window to the size before it was maximized
        /// </summary>
        private void RestoreWindow()
        {
            this.WindowState = WindowState.Normal;
        }

        private void Maximize()
        {
            this.WindowState = WindowState.Maximized;
        }

        /// <summary>
        /// Handler the adds a Windows message hook to allow the execution on Windows messages on Windows Shell
        /// </summary>
        private void WindowView_SourceInitialized(object sender, System.EventArgs e)
        {
            IntPtr _window = new WindowInteropHelper(this).Handle;
            HwndSource hwndSource = HwndSource.FromHwnd(_window);
            // Every window message passes through WindowProc for this window's lifetime.
            hwndSource.AddHook(new HwndSourceHook(WindowProcHookHandler.WindowProc));
        }

        private static void CleanupViewModels_Closing(object sender, CancelEventArgs e)
        {
            Bootstrapper.CleanupViewModels();
        }

        private void DSWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Null when the DataContext is not an InstallationSyncViewModel.
            this._viewModelBase = this.DataContext as InstallationSyncViewModel;
        }
    }
}
