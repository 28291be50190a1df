/*
 * Code-behind for the scene state control; it only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Oblania.MockUp.Modules.SceneBuilderControl
{
    public partial class SceneStateControl : UserControl
    {
        public SceneStateControl()
        {
            this.InitializeComponent();
        }
    }
}
