using System.Windows.Controls;

namespace Oblania.MockUp.Common
{
    public partial class OperationErrorView : UserControl
    {
        public OperationErrorView()
        {
            InitializeComponent();
        }
    }
}
