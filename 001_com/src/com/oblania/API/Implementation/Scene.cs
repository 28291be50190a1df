/*
 * Wraps a SceneEntity as a scene object: properties read and write the entity, and the async
 * methods push or pull changes through an injected scene sync service. Scene states are linked to
 * a scene by their SceneId and are looked up in the per-PAN ObjectRepository. Cloning a state
 * copies it into this scene and saves it; for a dynamic lamp collection it then clones the
 * template's children under the new collection. SendItToAsync builds and saves a bridge from this
 * scene to a scene that may sit in another PAN.
 */
namespace com.oblania.API.Implementation
{
    using global::System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using com.oblania.API.Implementation.Entities;

    /// <summary>
    /// Property setters change only the wrapped entity; nothing reaches the sync service until
    /// UpdateAsync, ActivateAsync or ChangeLevelAsync is called.
    /// </summary>
    internal class Scene : BaseObject<SceneEntity>, IScene
    {
        /// <summary>
        /// Used by every async method except CloneSceneState and RemoveSceneState, which save
        /// through the SceneState itself, so it must be set before those calls.
        /// </summary>
        private ISceneSyncService _syncService;

        /// <summary>
        /// Initializes a new instance of the <see cref="Scene"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="syncService">The synchronize service.</param>
        public Scene(SceneEntity entity, ISyncService<Scene> syncService)
            : base(entity)
        {
            // Only the ISceneSyncService view of the given service is kept; SetSyncService can
            // replace it later.
            this._syncService = syncService as ISceneSyncService;
        }

        /// <summary>
        /// Set Synchronize Service
        /// </summary>
        /// <param name="svc"></param>
        public override void SetSyncService(ISyncService svc)
        {
            _syncService = svc as ISceneSyncService;
        }

        public string Name
        {
            get
            {
                return this._entity.Name;
            }

            set
            {
                this._entity.Name = value;
            }
        }

        public IGroup MasterGroup
        {
            get
            {
                // Looked up on each read by MasterGroupId in the repository of this scene's PAN,
                // so no group reference is stored on the scene.
                return ObjectRepository.GetInstance(PANId).GetItem<Group>(_entity.MasterGroupId);
            }

            set
            {
                // Null stores Guid.Empty; this is the same field that MasterGroupId exposes, so
                // the two properties always agree.
                this._entity.MasterGroupId = (value == null ? Guid.Empty : value.Id);
            }
        }

        public override string ToString()
		{
		    return Name;
		}

        /// <summary>
        /// Gets the level.
        /// </summary>
        /// <value>
        /// The level.
        /// </value>
        public int Level => this._entity.Level;

        /// <summary>
        /// Gets a value indicating whether this <see cref="Scene"/> is active.
        /// </summary>
        /// <value>
        ///   <c>true</c> if active; otherwise, <c>false</c>.
        /// </value>
        public bool Active => this._entity.Active;

        public Guid MasterGroupId
        {
            get
            {
                return this._entity.MasterGroupId;
            }

            set
            {
                this._entity.MasterGroupId = value;
            }
        }

        public int ContentId
        {
            get
            {
                return this._entity.ContentId;
            }

            set
            {
                this._entity.ContentId = value;
            }
        }

        public bool IsShow
        {
            get { return _entity.IsShow; }
            set { _entity.IsShow = value; }
        }

        public bool IsShowStep
        {
            get { return _entity.IsShowStep; }
            set { _entity.IsShowStep = value; }
        }

        public int ShowGroupNumber
        {
            get { return _entity.ShowGroupNumber; }
            set { _entity.ShowGroupNumber = value; }
        }

        /// <summary>
        /// All scene state.
        /// </summary>
        /// <value>
        /// The scene state.
        /// </value>
        public IEnumerable<ISceneState> AllSceneState
        {
            get
            {
                var objRepo = ObjectRepository.GetInstance(PANId);
                // Filtered by SceneId on each read, so a state detached by RemoveSceneState
                // (SceneId set to Guid.Empty) no longer appears.
                return objRepo.GetItems<SceneState>(s => s.SceneId == Id);
            }
        }

        /// <param name="templateSceneState"></param>
        /// <param name="controlTarget"></param>
        /// <param name="token"></param>
        public async Task<ISceneState> CloneSceneState(
            ISceneState templateSceneState,
            IDevice controlTarget,
            CancellationToken token)
        {
            // A null parent makes the template clone a top-level state of this scene.
            return await this.CreateSceneStateAsyncHelper(templateSceneState, controlTarget, token, null);
        }

