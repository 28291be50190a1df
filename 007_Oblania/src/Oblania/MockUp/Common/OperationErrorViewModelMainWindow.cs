using GalaSoft.MvvmLight.Messaging;

namespace Oblania.MockUp.Common
{
    /// <summary>
    /// View Model which supports the error message dialog within the main window.
    /// </summary>
    public class OperationErrorViewModelMainWindow : OperationErrorViewModel
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the OperationErrorViewModelMainWindow class.
        /// </summary>
        public OperationErrorViewModelMainWindow()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the OperationErrorViewModelMainWindow class.
        /// </summary>
        public OperationErrorViewModelMainWindow(string titleString, string subTitleString, string errorMessage, 
            string cancelButtonName, string retryButtonName, IMessenger messengerService)
            : base(titleString, subTitleString, errorMessage, cancelButtonName, retryButtonName, messengerService)
        {
        }
        #endregion
    }
}
