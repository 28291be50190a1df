using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.Organization;

/// <summary>The factory methods the organization, diagnostics and hub provisioning screens call.</summary>
public partial interface IDialogService2
{
    Task<FilterableTreeViewModel> CreateFilterableTreeViewAsync();

    /// <summary>
    /// A hub's tree item (SatelliteCloudTreeItem's constructor, its flags in that order), loaded; the hub list, the
    /// device tree and the satellite screen call it.
    /// </summary>
    Task<SatelliteCloudTreeItem> CreateSatelliteCloudTreeItemAsync(SatelliteCloud satelliteCloud, AppContext appContext, FilterableTreeItem parent, bool addToParent = true, bool showChannelSelection = false, bool showSubItemsCount = true, bool showRemarks = true);

    /// <summary>The hub picker before a discovery on a multi-hub installation.</summary>
    Task<N4SelectorViewModel> CreateN4SelectorAsync(Location location, bool isEnabled, DiscoveryRange selection);

    /// <summary>The discovery range picker before a discovery on a multipan installation.</summary>
    Task<DiscoveryRangeSelectorViewModel> CreateDiscoveryRangeSelectorAsync(DiscoveryRange selection);

    /// <summary>The diagnostics screen the organization screen opens after provisioning.</summary>
    Task<DiagnosticsViewModel> CreateDiagnosticsAsync(Location location, IMessenger messenger, AppContext appContext, IPersistenceService persistenceService);

    /// <summary>The general error dialog with its default texts (the organization screen's unexpected failure).</summary>
    Task<Oblania.MockUp.Common.GeneralErrorViewModel> CreateGeneralErrorAsync();
}

public static class OrganizationDialogs
{
    /// <summary>
    /// The hubs' status after the organization screen checked their connection: a success when every provisioned hub
    /// answered, else an error naming the hubs of the installation the check covered.
    /// </summary>
    public static async Task<GalaSoft.MvvmLight.ViewModelBase> ShowDeviceStatusAsync(this IDialogService2 factory, bool allAvailable, Location location, System.Collections.Generic.IEnumerable<SatelliteCloud> hubs)
    {
        if (allAvailable)
        {
            return await factory.CreateGeneralSuccessAsync("Hubs Connected", "Every hub in this installation is connected.", "", null);
        }

        var names = string.Join(", ", System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(hubs, h => h.IsProvisioned), h => h.Name));
        return await factory.CreateGeneralErrorAsync("Hubs Unavailable", "One or more of these hubs could not be reached: " + names + ".", "Confirm the hubs are powered on and on the same network as this PC.", null);
    }
}
