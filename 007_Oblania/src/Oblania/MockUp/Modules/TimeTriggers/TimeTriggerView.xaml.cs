/*
 * Code-behind for a WPF user control that loads its XAML layout and, when clicked, closes open
 * scene builder windows of the application.
 */
using System.Windows.Controls;

namespace Oblania.MockUp.Modules.TimeTriggers
{
    /// <summary>
    /// Interaction logic for TimeTriggerView.xaml
    /// </summary>
    public partial class TimeTriggerView : UserControl
    {
        public TimeTriggerView()
        {
            InitializeComponent();
        }

        private void TimeTriggerFilters_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Only windows whose runtime type is exactly SceneBuilderWindowView are closed,
            // because subclasses fail the type equality check.
            foreach (var window in System.Windows.Application.Current.Windows)
                if (window.GetType() == typeof(Oblania.MockUp.Modules.SceneBuilderControl.SceneBuilderWindowView))
                    (window as System.Windows.Window).Close();
        }
    }
}
