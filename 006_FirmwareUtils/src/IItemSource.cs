using System.Collections.Generic;
using System.Threading.Tasks;

/// <summary>
/// Source of discovered devices.
/// </summary>
public interface IItemSource
{
    /// <summary>
    /// Gets discovered devices asynchronously.
    /// </summary>
    /// <returns>Discovered devices.</returns>
    Task<IEnumerable<DiscoveredDevice>> FetchItemsAsync();
}
