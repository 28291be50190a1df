/*
 * Code-behind for a WPF user control; its constructor only loads the layout defined in the paired
 * XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Oblania.MockUp.Modules.TimeTriggers
{
    /// <summary>
    /// Interaction logic for AstroClampView.xaml
    /// </summary>
    public partial class AstroClampView : UserControl
    {
        public AstroClampView()
        {
            InitializeComponent();
        }
    }
}
