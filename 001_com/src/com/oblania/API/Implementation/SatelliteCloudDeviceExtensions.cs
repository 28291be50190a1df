/*
 * Saves a satellite cloud device by casting it to the concrete implementation and syncing its
 * network-interface devices.
 */
using com.oblania.API.Implementation;
using com.oblania.API.Interfaces;
using System.Threading;
using System.Threading.Tasks;

namespace com.oblania.API.Implementation
{
    public static class SatelliteCloudDeviceExtensions
    {
		public static async Task SaveAsync(this ISatelliteCloudDevice sat, CancellationToken token = default)
		{
			var device = sat as SatelliteCloudDevice;
			await device.SyncNetworkInterfaceDevicesAsync(token);
		}
    }
}
