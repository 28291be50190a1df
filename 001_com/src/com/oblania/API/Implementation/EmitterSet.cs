/*
 * Holds an emitter set's parent group addresses and hands update, refresh and delete off to its
 * EmitterSetSyncService. Each call first checks for cancellation, then passes the same token on.
 */
namespace com.oblania.API.Implementation
{
	using System;
	using System.Threading.Tasks;
	using System.Threading;
	using SWIGable = IEmitterSet;

	internal class EmitterSet : BaseObject<Entities.EmitterSetEntity>, SWIGable
	{
		#region Fields
		private EmitterSetSyncService _syncService;
		#endregion

		#region Constructors
		public EmitterSet(Entities.EmitterSetEntity entity, ISyncService<EmitterSet> syncService)
			: base(entity)
		{
			// The as cast leaves the field null when the service is of another type. Update,
			// refresh and delete then fail when they dereference it.
			this._syncService = syncService as EmitterSetSyncService;
		}
		#endregion

        #region Methods

		public override void SetSyncService(ISyncService svc)
		{
			this._syncService = svc as EmitterSetSyncService;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Reads and writes go directly to the entity's array.
		/// </summary>
		public ushort[] ParentGroupAddresses
		{
			get { return _entity.ParentGroupAddresses; }
			set { _entity.ParentGroupAddresses = value; }
		}
		#endregion

		public async Task UpdateAsync(CancellationToken token)
		{
			// An already-cancelled token throws here, before any request is sent.
			token.ThrowIfCancellationRequested();
			await _syncService.UpdateItemAsync(this, token);
		}

		public async Task RefreshAsync(CancellationToken token)
		{
			token.ThrowIfCancellationRequested();
			await _syncService.RefreshItemAsync(this, token);
		}

		public async Task DeleteAsync(CancellationToken token)
		{
			token.ThrowIfCancellationRequested();
			await _syncService.DeleteItemAsync(this, token);
		}
	}
}
