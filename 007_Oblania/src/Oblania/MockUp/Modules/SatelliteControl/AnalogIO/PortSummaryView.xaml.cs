/*
 * Code-behind for a WPF user control whose constructor loads its XAML-defined layout through
 * InitializeComponent and adds no other behavior.
 */
using System.Windows.Controls;

namespace Oblania.MockUp.Modules.SatelliteControl.AnalogIO
{
    /// <summary>
    /// Interaction logic for PortSummaryView.xaml
    /// </summary>
    public partial class PortSummaryView : UserControl
    {
        public PortSummaryView()
        {
            this.InitializeComponent();
        }
    }

}
