using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

using Oblania.MockUp.Modules.LogIn;

namespace Oblania.MockUp.Modules.LogIn
{
    public partial class VersionCheckView : UserControl
    {
        /// <summary>
        /// Static routed command bound in the view's XAML to the two handlers below.
        /// </summary>
        public static RoutedUICommand UninstallOldVersion = new RoutedUICommand();

        public VersionCheckView ()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The uninstall command can execute when a disallowed version was found and no uninstall is running.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleCommandCanExecute (object sender, CanExecuteRoutedEventArgs e)
        {
            // False while the DataContext is not an OldVersionUninstallViewModel, which keeps the
            // uninstall button disabled until one is set.
            e.CanExecute = ViewModel != null && 
                           ViewModel.DisallowedVersionFound &&
                          !ViewModel.IsUninstalling;
        }

        /// <summary>
        /// When the uninstall command is given, tell the <see cref="ViewModel"/> to uninstall the old version.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleUninstallCommandExecuted (object sender, ExecutedRoutedEventArgs e)
        {
            // Uninstall blocks until the uninstaller exits, so this call holds the UI thread for
            // the whole run.
            ViewModel.Uninstall();
        }

        /// <summary>
        /// Shadow the <see cref="UserControl.DataContext"/> to expose it as a <see cref="ViewModel"/>.
        /// </summary>
        public OldVersionUninstallViewModel ViewModel { get { return DataContext as OldVersionUninstallViewModel; } }
    }
}
