using System.Windows.Controls;

namespace Oblania.MockUp.Modules.Common
{
    public partial class ShareInstallView : UserControl
    {
        public ShareInstallView()
        {
            InitializeComponent();
        }
    }
}
