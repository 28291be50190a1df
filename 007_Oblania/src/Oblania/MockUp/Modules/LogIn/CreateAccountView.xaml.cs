/*
 * Code-behind for the account creation form. It opens the terms and privacy links in an external
 * process and feeds both password boxes into the view model as SecureString values, setting each
 * box's Tag to prompt text while it is empty. It also disables the create button for two seconds
 * after a click, using a DispatcherTimer that stops itself on its first tick.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Windows.Threading;

namespace Oblania.MockUp.Modules.LogIn
{
    /// <summary>
    /// Interaction logic for CreateAccountView.xaml
    /// </summary>
    public partial class CreateAccountView : UserControl
    {
        /// <summary>
        /// Creates a CreateAccountView control
        /// </summary>
        public CreateAccountView()
        {
            InitializeComponent();
        }

        private void OnRequestNavigateToTerms(object sender, RoutedEventArgs e)
        {
            // Starts a process for the hyperlink's target URI; setting Handled stops the routed
            // event from reaching further handlers.
            string url = terms.NavigateUri.ToString();
            Process.Start(new ProcessStartInfo(url));
            e.Handled = true;
        }

        private void OnRequestNavigateToPrivacy(object sender, RoutedEventArgs e)
        {
            string url = privacy.NavigateUri.ToString();
            Process.Start(new ProcessStartInfo(url));
            e.Handled = true;
        }

        private void OnPasswordBoxPasswordChanged(object sender, RoutedEventArgs e)
        {
            // Does nothing when DataContext is not a CreateAccountViewModel, so the Tag is also
            // left unchanged then.
            CreateAccountViewModel viewModel = this.DataContext as CreateAccountViewModel;

            if (viewModel != null)
            {
                // PasswordBox offers no bindable password, so this handler pushes the SecureString
                // to the view model on every change; an empty box sets Tag to the prompt, and any
                // input clears it.
                if (((PasswordBox)sender).SecurePassword.Length == 0)
                {
                    ((PasswordBox)sender).Tag = "CHOOSE A PASSWORD";
                }
                else
                {
                    ((PasswordBox)sender).Tag = "";
                }
                viewModel.Password = ((PasswordBox)sender).SecurePassword;
            }
        }

        private void OnConfirmPasswordBoxPasswordChanged(object sender, RoutedEventArgs e)
        {
            CreateAccountViewModel viewModel = this.DataContext as CreateAccountViewModel;

            if (viewModel != null)
            {
                // Same as the first password handler, with its own prompt text and the
                // ConfirmPassword target.
                if (((PasswordBox)sender).SecurePassword.Length == 0)
                {
                    ((PasswordBox)sender).Tag = "VERIFY YOUR PASSWORD";
                }
                else
                {
                    ((PasswordBox)sender).Tag = "";
                }
                viewModel.ConfirmPassword = ((PasswordBox)sender).SecurePassword;
            }
        }

        private void OnNewAccountButtonClicked(object sender, RoutedEventArgs e)
        {
            // Example: a click at t=0 disables the button and schedules a tick at t=2s at
            // Background priority; the tick stops the timer and re-enables the button, so repeated
            // submissions within those two seconds are blocked.
            DispatcherTimer timer = new DispatcherTimer(new TimeSpan(0, 0, 0, 2),
                                                        DispatcherPriority.Background,
                                                        OnNewAccountButtonTimedRelease,
                                                        Dispatcher.CurrentDispatcher);
            timer.Start();

            this.CreateAccountButton.IsEnabled = false;


        }

        private void OnNewAccountButtonTimedRelease(object sender, EventArgs e)
        {
            DispatcherTimer timer = sender as DispatcherTimer;

            if (timer != null)
            {
                // Stopping on the first tick makes the timer fire once; the handler is also
                // detached from it.
                timer.Stop();
                timer.Tick -= OnNewAccountButtonTimedRelease;

                
            }
            // Runs even when the sender is not a DispatcherTimer, so every tick that reaches here
            // re-enables the button.
            this.CreateAccountButton.IsEnabled = true;
        }

    }
}
