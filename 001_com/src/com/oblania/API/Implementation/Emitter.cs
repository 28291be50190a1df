using System;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Types;
using System.Threading;
using com.oblania.API.Implementation.Entities;

namespace com.oblania.API.Implementation
{
    /// <summary>
    /// Light emitter belonging to a lamp device, identified by its subchannel within that lamp.
    /// </summary>
    class Emitter : BaseObject<EmitterEntity>, IEmitter
    {
        EmitterSyncService _syncService;

        public Emitter(EmitterEntity entity, SyncService<Emitter> syncService) : base(entity)
        {
            // A SyncService<Emitter> that is not an EmitterSyncService leaves the field null, so
            // every sync call later throws.
            _syncService = syncService as EmitterSyncService;
        }

        public override void SetSyncService(ISyncService svc)
        {
            _syncService = svc as EmitterSyncService;
        }
        public Guid ParentLampId { get { return _entity.ParentLampId; } }
        /// <summary>
        /// Throws when the parent lamp is not in the repository (null) or is not an ILamp.
        /// </summary>
        public int Address { get { return ((ILamp)ParentLamp).Address; } }
        public int Subchannel { get { return _entity.Subchannel; } }
        public IDevice ParentLamp
        {
            get
            {
                var bridge = ObjectRepository.GetInstance(PANId);
                // Scans every device in this PAN's repository on each read; returns null when none
                // has a matching Guid.
                return bridge.GetItems<Device>().Where(x => x.Guid == _entity.ParentLampId).FirstOrDefault() as IDevice;
            }
        }

		/// <summary>
		/// Updates the data on the API.
		/// </summary>
		/// <param name="token">The cancellation token.</param>
		/// <returns></returns>
		/// <exception cref="System.OperationCanceledException">Thrown if the token has cancellation requested.</exception>
		public async Task UpdateItemAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            await _syncService.UpdateItemAsync(this, token);
        }

		/// <summary>
		/// Refreshes the data from the API.
		/// </summary>
		/// <param name="token">The cancellation token.</param>
		/// <returns></returns>
		/// <exception cref="System.OperationCanceledException">Thrown if the token has cancellation requested.</exception>
		public async Task RefreshItemAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            await _syncService.RefreshItemAsync(this, token);
        }

        public EmitterState State {get { return _entity.State; } }

		/// <summary>
		/// Changes the state of the emitter. Make updates by modifying the properties of the <see cref="LampState" /> object, and then calling this method.
		/// </summary>
		/// <param name="state">The updated or new state of the lamp.</param>
		/// <param name="token">The cancellation token.</param>
		/// <returns></returns>
		/// <exception cref="System.OperationCanceledException">Thrown if the token has cancellation requested.</exception>
		public async Task ChangeState(EmitterState state, CancellationToken token = default(CancellationToken))
        {
            // Only a LampState is accepted; any other EmitterState subtype, or null, throws
            // InvalidOperationException.
            var newState = state as LampState;
            if (newState == null)
                throw new InvalidOperationException();

            // The change is sent first and then the emitter is refreshed, so State shows the value
            // the service reports afterwards, not the argument passed in. Cancelling between the
            // two calls leaves State stale.
            await _syncService.ChangeState(this, newState, token);
            await RefreshItemAsync(token);
        }
    }
}
