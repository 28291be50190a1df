/*
 * Wraps a DeviceEntity so a device's stored fields can be read and written through IDevice, while
 * delete, save, refresh and identify requests are handed to a DeviceSyncService. Property setters
 * change only the entity, so edits stay local until SaveAsync passes this object to the sync
 * service. Related firmware, network interfaces and IO interfaces come from the ObjectRepository
 * instance chosen by PANId, matched on this entity's Id. Each async method checks its token first
 * and needs a sync service set by the constructor or SetSyncService.
 */
using com.oblania.API.Implementation.Entities;
using com.oblania.API.Utilities;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace com.oblania.API.Implementation
{
    internal class Device : BaseObject<DeviceEntity>, IDevice
    {
        #region Construction

        /// <summary>
        /// Set by the constructor and by SetSyncService; the as cast leaves it null when the
        /// supplied service is not a DeviceSyncService.
        /// </summary>
        private DeviceSyncService _syncService;

        public Device(DeviceEntity entity,
                        ISyncService<Device> syncService) : base(entity)
        {
            _syncService = syncService as DeviceSyncService;
        }

        /// <summary>
        /// Replaces the sync service after construction, under the same as-cast rule as the
        /// constructor.
        /// </summary>
        public override void SetSyncService(ISyncService svc)
        {
            _syncService = svc as DeviceSyncService;
        }
        #endregion Construction

        #region IDevice Properties

        public Guid ParentNetworkInterfaceId 
        {
            get
            {
                return _entity.ParentNetworkInterfaceId;
            }
            set
            {
                _entity.ParentNetworkInterfaceId = value;
            }
        }

        public string SerialNumber
        {
            get
            {
                return _entity.SerialNumber;
            }

            set
            {
                _entity.SerialNumber = value;
            }
        }

        public int HardwareRev
        {
            get
            {
                return _entity.HardwareRev;
            }

            set
            {
                _entity.HardwareRev = value;
            }
        }

        public string Name
        {
            get
            {
                return _entity.Name;
            }

            set
            {
                _entity.Name = value;
            }
        }

        public string ModelName
        {
            get
            {
                return _entity.ModelName;
            }

            set
            {
                _entity.ModelName = value;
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

        public bool IsUserCreated
        {
            get
            {
                return _entity.IsUserCreated;
            }

            set
            {
                _entity.IsUserCreated = value;
            }
        }

        /// <summary>
        /// Logical, Channel and NumSubchannels have no setters here, so they change only through
        /// the underlying entity.
        /// </summary>
        public int Logical
        {
            get
            {
                return _entity.Logical;
            }
        }

        public int Channel
        {
            get
            {
                return _entity.Channel;
            }
        }

        /// <summary>
        /// The getter hands back the entity's value and the setter assigns the given array to it;
        /// no copy is made in this class.
        /// </summary>
        public ushort[] MemberGroupAddresses
        {
            get
            {
                return _entity.MemberGroupAddresses;
            }
            set
            {
                _entity.MemberGroupAddresses = value;
            }
        }

        public int NumSubchannels
        {
            get
            {
                return _entity.NumSubchannels;
            }
        }

        /// <summary>
        /// Each read runs a fresh query, so the result reflects the repository at call time,
        /// filtered on ParentDeviceId equal to this entity's Id.
        /// </summary>
        public IEnumerable<IFirmware> Firmwares
        {
            get
            {
                var repo = ObjectRepository.GetInstance(PANId);
                return repo.GetItems<Firmware>(x => (x.ParentDeviceId == _entity.Id));
            }
        }

        public IEnumerable<INetworkInterface> NetworkInterfaces
        {
            get
            {
                var repo = ObjectRepository.GetInstance(PANId);
                return repo.GetItems<NetworkInterface>(x => (x.ParentDeviceId == _entity.Id));
            }
        }

        public IEnumerable<IIOInterface> IOInterfaces
        {
            get
            {

                return ObjectRepository.GetInstance(PANId).GetItems<IOInterface>(x => (x.ParentDeviceId == _entity.Id));
            }
        }

        /// <summary>
        /// Looks up ParentNetworkInterfaceId in the same PANId-scoped repository as the collection
        /// properties.
        /// </summary>
        public INetworkInterface ParentNetworkInterface
        {
            get
            {
                var repo = ObjectRepository.GetInstance(PANId);
                return repo.GetItem<NetworkInterface>(ParentNetworkInterfaceId);
            }
        }
        #endregion IDevice Properties

        #region IDevice Methods

        /// <summary>
        /// A token already cancelled throws OperationCanceledException before the sync service is
        /// called; the same token is then passed on so the service can observe it too.
        /// </summary>
        public async Task DeleteAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            await _syncService.DeleteItemAsync(this, token);
        }

        /// <summary>
        /// Sends the current entity values, including any unsaved property changes, to the sync
        /// service's update.
        /// </summary>
        public async Task SaveAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            await _syncService.UpdateItemAsync(this, token);
        }

        public async Task RefreshAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            await _syncService.RefreshItemAsync(this, token);
        }
        #endregion IDevice Methods

        #region IIdentifiable Methods and Properties
        /// <summary>
        /// The timeout is passed unchanged to the sync service; UnidentifyAsync below ends
        /// identification through the same service.
        /// </summary>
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

        /// <summary>
        /// Always null for this device type, so callers must handle a null state.
        /// </summary>
        public IIdentificationState IdentificationState
        {
            get
            {
                return null;   //can't get identification state of this type of device
            }
        }

        public async Task SetIdentificationState(IIdentificationState state, CancellationToken token)
        {
        }
        #endregion IIdentifiable Methods and Properties
    }
}
