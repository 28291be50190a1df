using GalaSoft.MvvmLight;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Messaging;

namespace Oblania.MockUp.Common
{
    /// <summary>
    /// View Model which supports the error message dialog. Its
    /// responsibilities include asking outside parties to 
    /// display the Error Message UI and reporting the user's answer.
    /// </summary>
    public class OperationErrorViewModel : ViewModelBase, IDialogViewModel
    {
        #region Public Properties
        /// <summary>
        /// Gets the description of the error.
        /// </summary>
        public string ErrorString { get { return errorText; } }

        /// <summary>
        /// Gets the title of the error dialog.
        /// </summary>
        public string TitleString { get { return titleText; } }

        /// <summary>
        /// Gets the sub title of the error dialog.
        /// </summary>
        public string SubTitleString { get { return subTitleText; } }

        /// <summary>
        /// Gets the name of the Cancel button.
        /// </summary>
        public string CancelButtonName { get { return cancelButtonLabel; } }

        /// <summary>
        /// Gets the name of the Retry button.
        /// </summary>
        public string RetryButtonName { get { return retryButtonLabel; } }

        /// <summary>
        /// Gets the Cancel button command.
        /// </summary>
        public ICommand CancelCommand { get { return cancelCommandSource; } }

        /// <summary>
        /// Gets the Retry button command.
        /// </summary>
        public ICommand RetryCommand { get { return retryCommandSource; } }
        #endregion

        #region Members
        /// <summary>
        /// The title of the Error Dialog.
        /// </summary>
        protected readonly String titleText = string.Empty;

        /// <summary>
        /// The description of the error.
        /// </summary>
        protected readonly String errorText = string.Empty;

        /// <summary>
        /// The sub title of the Error Dialog.
        /// </summary>
        protected readonly String subTitleText = string.Empty;

        /// <summary>
        /// The Cancel button description.
        /// </summary>
        protected readonly String cancelButtonLabel = string.Empty;

        /// <summary>
        /// The Retry button description.
        /// </summary>
        protected readonly String retryButtonLabel = string.Empty;

        /// <summary>
        /// Executes when the user taps the Cancel button.
        /// </summary>
        protected System.Action cancelAction;

        /// <summary>
        /// Executes when the user taps the Retry (Refresh) button.
        /// </summary>
        protected System.Action retryAction;

        /// <summary>
        /// Raised when the user taps the Cancel button.
        /// </summary>
        protected ICommand cancelCommandSource;

        /// <summary>
        /// Raised when the user taps the Retry button.
        /// </summary>
        protected ICommand retryCommandSource;

        /// <summary>
        /// Our strongly typed messenger service for allowing our VM to communicate with outside parties.
        /// </summary>
        protected readonly IMessenger messenger;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the OperationErrorViewModel class.
        /// </summary>
        public OperationErrorViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the OperationErrorViewModel class.
        /// </summary>
        public OperationErrorViewModel(string titleString, string subTitleString, string errorMessage, 
            string cancelButtonName, string retryButtonName, IMessenger messengerService)
        {
            // Only this constructor sets the messenger; after the parameterless constructor it
            // stays null and showing the dialog would throw.
            messenger = messengerService;

            this.errorText = errorMessage;
            this.titleText = titleString;
            this.subTitleText = subTitleString;
            this.cancelButtonLabel = cancelButtonName;
            this.retryButtonLabel = retryButtonName;

            // The commands are only built here, so after the parameterless constructor
            // CancelCommand and RetryCommand stay null.
            this.cancelCommandSource = new RelayCommand(OnCancelWrapper);
            this.retryCommandSource = new RelayCommand(OnRetryWrapper);
        }
        #endregion

        /// <summary>
        /// Runs the cancel handling when the Cancel command executes.
        /// </summary>
        /// <param name="temp">The command parameter, which is ignored.</param>
        private void OnCancelWrapper(object temp)
        {
            OnCancel();
        }

        /// <summary>
        /// Runs the retry handling when the Retry command executes.
        /// </summary>
        /// <param name="temp">The command parameter, which is ignored.</param>
        private void OnRetryWrapper(object temp)
        {
            OnRetry();
        }

        #region Interface - OperationErrorViewModel methods
        /// <summary>
        /// The wrapper method for executing the on cancel action.
        /// </summary>
        protected void OnCancel()
        {
            // Before AwaitOperationAsync has run, the actions are null and a tap on either button
            // does nothing.
            if (cancelAction != null)
                cancelAction();
        }

        /// <summary>
        /// The wrapper method for executing the on retry action.
        /// </summary>
        protected void OnRetry()
        {
            if (retryAction != null)
                retryAction();
        }

        /// <summary>
        /// Shows the dialog and waits until the user answers it. The result tells whether
        /// the user cancelled or chose to retry.
        /// </summary>
        public virtual async Task<ConfirmationResult> AwaitOperationAsync()
        {
            // One completion source per call; each call replaces both actions, so only the latest
            // caller's task is completed by a button.
            TaskCompletionSource<ConfirmationResult> tskSource = new TaskCompletionSource<ConfirmationResult>();

            // Setting the actions before sending the show message ensures a button tapped as soon
            // as the dialog appears already has a handler.
            cancelAction = () =>
                {
                    // The check keeps a second tap, or Cancel after Retry, from calling SetResult
                    // twice, which would throw; the first answer wins.
                    if (!tskSource.Task.IsCompleted)
                        tskSource.SetResult(ConfirmationResult.Cancelled);
                    // The close message is sent on every tap, even when the result was already
                    // set.
                    messenger.Send(new ConfirmationMessages.CloseDialogMessage());
                };

            retryAction = () =>
                {
                    // As with cancel, only the first answer sets the result; Retry completes with
                    // Confirmed.
                    if (!tskSource.Task.IsCompleted)
                        tskSource.SetResult(ConfirmationResult.Confirmed);
                    messenger.Send(new ConfirmationMessages.CloseDialogMessage());
                };

            // The dialog receives this view model so it can bind to the texts and commands.
            messenger.Send(new ConfirmationMessages.ShowDialogMessage { ViewModel = this });

            // Completes only when a button runs an action; if the dialog is closed another way,
            // this await never returns.
            ConfirmationResult returnStatus = await tskSource.Task;

            return returnStatus;
        }

        /// <summary>
        /// Completes without doing any work.
        /// </summary>
        public async Task RunNoOpAsync()
        {
        }
        #endregion
    }
}
