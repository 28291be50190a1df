using System.Windows.Controls;

namespace Oblania.MockUp.Modules.SatelliteControl.AnalogIO
{
    public partial class AnalogIoTriggerSelectorView : UserControl
    {
        public AnalogIoTriggerSelectorView()
        {
            InitializeComponent();
        }
    }
}
