using System.Windows.Controls;

namespace Oblania.MockUp.Modules.SatelliteControl.AnalogIO
{
	/// <summary>
	/// Interaction logic for OutputAssignmentView.xaml
	/// </summary>
	public partial class OutputAssignmentView: UserControl
	{
		/// <summary>
		/// Only loads the XAML-defined content.
		/// </summary>
		public OutputAssignmentView()
		{
			InitializeComponent();
		}
	}
}
