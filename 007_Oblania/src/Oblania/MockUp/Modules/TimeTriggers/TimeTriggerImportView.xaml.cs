/*
 * Code-behind for the import view; its constructor only loads the XAML-defined content through
 * InitializeComponent.
 */
using Oblania.MockUp.Common;
using System.Windows.Controls;

namespace Oblania.MockUp.Modules.TimeTriggers
{
	/// <summary>
	/// Interaction logic for TimeTriggerImportView.xaml
	/// </summary>
	public partial class TimeTriggerImportView : UserControl
	{
        public TimeTriggerImportView()
		{
			this.InitializeComponent();
		}
	}
}
