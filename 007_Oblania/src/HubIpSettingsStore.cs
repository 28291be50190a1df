using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.Data.Services;

/// <summary>
/// The hub IP settings option's store call: the hubs' addressing is kept on their records and their installation
/// saved; a publish sends it to the hubs (SatelliteCloudPublisher reads StaticIpEnabled and StaticIp).
/// </summary>
public static class HubIpSettingsStore
{
    /// <summary>
    /// Sets the hubs among <paramref name="devices"/> to a fixed address (<paramref name="staticIp"/>) or to DHCP, and
    /// saves each hub's installation (<paramref name="updateTimestamp"/> as SaveLocationAsync takes it). A hub keeps no
    /// DNS server, so <paramref name="dns"/> is not stored.
    /// </summary>
    public static async Task SetIPAddressSettings(this IPersistenceService store, IEnumerable<Device> devices, string ipAddress, string gateway, string subnetMask, string dns, bool staticIp, bool updateTimestamp)
    {
        var hubs = devices.OfType<SatelliteCloud>().ToList();
        foreach (SatelliteCloud hub in hubs)
        {
            hub.StaticIpEnabled = staticIp;
            hub.StaticIp = ipAddress;
            hub.StaticGateway = gateway;
            hub.StaticSubnetMask = subnetMask;
        }

        foreach (Location location in hubs.Select(h => h.Location).Where(l => l != null).Distinct())
        {
            var result = await store.SaveLocationAsync(location, updateTimestamp);
            if (result.Status != PersistenceStatus.Successful)
            {
                throw new KPLException(result.Error);
            }
        }
    }
}
