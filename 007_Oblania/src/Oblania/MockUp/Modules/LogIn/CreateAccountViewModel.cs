/*
 * Drives an account sign-up form: it validates the entered name, email and two passwords, creates
 * the user through ApplicationService, then logs that user in. Each validation or service failure
 * stops the flow, sets ErrorText and raises HasError. Only when both creation and login succeed
 * does it set HasSuccess and raise AccountCreated with the logged-in user. The
 * already-have-account command raises ResetRequested. ClearForm resets every field and flag
 * through the properties so bound controls refresh. The passwords are held as SecureString and
 * turned into plain strings only to compare them and to pass them to the service.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.Threading.Tasks;
using Oblania.Data.Services;

namespace Oblania.MockUp.Modules.LogIn
{
    public sealed partial class CreateAccountViewModel : GalaSoft.MvvmLight.ViewModelBase, IViewModel
    {
        #region ivars
        public event Action<Oblania.Data.Entities.User> AccountCreated;
        public event Action ResetRequested;
        private string _name;
        private string _email;
        private System.Security.SecureString _password;
        private System.Security.SecureString _confirmPassword;
        private bool _hasError;
        private bool _hasSuccess;
        private string _error;

        private readonly ICommand _readyCommand;
        private readonly ICommand _alreadyHaveAccountCommand;
        private readonly ICommand _createAccountCommand;
        /// <summary>
        /// The service passed to the constructor; it is used for both account creation and the
        /// follow-up login.
        /// </summary>
        private readonly ApplicationService userService;
        #endregion

        #region properties
        public System.Security.SecureString Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
                this.RaisePropertyChanged(() => this.Password);
            }
        }


        public System.Security.SecureString ConfirmPassword
        {
            get
            {
                return _confirmPassword;
            }
            set
            {
                _confirmPassword = value;
                this.RaisePropertyChanged(() => this.ConfirmPassword);
            }
        }

        public string ErrorText
        {
            get
            {
                return _error;
            }
            set
            {
                _error = value;
                this.RaisePropertyChanged(() => this.ErrorText);
            }
        }

        public bool HasError
        {
            get
            {
                return _hasError;
            }
            set
            {
                _hasError = value;
                this.RaisePropertyChanged(() => this.HasError);
            }
        }

        public bool HasSuccess
        {
            get
            {
                return _hasSuccess;
            }
            set
            {
                _hasSuccess = value;
                this.RaisePropertyChanged(() => this.HasSuccess);
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                this.RaisePropertyChanged(() => this.Name);
            }
        }

        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                _email = value;
                this.RaisePropertyChanged(() => this.Email);
            }
        }

        public ICommand AlreadyHaveAccountCommand
        {
            get
            {
                return _alreadyHaveAccountCommand;
            }
        }

        /// <summary>
        /// This is backed by the command that runs TryToInit, which has an empty body, so invoking
        /// it changes nothing.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return _readyCommand;
            }
        }

        public ICommand CreateAccountCommand
        {
            get
            {
                return _createAccountCommand;
            }
        }
        /// <summary>
        /// Read through reflection on every get; unlike GetVersion, any exception from the lookup
        /// is not caught here.
        /// </summary>
        public string CurrentVersion
        {
            get
            {
                return System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
            }
        }
        #endregion

        #region Constructor
        public CreateAccountViewModel(ApplicationService controller)
        {
            this.HasError = false;
            this.HasSuccess = false;
            // Email is set on the field, so no change notification is raised for it, while the
            // flags and ErrorText go through their properties. Name stays null, which the
            // validation treats like an empty entry.
            this._email = "";
            this.ErrorText = "";

            this.userService = controller;

            _alreadyHaveAccountCommand = new RelayCommand(p => this.GoToLogin());
            _readyCommand = new RelayCommand(p => this.TryToInit());
            _createAccountCommand = new RelayCommand(p => this.SaveData());

            // Both passwords start as empty secure strings rather than null, so the first save
            // fails the length check and not the null check.
            this.Password = new System.Security.SecureString();
            this.ConfirmPassword = new System.Security.SecureString();
        }
        #endregion

        #region methods

        public async Task InitializeAsync()
        {
            return;
        }
        /// <summary>
        /// Clears name and email through their properties, so change notification is raised for them
        /// and bound text boxes show the cleared values.
        /// </summary>
        public void ClearForm()
        {
            this.HasError = false;
            this.HasSuccess = false;
            this.Name = "";
            this.Email = "";
            this.ErrorText = "";
            this.Password = new System.Security.SecureString();
            this.ConfirmPassword = new System.Security.SecureString();
        }
        private void GoToLogin()
        {
            RaiseTryAgain();
        }

        private void TryToInit()
        {
            
        }

        /// <summary>
        /// Runs as async void from the command, so exceptions from the awaited service calls are
        /// not returned to the caller. The checks run in order and stop at the first failure, so
        /// only one message shows at a time.
        /// </summary>
        private async void SaveData()
        {
            // Clears the error flag from an earlier attempt before validating; ErrorText keeps its
            // old text until a new failure replaces it.
            this.HasError = false;

            #region Validation
            if (string.IsNullOrWhiteSpace(this.Name))
            {
                this.ErrorText = "Please enter your name";
                this.HasError = true;
                return;
            }

            if (string.IsNullOrWhiteSpace(this.Email) || !this.Email.Contains("@") || !this.Email.Contains("."))
            {
                this.ErrorText = "Please enter a valid email address";
                this.HasError = true;
                return;
            }

            if (this.Password == null)
            {
                this.ErrorText = "Please enter a password";
                this.HasError = true;
                return;
            }

            // The check rejects lengths under 8, so a password of exactly 8 characters passes.
            if (this.Password.Length < 8)
            {
                this.ErrorText = "Your password must be longer than 8 characters";
                this.HasError = true;
                return;
            }

            // The null test comes first and || short-circuits, so ConfirmPassword is never
            // converted when it is null. Both values become plain strings only for this ordinal
            // comparison.
            if (this.ConfirmPassword == null || PasswordHasher.ConvertToUnsecureString(this.Password) != PasswordHasher.ConvertToUnsecureString(this.ConfirmPassword))
            {
                this.ErrorText = "Your passwords do not match";
                this.HasError = true;
                return;
            }
            #endregion

            // The password is passed as plain text converted from the secure string; hashing, if
            // any, is left to the service.
            var account = await this.userService.CreateUserAsync(this.Name, this.Email, PasswordHasher.ConvertToUnsecureString(this.Password));

            if (account.Status != PersistenceStatus.Successful)
            {
                var r = account.Error;
                // Only this exact error string maps to the email-in-use message; a null or
                // different error falls through to the generic text.
                if (r != null && r == "This email is already in use")
                {
                    // Taken
                    this.ErrorText = "This email address is already in use";
                }
                else
                {
                    this.ErrorText = "Error Creating User";
                }

                this.HasError = true;
                return;
            }

            // Logs in with the same email and password right after creating the account. If this
            // fails, the account still exists, but the user only sees a retry message.
            var user = await this.userService.LogInUserAsync(this.Email, PasswordHasher.ConvertToUnsecureString(this.Password), GetVersion());
            if (user.Status != PersistenceStatus.Successful)
            {
                this.ErrorText = "Please try again";
                this.HasError = true;
                return;
            }

            // HasSuccess is set only after both the creation and the login succeed, just before
            // the event is raised.
            this.HasSuccess = true;

            RaiseMoveToNext(user.Item);
        }

        /// <summary>
        /// Falls back to "Unknown" when reading the entry assembly version throws for any reason.
        /// </summary>
        private string GetVersion()
        {
            string version = "Unknown";
            try
            {
                version = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
            }
            catch (Exception)
            {
            }
            return version;
        }
        #endregion

        #region events

        /// <summary>
        /// Hands the logged-in user from the login result, not the creation result, to subscribers;
        /// nothing happens if there are none.
        /// </summary>
        private void RaiseMoveToNext(Oblania.Data.Entities.User currentUser)
        {
            Action<Oblania.Data.Entities.User> handler = this.AccountCreated;
            if (handler != null)
                handler(currentUser);
        }

        /// <summary>
        /// Raised by the already-have-account command so a host can switch back to the login view;
        /// the form itself is not cleared here.
        /// </summary>
        private void RaiseTryAgain()
        {
            Action handler = this.ResetRequested;
            if (handler != null)
                handler();
        }
        #endregion
    }
}
