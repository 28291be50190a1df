using GalaSoft.MvvmLight;

namespace Oblania.MockUp.Common
{
    /// <summary>
    /// The messages a confirmation dialog sends on the messenger: show this dialog, and close it.
    /// </summary>
    public static class ConfirmationMessages
    {
        public class ShowDialogMessage
        {
            public ViewModelBase ViewModel { get; set; }
        }

        public class CloseDialogMessage
        {
        }
    }
}
