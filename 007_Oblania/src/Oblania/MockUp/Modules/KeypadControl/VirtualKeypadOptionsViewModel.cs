using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Common;

namespace Oblania.MockUp.Modules.KeypadControl
{
    /// <summary>
    /// The keypad screen's options dialog (ChangeKeypadOptionsAsync shows it): how many scene buttons
    /// the keypad has. Shown and awaited like the common confirmation (AwaitOperationAsync); OK keeps the
    /// number entered, Cancel gives back the one it was shown with.
    /// </summary>
    public class VirtualKeypadOptionsViewModel : ViewModelBase, IDialogViewModel
    {
        private readonly Keypad keypad;
        private readonly bool enableButtons;
        private int numButtons;
        private TaskCompletionSource<ConfirmationResult> answer;

        public VirtualKeypadOptionsViewModel(Keypad keypad, bool enableButtons, IMessenger messenger)
            : base(messenger)
        {
            this.keypad = keypad;
            this.enableButtons = enableButtons;
            OkCommand = new RelayCommand(new Action<object>(x => Close(ConfirmationResult.Confirmed)));
            CancelCommand = new RelayCommand(new Action<object>(x => Close(ConfirmationResult.Cancelled)));
        }

        /// <summary>The keypad the options are for.</summary>
        public Keypad Keypad { get { return keypad; } }

        /// <summary>Whether the number of buttons may be changed.</summary>
        public bool EnableButtons { get { return enableButtons; } }

        public int NumButtons
        {
            get { return numButtons; }
            set
            {
                numButtons = value;
                RaisePropertyChanged(() => NumButtons);
            }
        }

        public ICommand OkCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        /// <summary>Shows the dialog (the messenger's show message) and completes when OK or Cancel is pressed.</summary>
        public Task<ConfirmationResult> AwaitOperationAsync()
        {
            int shown = numButtons;
            answer = new TaskCompletionSource<ConfirmationResult>();
            MessengerInstance.Send(new ConfirmationMessages.ShowDialogMessage { ViewModel = this });
            return answer.Task.ContinueWith(t =>
            {
                if (t.Result != ConfirmationResult.Confirmed)
                    NumButtons = shown;
                return t.Result;
            });
        }

        private void Close(ConfirmationResult result)
        {
            if (answer != null && answer.TrySetResult(result))
                MessengerInstance.Send(new ConfirmationMessages.CloseDialogMessage());
        }
    }
}
