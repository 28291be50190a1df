using System.Threading.Tasks;

namespace Oblania.MockUp.Modules.InstallationDetail
{
    /// <summary>
    /// What the detail screen's partials call and none declares: the application service the constructor keeps (its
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

        /// <summary>The cached hub filter of .5's hub lookup (a compiler's lambda cache, kept as written).</summary>
        private static System.Func<Oblania.Data.Entities.Device, bool> deviceFilterTwo;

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
