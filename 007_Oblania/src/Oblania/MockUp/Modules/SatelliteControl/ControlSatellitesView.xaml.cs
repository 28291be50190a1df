namespace Oblania.MockUp.Modules.SatelliteControl
{
    using System.Windows.Controls;


    /// <summary>
    /// Interaction logic for ControlSatellitesView.xaml
    /// </summary>
    public partial class ControlSatellitesView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the ControlSatellitesView class.
        /// </summary>
        public ControlSatellitesView()
        {
            // Builds the keypad satellite screen from its markup; this view has no logic of its
            // own.
            this.InitializeComponent();
        }
    }
}
