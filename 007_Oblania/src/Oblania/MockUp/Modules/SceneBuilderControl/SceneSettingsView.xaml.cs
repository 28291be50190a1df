/*
 * Code-behind that focuses the scene name box and selects its text, so typing replaces the name.
 */
using System.Windows;
using System.Windows.Controls;

namespace Oblania.MockUp.Modules.SceneBuilderControl
{
    public partial class SceneSettingsView : UserControl
    {
        public SceneSettingsView()
        {
            this.InitializeComponent();
            // Focus is set in Loaded because the text box cannot take focus before it is in the
            // visual tree.
            this.Loaded += new RoutedEventHandler(SettingsView_Loaded);
        }

        void SettingsView_Loaded(object sender, RoutedEventArgs e)
        {

            this.SceneNameTextBox.Focus();
            this.SceneNameTextBox.SelectAll();
        }
    }
}
