/*
 * Code-behind for the telnet setup control; it only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Oblania.MockUp.Modules.SatelliteControl.Telnet
{
    public partial class SetupTelnetView : UserControl
    {
        public SetupTelnetView()
        {
            this.InitializeComponent();
        }
    }
}
