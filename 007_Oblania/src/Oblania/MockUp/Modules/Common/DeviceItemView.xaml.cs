using System.Windows.Controls;

namespace Oblania.MockUp.Modules.Common
{
    public partial class DeviceItemView : UserControl
    {
        public DeviceItemView()
        {
            InitializeComponent();
        }
    }
}
