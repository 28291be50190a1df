using System.Windows.Controls;

namespace Oblania.MockUp.Modules.SatelliteControl.AnalogIO
{
    /// <summary>The analog IO setup's page (SetupAnalogIoViewModel): its ports, fixtures, group tree and steps.</summary>
    public partial class SetupAnalogIoView : UserControl
    {
        public SetupAnalogIoView()
        {
            this.InitializeComponent();
        }
    }
}
