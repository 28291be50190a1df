using System;
using System.Threading.Tasks;
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.Common;

/// <summary>
/// Defines the installation sync view model.
/// </summary>
public partial class InstallationSyncViewModel : ViewModelBase, IViewModel
{
    /// <summary>
    /// Determine if any installation in the tree has failed to sync.
    /// </summary>
    /// <returns>Returns a value indicating whether an installation is still not synchronized.</returns>
    private async Task<bool> HasUnsyncedLocationsAsync()
    {
        bool hasUnsynced = false;

        // No module or no hierarchy is reported as nothing unsynced.
        if (this.installationRootModule == null || this.installationRootModule.installationList == null)
        {
            return false;
        }

        // iterate the installations in this location.
        foreach (InstallationTreeItem currentItem in this.installationRootModule.installationList.LocationItemList.RootNode.Children)
        {
            // Only locations cached as not uploaded are reloaded. The fresh copy decides, so a location
            // that has synced since then is not counted.
            if (currentItem.Location.SyncStatus == LocationSyncStatus.SyncUpNeeded)
            {
                var currentResult = await this.persistenceService.LoadFullLocationAsync(currentItem.Location.Id);

                // A failed load counts as unsynced. A null item does not.
                if (currentResult.Status != PersistenceStatus.Successful)
                {
                    hasUnsynced = true;
                }
                else
                {
                    if (currentResult.Item != null && currentResult.Item.SyncStatus == LocationSyncStatus.SyncUpNeeded)
                    {
                        hasUnsynced = true;
                    }
                }
            }
        }

        // The loop does not stop at the first hit, so every failed location is reloaded.
        return hasUnsynced;
    }
}
