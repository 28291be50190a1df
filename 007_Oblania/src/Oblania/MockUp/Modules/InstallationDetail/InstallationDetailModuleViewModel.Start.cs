namespace Oblania.MockUp.Modules.InstallationDetail
{
    /// <summary>The factory hands the screen the installation's connection, the dongle, the control screens' lighting state and its publish screen when it opens the installation.</summary>
    public partial class InstallationDetailModuleViewModel
    {
        internal AppContext Connection
        {
            get { return hubConnection; }
            set { hubConnection = value; }
        }

        /// <summary>The ZigBee USB dongle's controller (004's DeviceController), which the factory makes with the screen.</summary>
        internal ILampGateway Gateway
        {
            set { multipanSupport = value; }
        }

        /// <summary>The control screens' shared lighting state (the LightingViewModel the Bootstrapper's opener makes).</summary>
        internal ControlContext Sidebar
        {
            set { sidebarService = value; }
        }

        /// <summary>
        /// GoToLampControl's handler (InstallationDetailModuleViewModel.Control.cs: the control screen shown as the
        /// content).
        /// </summary>
        partial void ShowLampControl();

        /// <summary>The screen's own publish screen (its publishes and a replacement's result), made with it.</summary>
        internal Publish.PublishViewModel PublishScreen
        {
            set { publishViewModel = value; }
        }
    }
}
