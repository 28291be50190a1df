/*
 * Code-behind for a WPF user control for time trigger settings; its constructor only loads the
 * layout defined in XAML.
 */
using System.Windows.Controls;

namespace Oblania.MockUp.Modules.TimeTriggers
{
    /// <summary>
    /// Interaction logic for TimeTriggerSettingsView.xaml
    /// </summary>
    public partial class TimeTriggerSettingsView : UserControl
    {
        public TimeTriggerSettingsView()
        {
            InitializeComponent();
        }
    }
}
