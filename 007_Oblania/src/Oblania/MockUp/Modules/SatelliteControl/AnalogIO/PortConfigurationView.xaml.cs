/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Oblania.MockUp.Modules.SatelliteControl.AnalogIO
{
	/// <summary>
	/// Interaction logic for PortConfigurationView.xaml
	/// </summary>
	public partial class PortConfigurationView : UserControl
	{
		public PortConfigurationView()
		{
			this.InitializeComponent();
		}
	}
}
