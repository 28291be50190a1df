using System.Windows.Controls;

namespace Oblania.MockUp.Modules.Organization
{
    public partial class DiagnosticsItemView : UserControl
    {
        public DiagnosticsItemView()
        {
            InitializeComponent();
        }
    }
}
