/*
 * Code-behind for a WPF user control; its constructor only loads the XAML-defined content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Oblania.MockUp.Modules.TimeTriggers
{
    /// <summary>
    /// Interaction logic for LoopsAssignmentView.xaml
    /// </summary>
    public partial class LoopsAssignmentView : UserControl
    {
        public LoopsAssignmentView()
        {
            InitializeComponent();
        }
    }
}
