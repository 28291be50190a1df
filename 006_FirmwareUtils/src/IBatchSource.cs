using System.Collections.Generic;
using System.Threading.Tasks;

/// <summary>
/// Source of connection settings.
/// </summary>
public interface IBatchSource
{
    /// <summary>
    /// Gets connection settings asynchronously.
    /// </summary>
    /// <returns>Connection settings.</returns>
    Task<IEnumerable<ConnectionSettings>> FetchBatchesAsync();
}
