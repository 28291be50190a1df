using System.Windows;
using System.Windows.Controls;

namespace Oblania.MockUp.Modules.TimeTriggers
{
  /// <summary>
  /// Interaction logic for ManualAssignmentView.xaml
  /// </summary>
  public partial class ManualAssignmentView : UserControl
  {
    public ManualAssignmentView()
    {
      InitializeComponent();
    }
  }
}
