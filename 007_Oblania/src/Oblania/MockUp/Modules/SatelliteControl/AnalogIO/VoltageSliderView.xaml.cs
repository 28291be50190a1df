using System.Windows.Controls;

namespace Oblania.MockUp.Modules.SatelliteControl.AnalogIO
{
	/// <summary>
	/// Interaction logic for VoltageSliderView.xaml
	/// </summary>
	public partial class VoltageSliderView : UserControl
	{
		/// <summary>
		/// Code-behind only; the slider has no bindings set here.
		/// </summary>
		public VoltageSliderView()
		{
			InitializeComponent();
		}
	}
}
