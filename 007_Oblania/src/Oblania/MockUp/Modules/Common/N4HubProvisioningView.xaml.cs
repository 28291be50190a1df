/*
 * Code-behind for the hub provisioning control; the constructor only builds the XAML-defined
 * content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Oblania.MockUp.Modules.Common
{
    /// <summary>
    /// Interaction logic for WiredHubProvisioningView.xaml
    /// </summary>
    public partial class N4HubProvisioningView : UserControl
    {
        public N4HubProvisioningView()
        {
            InitializeComponent();
        }
    }
}
