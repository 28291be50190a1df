using System.Windows.Controls;


namespace Oblania.MockUp.Modules.LightContentControl
{
    /// <summary>
    /// Interaction logic for CategoryView.xaml
    /// </summary>
    public partial class CategoryView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; all behavior is in the view model.
        /// </summary>
        public CategoryView()
        {
            InitializeComponent();
        }
    }
}
