using System.Windows.Controls;

namespace Oblania.MockUp.Modules.LampControl
{
    /// <summary>
    /// Interaction logic for GroupEntryView.xaml
    /// </summary>
    public partial class GroupEntryView : UserControl
    {
        public GroupEntryView()
        {
            InitializeComponent();
        }
    }
}
