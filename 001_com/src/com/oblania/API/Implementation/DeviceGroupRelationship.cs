/*
 * Creates a link from a parent group to a device and saves it before returning it. The entity is
 * tagged with this class name and given both ids. A GroupRelationshipSyncService is built from the
 * caller's service settings for the same PAN, and UpdateAsync pushes the entity through it.
 */
using com.oblania.API.Implementation.Entities;
using com.oblania.API.Sync;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace com.oblania.API.Implementation
{
    internal class DeviceGroupRelationship : GroupRelationship
    {
        public DeviceGroupRelationship(GroupRelationshipEntity entity, ISyncService<GroupRelationship> syncService)
            : base(entity, syncService)
        {
        }

        public static async Task<DeviceGroupRelationship> CreateAsync(Guid panId, ISyncService service, Guid parentGroupId, Guid deviceId, CancellationToken token)
        {
            var entity = GroupRelationship.CreateEntity(panId, nameof(DeviceGroupRelationship));
            entity.ParentId = parentGroupId;
            entity.ChildId = deviceId;
            var result = new DeviceGroupRelationship(entity, 
                new GroupRelationshipSyncService(service.ServerUrl, panId, service.UserCredentials, service.HubCapabilities));
            // Cancellation is checked inside UpdateAsync before syncing.
            await result.UpdateAsync(token);
            return result;
        }
    }
}
