/*
 * Follows the same creation path as the device link, but the child is an emitter. The entity is
 * tagged with this class name and given both ids, then bound to a new GroupRelationshipSyncService
 * for the PAN. It is saved through UpdateAsync before being returned.
 */
using com.oblania.API.Implementation.Entities;
using com.oblania.API.Interfaces;
using com.oblania.API.Sync;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace com.oblania.API.Implementation
{
    internal class EmitterGroupRelationship : GroupRelationship
    {
        public EmitterGroupRelationship(GroupRelationshipEntity entity, ISyncService<GroupRelationship> syncService)
            : base(entity, syncService)
        {
        }

        public static async Task<EmitterGroupRelationship> CreateAsync(Guid panId, ISyncService service, Guid parentGroupId, Guid emitterId, CancellationToken token)
        {
            // Checking first means a cancelled call builds no entity or sync service.
            token.ThrowIfCancellationRequested();

            var entity = GroupRelationship.CreateEntity(panId, nameof(EmitterGroupRelationship));
            entity.ParentId = parentGroupId;
            entity.ChildId = emitterId;
            var result = new EmitterGroupRelationship(entity, 
                new GroupRelationshipSyncService(service.ServerUrl, panId, service.UserCredentials, service.HubCapabilities));
            await result.UpdateAsync(token);
            return result;
        }
    }
}
