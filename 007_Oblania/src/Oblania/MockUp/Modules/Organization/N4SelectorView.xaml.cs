namespace Oblania.MockUp.Modules.Organization
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for N4SelectorView.xaml
    /// </summary>
    public partial class N4SelectorView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="N4SelectorView" /> class.
        /// </summary>
        public N4SelectorView()
        {
            // Loads the XAML markup; bindings expect an N4SelectorViewModel as DataContext.
            this.InitializeComponent();
        }
    }
}
