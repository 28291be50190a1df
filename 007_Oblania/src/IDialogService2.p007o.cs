using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.Organization;

/// <summary>The factory methods the organization, diagnostics and hub provisioning screens call (p007o's part).</summary>
public partial interface IDialogService2
{
    Task<FilterableTreeViewModel> CreateFilterableTreeViewAsync();

    /// <summary>The hub picker before a discovery on a multi-hub installation.</summary>
    Task<N4SelectorViewModel> CreateN4SelectorAsync(Location location, bool isEnabled, DiscoveryRange selection);

    /// <summary>The discovery range picker before a discovery on a multipan installation.</summary>
    Task<DiscoveryRangeSelectorViewModel> CreateDiscoveryRangeSelectorAsync(DiscoveryRange selection);
}
