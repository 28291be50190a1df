/*
 * Shows either a login screen or an account-creation screen through CurrentViewModel, and sends
 * the user from either one out through a single UserAuthenticated event. InitializeAsync must run
 * first: it gets both screen view models from the dialog service and subscribes to four of their
 * events. Until it has run, SwitchToCreateAccount and Cleanup would throw NullReferenceException
 * on the null fields. The screens ask to switch through their own events, and Cleanup removes
 * exactly the four subscriptions InitializeAsync added.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using Oblania.Data.Entities;

namespace Oblania.MockUp.Modules.LogIn
{
    public sealed class LogInModuleViewModel : ViewModelBase, IViewModel
    {
        private readonly IDialogService2 dialogService;
        public event Action<User> UserAuthenticated;
        private readonly GalaSoft.MvvmLight.Messaging.IMessenger m_Messenger;

        public LogInModuleViewModel(GalaSoft.MvvmLight.Messaging.IMessenger messenger, IDialogService2 dialogService)
        {
            this.dialogService = dialogService;
            m_Messenger = messenger;
        }

        private CreateAccountViewModel createAccountViewModel;
        private LogInViewModel logInViewModel;

        public async Task InitializeAsync()
        {
            createAccountViewModel = await dialogService.CreateNewAccountAsync();
            logInViewModel = await dialogService.CreateLogInAsync();

            createAccountViewModel.AccountCreated += CreateAccountViewModel_UserCreated;
            createAccountViewModel.ResetRequested += CreateAccountViewModel_SwitchToLogIn;
            logInViewModel.GoToCreateAccount += LogInViewModel_SwitchToCreateAccount;
            logInViewModel.LogInSucceeded += LogInViewModel_UserLoggedIn;
        }

        /// <summary>
        /// Unlike the event-driven switch from the login screen, this path also resets the login
        /// form and clears the account form before showing it. The login form's Email and error
        /// text are kept.
        /// </summary>
        public void SwitchToCreateAccount()
        {
            logInViewModel.ResetForm();
            createAccountViewModel.ClearForm();
            CurrentViewModel = createAccountViewModel;
        }

        private void LogInViewModel_SwitchToCreateAccount()
        {
            CurrentViewModel = createAccountViewModel;
        }

        private void LogInViewModel_UserLoggedIn(User obj)
        {
            RaiseUserAuthenticated(obj);
        }

        private void CreateAccountViewModel_SwitchToLogIn()
        {
            CurrentViewModel = logInViewModel;
        }

        /// <summary>
        /// A newly created account counts as authenticated, so it goes out through the same event
        /// as a successful login.
        /// </summary>
        private void CreateAccountViewModel_UserCreated(User obj)
        {
            RaiseUserAuthenticated(obj);
        }

        protected void RaiseUserAuthenticated(User user)
        {
            // Copying the delegate into a local before the null check means a subscriber removed
            // on another thread between the check and the call can't cause a null invocation.
            var handler = UserAuthenticated;
            if (handler != null)
            {
                handler(user);
            }
        }

        private ViewModelBase currentViewModel;
        public ViewModelBase CurrentViewModel
        {
            get
            {
                return currentViewModel;
            }
            set
            {
                // There is no equality check, so setting the same view model again still raises
                // PropertyChanged.
                currentViewModel = value;
                RaisePropertyChanged(() => CurrentViewModel);
            }
        }

        public override void Cleanup()
        {
            base.Cleanup();

            createAccountViewModel.AccountCreated -= CreateAccountViewModel_UserCreated;
            createAccountViewModel.ResetRequested -= CreateAccountViewModel_SwitchToLogIn;
            logInViewModel.GoToCreateAccount -= LogInViewModel_SwitchToCreateAccount;
            logInViewModel.LogInSucceeded -= LogInViewModel_UserLoggedIn;
        }
    }
}

/// <summary>
/// The factory methods the LogIn module builds its screens with.
/// </summary>
public partial interface IDialogService2
{
    /// <summary>
    /// InitializeAsync awaits this first, then CreateLogInAsync, and keeps both returned instances
    /// for the module's whole life.
    /// </summary>
    Task<Oblania.MockUp.Modules.LogIn.CreateAccountViewModel> CreateNewAccountAsync();
    Task<Oblania.MockUp.Modules.LogIn.LogInViewModel> CreateLogInAsync();
}
