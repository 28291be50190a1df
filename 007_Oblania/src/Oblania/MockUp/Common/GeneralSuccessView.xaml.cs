/*
 * Code-behind for the success dialog view. The constructor loads its XAML layout.
 */
using System.Windows.Controls;

namespace Oblania.MockUp.Common
{
    public partial class GeneralSuccessView : UserControl
    {
        public GeneralSuccessView()
        {
            InitializeComponent();
        }
    }
}
