/*
 * Code-behind for the publish view, whose button click collapses the find-me modal so it is hidden
 * and takes no layout space.
 */
namespace Oblania.MockUp.Modules.Publish
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class PublishView : UserControl
    {
        public PublishView()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.FindMeModal.Visibility = Visibility.Collapsed;
        }
    }
}
