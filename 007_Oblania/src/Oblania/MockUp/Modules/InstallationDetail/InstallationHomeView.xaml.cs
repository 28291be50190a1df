using System.Windows;
using Oblania.UI;

namespace Oblania.MockUp.Modules.InstallationDetail
{
    /// <summary>
    /// Interaction logic for InstallationHomeView.xaml
    /// </summary>
    public partial class InstallationHomeView
    {
        /// <summary>
        /// Only loads the XAML; the view has no logic of its own.
        /// </summary>
        public InstallationHomeView() { InitializeComponent(); }
    }
}
