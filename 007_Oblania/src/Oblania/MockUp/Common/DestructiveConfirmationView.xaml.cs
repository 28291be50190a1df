/*
 * Loads its XAML content only on odd-numbered constructions or when just one window is open, then
 * focuses every open window except the scene builder; a static counter, reset on unload, makes the
 * choice.
 */
namespace Oblania.MockUp.Common
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DestructiveConfirmationView.xaml
    /// </summary>
    public partial class DestructiveConfirmationView : UserControl
    {
        private static int count = 0;

        public DestructiveConfirmationView()
        {
            count++;
            // Example: after a reset, the first construction makes count 1 and initializes; the
            // second makes it 2 and skips unless only one window exists.
            if (Application.Current.Windows.Count == 1 || count % 2 == 1)
            {
                this.InitializeComponent();
            }

            foreach (Window w in Application.Current.Windows)
            {
                if (w.GetType() != typeof(Modules.SceneBuilderControl.SceneBuilderWindowView))
                {
                    w.Focus();
                }
            }
        }

        private void IWasUnloaded(object sender, RoutedEventArgs e)
        {
            count = 0;
        }
    }
}
