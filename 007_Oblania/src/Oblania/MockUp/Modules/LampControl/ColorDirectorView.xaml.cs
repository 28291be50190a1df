/*
 * Code-behind for a WPF user control whose only work is to build its XAML-defined content when it
 * is constructed.
 */
using System.Windows;
using System.Windows.Controls;
using Oblania.MockUp.UI.IntensitySlider;
using Oblania.Mockup.UI;
using Oblania.Mockup.UI.ColorPicker;
using UserControl = System.Windows.Controls.UserControl;

namespace Oblania.MockUp.Modules.LampControl
{
    public partial class ColorDirectorView : UserControl
    {
        public ColorDirectorView()
        {
            // Loads the control's compiled XAML.
            InitializeComponent();
        }
    }
}
