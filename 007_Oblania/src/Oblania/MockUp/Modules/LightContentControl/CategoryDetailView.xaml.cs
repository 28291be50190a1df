/*
 * Code-behind for a WPF user control; the constructor only loads the layout defined in XAML.
 */
using System.Windows.Controls;

namespace Oblania.MockUp.Modules.LightContentControl
{
    /// <summary>
    /// Interaction logic for CategoryDetailView.xaml
    /// </summary>
    public partial class CategoryDetailView : UserControl
    {
        public CategoryDetailView()
        {
            InitializeComponent();
        }
    }
}
