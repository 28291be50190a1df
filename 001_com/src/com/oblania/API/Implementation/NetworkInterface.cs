/*
 * Represents a device's network interface (addressing, Wi-Fi settings and a ZigBee MAC address),
 * backed by an entity record and a typed sync service. The property setters only change the
 * in-memory entity; SaveAsync sends the object to the sync service's update call, and RefreshAsync
 * sends it to the service's refresh call. Parent device and client devices are not stored here but
 * queried from the PAN's object repository on every read. Both async methods use whatever sync
 * service was set last, through the constructor, the SyncService property or SetSyncService.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using com.oblania.API.Implementation.Entities;
using Oblania.Types;

namespace com.oblania.API.Implementation
{
    internal class NetworkInterface : BaseObject<NetworkInterfaceEntity>, INetworkInterface, IIdentifiable
    {
        private ISyncService<NetworkInterface> _syncService;

        public NetworkInterface(NetworkInterfaceEntity entity, ISyncService<NetworkInterface> syncService) : base(entity)
        {
            _syncService = syncService;
        }

        public ISyncService SyncService
        {
            get { return _syncService; }
            set
            {
                // The 'as' cast stores null for a service that is not an
                // ISyncService<NetworkInterface>, so SaveAsync and RefreshAsync fail until a
                // matching service is set.
                _syncService = value as ISyncService<NetworkInterface>;
            }
        }

        public override void SetSyncService(ISyncService svc)
        {
            _syncService = svc as ISyncService<NetworkInterface>;
        }


        public Guid ParentDeviceId
        {
            get
            {
                return _entity.ParentDeviceId;
            }
            set
            {
                _entity.ParentDeviceId = value;
            }
        }

        public IDevice ParentDevice
        {
            get
            {
                // Looked up by ParentDeviceId on every read, not cached, so it reflects the
                // repository's current contents.
                return ObjectRepository.GetInstance(PANId).GetItem<Device>(ParentDeviceId);
            }
        }

        public tAddressMode AddressMode
        {
            get
            {
                return _entity.AddressMode;
            }
            set
            {
                _entity.AddressMode = value;
            }
        }

        public String IPAddress
        {
            get
            {
                return _entity.IPAddress;
            }
            set
            {
                _entity.IPAddress = value;
            }
        }

        public String SubnetMask
        {
            get
            {
                return _entity.SubnetMask;
            }
            set
            {
                _entity.SubnetMask = value;
            }
        }

        public String Gateway
        {
            get
            {
                return _entity.Gateway;
            }
            set
            {
                _entity.Gateway = value;
            }
        }

        public String DNSServers
        {
            get
            {
                return _entity.DNSServers;
            }
            set
            {
                _entity.DNSServers = value;
            }
        }

        public bool IsProvisioned
        {
            get
            {
                return _entity.IsProvisioned;
            }
            set
            {
                _entity.IsProvisioned = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return _entity.Enabled;
            }
            set
            {
                _entity.Enabled = value;
            }
        }

        public String SSID
        {
            get
            {
                return _entity.SSID;
            }
            set
            {
                _entity.SSID = value;
            }
        }

        public tSecurityType SecurityType
        {
            get
            {
                return _entity.SecurityType;
            }
            set
            {
                _entity.SecurityType = value;
            }
        }

        public tEncryptionType EncryptionType
        {
            get
            {
                return _entity.EncryptionType;
            }
            set
            {
                _entity.EncryptionType = value;
            }
        }

        public String EncryptionKey
        {
            get
            {
                return _entity.EncryptionKey;
            }
            set
            {
                _entity.EncryptionKey = value;
            }
        }

        public ulong ZigBeeMACAddress
        {
            get
            {
                return _entity.ZigBeeMACAddress;
            }
            set
            {
                _entity.ZigBeeMACAddress = value;
            }
        }

        public IEnumerable<IDevice> ClientDevices
        {
            get
            {
                // Matches devices whose ParentNetworkInterfaceId equals this interface's Id; the
                // query runs again on every read.
                return ObjectRepository.GetInstance(PANId).GetItems<Device>(x => x.ParentNetworkInterfaceId == Id);
            }
        }

        #region SAVE
        public async Task SaveAsync(CancellationToken token)
        {
            // With an already cancelled token, this throws OperationCanceledException before any
            // call to the sync service; the token is also passed on to the service call.
            token.ThrowIfCancellationRequested();
            await _syncService.UpdateItemAsync(this, token);
        }

        public async Task RefreshAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            // Same cancellation check as SaveAsync, then the object itself is handed to the
            // service's refresh call.
            await _syncService.RefreshItemAsync(this, token);
        }
        #endregion
    }
}
