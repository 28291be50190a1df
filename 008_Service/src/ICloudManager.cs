/*
 * Declares asynchronous operations that sync, activate and enable or disable satellite clouds,
 * singly or in bulk, plus a key lookup.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Oblania.Data.Entities;

public interface ICloudManager
{
    Task SyncClouds();

    Task SyncCloudList(IEnumerable<SatelliteCloud> satelliteClouds);

    /// <summary>
    /// The save flag is false when the caller omits it.
    /// </summary>
    Task ActivateCloud(SatelliteCloud satelliteCloud, bool save = false);

    Task SetCloudState(SatelliteCloud satelliteCloud, bool enabled);

    Task SetCloudStates(IEnumerable<SatelliteCloud> satelliteClouds, bool enabled);

    /// <summary>
    /// The only synchronous member here; it returns the key as a string.
    /// </summary>
    string GetCloudKey(SatelliteCloud satelliteCloud);
}
