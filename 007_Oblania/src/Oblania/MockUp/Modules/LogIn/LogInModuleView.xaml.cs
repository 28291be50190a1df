/*
 * Code-behind for the login module view; its constructor only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Oblania.MockUp.Modules.LogIn
{
    /// <summary>
    /// Interaction logic for LogInModuleView.xaml
    /// </summary>
    public partial class LogInModuleView : UserControl
    {
        public LogInModuleView()
        {
            InitializeComponent();
        }
    }
}
