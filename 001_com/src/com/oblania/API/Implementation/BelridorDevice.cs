/*
 * Wraps a BelridorDeviceEntity as a device object whose properties read and write the entity's
 * fields directly, so a setter changes only the wrapped entity. Sending those changes out,
 * reloading, or removing the device is done by RefreshAsync, UpdateAsync and DeleteAsync. Each of
 * them checks the token and then hands this object to the matching method of the stored sync
 * service. The service comes from the constructor or from SetSyncService later. Six device kinds
 * derive from the class and run through the same code paths.
 */
using com.oblania.API.Implementation.Entities;
using com.oblania.API.Interfaces;
using com.oblania.API.Utilities;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace com.oblania.API.Implementation
{
    class BelridorDevice : BaseObject<BelridorDeviceEntity>, global::BelridorHub.IBelridorDevice
    {
        /// <summary>
        /// Typed to the base device class rather than to each kind, so one service accepts any
        /// derived device when the async methods pass this.
        /// </summary>
        private BasicSyncService<BelridorDevice> _syncService;

		/// <summary>
		/// The entity goes to BaseObject, which supplies the _entity field the properties use.
		/// syncService is stored without a null check, so a null only shows up when an async method
		/// runs.
		/// </summary>
		public BelridorDevice(BelridorDeviceEntity entity, BasicSyncService<BelridorDevice> syncService) : base(entity)
        {
            _syncService = syncService;
        }

		/// <summary>
		/// Keeps the service only if it is a BasicSyncService&lt;BelridorDevice&gt;. Any other type,
		/// or null, sets the field to null, and RefreshAsync, UpdateAsync and DeleteAsync then
		/// throw when they call it.
		/// </summary>
		public override void SetSyncService(ISyncService syncService)
        {
            _syncService = syncService as BasicSyncService<BelridorDevice>;
        }

        #region BELRIDOR DEVICE PROPERTIES
        /// <summary>
        /// Holds the owning hub's GUID. Nothing here checks that it matches an existing hub.
        /// </summary>
        public Guid HubGUID
        {
            get
            {
                return _entity.HubGUID;
            }
            set
            {
                _entity.HubGUID = value;
            }
        }

        public int VirtualKeypadLogical
        {
            get
            {
                return _entity.VirtualKeypadLogical;
            }
            set
            {
                _entity.VirtualKeypadLogical = value;
            }
        }

        public bool EnableMbControl
        {
            get
            {
                return _entity.EnableMbControl;
            }
            set
            {
                _entity.EnableMbControl = value;
            }
        }

        public int IntegrationId
        {
            get
            {
                return _entity.IntegrationId;
            }
            set
            {
                _entity.IntegrationId = value;
            }
        }

        public int ParentIntegrationId
        {
            get
            {
                return _entity.ParentIntegrationId;
            }
            set
            {
                _entity.ParentIntegrationId = value;
            }
        }
        #endregion

        /// <summary>
        /// A token that is already cancelled throws OperationCanceledException before the service
        /// is reached. After that, cancellation depends on how RefreshItemAsync uses the token.
        /// </summary>
        public async Task RefreshAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            await _syncService.RefreshItemAsync(this, token);
        }

		/// <summary>
		/// Sends whatever the setters have written into the entity, because the service receives
		/// the whole object.
		/// </summary>
		public async Task UpdateAsync(CancellationToken token)
		{
			token.ThrowIfCancellationRequested();
			await _syncService.UpdateItemAsync(this, token);
		}

		/// <summary>
		/// Same token check as RefreshAsync. This object stays usable in memory after the call,
		/// since nothing here clears the entity or the service.
		/// </summary>
		public async Task DeleteAsync(CancellationToken token)
		{
			token.ThrowIfCancellationRequested();
			await _syncService.DeleteItemAsync(this, token);
		}
	}

	/// <summary>
	/// The subclasses below add no members. They all share BelridorDeviceEntity and a
	/// BasicSyncService&lt;BelridorDevice&gt;, so one service instance can serve every device kind.
	/// </summary>
	class BelridorGrafikEye : BelridorDevice
	{
        public BelridorGrafikEye(BelridorDeviceEntity entity, BasicSyncService<BelridorDevice> syncService) : base(entity, syncService)
        {
        }
    }

    class BelridorPhantomKeypad : BelridorDevice
    {
        public BelridorPhantomKeypad(BelridorDeviceEntity entity, BasicSyncService<BelridorDevice> syncService) : base(entity, syncService)
        {
        }
    }

    class BelridorShadeGroup : BelridorDevice
    {
        public BelridorShadeGroup(BelridorDeviceEntity entity, BasicSyncService<BelridorDevice> syncService) : base(entity, syncService)
        {
        }
    }

    class BelridorSysVar : BelridorDevice
    {
        public BelridorSysVar(BelridorDeviceEntity entity, BasicSyncService<BelridorDevice> syncService) : base(entity, syncService)
        {
        }
    }

    class BelridorZone : BelridorDevice
	{
        public BelridorZone(BelridorDeviceEntity entity, BasicSyncService<BelridorDevice> syncService) : base(entity, syncService)
        {
        }
    }

    class BelridorSeeTouchKeypad : BelridorDevice
    {
        public BelridorSeeTouchKeypad(BelridorDeviceEntity entity, BasicSyncService<BelridorDevice> syncService) : base(entity, syncService)
        {
        }
    }
}
