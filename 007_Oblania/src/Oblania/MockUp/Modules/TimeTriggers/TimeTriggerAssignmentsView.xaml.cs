/*
 * Code-behind whose handler copies the selected assignment's scene builder view model into the
 * DataContext of each open SceneBuilderWindowView, then clears any application-wide cursor
 * override.
 */
namespace Oblania.MockUp.Modules.TimeTriggers {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Modules.SceneBuilderControl;
 
    /// <summary>
    /// Interaction logic for TimeTriggerAssignmentsView.xaml
    /// </summary>
    public partial class TimeTriggerAssignmentsView : UserControl {
        public TimeTriggerAssignmentsView() {
            this.InitializeComponent();
        }

        public void SyncSceneBuilderDataContext(Object sender, RoutedEventArgs e) {

            foreach (Window win in Application.Current.Windows) {
                // Exact type comparison, so subclasses of SceneBuilderWindowView are not matched.
                if (win.GetType() == typeof(SceneBuilderWindowView)) {
                    win.DataContext = (this.DataContext as TimeTriggerAssignmentsViewModel).SelectedAssignment.SceneBuilderVM;
                }
            }
            // Runs even when no window matched, restoring normal per-element cursors.
            Mouse.OverrideCursor = null;
        }
    }

}
