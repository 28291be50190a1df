/*
 * Shows a modal "Refresh device list" dialog in which the user picks a device discovery range, and
 * reports which button closed it. InitializeAsync builds the OK and Cancel relay commands.
 * ShowDialogAsync then creates a TaskCompletionSource, stores two close callbacks that complete
 * it, and sends the view model itself through the messenger so another part of the program can
 * display it. OK completes the task with ConfirmationResult.Acknowledged and Cancel with
 * ConfirmationResult.Confirmed. DeviceDiscoveryRange keeps the chosen range as the integer value
 * of the DiscoveryRange enum.
 */
namespace Oblania.MockUp.Modules.Organization
{
    using System;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Messaging;
    using Oblania.Data.Entities;

    /// <summary>
    /// ViewModel for the discovery range selector dialog.
    /// </summary>
    public class DiscoveryRangeSelectorViewModel : ViewModelBase, IViewModel, IDialogViewModel
    {
        /// <summary>
        /// Set by each ShowDialogAsync call and bound to that call's task source; null until the
        /// first call, so a command run earlier does nothing.
        /// </summary>
        private Action CloseActionAffirmative;

        private Action CloseActionNegative;

        private ICommand _closeActionAffirmativeCommand;

        private ICommand _closeActionNegativeCommand;

        /// <summary>
        /// Channel that carries this view model to whatever displays it; each ShowDialogAsync call
        /// sends through it once.
        /// </summary>
        private readonly IMessenger Messenger;

        private Location _location;

        private string _titleString = string.Empty;

        private string _messageString = string.Empty;

        private string _okButtonName = string.Empty;

        private string _cancelButtonName = string.Empty;

        /// <summary>
        /// The enum is stored as its integer value, so the view can bind to a plain int and callers
        /// must cast it back to DiscoveryRange.
        /// </summary>
        private int _deviceDiscoveryRange;

        /// <summary>
        /// Initializes a new instance of the <see cref="DiscoveryRangeSelectorViewModel" /> class.
        /// </summary>
        public DiscoveryRangeSelectorViewModel(IMessenger messenger, DiscoveryRange discoveryRange)
        {
            this.Messenger = messenger;
            this.TitleString = "Refresh device list";
            this.MessageString = "Select the discovery range:";
            this.OkButtonName = "OK";
            this.CancelButtonName = "Cancel";
            this.DeviceDiscoveryRange = (int)discoveryRange;
        }

        /// <summary>
        /// Plain properties with no change notification: values set after the view has bound to
        /// them will not show in the view.
        /// </summary>
        public string MessageString
        {
            get
            {
                return this._messageString;
            }

            set
            {
                this._messageString = value;
            }
        }

        public string TitleString
        {
            get
            {
                return this._titleString;
            }

            set
            {
                this._titleString = value;
            }
        }

        public string OkButtonName
        {
            get
            {
                return this._okButtonName;
            }

            set
            {
                this._okButtonName = value;
            }
        }

        public string CancelButtonName
        {
            get
            {
                return this._cancelButtonName;
            }

            set
            {
                this._cancelButtonName = value;
            }
        }

        public ICommand OkCommand
        {
            get
            {
                return this._closeActionAffirmativeCommand;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return this._closeActionNegativeCommand;
            }
        }

        public int DeviceDiscoveryRange
        {
            get
            {
                return this._deviceDiscoveryRange;
            }

            set
            {
                this._deviceDiscoveryRange = value;
            }
        }

        /// <summary>
        /// Shows the dialog via the messenger and completes once a close command runs.
        /// InitializeAsync (the factory's load) must have run first, or OkCommand and CancelCommand are
        /// null and the task never completes.
        /// </summary>
        public async Task<ConfirmationResult> ShowDialogAsync()
        {
            var tcs = new TaskCompletionSource<ConfirmationResult>();

            // The IsCompleted guard makes a second OK or Cancel press a no-op, because SetResult
            // would throw on an already completed task source.
            this.CloseActionAffirmative = () =>
            {
                if (!tcs.Task.IsCompleted)
                {
                    tcs.SetResult(ConfirmationResult.Acknowledged);
                }
            };

            this.CloseActionNegative = () =>
            {
                if (!tcs.Task.IsCompleted)
                {
                    tcs.SetResult(ConfirmationResult.Confirmed);
                }
            };

            // The messenger delivers the view model synchronously to its registered recipients,
            // which are expected to show the dialog and bind its commands.
            this.Messenger.Send<MessageDefinitions.ViewModelMessage>(new MessageDefinitions.ViewModelMessage
            {
                ViewModel = this
            });

            // Suspends until one of the close callbacks sets a result.
            return await tcs.Task;
        }

        private void ClosePanelAffirmativeCommand(object parameter)
        {
            // Guards against a command run before ShowDialogAsync has stored its callbacks.
            if (this.CloseActionAffirmative != null)
            {
                this.CloseActionAffirmative();
            }
        }

        private void ClosePanelNegativeCommand(object parameter)
        {
            if (this.CloseActionNegative != null)
            {
                this.CloseActionNegative();
            }
        }

        /// <summary>
        /// Has no awaits and finishes synchronously; it only creates the commands, so it must run
        /// before the view binds OkCommand and CancelCommand.
        /// </summary>
        public async Task InitializeAsync()
        {
            this._closeActionAffirmativeCommand = new RelayCommand(this.ClosePanelAffirmativeCommand);
            this._closeActionNegativeCommand = new RelayCommand(this.ClosePanelNegativeCommand);
        }
    }
}
