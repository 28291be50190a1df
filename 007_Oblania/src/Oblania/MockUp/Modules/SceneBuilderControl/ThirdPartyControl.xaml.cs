/*
 * Code-behind for the third-party control; it only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Oblania.MockUp.Modules.SceneBuilderControl
{
    public partial class ThirdPartyControl : UserControl
    {
        public ThirdPartyControl()
        {
            this.InitializeComponent();
        }
    }
}
