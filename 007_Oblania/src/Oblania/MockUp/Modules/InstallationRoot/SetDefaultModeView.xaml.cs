/*
 * Code-behind for the view that picks a default installation mode; it only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Oblania.MockUp.Modules.InstallationRoot
{
    /// <summary>
    /// Interaction logic for SetDefaultModeView.xaml
    /// </summary>
    public partial class SetDefaultModeView : UserControl
    {
        public SetDefaultModeView()
        {
            InitializeComponent();
        }
    }
}
