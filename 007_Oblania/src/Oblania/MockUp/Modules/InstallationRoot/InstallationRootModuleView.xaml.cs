/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Oblania.MockUp.Modules.InstallationRoot
{
    /// <summary>
    /// Interaction logic for InstallationRootModuleView.xaml
    /// </summary>
    public partial class InstallationRootModuleView : UserControl
    {
        public InstallationRootModuleView()
        {
            InitializeComponent();
        }
    }
}
