/*
 * Code-behind for the dimmer setup view; its constructor builds the layout defined in XAML through
 * InitializeComponent.
 */
using System.Windows.Controls;
using System.Windows;

namespace Oblania.MockUp.Modules.SatelliteControl.DimmerConfig
{
	/// <summary>
	/// Interaction logic for SetupDimmerView.xaml
	/// </summary>
	public partial class SetupDimmerView : UserControl
	{
		public SetupDimmerView()
		{
			InitializeComponent();
		}

		private void NumericTextBox_KeyDown(object sender, RoutedEventArgs e)
		{

		}
	}
}
