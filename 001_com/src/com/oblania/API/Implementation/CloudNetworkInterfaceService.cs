/*
 * Adapts a satellite cloud device to the network-interface sync contract by forwarding each
 * operation to that device. Batch updates go to its sync service, a single update sends the whole
 * configuration, and a refresh resyncs its simple devices.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using com.oblania.API.Interfaces;
using Oblania.Sync;

namespace com.oblania.API.Implementation
{
	partial class CloudNetworkInterfaceService : IDeviceSyncService<NetworkInterface>
	{
        SatelliteCloudDevice _device;

        public CloudNetworkInterfaceService(SatelliteCloudDevice device)
        {
            _device = device;
        }

        public async Task UpdateItemsAsync(IEnumerable<IIdentifiable> objs, CancellationToken token)
        {
            await _device.SyncService.UpdateItemsAsync(objs, token);
        }

        public async Task UpdateItemAsync(NetworkInterface obj, CancellationToken token)
        {
            // Sends the device's full configuration, so the given interface is not read.
            await _device.SendConfigurationAsync(token);
        }
        
        public async Task RefreshItemAsync(NetworkInterface obj, CancellationToken token)
        {
            // Refreshes by resyncing every simple device on the device, not just the one given.
            await _device.SyncSimpleDevicesAsync(token);
        }

        public Credentials UserCredentials { get; set; }
        public string ServerUrl { get; set; }
        public DeviceHubCapabilities HubCapabilities { get; set; }
    }
}
