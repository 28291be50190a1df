/*
 * Code-behind for a WPF user control, BaseEntryView, that only loads its XAML markup when
 * constructed.
 */
using System.Windows.Controls;
using UserControl = System.Windows.Controls.UserControl;

namespace Oblania.MockUp.Modules.LampControl
{
    public partial class BaseEntryView : UserControl
    {
        public BaseEntryView()
        {
            InitializeComponent();
        }
    } 
}
