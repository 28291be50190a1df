using System.Collections.Generic;
using System.Threading.Tasks;

using Oblania.Data.Entities;

public interface ICloudManager
{
    Task StateSyncAllSatellitesAsync();

    Task PublishDataToSatelliteClouds(IEnumerable<SatelliteCloud> satelliteClouds);

    /// <summary>
    /// save defaults to false unless the caller passes true.
    /// </summary>
    Task SetNetworkInterfaceParameters(SatelliteCloud satelliteCloud, bool save = false);

    Task SetTelnetState(SatelliteCloud satelliteCloud, bool enabled);

    Task ConnectToMqttBrokerAsync(IEnumerable<SatelliteCloud> satelliteClouds, bool enabled);

    /// <summary>
    /// This is the only synchronous member and returns the key directly.
    /// </summary>
    string GetCloudKey(SatelliteCloud satelliteCloud);
}
