/*
 * Code-behind for the DMX profile view, whose constructor only loads the XAML-defined layout
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace Oblania.MockUp.Modules.SatelliteControl.DmxInput
{
    /// <summary>
    /// Interaction logic for DmxProfileView.xaml
    /// </summary>
    public partial class DmxProfileView : UserControl
    {
        public DmxProfileView()
        {
            InitializeComponent();
        }
    }
}
