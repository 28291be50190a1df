using System.Windows.Controls;

namespace Oblania.MockUp.Modules.TimeTriggers
{
	/// <summary>
	/// Interaction logic for TimeTriggerImportExportView.xaml
	/// </summary>
	public partial class TimeTriggerImportExportView : UserControl
	{
		/// <summary>
		/// Container view; all its behavior comes from its XAML.
		/// </summary>
		public TimeTriggerImportExportView()
		{
			this.InitializeComponent();
		}
	}
}
