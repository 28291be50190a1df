/*
 * Wraps an interpan bridge record, resolving the PAN it points to through the object repository
 * and sending updates and deletes to the bridge's sync service. Both operations check the
 * cancellation token first, so a cancelled call fails before any sync work starts.
 */
using System;
using System.Threading.Tasks;
using com.oblania.API.Drivers;
using System.Threading;
using com.oblania.API.Implementation.Entities;
using com.oblania.API.Interfaces;

namespace com.oblania.API.Implementation {
	class InterpanBridge : BaseObject<InterpanBridgeEntity>, IInterpanBridge {

		InterpanBridgeSyncService _syncService;

		public InterpanBridge(InterpanBridgeEntity entity, SyncService<InterpanBridge> syncService) : base(entity)
        {
            // The cast yields null for any service that is not an InterpanBridgeSyncService, and
            // UpdateAsync and DeleteAsync depend on this field.
            _syncService = syncService as InterpanBridgeSyncService;
		}

		override public void SetSyncService(SyncService svc) { _syncService = svc as InterpanBridgeSyncService; }

		public IPAN DestinationPAN
		{
			get
			{
				// The destination PAN id selects the repository and is also the item key.
				return ObjectRepository.GetInstance(this._entity.DestinationPAN).GetItem<PAN>(_entity.DestinationPAN);
			}
		}

		/// <summary>
		/// Pushes changes to this OBJECT to the database and thus the cloud.
		/// </summary>
		async public Task UpdateAsync(CancellationToken token)
		{
			token.ThrowIfCancellationRequested();
			await _syncService.UpdateItemAsync(this, token);
		}

		/// <summary>
		/// Removes this item from the cloud.
		/// </summary>
		async public Task DeleteAsync(CancellationToken token)
		{
			token.ThrowIfCancellationRequested();
			await _syncService.DeleteItemAsync(this, token);
		}
	}
}
