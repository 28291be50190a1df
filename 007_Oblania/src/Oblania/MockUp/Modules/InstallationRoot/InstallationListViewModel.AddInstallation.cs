using System;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using GalaSoft.MvvmLight;
using Oblania.Controller;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Properties;
using Oblania.Utils;
using Clipboard = System.Windows.Clipboard;
using MessageBox = System.Windows.MessageBox;
using Timer = System.Timers.Timer;

namespace Oblania.MockUp.Modules.InstallationRoot
{
    public sealed partial class InstallationListViewModel : ViewModelBase, IViewModel
    {
        public async Task AddInstallationAsync()
        {
            var log = await CreateInstallationItemAsync();

            // The new item is selected before the name and mode fields are reset, so the reset
            // happens after selection handling.
            RaiseInstallationSelected(log);

            InstallationName = string.Empty;
            // These assign fields directly rather than going through a property setter, so these
            // two lines raise no change notification on their own.
            canShowInstallationModes = false;
            isShowingInstallationModes = false;
        }

        private async Task<InstallationTreeItem> CreateInstallationItemAsync()
        {
            InstallationTreeItem item = null;
            var location = new Location();

            // The tree receives the location returned here, not the instance created above.
            location = await CreateInstallationAsync(false, location);
            item = AddLocationToTree(location);

            return item;
        }

        /// <summary>
        /// The secure installation's hub step (after the city): the installation is created secure and kept pending
        /// (CompleteInstallationAsync adds it to the list), and the hub step loads its list of hubs through a new connection
        /// for it, opened on the pending installation (which has no hubs yet) so that its hub services are set.
        /// </summary>
        private async Task ShowProvisioningStepAsync()
        {
            pendingLocation = await CreateInstallationAsync(true, new Location());
            await WiredHubProvisioningVM.LoadTreeViewModelAsync();
            AppContext connection = provisioningDialogService.CreateConnection(CurrentUser);
            await connection.ConnectAsync(pendingLocation, 0, false);
            await WiredHubProvisioningVM.StartAsync(connection, pendingLocation);
        }

        // The hub step finds the hubs and provisions them: it is the list's discovery and commissioning service,
        // reset once the installation is finished.
        private WiredHubProvisioningViewModel discoveryService => WiredHubProvisioningVM;
        private WiredHubProvisioningViewModel commissioningService => WiredHubProvisioningVM;
    }
}
