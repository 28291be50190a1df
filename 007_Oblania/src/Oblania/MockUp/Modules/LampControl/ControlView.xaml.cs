using System.Windows;
using System.Windows.Controls;
using Oblania.MockUp.Modules.SceneBuilderControl;

namespace Oblania.MockUp.Modules.LampControl
{

    /// <summary>
    /// Interaction logic for ControlView.xaml
    /// </summary>
    public partial class ControlView : UserControl
    {
        #region Initialization

        public ControlView()
        {
            InitializeComponent();
        }

        #endregion // Initialization

        #region Event Handlers

        /// <summary>
        /// Closes every open SceneBuilderWindowView so a scene menu does not stay open after a mode
        /// change. The type test is exact, so windows of a subclass stay open.
        /// </summary>
        private void ModeButton_Click(object sender,
            RoutedEventArgs e)
        {
            // Close the menu of pop-up scenes if one is open
            foreach (Window window in Application.Current.Windows)
                if (window.GetType() == typeof(SceneBuilderWindowView))
                    window.Close();
        }

        /// <summary>
        /// Same closing rule as ModeButton_Click, applied when a preset is chosen.
        /// </summary>
        private void PresetButton_Click(object sender,
            RoutedEventArgs e)
        {
            // Close the menu of pop-up scenes if one is open
            foreach (Window window in Application.Current.Windows)
                if (window.GetType() == typeof(SceneBuilderWindowView))
                    window.Close();
        }

        #endregion // Event Handlers
    }
}
