using System.Windows.Controls;

namespace Oblania.MockUp.Modules.SatelliteControl.AnalogIO
{
    /// <summary>
    /// Interaction logic for PortView.xaml
    /// </summary>
    public partial class PortView : UserControl
    {
        /// <summary>
        /// Loads the port layout from XAML before the control is shown.
        /// </summary>
        public PortView()
        {
            this.InitializeComponent();
        }
    }
}
