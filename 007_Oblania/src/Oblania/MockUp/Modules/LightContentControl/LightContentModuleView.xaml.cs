/*
 * Code-behind for the light content module view; its constructor only builds the control tree
 * defined in the matching XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Oblania.MockUp.Modules.LightContentControl
{
    /// <summary>
    /// Interaction logic for LightContentModuleView.xaml
    /// </summary>
    public partial class LightContentModuleView : UserControl
    {
        public LightContentModuleView()
        {
            InitializeComponent();
        }
    }
}
