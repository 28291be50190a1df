using System.Windows.Controls;

namespace Oblania.MockUp.Common
{
    public partial class GeneralErrorView : UserControl
    {
        /// <summary>
        /// Code-behind only; its data comes from GeneralErrorViewModel.
        /// </summary>
        public GeneralErrorView()
        {
            InitializeComponent();
        }
    }
}
