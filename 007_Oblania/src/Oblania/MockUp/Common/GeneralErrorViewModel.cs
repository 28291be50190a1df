/*
 * A dialog view model for errors that shows a title, a subtitle and error text, with one close
 * command. Each constructor that takes a messenger builds the close command and chooses what it
 * does. By default it sends a CloseDialogMessage, a caller-supplied callback can replace that, and
 * one constructor fills in fixed unexpected-error text. The command looks up the callback field
 * when it is clicked, not when it is built. So when ConfirmAsync later replaces the callback, the
 * command uses the new one and completes the awaited result.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Oblania.MockUp.Common
{
    public class GeneralErrorViewModel : ViewModelBase,
        IDialogViewModel
    {
        readonly private string titleString = string.Empty;
        readonly private string subtitleString = string.Empty;
        readonly private string errorString = string.Empty;

        readonly private IMessenger messenger = null;

        private Action confirmationActionCallback;

        private ICommand closeCommand;

        public string TitleString { get { return this.titleString; } }
        public string SubTitleString { get { return this.subtitleString; } }
        public string ErrorString { get { return this.errorString; } }
        public ICommand CloseCommand { get { return this.closeCommand; } }

        public GeneralErrorViewModel(IMessenger messenger, string titleString, string subtitleString, string errorString)
        {
            this.messenger = messenger;
            this.titleString = titleString;
            this.subtitleString = subtitleString;
            this.errorString = errorString;

            this.confirmationActionCallback = new Action(() =>
            {
                this.messenger.Send(new ConfirmationMessages.CloseDialogMessage());
            });

            this.closeCommand = new RelayCommand(new Action<object>(x => FireConfirmationActionCallback()));

        }

        /// <summary>
        /// The caller's callback fully replaces the default close. If it sends no
        /// CloseDialogMessage, clicking close leaves the dialog open, and a null callback makes the
        /// click do nothing.
        /// </summary>
        public GeneralErrorViewModel(IMessenger messenger, string titleString, string subtitleString, string errorString, Action callback)
        {
            this.messenger = messenger;
            this.titleString = titleString;
            this.subtitleString = subtitleString;
            this.errorString = errorString;

            this.confirmationActionCallback = callback;
            this.closeCommand = new RelayCommand(new Action<object>(x => FireConfirmationActionCallback()));
        }

        /// <summary>
        /// This leaves the messenger and closeCommand null and every string empty.
        /// </summary>
        public GeneralErrorViewModel()
        {

        }

        /// <summary>
        /// This fills in fixed generic title and contact text for errors that have no specific
        /// message.
        /// </summary>
        public GeneralErrorViewModel(IMessenger messenger)
        {
            this.messenger = messenger;
            this.titleString = "Unexpected Error";
            this.subtitleString = "Encountered an unexpected error.";
            this.errorString = "Please contact Oblania Support by email at help@vendor.example or by phone at 555.010.0199";

            this.confirmationActionCallback = new Action(() =>
            {
                this.messenger.Send(new ConfirmationMessages.CloseDialogMessage());
            });

            this.closeCommand = new RelayCommand(new Action<object>(x => FireConfirmationActionCallback()));
        }

        private void FireConfirmationActionCallback()
        {
            if (null != this.confirmationActionCallback)
            {
                this.confirmationActionCallback();
            }
        }

        /// <summary>
        /// This does nothing, because the constructors already build the close command.
        /// </summary>
        public async Task InitializeAsync()
        {
        }


        public virtual async Task<ConfirmationResult> ConfirmAsync()
        {
            var taskSource = new TaskCompletionSource<ConfirmationResult>();
            // This overwrites any callback set by a constructor, including one the caller
            // supplied, so that callback no longer runs.
            this.confirmationActionCallback = new Action(() =>
            {
                if (false == taskSource.Task.IsCompleted)
                {
                    // Cancelled is the only result this dialog can produce. The IsCompleted check
                    // keeps repeated clicks from throwing.
                    taskSource.SetResult(ConfirmationResult.Cancelled);
                }
                this.messenger.Send(new ConfirmationMessages.CloseDialogMessage());
            });
            // The await resumes only after the close command runs the callback above.
            this.messenger.Send(new ConfirmationMessages.ShowDialogMessage() { ViewModel = this });
            return await taskSource.Task;
        }
    }
}
