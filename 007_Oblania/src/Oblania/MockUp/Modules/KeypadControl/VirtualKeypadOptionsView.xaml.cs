using System.Windows.Controls;

namespace Oblania.MockUp.Modules.KeypadControl
{
    /// <summary>The keypad options dialog's view.</summary>
    public partial class VirtualKeypadOptionsView : UserControl
    {
        public VirtualKeypadOptionsView()
        {
            InitializeComponent();
        }
    }
}
