/*
 * Code-behind that only loads the XAML for the category overview.
 */
using System.Windows.Controls;


namespace Oblania.MockUp.Modules.LightContentControl
{
    /// <summary>
    /// Interaction logic for CategoryOverviewView.xaml
    /// </summary>
    public partial class CategoryOverviewView : UserControl
    {
        public CategoryOverviewView()
        {
            InitializeComponent();
        }
    }
}
