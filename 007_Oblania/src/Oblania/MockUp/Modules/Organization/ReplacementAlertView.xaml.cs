using System.Windows.Controls;

namespace Oblania.MockUp.Modules.Organization
{
    public partial class ReplacementAlertView : UserControl
    {
        public ReplacementAlertView()
        {
            InitializeComponent();
        }
    }
}
