/*
 * Loads the control's XAML-defined layout through InitializeComponent when the control is
 * constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace Oblania.MockUp.Modules.TimeTriggers
{
  /// <summary>
  /// Interaction logic for TimeTriggerOptionsView.xaml
  /// </summary>
  public partial class TimeTriggerOptionsView : UserControl
  {
    public TimeTriggerOptionsView()
    {
      InitializeComponent();
    }
  }
}
