/*
 * Code-behind for a WPF user control; its constructor only loads the XAML-defined content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Oblania.MockUp.Modules.TimeTriggers
{
    /// <summary>
    /// Interaction logic for AstronomicalAssignmentView.xaml
    /// </summary>
    public partial class AstronomicalAssignmentView : UserControl
    {
        public AstronomicalAssignmentView()
        {
            InitializeComponent();
        }
    }
}
