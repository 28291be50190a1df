/*
 * Wraps a GroupEntity so the group's fields read and write straight through to it. Server-side
 * work goes through a SyncService tied to the group's PAN. The default state, members and parents
 * are looked up in the per-PAN ObjectRepository each time they are read; nothing is cached here.
 * Membership changes call the hub first, throw OblaniaException if the response reports failure,
 * and then resync group-member relationships. CreateAsync pushes a new group with UpdateAsync
 * before returning it, and a state change is pushed and then followed by a refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.oblania.API.Implementation.Entities;
using System.Threading.Tasks;
using System.Threading;

namespace com.oblania.API.Implementation
{
    class Group : BaseObject<GroupEntity>, IGroup
    {
        /// <summary>
        /// Declared with new, so every call in this class uses this SyncService-typed field and not
        /// any inherited member of the same name.
        /// </summary>
        new private SyncService _syncService;
        public Group(GroupEntity entity, SyncService syncService) : base(entity)
        {
            _syncService = syncService;
        }

        public override void SetSyncService(ISyncService svc)
        {
            // Callers must pass a SyncService, because the as-cast turns any other ISyncService
            // implementation into null.
            _syncService = svc as SyncService;
        }

        public override string ToString()
        {
            // For example, Name "Kitchen" with Address 5 gives "Kitchen (Address: 5)".
            return this.Name + " (Address: " + this.Address + ")";
        }

        #region IGroup Members

        /// <summary>
        /// Name of the Group
        /// </summary>
        public string Name
        {
            get
            {
                return _entity.Name;
            }
            set
            {
                _entity.Name = value;
            }
        }

        /// <summary>
        /// Unique address of the Group on the PAN
        /// </summary>
        public int Address { 
            get
            {
                return _entity.Address;
            }
            set
            {
                _entity.Address = value;
            } 
        }

        /// <summary>
        /// Whether or not the User is allowed to delete this Group
        /// </summary>
        public bool UserCanDelete
        {
            get
            {
                return _entity.UserCanDelete;
            }
            set
            {
                _entity.UserCanDelete = value;
            }
        }

        /// <summary>
        /// The array is handed over by reference in both directions, so editing its elements
        /// changes the entity's array in place.
        /// </summary>
        public ushort[] ChildGroupAddresses
        {
            get
            {
                return _entity.ChildGroupAddresses;
            }
            set
            {
                _entity.ChildGroupAddresses = value;
            }
        }

        /// <summary>
        /// Maps onto the entity's IsPhotosensorControlled flag, so both names read and write the
        /// same stored value.
        /// </summary>
        public bool IsAnalogGroup
        {
            get
            {
                return _entity.IsPhotosensorControlled;
            }

            set
            {
                _entity.IsPhotosensorControlled = value;
            }
        }
        public int AnalogMasterGroupAddress
        {
            get
            {
                return _entity.AnalogMasterGroupAddress;
            }
            set
            {
                _entity.AnalogMasterGroupAddress = value;
            }
        }

        public int AnalogPacketOffset
        {
            get
            {
                return _entity.AnalogPacketOffset;
            }
            set
            {
                _entity.AnalogPacketOffset = value;
            }
        }

        /// <summary>
        /// The Default State assigned to the Group. Associated Devices should ideally
        /// be set to this state.
        /// </summary>
        public ISceneState DefaultState
        {
            get
            {
                // Resolves the stored scene-state id against the repository for this group's PAN
                // each time it is read.
                return ObjectRepository.GetInstance(PANId).GetItem<SceneState>(_entity.DefaultTemplateSceneStateId);
            }
            set
            {
                // The value must be a BaseObject<SceneStateEntity>. Otherwise the as-cast yields
                // null and reading Id throws NullReferenceException, as it also does for a null
                // value.
                _entity.DefaultTemplateSceneStateId = (value as BaseObject<SceneStateEntity>).Id;
            }
        }
        /// <summary>
        /// Creates a Group
        /// </summary>
        /// <param name="name">Name of the Group</param>
        /// <param name="panId">PAN the Group is created in</param>
        /// <returns>The created Group</returns>
        public async static Task<Group> CreateAsync(string name, Guid panId, ISyncService service, CancellationToken token, int address = 0)
        {
            // Each call gets a fresh Guid, and Type is set to "Group". Address defaults to 0 when
            // the caller omits it.
            var groupEntity = new GroupEntity
            {
                Address = address,
                Name = name,
                Id = Guid.NewGuid(),
                PANId = panId,
                Type = typeof(Group).Name,
            };

            // Instantiate the object 
            var group = new Group(groupEntity, new SyncService(service.ServerUrl, panId, service.UserCredentials, service.HubCapabilities));
            // The group is sent to the server before the caller receives it. A cancelled token
            // throws before anything is sent.
            await group.UpdateAsync(token);

            return group;
        }

        /// <summary>
        /// Devices, Emitters and Groups associated with the Group
        /// </summary>
        public IEnumerable<IGroupMember> Members
        {
            get
            {
                var returnList = new List<IGroupMember>();
                var repo = ObjectRepository.GetInstance(PANId);

                // The same relationship query is run three times. Each child id is tried in turn
                // as a Device, then an Emitter, then a Group, and only lookups that return
                // non-null are added. The resulting list holds devices first, then emitters, then
                // groups.
                var childDevices = repo.GetItems<GroupRelationship>(n => n.ParentId == this.Id); 
                foreach (var childDevice in childDevices)
                {
                    var device = ObjectRepository.GetInstance(PANId).GetItem<Device>(childDevice.ChildId);
                    if (device != null)
                        returnList.Add(device);
                }

                var childEmitters = ObjectRepository.GetInstance(PANId).GetItems<GroupRelationship>(n => n.ParentId == this.Id);
                foreach (var childEmitter in childEmitters)
                {
                    var emitter = ObjectRepository.GetInstance(PANId).GetItem<Emitter>(childEmitter.ChildId);
                    if (emitter != null)
                        returnList.Add(emitter);
                }

                var childGroups = ObjectRepository.GetInstance(PANId).GetItems<GroupRelationship>(n => n.ParentId == this.Id);
                foreach (var childGroup in childGroups)
                {
                    var group = ObjectRepository.GetInstance(PANId).GetItem<Group>(childGroup.ChildId);
                    if (group != null)
                        returnList.Add(group);
                }

                return returnList;
            }
        }

        /// <summary>
        /// Assigns a Child to the Group
        /// </summary>
        /// <param name="child">The Child to assign to the Group</param>
        public async Task AddGroupPropertyAsync(IGroupMember child, CancellationToken token)
        {
            // Cancellation is checked only once, before the hub call.
            token.ThrowIfCancellationRequested();
            // The hub call must succeed before the local relationship sync, so a failure leaves
            // the local data untouched and surfaces as a OblaniaException.
            var response = await _syncService.AddPropertyToGroupAsync(this, child, token);
            // The hub's status is converted to a group error code before it is thrown.
            if(!response.Success)
                throw new OblaniaException(source.ErrorCodeConverters.N4StatusToGroupErrorCode(response.Error));
            // A new relationship sync service is built over this group's sync service, and its
            // SyncItemsAsync is awaited so the relationship sync runs after the hub change.
            var syncService = new GroupMemberRelationshipSyncService((IBaseSyncService)_syncService);
            await syncService.SyncItemsAsync(token);
        }

        public async Task RemoveGroupPropertyAsync(IGroupMember child, CancellationToken token)
        {
            // Mirrors AddGroupPropertyAsync: the hub removal must succeed before the relationships
            // are resynced.
            token.ThrowIfCancellationRequested();
            var response = await _syncService.RemovePropertyFromGroupAsync(this, child, token);
            if (!response.Success)
                throw new OblaniaException(source.ErrorCodeConverters.N4StatusToGroupErrorCode(response.Error));
            var syncService = new GroupMemberRelationshipSyncService((IBaseSyncService)_syncService);
            await syncService.SyncItemsAsync(token);
        }

        /// <summary>
        /// Walks Members depth-first. It throws InvalidOperationException if otherGroup, or any
        /// group nested inside it, has this group's Id.
        /// </summary>
        private void RecursiveGroupCheck(Group otherGroup)
        {
            if (otherGroup.Id == this.Id)
                throw new InvalidOperationException();

            foreach (var member in otherGroup.Members)
            {
                var group = member as Group;
                if (group != null)
                    RecursiveGroupCheck(group);
            }
        }

        /// <summary>
        /// Parents associated with the Object
        /// </summary>
        public IEnumerable<IParent> Parents
        {
            get
            {
                // An empty relationship store short-circuits to an empty result without scanning
                // the groups.
                if (ObjectRepository.GetInstance(this.PANId).RepoIsEmpty<GroupRelationship>())
                    return Enumerable.Empty<IParent>();

                // Only group-to-group relationships whose child is this group count. Device and
                // emitter links are ignored.
                var allRelationships = ObjectRepository.GetInstance(this.PANId).GetItems<GroupRelationship>(gr => gr is GroupGroupRelationship && gr.ChildId == this.Id);
                var returnList = new List<Group>();
                // Every group in the PAN is compared against every matching relationship. A group
                // is added once per relationship naming it as parent, so two such relationships to
                // group A put A in the list twice.
                foreach (var g in ObjectRepository.GetInstance(this.PANId).GetItems<Group>(g => true))
                {
                    foreach (var relationship in allRelationships)
                    {
                        if (relationship.ParentId == g.Id)
                            returnList.Add(g);
                    }
                }
                return returnList;
            }
        }

        /// <summary>
        /// Deletes a Group
        /// </summary>
        public async Task DeleteAsync(CancellationToken token)
        {
            // Delete, Update and Refresh all check the token and then hand this object to the
            // matching SyncService call.
            token.ThrowIfCancellationRequested();
            await _syncService.DeleteItemAsync(this, token);
        }

        /// <summary>
        /// Updates the Group on the server
        /// </summary>
        public async Task UpdateAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            await _syncService.UpdateItemAsync(this, token);
        }

        /// <summary>
        /// Refreshes the Group from the server
        /// </summary>
        public async Task RefreshAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            await _syncService.RefreshItemAsync(this, token);
        }
        #endregion

        #region IHasState Members
        public States State 
        { 
            get
            {
                // There is no setter. State changes only through the server, via
                // UpdateGroupStateAsync and its refresh.
                return _entity.State;
            }
        }

        /// <summary>
        /// The default token is never cancelled. Any States value other than a LampState throws
        /// InvalidOperationException before the hub is contacted.
        /// </summary>
        public async Task UpdateGroupStateAsync(States state, CancellationToken token = new CancellationToken())
        {
            var lampState = state as LampState;
            if (lampState == null)
                throw new InvalidOperationException();

            var response = await _syncService.SetItemStateAsync(this, lampState, token);
            // Reloads the group from the server after the push, so State reflects what the server
            // now holds.
            await this.RefreshAsync(token);
        }

        #endregion
    }
}
