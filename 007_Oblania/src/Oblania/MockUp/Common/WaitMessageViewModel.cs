using GalaSoft.MvvmLight;

namespace Oblania.MockUp.Common
{
    /// <summary>
    /// The main window's "please wait" modal: a title and a message, shown until a FlagMessage
    /// closes the modal.
    /// </summary>
    public class WaitMessageViewModel : ViewModelBase, IDialogViewModel
    {
        public WaitMessageViewModel(string title, string message)
        {
            Title = title;
            Message = message;
        }

        public string Title { get; private set; }
        public string Message { get; private set; }
    }
}
