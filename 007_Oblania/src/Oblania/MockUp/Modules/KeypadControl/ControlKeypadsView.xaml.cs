/*
 * Code-behind for a WPF keypad control. It turns Ctrl+key shortcuts into calls on the view model
 * held in the keypad grid's DataContext, awaiting the asynchronous ones. When the clear button is
 * clicked, it points every open scene builder window at the selected keypad button's scene
 * builder. Its only link to the rest of the program is through these data contexts.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

using GalaSoft.MvvmLight.Messaging;

using Oblania.MockUp.Modules.SceneBuilderControl;
using Oblania.Data.Entities;

namespace Oblania.MockUp.Modules.KeypadControl
{
    /// <summary>
    /// Interaction logic for ControlKeypadsView.xaml
    /// </summary>
    public partial class ControlKeypadsView : UserControl
    {
        private Keypad keypad;

        public ControlKeypadsView()
        {
            InitializeComponent();
        }

        #region . Methods and Functions .
        #region . Wpf GUI Events .

        /// <summary>
        /// The keypad grid PreviewKeyDown event handler.
        /// </summary>
        /// <param name="sender">The object calling the event.</param>
        /// <param name="e">The event argument.</param>
        private async void OnKeyUp(Object sender, KeyEventArgs e)
        {
            // The modifier state is read from the static Keyboard class when the event fires, not
            // from e. The bitmask test also lets Ctrl held with Shift or Alt pass.
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control) 
            { 
                // The view model comes from the grid's DataContext here, but from the control's
                // own DataContext in the click handler below.
                var vm = ControlKeypadGrid.DataContext as ControlKeypadsViewModel;
                switch (e.Key)
                {
                    case Key.A:
                        break;
                    case Key.B:
                        vm.CopyButtonContent();
                        break;
                    case Key.C:
                        vm.CopyKeypadContent();
                        break;
                    case Key.D:
                        // Because the handler is async void, each await hands control back to the
                        // UI thread, so a later key press can start another operation before this
                        // one completes.
                        await vm.AssignDefaultContentAsync();
                        break;
                    case Key.E:
                        break;
                    case Key.F:
                        break;
                    case Key.G:
                        await vm.ApplyButtonGroupsToAllAsync();
                        break;
                    case Key.H:
                        break;
                    case Key.I:
                        break;
                    case Key.J:
                        break;
                    case Key.L:
                        break;
                    case Key.N:
                        await vm.ChangeKeypadOptionsAsync();
                        break;
                    case Key.M:
                        break;
                    case Key.O:
                        // The override runs only when the view model reports descendants;
                        // otherwise Ctrl+O does nothing.
                        if (vm.HasDescendants) await vm.OverrideChildContentAsync();
                        break;
                    case Key.P:
                        break;
                    // OemMinus is the minus key on the main keyboard, not the Subtract key on the
                    // numeric pad.
                    case Key.OemMinus:
                        await vm.EraseButtonAsync();
                        break;
                    case Key.V:
                        // Ctrl+V does nothing until the view model sets EnablePasteContent.
                        if (vm.EnablePasteContent) await vm.PasteContentAsync();
                        break;
                    case Key.Q:
                        break;
                    case Key.R:
                        break;
                    case Key.S:
                        break;
                    case Key.T:
                        break;
                    case Key.U:
                        break;
                    case Key.X:
                        break;
                    case Key.W:
                        break;
                    case Key.Y:
                        break;
                    case Key.Z:
                        break;
                    case Key.Delete:
                        // This shortcut is Ctrl+Delete, not a letter.
                        await vm.OverrideAllKeypadsAsync();
                        break;
                }
            }
        }


        private void clearKeypadButton_Click(object sender, RoutedEventArgs e)
        {
            // Every open window of the application is checked. The exact type comparison means
            // subclasses of SceneBuilderWindowView are not matched.
            foreach (Window window in Application.Current.Windows)
            {
                if (window.GetType() == typeof(SceneBuilderWindowView))
                {
                    // Each matching window gets the selected button's SceneBuilder as its
                    // DataContext, which rebinds that window to it.
                    window.DataContext = (this.DataContext as ControlKeypadsViewModel).SelectedKeypadButton.SceneBuilder;
                }
            }
        }

        #endregion . Wpf GUI Events .
        #endregion . Methods and Functions .
    }
}
