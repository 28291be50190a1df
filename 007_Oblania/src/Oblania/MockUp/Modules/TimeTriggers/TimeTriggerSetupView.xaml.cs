/*
 * Code-behind for a WPF user control whose constructor just loads its XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Oblania.MockUp.Modules.TimeTriggers
{
    /// <summary>
    /// Interaction logic for TimeTriggerSetupView.xaml
    /// </summary>
    public partial class TimeTriggerSetupView : UserControl
    {
        public TimeTriggerSetupView()
        {
            InitializeComponent();
        }
    }
}
