/*
 * Links a parent group to a child group and saves the link on creation. CreateAsync stops early on
 * a cancelled token, fills an entity tagged with this class name and binds it to a
 * GroupRelationshipSyncService for the PAN. It then awaits UpdateAsync before returning.
 */
using System;
using com.oblania.API.Implementation.Entities;
using System.Threading.Tasks;
using System.Threading;
using com.oblania.API.Sync;

namespace com.oblania.API.Implementation
{
    internal class GroupGroupRelationship : GroupRelationship
    {
        public GroupGroupRelationship(GroupRelationshipEntity entity, ISyncService<GroupRelationship> syncService) : base(entity, syncService)
        {
        }

        public static async Task<GroupGroupRelationship> CreateAsync(Guid panId, ISyncService service, Guid parentGroupId, Guid childGroupId, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            var entity = GroupRelationship.CreateEntity(panId, nameof(GroupGroupRelationship));
            entity.ParentId = parentGroupId;
            // ChildId here holds a group id, so the same entity shape describes groups nested in
            // groups.
            entity.ChildId = childGroupId;
            var result = new GroupGroupRelationship(entity, 
                new GroupRelationshipSyncService(service.ServerUrl, panId, service.UserCredentials, service.HubCapabilities));
            await result.UpdateAsync(token);
            return result;
        }
    }
}
