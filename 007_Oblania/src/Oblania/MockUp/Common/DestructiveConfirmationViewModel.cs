/*
 * A two-button dialog view model that asks the user to confirm a destructive action. ConfirmAsync
 * installs two callbacks that each complete a TaskCompletionSource. It then sends a
 * ShowDialogMessage that carries this instance, and awaits the task. The button commands run those
 * callbacks, and each callback also sends a CloseDialogMessage. Because the commands are built in
 * InitializeAsync, that method must run before the view binds them. The callback fields start
 * null, so button presses before ConfirmAsync do nothing.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Oblania.MockUp.Common
{
    public class DestructiveConfirmationViewModel : ViewModelBase,
        IDialogViewModel, IStopWarningOption
    {
        private Action confirmationActionCallback;
        private Action cancelConfirmationActionCallback;
        private ICommand button1Command;
        private ICommand button2Command;
        private bool showStopWarningOption;
        private bool stopWarning;
        /// <summary>
        /// The parameterless constructor sets no messenger and leaves every string empty.
        /// </summary>
        readonly private IMessenger messenger = null;
        readonly private string titleString = string.Empty;
        readonly private string bodyString = string.Empty;
        readonly private string button1Name = string.Empty;
        readonly private string button2Name = string.Empty;

        public string BodyString { get { return this.bodyString; } }
        public string TitleString { get { return this.titleString; } }
        public string Button1Name { get { return this.button1Name; } }
        public string Button2Name { get { return this.button2Name; } }
        public ICommand Button1Command { get { return this.button1Command; } }
        public ICommand Button2Command { get { return this.button2Command; } }
        public bool ShowStopWarningOption
        {
            get
            {
                return this.showStopWarningOption;
            }
        }
        /// <summary>
        /// A view can set this flag, but nothing in this class reads it.
        /// </summary>
        public bool StopWarning
        {
            get
            {
                return this.stopWarning;
            }
            set
            {
                stopWarning = value;
            }
        }

        public DestructiveConfirmationViewModel()
        {

        }

        /// <summary>
        /// With the defaults, Button1 reads "Cancel" and Button2 reads "Delete", and the
        /// stop-warning option is hidden.
        /// </summary>
        public DestructiveConfirmationViewModel(IMessenger messenger,
                                                string titleString, 
                                                string bodyString,
                                                string button1Name = "Cancel",
                                                string button2Name = "Delete",
                                                bool showStopWarningOption = false)
        {
            this.messenger = messenger;
            this.bodyString = bodyString;
            this.titleString = titleString;
            this.button1Name = button1Name;
            this.button2Name = button2Name;
            this.showStopWarningOption = showStopWarningOption;
        }

        /// <summary>
        /// There is no await here, so the method finishes synchronously. Until it runs,
        /// Button1Command and Button2Command are null.
        /// </summary>
        public async Task InitializeAsync()
        {
            // Button1 runs confirmationActionCallback, which ConfirmAsync sets to produce
            // Cancelled. Button2 runs the other callback, which produces Confirmed.
            this.button1Command = new RelayCommand(new Action<object>(x => FireConfirmationActionCallback()));
            this.button2Command = new RelayCommand(new Action<object>(x => FireCancelConfirmationActionCallback()));
        }

        private void FireConfirmationActionCallback()
        {
            if(null != this.confirmationActionCallback)
            {
                this.confirmationActionCallback();
            }
        }

        private void FireCancelConfirmationActionCallback()
        {
            if (null != this.cancelConfirmationActionCallback)
            {
                this.cancelConfirmationActionCallback();
            }
        }

        public virtual async Task<ConfirmationResult> ConfirmAsync()
        {
            var taskSource = new TaskCompletionSource<ConfirmationResult>();
            this.confirmationActionCallback = new Action(() =>
            {
                // The IsCompleted check keeps a second press from making SetResult throw. The
                // close message is still sent on every press.
                if (false == taskSource.Task.IsCompleted)
                {
                    taskSource.SetResult(ConfirmationResult.Cancelled);
                }
                // The dialog host receives this message and removes the dialog.
                this.messenger.Send(new ConfirmationMessages.CloseDialogMessage());
            });
            this.cancelConfirmationActionCallback = new Action(() =>
            {
                if (false == taskSource.Task.IsCompleted)
                {
                    // With the default names, pressing "Delete" therefore returns Confirmed.
                    taskSource.SetResult(ConfirmationResult.Confirmed);
                }
                this.messenger.Send(new ConfirmationMessages.CloseDialogMessage());
            });
            // The host shows this view model. The await below resumes only after a button
            // completes the task, and there is no timeout.
            this.messenger.Send(new ConfirmationMessages.ShowDialogMessage() { ViewModel = this });
            return await taskSource.Task;
        }
    }
}
