using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using com.oblania.API.Interfaces;
using com.oblania.API.Implementation.Entities;
using Oblania.Types.Lumen;
using com.oblania.API.Utilities;
using XLabs.Ioc;
using com.oblania.API.Implementation;
using Newtonsoft.Json;
using com.oblania.API.Implementation.Requests;

namespace com.oblania.API.Implementation
{
    #region PAN
    partial class PAN : BaseObject<PANEntity>, IPAN, ISyncable, IHubItem, INotifyPropertyChanged, IIdentifiable
    {
        /// <summary>
        /// Deletes the specified bridge from the infrastructure.
        /// </summary>
        /// <param name="bridge">The bridge to delete.</param>
        /// <param name="token">A cancellation source that can cancel the operation.</param>
        /// <exception cref="System.OperationCanceledException"/>
        public async Task DeleteBridgeAsync ( IInterpanBridge bridge, CancellationToken token )
        {
            // Cancellation is checked before any work starts, so a cancelled token never reaches
            // the delete.
            token.ThrowIfCancellationRequested ( );

            // The bridge is deleted through the concrete InterpanBridge, which owns the delete.
            await (bridge as InterpanBridge).DeleteAsync ( token );
        }
        /// <summary>
        /// Creates and receives a local copy of an EmitterSet belonging to the specified PAN. FactoryMethod.
        /// </summary>
        /// <returns>The new emitterset.</returns>
        /// <param name="parentGroupIds">Parent group identifiers, or null if the emitter set is to go in the PAN's root emitter set. <see cref="Oblania.Types.Lumen.ManagedEmitterGroupAddressing"/></param>
        /// <param name="token">Token.<exception cref="System.OperationCanceledException">Thrown if a cancellation request is detected</exception></param>
        /// <exception cref="System.OperationCanceledException"/>
        public async Task<IEmitterSet> GetNewEmitterSetOrAddAsync ( System.Collections.Generic.IEnumerable<ushort> parentGroupIds, CancellationToken token )
        {
            token.ThrowIfCancellationRequested ( );

            // A null parent list becomes an empty array, which places the set in the PAN's root
            // emitter set. The list is copied with ToArray, so later changes to the caller's
            // sequence do not reach the entity.
            var entity = new EmitterSetEntity {
                ParentGroupAddresses = parentGroupIds == null? new ushort[0]: parentGroupIds.ToArray(),
                PANId = this.PANId,
                Type = typeof ( EmitterSet ).Name
            };
            // Each new emitter set gets its own HubObjectSyncService built over this PAN's sync
            // service.
            var syncService = new HubObjectSyncService(this._syncService);
            var emitterset = new EmitterSet(entity, syncService);
            // The set is stored before it is returned. If this call throws or is cancelled, the
            // caller receives no set.
            await emitterset.AddOrUpdateAsync ( token );
            return emitterset;
        }

        /// <summary>
        /// Deletes the specified emitter set.
        /// </summary>
        /// <param name="es">The emitter set to delete.</param>
        /// <param name="token">Token.</param>
        /// <exception cref="System.OperationCanceledException">Thrown if a cancellation request is detected</exception>
        public async Task DeleteEmitterSetAsync ( IEmitterSet es, CancellationToken token )
        {
            token.ThrowIfCancellationRequested ( );

            // The set is deleted through the concrete EmitterSet, which owns the delete.
            await (es as EmitterSet).DeleteAsync ( token );
        }

        /// <summary>
        /// Enables or disables the satellite cloud device and refreshes this PAN.
        /// </summary>
        /// <returns>The async.</returns>
        /// <param name="enabled">If set to <c>true</c> the satellite cloud device is enabled, otherwise it is disabled.</param>
        /// <param name="token">Token.</param>
        /// <exception cref="System.OperationCanceledException">Thrown if a cancellation request is detected</exception>
        public async Task SetSatelliteEnabledAsync ( bool enabled, CancellationToken token )
        {
            token.ThrowIfCancellationRequested ( );
            if ( enabled ) {
                await this.SatelliteCloudDevice.EnableAsync ( token );
            } else {
                await this.SatelliteCloudDevice.DisableAsync ( token );
            }
            // A refresh after the switch pulls the PAN state that the change produced. If enabling
            // or disabling throws, the refresh is skipped and the local copy is left as it was.
            await this.RefreshAsync ( token );
        }

