namespace Oblania.MockUp.Modules.Organization
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DiscoveryRangeSelectorView.xaml
    /// </summary>
    public partial class DiscoveryRangeSelectorView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiscoveryRangeSelectorView" /> class.
        /// </summary>
        public DiscoveryRangeSelectorView()
        {
            // Loads the XAML markup; the view's DataContext is expected to be a
            // DiscoveryRangeSelectorViewModel supplied when the dialog is shown.
            this.InitializeComponent();
        }
    }
}
