/*
 * WPF user control whose constructor only loads its XAML-declared content.
 */
using System.Windows.Controls;

namespace Oblania.MockUp.Modules.SatelliteControl.DmxInput
{
    /// <summary>
    /// Interaction logic for SetupDmxInputViewModel.xaml
    /// </summary>
    public partial class SetupDmxInputView : UserControl
    {
        public SetupDmxInputView()
        {
            // Skipping this call leaves the control empty, since its XAML content never loads.
            InitializeComponent();
        }
    }
}
