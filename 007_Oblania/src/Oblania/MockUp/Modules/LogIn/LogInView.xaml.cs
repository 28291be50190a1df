/*
 * Code-behind for the login view that copies the PasswordBox's SecurePassword into the
 * LogInViewModel on every change. It also disables the login button for two seconds after each
 * click, using a DispatcherTimer that fires once.
 */
using System;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Oblania.MockUp.Modules.LogIn
{
    /// <summary>
    /// Interaction logic for LogInView.xaml
    /// </summary>
    public partial class LogInView : UserControl
    {
        public LogInView()
        {
            InitializeComponent();
        }

        private void OnPasswordChange(object sender, System.Windows.RoutedEventArgs e)
        {
            var model = DataContext as LogInViewModel;
            if (model != null)
            {
                var pb = (PasswordBox)sender;
                // The Tag holds prompt text while the box is empty and is cleared as soon as one
                // character is typed.
                if (pb.SecurePassword.Length == 0)
                {
                    pb.Tag = "ENTER A PASSWORD";
                }
                else
                {
                    pb.Tag = "";
                }

                // This runs only when DataContext is a LogInViewModel; otherwise the Tag is not
                // updated either.
                model.Password = pb.SecurePassword;
            }
        }

        private void OnLoginButtonClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // The interval is 0 days, 0 hours, 0 minutes, 2 seconds. The button comes back on the
            // first tick whether or not the login has finished.
            var timer = new DispatcherTimer(new TimeSpan(0, 0, 0, 2), DispatcherPriority.Background, HandleTimerTick, Dispatcher.CurrentDispatcher);
            timer.Start();

            LoginButton.IsEnabled = false;
        }

        private void HandleTimerTick(object sender, EventArgs e)
        {
            var timer = sender as DispatcherTimer;
            if (timer != null)
            {
                timer.Stop();
                // Stopping and unsubscribing make each click's timer tick only once.
                timer.Tick -= HandleTimerTick;
            }

            LoginButton.IsEnabled = true;
        }
    }
}
