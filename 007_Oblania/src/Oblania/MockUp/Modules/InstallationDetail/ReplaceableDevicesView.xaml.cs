namespace Oblania.MockUp.Modules.InstallationDetail
{
    /// <summary>The replacement steps' device list (ReplaceableDevicesViewModel).</summary>
    public partial class ReplaceableDevicesView
    {
        public ReplaceableDevicesView()
        {
            InitializeComponent();
        }
    }
}
