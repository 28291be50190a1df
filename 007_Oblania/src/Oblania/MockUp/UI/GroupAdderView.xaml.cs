using System.Windows.Controls;

namespace Oblania.MockUp.UI 
{
    /// <summary>
    /// Interaction logic for GroupAdderView.xaml
    /// </summary>
    public partial class GroupAdderView : UserControl
    {
        /// <summary>
        /// Loads the XAML markup; named elements are null until this runs.
        /// </summary>
        public GroupAdderView()
        {
            this.InitializeComponent();
        }
    }
}
