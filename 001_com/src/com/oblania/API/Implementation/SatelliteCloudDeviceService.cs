/*
 * Finds a user's devices and loads a single device record over REST. The constructor keeps the
 * caller's user as a User and builds a discovery service from that user's environment. The later
 * calls read the environment and token from that stored user. The Live methods all call
 * DiscoverDevicesAsync and differ only in which installations they ask for, whether reachability
 * is verified, and how results are filtered afterwards. The two fetch methods build a URI and sync
 * the device list through a REST sync service. They take the first item, mark IsOfflineSync on the
 * connection info, and can also sync the device's PAN.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using com.oblania.API.Interfaces;
using System.Threading;
using com.oblania.API.Utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.oblania.API.Implementation
{
	internal class SatelliteCloudDeviceService : ISatelliteCloudDeviceService
	{
        public SatelliteCloudDeviceService(IUser user)
        {
            // If the supplied user is not a User, the field is null and later member reads on it
            // throw.
            _user = user as User;
            _discoveryService = new SatelliteCloudDiscoveryService(user.Environment);
        }

        User _user;
        SatelliteCloudDiscoveryService _discoveryService;

        public IUser User { get { return _user; } }


        public async Task<IEnumerable<ISatelliteCloudDeviceConnectionInfo>> GetReachableDevicesAsync(
            IEnumerable<ISatelliteCloudDeviceConnectionInfo> connInfos, 
            CancellationToken token )
        {
            token.ThrowIfCancellationRequested();

            // Each item is cast with as, so an item of another implementation reaches the
            // discovery service as null.
            return await _discoveryService.GetReachableDevicesAsync(connInfos.Select(s => s as SatelliteCloudDeviceConnectionInfo));
        }

        public async Task<IEnumerable<ISatelliteCloudDeviceConnectionInfo>> GetLiveLanDevicesAsync( CancellationToken token, SatelliteCloudServiceClientScope scope)
        {
            token.ThrowIfCancellationRequested();

            var result = await _discoveryService.DiscoverDevicesAsync(token, scope, null, true);

            // Keeps a device if it has no installation id or is not remote, so a remote device
            // with an empty installation id is still kept.
            return result.Where(s => s.InstallationId == Guid.Empty || !s.IsRemote);
        }

        public async Task<IEnumerable<ISatelliteCloudDeviceConnectionInfo>> GetLiveIatDevicesAsync(CancellationToken token, SatelliteCloudServiceClientScope scope)
        {
            token.ThrowIfCancellationRequested();

            // Makes the same discovery call as the LAN and cloud variants but applies no filter.
            return await _discoveryService.DiscoverDevicesAsync(token, scope, null, true);
        }

        public async Task<IEnumerable<ISatelliteCloudDeviceConnectionInfo>> GetLiveCloudDevicesAsync(CancellationToken token, SatelliteCloudServiceClientScope scope)
        {
            token.ThrowIfCancellationRequested();

            var result = await _discoveryService.DiscoverDevicesAsync(token, scope, null, true);
            // Keeps only devices that belong to an installation.
            return result.Where(s => s.InstallationId != Guid.Empty);
        }

        public async Task<IEnumerable<ISatelliteCloudDeviceConnectionInfo>> GetLiveCloudDevicesAsync(
            Guid installationId, 
            CancellationToken token, 
            SatelliteCloudServiceClientScope scope, 
            bool verifyReachable)
        {
            token.ThrowIfCancellationRequested();
            // The single id is wrapped in a one-element array, and the caller chooses whether
            // reachability is verified.
            var results = await _discoveryService.DiscoverDevicesAsync(token, scope, new Guid[] { installationId }, verifyReachable);

            return results;
        }

        public async Task<IEnumerable<ISatelliteCloudDeviceConnectionInfo>> GetLiveCloudDevicesAsync(
            IEnumerable<Guid> installationIds, 
            CancellationToken token = default(CancellationToken))
        {
            token.ThrowIfCancellationRequested();

            // Always uses CloudDirect scope and skips the reachability check.
            var result = await _discoveryService.DiscoverDevicesAsync(token, SatelliteCloudServiceClientScope.CloudDirect, installationIds.ToArray(), false);

            return result;
        }

        public async Task<ISatelliteCloudDevice> GetDeviceAsync(ISatelliteCloudDeviceConnectionInfo connectionInfo, CancellationToken token, bool syncPan )
        {
            token.ThrowIfCancellationRequested();

            // Only "dev" and "local" get their own site name; any other environment value,
            // including null, maps to "live".
            string siteName = "live";
            if (_user.Environment == "dev")
            {
                siteName = "dev";
            }
            else if (_user.Environment == "local")
            {
                siteName = "local";
            }

            // With the default site, installation id G and serial S123, this gives "live/G/S123/".
            string uri = siteName + "/"
                + connectionInfo.InstallationId
                + "/" + connectionInfo.DeviceSerialNumber + "/";

            SatelliteCloudRestSyncService<SatelliteCloudDevice> restService = new SatelliteCloudRestSyncService<SatelliteCloudDevice>(uri, _user.UserToken, new SatelliteCloudExpandProperties());
            var devices = await restService.SyncItemsAsync(token);

            // Only the first synced item is used; an empty result leads to the exception below.
            SatelliteCloudDevice device = devices.FirstOrDefault();

            if (device == null)
            {
                // The flag is cleared before throwing so the caller's connection info records the
                // failed sync.
                connectionInfo.IsOfflineSync = false;
                throw new SatelliteCloudServiceAccessFailureException("Device does not exist or is unavailable");
            }

            // Set before the PAN sync, so a failure there still leaves it true.
            connectionInfo.IsOfflineSync = true;
            device.User = _user;

            // This device object is coming directly from the Cloud, so there is no need to negotiate which URL to use.  Future API calls to this device need to use the cloud direct Url
            device.ConnectionUrl = "";

            // To be backwards-compatible, support the PAN properties that are on the device as well
            if (syncPan && device.PANId != Guid.Empty)
            {
                // Reuses the device URI and the device's hub capabilities; the sync is awaited for
                // its effect and its result is discarded.
                var panRestService = new SatelliteCloudRestSyncService<PAN>(uri, device.PANId, _user.UserToken, device.SyncService.HubCapabilities);
                await panRestService.SyncItemsAsync(token);
            }

            return device;
        }

        public async Task<ISatelliteCloudDevice> BackupGetDeviceAsync(ISatelliteCloudDeviceConnectionInfo connectionInfo, CancellationToken token, bool syncPan)
        {
            token.ThrowIfCancellationRequested();

            var url = connectionInfo.ConnectionUrl;

            bool isInstallation = connectionInfo.InstallationId != Guid.Empty;
            // The user token is sent only when the connection info has an installation id.
            var userToken = isInstallation ? _user.UserToken : null;

            string uri = "https://" + url + "/api/Controllers/";

            SatelliteCloudRestSyncService<SatelliteCloudDevice> restService = new SatelliteCloudRestSyncService<SatelliteCloudDevice>(uri, userToken, new SatelliteCloudExpandProperties());
            var devices = await restService.SyncItemsAsync(token);
            var device = devices.FirstOrDefault();
            if (device == null)
            {
                connectionInfo.IsOfflineSync = false;
                throw new SatelliteCloudServiceAccessFailureException("Device does not exist or is unavailable");
            }
            device.User = _user;
            // Unlike GetDeviceAsync, keeps the negotiated URL for later calls to this device.
            device.ConnectionUrl = url;

            // To be backwards-compatible, support the PAN properties that are on the device as well
            if (isInstallation && syncPan && device.PANId != Guid.Empty)
            {
                var panRestService = new SatelliteCloudRestSyncService<PAN>(uri, device.PANId, userToken, device.SyncService.HubCapabilities);
                await panRestService.SyncItemsAsync(token);
            }
            // Set only after the PAN sync, so a failure there leaves the flag as it was.
            connectionInfo.IsOfflineSync = true;
            return device;
        }

        public string LastDeviceSerialNumber { get { return _user.LastDeviceSerialNumber; } }
    }
}
