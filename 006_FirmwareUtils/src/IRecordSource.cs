using System.Collections.Generic;
using System.Threading.Tasks;

/// <summary>
/// Source of device information records.
/// </summary>
public interface IRecordSource
{
    /// <summary>
    /// Queries device information.
    /// </summary>
    /// <param name="filter">First query value.</param>
    /// <param name="folder">Second query value.</param>
    /// <param name="sectorSize">Numeric query value.</param>
    /// <returns>Device information.</returns>
    IEnumerable<DeviceInfo> QueryRecords(string filter, string folder, ulong sectorSize);

    /// <summary>
    /// Queries device information asynchronously.
    /// </summary>
    /// <param name="filter">First query value.</param>
    /// <param name="folder">Second query value.</param>
    /// <param name="sectorSize">Numeric query value.</param>
    /// <returns>Device information.</returns>
    Task<IEnumerable<DeviceInfo>> QueryRecordsAsync(string filter, string folder, ulong sectorSize);
}
