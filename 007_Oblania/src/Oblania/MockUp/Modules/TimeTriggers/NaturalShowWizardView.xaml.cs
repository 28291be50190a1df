/*
 * Code-behind for a WPF user control; its constructor only loads the control's XAML-defined
 * content.
 */
namespace Oblania.MockUp.Modules.TimeTriggers {
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for NaturalShowWizardView.xaml
    /// </summary>
    public partial class NaturalShowWizardView : UserControl {
        public NaturalShowWizardView() {
            this.InitializeComponent();
        }
    }

}
