using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using com.oblania.API.Implementation.Entities;
using com.oblania.API.Interfaces;
using System.Threading;

namespace com.oblania.API.Implementation
{
    /// <summary>
    /// Class containing information about an I/O interface.
    /// This includes remote buttons, occupancy sensors, etc.
    /// </summary>
    internal class IOInterface : BaseObject<IOInterfaceEntity>, IIOInterface
    {
        private ISyncService<IOInterface> _syncService;

        public IOInterface(IOInterfaceEntity entity, ISyncService<IOInterface> syncService)
            : base(entity)
        {
            _syncService = syncService;
        }

        public override void SetSyncService(ISyncService svc)
        {
            // The cast yields null when svc is not an ISyncService<IOInterface>, after which
            // UploadAsync and RefreshAsync cannot reach a sync service.
            _syncService = svc as ISyncService<IOInterface>;
        }

        #region Public Interface Properties

        public Guid ParentDeviceId
        {
            get { return _entity.ParentDeviceId; }
            set { _entity.ParentDeviceId = value; }
        }

        public async Task UploadAsync(CancellationToken token)
        {
            // Checking before the call means a token that is already cancelled never reaches the
            // sync service.
            token.ThrowIfCancellationRequested();

            await _syncService.UpdateItemAsync(this, token);
        }

        public async Task RefreshAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            await _syncService.RefreshItemAsync(this, token);
        }

        /// <summary>
        /// Gets the parent device of the I/O interface.
        /// </summary>
        public IDevice ParentDevice
        {
            get
            {
                var repo = ObjectRepository.GetInstance(PANId);
                // Returns null when no device in this PAN's repository matches ParentDeviceId.
                return repo.GetItems<Device>().Where(d => d.Id == ParentDeviceId).FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets a list of I/O fixtures that are associated with the current I/O interface.
        /// </summary>
        public IEnumerable<IIOFixture> IOFixtures
        {
            get
            {
                var repo = ObjectRepository.GetInstance(PANId);
                // Buttons are returned sorted by ButtonNumber, so callers can rely on button
                // order; the query runs again on each read of the property.
                return repo.GetItems<IOFixture>().Where(s => s.ParentIOInterfaceId == this.Id).OrderBy(s => s.ButtonNumber);
            }
        }

        /// <summary>
        /// Gets a the master group associated with the current I/O interface.
        /// </summary>
        public IGroup Group
        {
            get
            {
                var repo = ObjectRepository.GetInstance(PANId);
                // Returns null when no group in this PAN's repository has the stored master group
                // Id.
                return repo.GetItems<Group>().Where(g => g.Id == _entity.MasterGroupId).FirstOrDefault();
            }
            set
            {
                // Only the group's Id is stored, and the getter looks the group up again in the
                // repository, so it returns null until a group with that Id is present there.
                _entity.MasterGroupId = value.Id;
            }
        }

        /// <summary>
        /// Gets or sets the linked I/O interface
        /// This occurs when another I/O interface is linked to this one. This is the case
        /// for the pairing of master/slave switches on a device.
        /// </summary>
        public IIOInterface LinkedIOInterface
        {
            get
            {
                var repo = ObjectRepository.GetInstance(PANId);
                return repo.GetItem<IOInterface>(_entity.LinkedIOInterfaceId);
            }
            set
            {
                // A null value stores Guid.Empty to mean that no interface is linked.
                _entity.LinkedIOInterfaceId = (value == null) ? Guid.Empty : value.Id;
            }
        }

        /// <summary>
        /// Gets or sets the type of I/O interface that is linked to this one. This will
        /// usually be "Remote button."
        /// </summary>
        public IOInterfaceType LinkedIOInterfaceType
        {
            // The entity stores the type as an int, so a value outside the defined IOInterfaceType
            // members is returned as it stands.
            get { return (IOInterfaceType)_entity.LinkedIOInterfaceType; }
            set { _entity.LinkedIOInterfaceType = (int)value; }
        }

        #endregion
    }
}
