using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using Oblania.Data.Entities;
using Oblania.MockUp.Enums;
using Oblania.MockUp.Modules.Publish;
using Oblania.MockUp.Modules.SettingsControl;

namespace Oblania.MockUp.Modules.InstallationDetail
{
    /// <summary>
    /// The fields and members the detail screen's partials share: the application service the constructor keeps (its
    /// internet check is the partials' networkMonitor), the installation's open connection (the partials' hubConnection,
    /// connectionManager, hubController; its IsRemoteConnection their IsConnectedRemotely and IsTunneling), the
    /// organization screen and the tab switch.
    /// </summary>
    public partial class InstallationDetailModuleViewModel
    {
        private readonly ApplicationService applicationService;

        private AppContext hubConnection;

        /// <summary>
        /// The ZigBee USB dongle, through which an installation whose hub can't carry several PANs is reached.
        /// </summary>
        private ILampGateway multipanSupport;

        private Organization.OrganizationViewModel _organizationViewModel;

        /// <summary>The hub filter (IsSatelliteCloud) of .5's hub lookup, made on its first use and kept.</summary>
        private static System.Func<Oblania.Data.Entities.Device, bool> satelliteCloudFilter;

        /// <summary>
        /// The lamp service the remote switch makes and hands the connection and the sidebar (until then the
        /// connection's own), and the remote link settings it is made with (004's RemoteSettings).
        /// </summary>
        private ILightControl lightingService;

        private RemoteSettings remoteSettings;

        /// <summary>The remote switch's SyncStatusService makes the remote lamp service: the installation's connection.</summary>
        private AppContext SyncStatusService { get { return hubConnection; } }

        /// <summary>The remote access switch's _networkingService: the connection (the hubs' remote access through it).</summary>
        private AppContext _networkingService { get { return hubConnection; } }

        /// <summary>The channel change's networkService: the sidebar, refreshed once the network changed.</summary>
        private ControlContext networkService { get { return sidebarService; } }

        /// <summary>
        /// The connect step's multipanService: the organization's device tree, whose hub rows show each hub's connection
        /// (LocationViewModel.RefreshSatelliteClouds, the step's call). The factory makes the
        /// organization screen with the detail screen, so the tree is there for the first connect.
        /// </summary>
        private LocationViewModel multipanService { get { return OrganizationViewModel.MyDevicesVM; } }

        /// <summary>
        /// The overview's child screens: the two replacement steps (the devices to pick the replaced one from), the DMX
        /// fixture and analog IO settings (ReplaceableDevicesViewModel, SatelliteInterfaceSettings.cs), made with the
        /// device settings by the factory.
        /// </summary>
        private ReplaceableDevicesViewModel remoteViewModel;

        private ReplaceableDevicesViewModel remoteReplacementViewModel;

        private PointConsumerSettings pointConsumerSettings;

        private AnalogIoSettings analogIoSettings;

        internal void CreateChildScreens(DeviceSettingsViewModel settings)
        {
            deviceSettings = settings;
            remoteViewModel = new ReplaceableDevicesViewModel(location, serial => DeviceToReplace = serial);
            remoteReplacementViewModel = new ReplaceableDevicesViewModel(location, serial => DeviceToReplace = serial);
            pointConsumerSettings = new PointConsumerSettings(location);
            analogIoSettings = new AnalogIoSettings(location);
        }

        /// <summary>
        /// The channel change's commit (ProcessReplaceResultAsync, run by the publish's result once the devices were staged
        /// onto the pending network): the screen changes the hub's channel itself (_channelService), the connection tells
        /// the hub to move the staged devices (_jobservice) and joins the hub, or opens an N1 installation again, on the
        /// pending network (_dgFix).
        /// </summary>
        private InstallationDetailModuleViewModel _channelService { get { return this; } }

        private AppContext _jobservice { get { return hubConnection; } }

        private AppContext _dgFix { get { return hubConnection; } }

        /// <summary>
        /// The hub's channel changed: its old network is retired (Inactive) and the pending one, on the new channel, is
        /// the installation's active network (the header's channel).
        /// </summary>
        private void ChangeN4Channel()
        {
            activeNetwork.Status = Network.NetworkStatus.Inactive;
            pendingNetwork.Status = Network.NetworkStatus.Active;
        }

        /// <summary>A stop message stops the dongle's polling.</summary>
        private void HandleFirmwareEvent(MessageDefinitions.StopMessage message)
        {
            StopPolling();
        }

        /// <summary>
        /// The replacement, joined in the replaced device's place, is sent its settings: its publish, whose result
        /// HandlePublish marks.
        /// </summary>
        private Task StartDeviceReplaceAsync(Device newDevice)
        {
            var devices = new HashSet<Device> { newDevice };
            return PublishAsync(DeviceSetFactory.FromDevices(devices), devices, false, false, false, false);
        }

        /// <summary>
        /// Shows a tab's screen: the organization (made through the factory the first time GoToOrganization opens it),
        /// the device settings, or the two steps of a device replacement (the overview's remote, then its
        /// replacement), as the partials' Show* methods load them.
        /// </summary>
        private async Task HandleStepAsync(DetailTab tab)
        {
            IsShowingSettings = tab == DetailTab.Settings;
            switch (tab)
            {
                case DetailTab.Organization:
                    if (OrganizationViewModel == null)
                        OrganizationViewModel = await navigationService.CreateOrganizationAsync(location, hubConnection, persistenceService, this);
                    ContentViewModel = OrganizationViewModel;
                    IsReplacingRemote = false;
                    break;
                case DetailTab.Settings:
                    await ShowDeviceSettingsAsync();
                    break;
                case DetailTab.Devices:
                    ShowRemoteReplacement();
                    break;
                default:
                    ShowRemote();
                    break;
            }
        }
    }
}
