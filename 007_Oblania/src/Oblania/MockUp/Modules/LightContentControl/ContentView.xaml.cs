/*
 * Code-behind for the content view; its constructor only builds the control tree defined in the
 * matching XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Oblania.MockUp.Modules.LightContentControl
{
    /// <summary>
    /// Interaction logic for ContentView.xaml
    /// </summary>
    public partial class ContentView : UserControl
    {
        public ContentView()
        {
            InitializeComponent();
        }
    }
}