        // Helper method that uses a pseudo-recursive pattern to support copying dynamic scenes.
        // Will fail to recognize cyclic cases (where a scene contains itself)... but that would be 
        // insane anyway, so we'll assume the user is not insane.
        private async Task<ISceneState> CreateSceneStateAsyncHelper(
            ISceneState templateSceneState,
            IDevice controlTarget,
            CancellationToken token,
            ISceneState parentDynamicSceneStateCollection = null)
        {
            token.ThrowIfCancellationRequested();

            // The parent collection, null at the top level, is handed to CloneAsync; the clone is
            // then re-attached to this scene below.
            var sceneState = await ((templateSceneState as SceneState).CloneAsync(token, parentDynamicSceneStateCollection)) as SceneState;

            sceneState.SceneId = Id;
            // The clone gets ContentId ushort.MaxValue before its first save.
            sceneState.Entity.ContentId = ushort.MaxValue;
            
            // A null target keeps whatever target the clone carries; nested calls always pass
            // null.
            if (controlTarget != null)
                sceneState.ControlTarget = controlTarget;

            // The clone is saved before the loop below, so each child is cloned only after its new
            // parent collection has been updated.
            await sceneState.UpdateAsync(token);

            // specific case: need to handle dynamic lamp collection separately
            if (templateSceneState is DynamicLampSceneCollection)
            {
                // Every SceneState in the PAN is fetched; the query keeps DynamicLampSceneState
                // items whose ParentId is the template's Id, whichever scene they belong to.
                var ourOldTogglers = ObjectRepository.GetInstance(this.PANId).GetItems<SceneState>(s => true);

                foreach (var templateSceneOutOfCollection in 
                    from s in ourOldTogglers
                    where s is DynamicLampSceneState
                        && (s as DynamicLampSceneState).ParentId == templateSceneState.Id
                    select s)
                {
                    // Children are cloned one after another with the new collection as parent.
                    // Example: a template collection with three children gives one new collection
                    // and three new child states, four saves in all.
                    await this.CreateSceneStateAsyncHelper(templateSceneOutOfCollection, null, token, sceneState);
                }
            }

            return sceneState;
        }

        /// <param name="state"></param>
        /// <param name="token"></param>
        public async Task RemoveSceneState(
            ISceneState state,
            CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            var concreteState = state as SceneState;

            // The state is not deleted; clearing SceneId and saving only detaches it from this
            // scene.
            concreteState.SceneId = Guid.Empty;

            await concreteState.UpdateAsync(token);
        }

        /// <param name="level"></param>
        /// <param name="token"></param>
        public async Task ChangeLevelAsync(ushort level, CancellationToken token = default(CancellationToken))
        {
            token.ThrowIfCancellationRequested();

            // The ushort level widens into the int field (0 to 65535); it is written locally and
            // sent with the activation that follows, with no separate UpdateAsync.
            this._entity.Level = level;

            await this.ActivateAsync(token);
        }

        /// <param name="token"></param>
        public async Task ActivateAsync(CancellationToken token = default(CancellationToken))
        {
            token.ThrowIfCancellationRequested();

            // Each of these methods checks the token first, so a cancelled token throws before any
            // call reaches the sync service.
            await _syncService.ActivateAsync(this, token);
        }

        /// <param name="token"></param>
        public async Task DeactivateAsync(CancellationToken token = default(CancellationToken))
        {
            token.ThrowIfCancellationRequested();

            await _syncService.DeactivateAsync(this, token);
        }

        /// <param name="token"></param>
        public async Task UpdateAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            // Pushes the entity's current values, including any property changes made since the
            // last save.
            await _syncService.UpdateItemAsync(this, token);
        }

        /// <param name="token"></param>
        public async Task RefreshAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            // Asks the sync service to reload this scene's data.
            await _syncService.RefreshItemAsync(this, token);
        }

        /// <param name="token"></param>
        public async Task DeleteAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            await _syncService.DeleteItemAsync(this, token);
        }

        /// <param name="dest"></param>
        /// <param name="token"></param>
        public async Task<IInterpanBridgeScene> SendItToAsync(
            IScene dest,
            CancellationToken token = default(CancellationToken))
        {
            token.ThrowIfCancellationRequested();

            // dest must be a Scene, since its PANId is read through a cast; the bridge belongs to
            // this scene's PAN and points at dest in dest's PAN.
            InterpanBridgeEntity entity = new InterpanBridgeEntity
            {
                SourceId = this.Id,
                DestinationPAN = (dest as Scene).PANId,
                DestinationId = dest.Id,
                PANId = this.PANId,
                Type = typeof(InterpanBridgeScene).Name,
            };

            // The bridge gets its own sync service for this scene's PAN, built from this scene's
            // server URL, credentials and hub capabilities.
            InterpanBridgeScene retval = new InterpanBridgeScene(
                entity, 
                new InterpanBridgeSceneSyncService(
                    this._syncService.ServerUrl,
                    this.PANId,
                    this._syncService.UserCredentials,
                    this._syncService.HubCapabilities));

            // Saved before returning, so the caller receives a bridge that has already been sent
            // through its sync service.
            await retval.UpdateAsync(token);

            return retval;
        }
    }
}