        /// <summary>
        /// Traverses and refreshes every item in the PAN.
        /// </summary>
        /// <returns>The async.</returns>
        /// <param name="token">Token.</param>
        /// <exception cref="System.OperationCanceledException">Thrown if a cancellation request is detected</exception>
        public async Task RefreshAllAsync ( CancellationToken token )
        {
            // Nothing happens unless the hub reports multi-put support. The cancellation check is
            // inside this branch, so an already-cancelled token does not throw when the hub lacks
            // that support.
            if ( this._syncService.HubCapabilities.SupportsMultiPut ) {
                token.ThrowIfCancellationRequested ( );
                await this._syncService.OptimizedFetchInterpanInformationAsync ( this, token );
            }
        }

        /// <summary>
        /// Fetches all emitters belonging to this PAN and refreshes it.
        /// </summary>
        /// <returns>The async.</returns>
        /// <param name="token">Token.</param>
        public async Task RefreshAllEmitters ( CancellationToken token )
        {
            token.ThrowIfCancellationRequested ( );
            // Emitters are fetched before this PAN refreshes, so the refresh runs after the
            // emitter data is in place.
            await this._syncService.FetchEmittersAsync ( this, true, token );
            await this.RefreshAsync ( token );
        }

        /// <summary>
        /// Adds or updates each of the specified items.
        /// </summary>
        /// <returns>The async.</returns>
        /// <param name="itemsToUpdate">Items to update.</param>
        /// <param name="token">Token.</param>
        public async Task PushUpdateAsync ( IEnumerable<ISyncable> itemsToUpdate, CancellationToken token )
        {
            token.ThrowIfCancellationRequested ( );
            // Items are pushed one at a time, in enumeration order. If one fails or is cancelled,
            // the rest are not pushed and earlier items stay pushed. An empty sequence does
            // nothing.
            foreach ( var item in itemsToUpdate ) {
                // The token is passed to each item, so cancellation can also stop the loop partway
                // through.
                await item.AddOrUpdateAsync ( token );
            }
        }

        /// <summary>
        /// Propagates the update the Satellite infrastructure.
        /// </summary>
        /// <returns>The async.</returns>
        /// <param name="force">If true, force this update on the cloud.</param>
        /// <param name="token">Token.</param>
        public async Task PushUpdateAsync ( bool force, CancellationToken token )
        {
            token.ThrowIfCancellationRequested ( );

            // The force flag is handed to the sync service unchanged.
            await this._syncService.PushToSatelliteAsync ( this, force, token );
        }

        /// <summary>
        /// Pushes the update to the cloud.
        /// </summary>
        /// <returns>The update.</returns>
        /// <param name="token">Token.</param>
        public async Task PushUpdateAsync ( CancellationToken token )
        {
            token.ThrowIfCancellationRequested ( );

            // Unlike the overload with force, this one pushes to the cloud and not to the
            // satellite.
            await this._syncService.PushToCloudAsync ( this, token );
        }

        /// <summary>
        /// Adds a subscriber to the engine.
        /// </summary>
        public async Task<ISubscriberSession> StartSubscriptionAsync ( CancellationToken token )
        {
            token.ThrowIfCancellationRequested ( );

            // The session comes from the sync service, and the caller owns it once it is returned.
            return await this._syncService.StartSubscriptionAsync ( this, token );
        }

        /// <summary>
        /// Synchronizes this PAN through the sync service.
        /// </summary>
        /// <param name="token">Token.</param>
        public async Task SynchronizeAsync ( CancellationToken token )
        {
            token.ThrowIfCancellationRequested ( );

            await this._syncService.SynchronizeAsync ( this, token );
        }

        /// <summary>
        /// Adds or updates this PAN through the sync service.
        /// </summary>
        /// <param name="token">Token.</param>
        public async Task AddOrUpdateAsync ( CancellationToken token )
        {
            token.ThrowIfCancellationRequested ( );

            await this._syncService.UpdateItemAsync ( this, token );
        }

        /// <summary>
        /// Refreshes this PAN through the sync service.
        /// </summary>
        /// <param name="token">Token.</param>
        public async Task RefreshAsync ( CancellationToken token )
        {
            token.ThrowIfCancellationRequested ( );

            await this._syncService.RefreshItemAsync ( this, token );
        }
    }
    #endregion
}
