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

    /// <summary>CreateFilterableTreeViewAsync under its hidden name (the hub list's, the keypad and scene screens' trees).</summary>
    Task<FilterableTreeViewModel> qjryummqwr();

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
