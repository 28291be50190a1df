using System.Windows.Controls;

namespace Oblania.MockUp.Common
{
    public partial class WaitMessageView : UserControl
    {
        public WaitMessageView()
        {
            InitializeComponent();
        }
    }
}
