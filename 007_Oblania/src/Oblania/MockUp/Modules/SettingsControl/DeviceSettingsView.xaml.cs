/*
 * Code-behind for the device settings view; it only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Oblania.MockUp.Modules.SettingsControl
{
    public partial class DeviceSettingsView : UserControl
    {
        public DeviceSettingsView()
        {
            this.InitializeComponent();
            
        }
    }
}
