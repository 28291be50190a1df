/*
 * Code-behind for the group mapping view. Its handlers make a text box take focus on the first
 * click and select all of its text, and they reject typed input that contains anything other than
 * digits.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Oblania.MockUp.Modules.SatelliteControl.DmxInput
{
    /// <summary>
    /// Interaction logic for GroupMappingView.xaml
    /// </summary>
    public partial class GroupMappingView : UserControl
    {
        /// <summary>
        /// Matches any run of non-digit characters, so a match anywhere in the typed text means
        /// that text is dropped.
        /// </summary>
        private static readonly Regex regex = new Regex("[^0-9]+"); //regex that matches disallowed text

        public GroupMappingView()
        {
            InitializeComponent();
        }

        private void SelectivelyIgnoreMouseButton(object sender, MouseButtonEventArgs e)
        {
            var textbox = sender as TextBox;

            if (textbox != null && !textbox.IsKeyboardFocusWithin)
            {
                // Marking the click handled keeps it from placing the caret; focusing the box
                // instead leaves any selection made on focus in place.
                e.Handled = true;
                textbox.Focus();
            }
        }

        private void SelectAllText(object sender, RoutedEventArgs e)
        {
            var textbox = sender as TextBox;

            if (textbox != null)
            {
                textbox.SelectAll();
            }
        }

        private void TextBox_OnPreviewTextInput( object sender, TextCompositionEventArgs e )
        {
            // Checks only text typed through text composition; a paste does not raise this event.
            e.Handled = regex.IsMatch( e.Text );
        }
    }
}
