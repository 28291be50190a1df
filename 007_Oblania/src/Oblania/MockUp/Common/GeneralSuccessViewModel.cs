/*
 * A dialog view model for success messages that shows a title, a subtitle and a description, with
 * one close command. The close action is fixed when the object is built. By default it sends a
 * CloseDialogMessage through the messenger, or it runs a callback the caller supplies. This type
 * has no awaitable result of its own, and its close command exists only after InitializeAsync
 * runs.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Oblania.MockUp.Common
{
    public class GeneralSuccessViewModel : ViewModelBase,
        IDialogViewModel
    {
        readonly private string titleString = string.Empty;
        readonly private string subtitleString = string.Empty;
        readonly private string descriptionString = string.Empty;

        readonly private IMessenger messenger = null;
        /// <summary>
        /// Because this field is readonly, the close behaviour cannot change after construction.
        /// </summary>
        readonly private Action callback = null;

        private ICommand closeCommand;

        public string TitleString { get { return this.titleString; } }
        public string SubTitleString { get { return this.subtitleString; } }
        public string DescriptionString { get { return this.descriptionString; } }

        public ICommand CloseCommand { get { return this.closeCommand; } }

        public GeneralSuccessViewModel(IMessenger messenger, string titleString, string subtitleString, string descriptionString)
        {
            this.messenger = messenger;
            this.titleString = titleString;
            this.subtitleString = subtitleString;
            this.descriptionString = descriptionString;
            this.callback = new Action(() =>
            {
                this.messenger.Send(new ConfirmationMessages.CloseDialogMessage());
            });
        }

        /// <summary>
        /// The supplied callback replaces the default close message. To close the dialog, it must
        /// send that message itself.
        /// </summary>
        public GeneralSuccessViewModel(IMessenger messenger, string titleString, string subtitleString, string descriptionString, Action callback)
        {
            this.messenger = messenger;
            this.titleString = titleString;
            this.subtitleString = subtitleString;
            this.descriptionString = descriptionString;
            this.callback = callback;
        }

        private void FireConfirmationActionCallback()
        {
            // A null callback makes clicking close do nothing.
            if (null != this.callback)
            {
                this.callback();
            }
        }

        public async Task InitializeAsync()
        {
            // CloseCommand stays null until this runs, so a view bound earlier gets no working
            // button.
            this.closeCommand = new RelayCommand(new Action<object>(x => FireConfirmationActionCallback()));
        }
    }
}
