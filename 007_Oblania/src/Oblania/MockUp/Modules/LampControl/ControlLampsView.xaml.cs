/*
 * Code-behind for a WPF user control whose visual content comes from its paired XAML markup,
 * loaded in the constructor.
 */
using System.Windows.Controls;
using System.Windows.Input;


namespace Oblania.MockUp.Modules.LampControl
{

    /// <summary>
    /// ControlLampsView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ControlLampsView : UserControl
    {
        public ControlLampsView()
        {
            // Named elements from the XAML stay null until this call runs.
            this.InitializeComponent();
        }

        private void ControlLampsOverlay_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
