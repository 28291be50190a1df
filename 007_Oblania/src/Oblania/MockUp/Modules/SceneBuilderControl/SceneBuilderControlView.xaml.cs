/*
 * WPF user control code-behind whose constructor only loads the layout defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Oblania.MockUp.Modules.SceneBuilderControl
{
    public partial class SceneBuilderControlView : UserControl
    {
        public SceneBuilderControlView()
        {
            InitializeComponent();
        }
    }
}
