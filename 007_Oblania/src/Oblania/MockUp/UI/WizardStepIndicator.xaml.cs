/*
 * Code-behind for a user control; its constructor only loads the XAML-defined content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using Oblania.Data;

namespace Oblania.MockUp.UI
{
    /// <summary>
    /// Interaction logic for WizardStepIndicator.xaml
    /// </summary>
    public partial class WizardStepIndicator : UserControl
    {
        public WizardStepIndicator()
        {
            InitializeComponent();
        }
    }
}
