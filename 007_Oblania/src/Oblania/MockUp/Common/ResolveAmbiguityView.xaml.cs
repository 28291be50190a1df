using System.Windows.Controls;

namespace Oblania.MockUp.Common
{
    public partial class ResolveAmbiguityView : UserControl
    {
        public ResolveAmbiguityView()
        {
            InitializeComponent();
        }
    }
}
