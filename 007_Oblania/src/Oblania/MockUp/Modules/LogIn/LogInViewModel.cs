/*
 * Backs the login form. It holds the email, a SecureString password and error and success flags
 * for the view, and exposes three commands. The login command checks the input locally and then
 * calls ApplicationService.UserLogin with a plain-text copy of the password and this assembly's
 * version. On success it raises LogInSucceeded, and the create-account command raises
 * GoToCreateAccount. The parent module listens for both events and calls ResetForm when it
 * switches to the account screen.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Security;
using System.Threading.Tasks;
using System.Windows.Input;
using Oblania.Data.Entities;
using Oblania.Data.Services;

namespace Oblania.MockUp.Modules.LogIn
{
    public sealed class LogInViewModel : GalaSoft.MvvmLight.ViewModelBase, IViewModel
    {
        private readonly ApplicationService m_AppContext;
        public event Action GoToCreateAccount;
        public event Action<User> LogInSucceeded;

        public LogInViewModel(ApplicationService appContext)
        {
            m_AppContext = appContext;

            m_ForgotPasswordCommand = new RelayCommand(o => HandleForgotPassword());
            m_LoginCommand = new RelayCommand(o => HandleLogin());
            m_CreateAccountCommand = new RelayCommand(o => HandleGoToCreateAccount());

            // Starting with an empty SecureString keeps Password non-null until the view assigns
            // one, so it shows as too short rather than missing.
            Password = new SecureString();
        }

        private string m_Email;
        private SecureString m_Password;
        private readonly ICommand m_ForgotPasswordCommand;
        private readonly ICommand m_LoginCommand;
        private readonly ICommand m_CreateAccountCommand;

        private bool hasError = false;
        private string errorText;
        private bool hasSuccess = false;

        public string ErrorText
        {
            get
            {
                return errorText;
            }
            set
            {
                errorText = value;
                RaisePropertyChanged(() => ErrorText);
            }
        }

        public bool HasError
        {
            get
            {
                return hasError;
            }
            set
            {
                hasError = value;
                RaisePropertyChanged(() => HasError);
            }
        }

        public bool HasSuccess
        {
            get
            {
                return hasSuccess;
            }
            set
            {
                hasSuccess = value;
                RaisePropertyChanged(() => HasSuccess);
            }
        }

        public string Email
        {
            get
            {
                return m_Email;
            }
            set
            {
                m_Email = value;
                RaisePropertyChanged(() => Email);
            }
        }

        public SecureString Password
        {
            get
            {
                return m_Password;
            }
            set
            {
                m_Password = value;
                RaisePropertyChanged(() => Password);
            }
        }

        public ICommand ForgotPasswordCommand
        {
            get
            {
                return m_ForgotPasswordCommand;
            }
        }

        public ICommand LoginCommand
        {
            get
            {
                return m_LoginCommand;
            }
        }

        public ICommand CreateAccountCommand
        {
            get
            {
                return m_CreateAccountCommand;
            }
        }

        public async Task InitializeAsync()
        {
        }

        /// <summary>
        /// Only the success flag and the password are reset; Email, ErrorText and HasError keep
        /// their values.
        /// </summary>
        public void ResetForm()
        {
            HasSuccess = false;
            Password = new SecureString();
        }

        private void HandleForgotPassword()
        {
            // Any exception from opening the reset page is swallowed, so the command then does
            // nothing visible.
            try
            {
                Process.Start("https://account.example/users/password/new");
            }
            catch { }
        }

        private async void HandleLogin()
        {
            // HasError is cleared first so each attempt starts without the last message. The
            // checks run in order and stop at the first failure.
            HasError = false;
            if (string.IsNullOrWhiteSpace(Email) || !Email.Contains("@") || !Email.Contains("."))
            {
                ErrorText = "Please enter a valid email address";
                HasError = true;
                return;
            }

            // Passwords of zero or one character are rejected with the same message as a missing
            // one.
            if (Password == null || Password.Length < 2)
            {
                ErrorText = "Please enter a password";
                HasError = true;
                return;
            }

            // ConvertToUnsecureString turns the SecureString into an ordinary string for this
            // call, and the version string comes from ApplicationVersion.
            var result = await m_AppContext.UserLogin(Email, Password.ConvertToUnsecureString(), ApplicationVersion);
            // Every status other than Successful gets this same message, so wrong credentials and
            // other failures look alike to the user.
            if (result.Status != PersistenceStatus.Successful)
            {
                ErrorText = "Your login information is incorrect";
                HasError = true;
                return;   
            }

            // HasSuccess is set before the event is raised, so it is already true when the
            // handlers run.
            HasSuccess = true;
            RelayUserSelection(result.Item);
        }

        private void RelayUserSelection(User user)
        {
            var handler = LogInSucceeded;
            if(handler != null)
            {
                handler(user);
            }    
        }

        private string ApplicationVersion
        {
            get
            {
                // The program's own assembly, which holds this screen and the program's start.
                return typeof(LogInViewModel).Assembly.GetName().Version.ToString();
            }
        }

        private void HandleGoToCreateAccount()
        {
            RelayCreateAccountRequest();
        }

        /// <summary>
        /// Raises the event only if it has a subscriber; with none, the command does nothing.
        /// </summary>
        void RelayCreateAccountRequest()
        {
            var handler = GoToCreateAccount;
            if(handler != null)
            {
                handler();
            }
        }
    }
}
