/*
 * Code-behind for a window that draws its own minimize, maximize and close buttons. Its title area
 * toggles maximize on a double-click and drags the window on a single press. The maximize button
 * and the double-click both go through ToggleWindowState.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Oblania.Data.Entities;

namespace Oblania.MockUp.Modules.SceneBuilderControl
{

    public partial class SceneBuilderWindowView : Window
    {
        public SceneBuilderWindowView()
        {
            InitializeComponent();
        }

        private void btnControlBoxMinimizeButton_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void btnControlBoxMaximizeButton_Click(object sender, RoutedEventArgs e)
        {
            ToggleWindowState();
        }

        private void btnControlBoxCloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ToggleWindowState()
        {
            // Only Maximized restores to Normal; Normal or Minimized both go to Maximized.
            if (WindowState == WindowState.Maximized)
            {
                RestoreWindow();
            }
            else
            {
                MaximizeWindow();
            }
        }

        private void TaskBarBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A double-click toggles. DragMove is called only while the left button is down,
            // because WPF's DragMove throws otherwise.
            if (e.ClickCount == 2)
            {
                ToggleWindowState();
            }
            else if (e.LeftButton == MouseButtonState.Pressed && e.ClickCount == 1)
            {
                DragMove();
            }
        }

        private void RestoreWindow()
        {               
            WindowState = WindowState.Normal;
        }

        private void MaximizeWindow()
        {
          
            WindowState = WindowState.Maximized;
        }
    }
}
