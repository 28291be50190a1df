/*
 * Shared base for the three kinds of group link. It exposes ParentId and ChildId straight from the
 * entity and routes update, refresh and delete to the service in _syncService, each after a
 * cancellation check. Subclasses build entities through CreateEntity, which records the PAN and
 * the type name that tells the kinds apart.
 */
using com.oblania.API.Implementation.Entities;
using com.oblania.API.Interfaces;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace com.oblania.API.Implementation
{
    internal abstract class GroupRelationship : BaseObject<GroupRelationshipEntity>, IGroupRelationship
    {
        protected ISyncService<GroupRelationship> _syncService;

        public GroupRelationship(GroupRelationshipEntity entity, ISyncService<GroupRelationship> syncService) : base(entity)
        {
            _syncService = syncService;
        }

        /// <summary>
        /// Unlike CreateEntity, this path gives the entity a fresh Id.
        /// </summary>
        public GroupRelationship(Guid PANId) : base(null)
        {
            _entity = new GroupRelationshipEntity()
            {
                Id = Guid.NewGuid(),
                PANId = PANId
            };
        }

        public override void SetSyncService(ISyncService svc)
        {
            // The as cast leaves the field null when the given service does not implement
            // ISyncService<GroupRelationship>.
            _syncService = svc as ISyncService<GroupRelationship>;
        }

        public Guid ParentId
        {
            get => _entity.ParentId;
            set => _entity.ParentId = value;
        }

        public Guid ChildId
        {
            get => _entity.ChildId;
            set => _entity.ChildId = value;
        }

        /// <summary>
        /// Declared with new, so calls made through a BaseObject reference reach the base method
        /// rather than this one; the same holds for RefreshAsync and DeleteAsync.
        /// </summary>
        new public async Task UpdateAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            await _syncService.UpdateItemAsync(this, token);
        }

        new public async Task RefreshAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            await _syncService.RefreshItemAsync(this, token);
        }

        new public async Task DeleteAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            await _syncService.DeleteItemAsync(this, token);
        }

        protected static GroupRelationshipEntity CreateEntity(Guid panID, string type)
        {
            GroupRelationshipEntity result = new GroupRelationshipEntity();
            result.PANId = panID;
            result.Type = type;
            return result;
        }
    }
}
