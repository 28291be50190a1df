/*
 * Represents a hub device reached through a cloud sync service. It wraps a
 * `SatelliteCloudDeviceEntity` and forwards nearly every operation to the shared `SyncService`. On
 * construction and on each `SetEntity`, `UpdateChildren` rebuilds the firmware and
 * network-interface wrappers from the entity. It also reads the controller firmware version and
 * writes a `HubCapabilities` object onto the sync service. Later calls, such as V2 observer
 * registration and the PAN sync in `RefreshItemAsync`, read those capabilities back. Claiming
 * copies the user's credentials onto both the sync service and the network-interface service, and
 * unclaiming clears them from both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using com.oblania.API.Implementation.Entities;
using com.oblania.API.Utilities;
using Newtonsoft.Json;

namespace com.oblania.API.Implementation
{
    class SatelliteCloudDevice : BaseObject<SatelliteCloudDeviceEntity>, ISatelliteDevice
    {
        /// <summary>
        /// Rebuilt by `UpdateChildren` from the entity's interface entities, so it reflects the
        /// entity set at construction or by the latest `SetEntity`.
        /// </summary>
        private NetworkInterface[] _networkInterfaces;
        private Firmware[] _firmwares;
        /// <summary>
        /// One instance is shared by every `NetworkInterface` built in `UpdateChildren`, and its
        /// credentials are set and cleared by the claim and unclaim methods.
        /// </summary>
        private CloudNetworkInterfaceService _networkInterfaceService;
        /// <summary>
        /// Keyed by observer, so each observer holds at most one running notification helper, and
        /// unregistering finds the helper to stop.
        /// </summary>
        private Dictionary<ISatelliteWebSocketObserver, WebSocketNotificationHelper> _observerMap = new Dictionary<ISatelliteWebSocketObserver, WebSocketNotificationHelper>();
        /// <summary>
        /// V2 observers live in a separate map from V1 ones, so the same object can be tracked in
        /// only the map chosen by the hub capability at call time.
        /// </summary>
        private Dictionary<ISatelliteWebSocketObserverV2, WebSocketNotificationHelper> _observerMapV2 = new Dictionary<ISatelliteWebSocketObserverV2, WebSocketNotificationHelper>();
        private SyncService _syncService;

#pragma warning disable 108

        public bool IsProvisioned
        {
            get { return _entity.DeviceEntity.IsProvisioned; }
            set { _entity.DeviceEntity.IsProvisioned = value; }
        }

        public string SerialNumber
        {
            get { return _entity.DeviceEntity.SerialNumber; }
            set { _entity.DeviceEntity.SerialNumber = value; }
        }

        public int HardwareRevision
        {
            get { return _entity.DeviceEntity.HardwareRev; }
            set { _entity.DeviceEntity.HardwareRev = value; }
        }

        public string Name
        {
            get { return _entity.DeviceEntity.Name; }
            set { _entity.DeviceEntity.Name = value; }
        }

        public int Channel
        {
            get { return _entity.DeviceEntity.Channel; }
        }

        public int Logical
        {
            get { return _entity.DeviceEntity.Logical; }
        }

        /// <summary>
        /// Stored on this object, not in the entity, and the V1 `RegisterForChanges` path does
        /// nothing while it is null or empty.
        /// </summary>
        public string Token
        {
            get;
            set;
        }

        public bool InitializeComplete
        {
            get { return _entity.InitializeComplete; }
        }

#pragma warning restore 108

        /// <summary>
        /// Cached by `UpdateChildren` from the controller firmware, so it changes only when the
        /// entity is replaced.
        /// </summary>
        private bool _isVersion1_12OrHigher;

        /// <summary>
        /// `_syncService` must be assigned before `UpdateChildren` runs, because `UpdateChildren`
        /// writes `HubCapabilities` onto it.
        /// </summary>
        public SatelliteCloudDevice(SatelliteCloudDeviceEntity entity, SyncService syncService) : base(entity)
        {
            _networkInterfaceService = new CloudNetworkInterfaceService(this);
            _syncService = syncService;

            UpdateChildren();
        }

        /// <summary>
        /// The `as` cast leaves `_syncService` null when the argument is not a `SyncService`.
        /// `UpdateChildren` is not rerun here, so this service receives capabilities only on the
        /// next `SetEntity`.
        /// </summary>
        public override void SetSyncService(ISyncService svc)
        {
            _syncService = svc as SyncService;
        }

        public SyncService SyncService
        {
            get
            {
                return _syncService;
            }
        }


        public User User { get; set; }

        /// <summary>
        /// Rebuilds the firmware and interface wrappers and the hub capabilities, so values derived
        /// from the previous entity do not linger.
        /// </summary>
        public override void SetEntity(SatelliteCloudDeviceEntity entity)
        {
            base.SetEntity(entity);
            UpdateChildren();
        }

        /// <summary>
        /// A duplicate registration is ignored, and so is a registration made while `Token` is
        /// empty. In both cases no helper is created and no error is raised.
        /// </summary>
        public void RegisterForChanges(ISatelliteWebSocketObserver o)
        {
            if (_observerMap.ContainsKey(o))
                return;

            if (string.IsNullOrEmpty(Token))
                return;

            // The helper is stored before `Start` is called, so the map already holds it while it
            // starts.
            var rnh = new WebSocketNotificationHelper(this, o);
            _observerMap[o] = rnh;
            rnh.Start();
        }

        public void UnregisterForChanges(ISatelliteWebSocketObserver o)
        {
            // An observer that was never registered is a no-op; a known one has its helper stopped
            // before it leaves the map.
            if (_observerMap.ContainsKey(o))
            {
                var rnh = _observerMap[o];
                rnh.Stop();
                _observerMap.Remove(o);
            }
        }

        public void RegisterForChanges(ISatelliteWebSocketObserverV2 o, Action<string> rawMessageReceiver = null)
        {
            // On hubs below firmware 1.13 the V2 observer is routed through the V1 path, so the
            // `Token` rule applies and `rawMessageReceiver` is not used.
            if (!_syncService.HubCapabilities.SupportsV2Observers)
            {
                RegisterForChanges((ISatelliteWebSocketObserver)o);
                return;
            }

            if(!_observerMapV2.ContainsKey(o))
            {
                // Falls back to an empty string when the sync service has no credentials or no
                // token, so the helper is still created.
                string randomToken = "";
                if (_syncService.UserCredentials != null && _syncService.UserCredentials.Token != null)
                {
                    randomToken = _syncService.UserCredentials.Token;
                }

                var rnh = new WebSocketNotificationHelper(this, o, randomToken, _syncService.IsRemoteConnection, _syncService.RemoteEndpointType, rawMessageReceiver);
                _observerMapV2[o] = rnh;
                rnh.Start();
            }
        }
        public void UnregisterForChanges(ISatelliteWebSocketObserverV2 o)
        {
            // The map to search is chosen from the capabilities at call time, so it matches
            // registration only if the hub capability is the same as when the observer was added.
            if (!_syncService.HubCapabilities.SupportsV2Observers)
            {
                UnregisterForChanges((ISatelliteWebSocketObserver)o);
                return;
            }

            if (_observerMapV2.ContainsKey(o))
            {
                var rnh = _observerMapV2[o];
                rnh.Stop();
                _observerMapV2.Remove(o);
            }
        }

        private void UpdateChildren()
        {
            // The order is radio firmware first, then controller firmware, and both are built with
            // no service attached.
            _firmwares = new[]
                 {
                     ObjectFactory.CreateObject<Firmware>(_entity.RadioFirmwareEntity, null),
                     ObjectFactory.CreateObject<Firmware>(_entity.ControllerFirmwareEntity, null)
                 };

            List<NetworkInterface> networkInterfaces = new List<NetworkInterface>();
            foreach (var nie in _entity.NetworkInterfaceEntities)
            {
                networkInterfaces.Add(ObjectFactory.CreateObject<NetworkInterface>(nie, _networkInterfaceService));
            }
            _networkInterfaces = networkInterfaces.ToArray();

            // The controller firmware decides every version gate below.
            var ctlFw = FirmwareValues.Where(fw => fw.Type == FirmwareType.CONTROLLER).FirstOrDefault();
            // Examples: 1.12.3 gives true, 1.12.2 gives false, 1.13.0 gives true, and 2.0.0 gives
            // true.
            _isVersion1_12OrHigher = ctlFw.Major > 1 || (ctlFw.Major == 1 && ctlFw.Minor > 12) || (ctlFw.Major == 1 && ctlFw.Minor == 12 && ctlFw.Revision >= 3);

            // All three flags share the 1.13 threshold. For example, 1.12.9 sets all three false
            // even though `_isVersion1_12OrHigher` is true, and 1.13.0 sets all three true.
            _syncService.HubCapabilities = new HubCapabilities
            {
                SupportsCompressedBody = ctlFw.Major > 1 || (ctlFw.Major == 1 && ctlFw.Minor >= 13),
                SupportsMultiPut = ctlFw.Major > 1 || (ctlFw.Major == 1 && ctlFw.Minor >= 13),
                SupportsV2Observers = ctlFw.Major > 1 || (ctlFw.Major == 1 && ctlFw.Minor >= 13)
            };
        }

        /// <summary>
        /// Holds the flags written onto the sync service, which later operations read through the
        /// `IMultipleDeviceVersionInformation` interface.
        /// </summary>
        private class HubCapabilities : IMultipleDeviceVersionInformation
        {
            public bool SupportsCompressedBody { get; set; }
            public bool SupportsMultiPut { get; set; }
            public bool SupportsV2Observers { get; set; }
        }

        public async Task ClaimAsync(IUser iuser, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            var user = iuser as User;
            // Credentials are copied only after the claim completes; if the claim throws or is
            // cancelled, the previous credentials stay in place.
            await _syncService.ClaimAsync(this, user, token);

            _syncService.UserCredentials = user.UserCredentials;
            _networkInterfaceService.UserCredentials = user.UserCredentials;
        }

        public async Task ClaimAsync(IUser iuser, Guid locationId, Guid networkId, byte[] ketranetAuth, bool useAuth, string serverUrl, bool stayDiscoverable, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            var user = iuser as User;
            // Passes the location, network, auth bytes, server URL and discoverability flag
            // straight through, then updates credentials just like the simpler overload.
            await _syncService.ClaimAsync(this, user, locationId, networkId, ketranetAuth, useAuth, serverUrl, stayDiscoverable, token);

            _syncService.UserCredentials = user.UserCredentials;
            _networkInterfaceService.UserCredentials = user.UserCredentials;
        }

        public async Task UnclaimAsync(bool factoryReset, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            await _syncService.UnclaimAsync(this, factoryReset, token);

            // The stored user's last serial number is cleared and persisted before credentials are
            // dropped. If that database update throws, the credentials remain set.
            if (User != null)
            {
                this.User.LastDeviceSerialNumber = null;
                await Database.Instance.UpdateUserAsync(this.User, token);
            }

            _syncService.UserCredentials = null;
            _networkInterfaceService.UserCredentials = null;
        }


        public async Task<IPAN> SetNetwork(string name, int zipCode, int channel, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            // Creates the PAN with `false` and `Guid.Empty` in the flag and object-id positions.
            // The device is refreshed before the PAN, so the device's view of its network is
            // current first.
            PAN pan = await _syncService.CreatePanAsync(this, name, zipCode, channel, false, Guid.Empty, token);
            await RefreshItemAsync(token);
            await pan.RefreshItemAsync(token);
            return pan;
        }

        public async Task<IPAN> SetNetwork(string name, int channel, ushort panid, byte[] extendedPanId, Guid panObjectId, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            // Passes a fixed zip code, `true`, and the caller's object id. The identifiers are
            // then written to the PAN and pushed with `UpdateItemAsync` before both refreshes.
            PAN pan = await _syncService.CreatePanAsync(this, name, 78613, channel, true, panObjectId, token);
            pan.Identifier = panid;
            // The extended identifier is stored as the string form produced by
            // `ToByteArrayString`, not as raw bytes.
            pan.ExtendedIdentifier = ByteArrayExtensions.ToByteArrayString(extendedPanId);
            await pan.UpdateItemAsync(token);
            await RefreshItemAsync(token);
            await pan.RefreshItemAsync(token);
            return pan;
        }

        public async Task<IPAN> SetNetwork(IPAN pan, CancellationToken token)
        {
            // Because the method is `async`, this exception reaches the caller through the
            // returned task rather than at the call itself.
            throw new NotSupportedException();
        }

        public async Task FactoryReset(bool force, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            await _syncService.ResetAsync(this, force, token);
            // Refreshes afterwards, so the entity reflects the hub's post-reset state.
            await RefreshItemAsync(token);
        }

        public async Task StartProvisioning(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            var result = await _syncService.StartProvisioningAsync(this, token);
            // A failed result is turned into a `ProvisioningException`; on success, each PAN in
            // `KnownPans` is marked as retrying operations until `StopProvisioning` clears the
            // mark.
            if (!result.Success)
                throw new ProvisioningException(N4StatusToErrorCode(result.Status));

            foreach (PAN pan in KnownPans)
            {
                pan.RetryingOperations = true;
            }
        }

        /// <summary>
        /// The status string is parsed as an integer, so a non-numeric status makes `int.Parse`
        /// throw. Any code other than the two claim statuses maps to `UNSPECIFIED`.
        /// </summary>
        private ProvisioningException.ProvisioningErrorCode N4StatusToErrorCode(string error)
        {
            N4Constants.N4StatusCode statusCode = (N4Constants.N4StatusCode)int.Parse(error);
            switch (statusCode)
            {
                case N4Constants.N4StatusCode.STATUS_CLAIM_NOT_COMPLETE:
                    return ProvisioningException.ProvisioningErrorCode.NOT_COMPLETE;
                case N4Constants.N4StatusCode.STATUS_CLAIM_BAD_ROLE:
                    return ProvisioningException.ProvisioningErrorCode.BAD_ROLE;
                default:
                    return ProvisioningException.ProvisioningErrorCode.UNSPECIFIED;
            }
        }

        public async Task StopProvisioning(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            var result = await _syncService.StopProvisioningAsync(this, token);
            if (!result.Success)
                throw new ProvisioningException(N4StatusToErrorCode(result.Status));

            // Mirrors `StartProvisioning`: the retrying mark is cleared only after the hub reports
            // success.
            foreach (PAN pan in KnownPans)
            {
                pan.RetryingOperations = false;
            }
        }

        public async Task AuthorizeLightRemoval(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            await _syncService.AuthorizeLightRemovalAsync(this, token);
        }

        public async Task StartFirmwareUpgrade(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            var result = await _syncService.StartFirmwareUpgradeAsync(this, token);
            // Failure statuses are mapped through `N4StatusToFirmwareUpgradeErrorCode`; the method
            // returns normally only on success.
            if (!result.Success)
                throw new FirmwareUpgradeException(N4StatusToFirmwareUpgradeErrorCode(result.Status));
        }

        public async Task CancelFirmwareUpgrade(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            var result = await _syncService.CancelFirmwareUpgradeAsync(this, token);
            if (!result.Success)
                throw new FirmwareUpgradeException(N4StatusToFirmwareUpgradeErrorCode(result.Status));
        }

        /// <summary>
        /// Same integer parsing as `N4StatusToErrorCode`; any status other than in-progress or
        /// version-mismatch becomes `OTHER`.
        /// </summary>
        private FirmwareUpgradeException.FirmwareUpgradeErrorCode N4StatusToFirmwareUpgradeErrorCode(string error)
        {
            N4Constants.N4StatusCode statusCode = (N4Constants.N4StatusCode)int.Parse(error);
            switch (statusCode)
            {
                case N4Constants.N4StatusCode.STATUS_OTA_IN_PROGRESS:
                    return FirmwareUpgradeException.FirmwareUpgradeErrorCode.OTA_IN_PROGRESS;
                case N4Constants.N4StatusCode.STATUS_OTA_VERSION_MISMATCH:
                    return FirmwareUpgradeException.FirmwareUpgradeErrorCode.VERSION_MISMATCH;
                default:
                    return FirmwareUpgradeException.FirmwareUpgradeErrorCode.OTHER;
            }
        }

        public async Task<FirmwareUpgradeStatus> CheckFirmwareUpgrade(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            // Returns the status object exactly as the sync service produced it, with no mapping
            // or error conversion.
            FirmwareUpgradeStatus fus = await _syncService.GetFirmwareUpgradeStatusAsync(this, token);
            return fus;
        }

        public async Task UpgradeFirmware(DateTime dt, CancellationToken token = default(CancellationToken))
        {
            token.ThrowIfCancellationRequested();
            await _syncService.UpgradeFirmware(this, dt, token);
        }

        public async Task UpdateItemAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            await _syncService.UpdateItemAsync(this, token);
        }

        public async Task RefreshItemAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            await _syncService.RefreshItemAsync(this, token);

            // After a refresh, if the device names a PAN that the repository does not yet hold,
            // that PAN's items are synced. The sync uses a `PansApi` built from the sync service's
            // URL, credentials and current capabilities.
            if (PANId != Guid.Empty && !KnownPans.Any())
            {
                var pansApi = new SyncService.PansApi(_syncService.ServerUrl, PANId, _syncService.UserCredentials, _syncService.HubCapabilities);
                await pansApi.SyncItemsAsync(token);
            }
        }

        public async Task IdentifyAsync(ushort timeout, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            await _syncService.IdentifyAsync(this, timeout, token);
        }

        public async Task UnidentifyAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            await _syncService.UnidentifyAsync(this, token);
        }

        public async Task Reboot(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            await _syncService.RebootAsync(this, token);
        }

        public INetworkState NetworkState
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Not `async`, so this throws synchronously at the call instead of returning a faulted
        /// task.
        /// </summary>
        public Task SetNetworkAsync(INetworkState state, CancellationToken token = default(CancellationToken))
        {
            throw new NotSupportedException();
        }

        public bool IsVersion1_12OrHigher()
        {
            return _isVersion1_12OrHigher;
        }

        public string SoftwareVersion
        {
            get
            {
                // Always empty, and the setter discards its value.
                return "";
            }
            set
            {
            }
        }

        public bool IsNetworkConfigured
        {
            get { throw new NotSupportedException(); }
        }

        public IEnumerable<IPAN> KnownPans
        {
            get
            {
                // The repository is looked up by `PANId`, and the result is materialized with
                // `ToArray`, so callers get a snapshot rather than a live query.
                ObjectRepository repository = ObjectRepository.GetInstance(PANId);
                return repository.GetItems<PAN>(p => p.ObjectId == PANId).ToArray();
            }
        }

        public IEnumerable<IFirmware> FirmwareValues
        {
            get { return _firmwares; }
        }

        public IEnumerable<INetworkInterface> NetworkInterfaceValues
        {
            get { return _networkInterfaces; }
        }

        public IEnumerable<IIOInterface> IOInterfaceValues
        {
            // A new empty array is returned on each call.
            get { return new IOInterface[0]; }
        }

        public INetworkInterface ActiveNetworkInterface
        {
            get { return null; }
        }

        /// <summary>
        /// Starts empty and is replaced wholesale by `RefreshKeypads`; `AvailableKeypads` returns
        /// whatever the last refresh stored.
        /// </summary>
        private IEnumerable<IKeypad> _availableKeypads = new List<IKeypad>();
        public IEnumerable<IKeypad> AvailableKeypads()
        {
            return _availableKeypads;
        }

        /// <summary>
        /// Get available keepads
        /// </summary>
        public async Task RefreshKeypads(bool skipButtons = false, CancellationToken token = default(CancellationToken))
        {
            // If the fetch throws, the previously stored keypads are kept.
            IEnumerable<IKeypad> keypads = await this.GetKeypads(skipButtons, token);
            _availableKeypads = keypads;
        }

        public async Task<IEnumerable<IKeypad>> GetKeypads(bool skipButtons = false, CancellationToken token = default(CancellationToken))
        {
            // `KeypadEntity` values are returned through the `IKeypad` enumerable as they are,
            // with no wrapping.
            IEnumerable<KeypadEntity> keypadEntities = await _syncService.GetKeypads(skipButtons, token);
            return keypadEntities;
        }

        public async Task<IKeypad> GetKeypad(Guid id, CancellationToken token = default(CancellationToken))
        {
            // The Guid is converted to its string form and looked up through the name overload.
            return await GetKeypad(id.ToString(), token);
        }

        public async Task<IKeypad> GetKeypad(string name, CancellationToken token = default(CancellationToken))
        {
            IKeypad keypad = await _syncService.GetKeypad(name, token);
            return keypad;
        }

        public async Task<IKeypad> PressButton(Guid keypadId, Guid buttonId, bool restore = true, CancellationToken token = default(CancellationToken))
        {
            // Sends a `PRESS` action and passes the caller's `restore` flag through.
            KeypadEntity kpe = await _syncService.PressButton(keypadId.ToString(), buttonId.ToString(), "PRESS", null, restore, token);
            return kpe;
        }

        public async Task<IKeypad> PressButton(IKeypad keypad, IKeypadButton button, CancellationToken token = default(CancellationToken))
        {
            // This overload identifies the keypad and button by name, sends `HOLD`, and always
            // passes `restore` as false.
            KeypadEntity kpe = await _syncService.PressButton(keypad.Name, button.Name, "HOLD", null, false, token);
            return kpe;
        }

        public async Task<IKeypad> ReleaseButton(Guid keypadId, Guid buttonId, CancellationToken token = default(CancellationToken))
        {
            // Sends `RELEASE` through the same `PressButton` call used for pressing, with
            // `restore` fixed to false.
            KeypadEntity kpe = await _syncService.PressButton(keypadId.ToString(), buttonId.ToString(), "RELEASE", null, false, token);
            return kpe;
        }

        public async Task<IKeypad> SetKeypadLevel(Guid keypadId, int level, CancellationToken token = default(CancellationToken))
        {
            // Uses the sync service's level overload of `PressButton`, which takes the Guid
            // directly rather than its string form.
            KeypadEntity kpe = await _syncService.PressButton(keypadId, level, token);
            return kpe;
        }

        public async Task<IEnumerable<IScene>> GetScenes(CancellationToken token = default(CancellationToken))
        {
            IEnumerable<IScene> scenes = await _syncService.GetScenes(token);
            return scenes;
        }

        public async Task<IMood> ExecuteScene(CancellationToken token = default(CancellationToken))
        {
            return await _syncService.ExecuteScene(token);
        }

        public async Task ExecuteScene(IScene scene, Guid? groupId, int level, CancellationToken token = default(CancellationToken))
        {
            // Only the scene's object id is passed on; a null `groupId` is forwarded unchanged.
            await _syncService.ExecuteScene(scene.ObjectId, groupId, level, token);
        }

        public async Task<string> GetAppEui64(CancellationToken token = default(CancellationToken))
        {
            return await _syncService.GetAppEui64Async(this, token);
        }

        public Task<IEnumerable<ILamp>> GetLamps(CancellationToken token = default(CancellationToken))
        {
            // The task is returned directly without awaiting, so any exception surfaces when the
            // caller awaits it.
            return _syncService.GetLampsAsync(this, token);
        }

        public Task<bool> SetLampState(Guid lampId, ILampState state, CancellationToken token = default(CancellationToken))
        {
            return _syncService.SetLampStateAsync(this, lampId, state, token);
        }

        public async Task<IEnumerable<IWiFiAP>> GetWiFiAPs(CancellationToken token = default(CancellationToken))
        {
            // Refreshes first, so the access-point list comes from the entity state just fetched
            // from the hub.
            await RefreshItemAsync(token);
            return _entity.AccessibleWiFiAPs;
        }
    }
}
