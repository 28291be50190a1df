using com.oblania.API.Implementation.Entities;
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace com.oblania.API.Implementation
{
    /// <summary>
    /// Represents the definition of an IO interface's input fixture state.
    /// </summary>
    /// <seealso cref="BaseObject{InputFixtureStateEntity}" />
    /// <seealso cref="Com.Oblania.Api.Uspf.IO.IInputFixtureState" />
    internal class InputFixtureState : BaseObject<InputFixtureStateEntity>, IInputFixtureState
    {
        #region Declarations

        /// <summary>
        /// Holds a reference to the sync service.
        /// </summary>
        private SyncService<InputFixtureState> _syncService;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="InputFixtureState"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="syncService">The sync service.</param>
        public InputFixtureState(InputFixtureStateEntity entity, SyncService<InputFixtureState> syncService)
            : base(entity)
        {
            // The service may be null; every async method below dereferences it without a check,
            // so a missing service surfaces as a NullReferenceException on first use.
            _syncService = syncService;
        }

        /// <summary>
        /// Sets the synchronize service.
        /// </summary>
        /// <param name="svc">The service.</param>
        public override void SetSyncService(SyncService svc)
        {
            // The "as" cast yields null when svc is not a SyncService<InputFixtureState>, silently
            // clearing the service rather than throwing.
            _syncService = svc as SyncService<InputFixtureState>;
        }

        #endregion

        #region IInputFixtureState Members

        /// <summary>
        /// Gets or sets the identifier of the associated fixture.
        /// </summary>
        /// <value>The identifier of the associated fixture.</value>
        public Guid ParentInputFixtureId { get { return _entity.ParentInputFixtureId; } set { _entity.ParentInputFixtureId = value; } }

        /// <summary>
        /// Gets or sets the identifier of the scene associated with this level.
        /// </summary>
        /// <value>The identifier of the scene.</value>
        public Guid SceneId { get { return _entity.SceneId; } set { _entity.SceneId = value; } }

        /// <summary>
        /// Gets or sets the light level.
        /// </summary>
        /// <value>The light level.</value>
        public int Level { get { return _entity.Level; } set { _entity.Level = value; } }

        /// <summary>
        /// Gets a value indicating whether this <see cref="InputFixtureState"/> is activated.
        /// </summary>
        /// <value><c>true</c> if activated; otherwise, <c>false</c>.</value>
        public bool IsActivated { get { return _entity.IsActivated; } set { _entity.IsActivated = value; } }

        /// <summary>
        /// Gets a value indicating whether the definition has been modified.
        /// </summary>
        /// <value><c>true</c> if modified; otherwise, <c>false</c>.</value>
        public bool IsModified { get { return _entity.IsModified; } set { _entity.IsModified = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether to restore default output fixture levels after timeout.
        /// </summary>
        /// <value><c><c>true</c> if [restore]; otherwise, <c>false</c>.</value>
        private bool Restore { get { return _entity.Restore; } set { _entity.Restore = value; } }

        /// <summary>
        /// Gets or sets the source item.
        /// </summary>
        /// <value>The scene.</value>
        public ISynchronous Scene
        {
            get
            {
                // The repository is resolved per call from PANId, so the result reflects the
                // repository's current contents, not a cached value.
                var repo = ObjectRepository.GetInstance(PANId);
                var scene = repo.GetItem<Scene>(SceneId);

                // SceneId may hold either a scene id or an event id; if no Scene matches, the id
                // is looked up as an Event, and an Event that is not a TimerEvent comes back as
                // null.
                if (scene == null) return repo.GetItem<Event>(SceneId) as TimerEvent;
                return scene;
            }
            set
            {
                var scene = value as Scene;
                var evt = value as Event;

                // Only a Scene or an Event is accepted; null also fails here because both casts
                // yield null.
                if (scene == null && evt == null) throw new System.InvalidOperationException(null);
                // The exact type is compared, so a subclass of TimerEvent is rejected as well.
                if (evt != null && evt.GetType() != typeof(TimerEvent)) throw new System.InvalidOperationException(null);
                // Only the id is stored; the getter re-reads the repository, so assigning an
                // object not held there makes the getter return null.
                SceneId = ((ISynchronous)value).GlobalId;
            }
        }

        /// <summary>
        /// Gets or sets the parent fixture.
        /// </summary>
        /// <value>The parent fixture.</value>
        public IIOFixture ParentInputFixture
        {
            get
            {
                //
                // get fixture from object repository
                //

                var repo = ObjectRepository.GetInstance(PANId);

                // Returns null when no fixture in the repository has ParentInputFixtureId as its
                // GlobalId.
                var fixture = repo.GetItems<IOFixture>(x => x.GlobalId == ParentInputFixtureId);
                return System.Linq.Enumerable.FirstOrDefault(fixture);
            }
        }

        /// <summary>
        /// Activates the state asynchronously.
        /// </summary>
        /// <param name="restore">if set to <c>true</c>, restore default ouput values after timeout.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        public virtual async Task ActivateAsync(bool restore = true, CancellationToken token = default(CancellationToken))
        {
            // The stored level is held aside and Level is sent as -1 during the call, so this
            // overload activates without an explicit level; the saved value is put back once the
            // call succeeds.
            var level = Level;
            Level = -1;

            // 
            // configure entity properties
            //

            Restore = restore;

            //
            // activate synchronously
            //

            await _syncService.ActivateAsync(this, token);

            //
            // update properties
            //

            Level = level;
            // If the sync call throws, neither Level nor IsActivated is restored here, so the
            // entity keeps Level -1.
            IsActivated = true;
        }

        /// <summary>
        /// Activates the state asynchronously.
        /// </summary>
        /// <param name="level">The light level.</param>
        /// <param name="restore">if set to <c>true</c>, restore default ouput values after timeout.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        public virtual async Task ActivateAsync(int level, bool restore = true, CancellationToken token = default(CancellationToken))
        {
            // 
            // configure entity properties
            //
            
            Restore = restore;

            //
            // activate synchronously
            //

            var inlevel = Level;

            // Level must be set before the call because the sync service reads it from this
            // object.
            try
            {
                Level = level;
                await _syncService.ActivateAsync(this, token);
                IsActivated = true;
            }
            catch (Exception uge)
            {
                // Rolls Level back so a failed activation leaves the prior level in place;
                // IsActivated is set by this overload only on success.
                Level = inlevel;
                // Rethrowing the variable resets the exception's stack trace to this point.
                throw uge;
            }            
        }

        /// <summary>
        /// Deactivates the definition asynchronously.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        public virtual async Task DeactivateAsync(CancellationToken token = default(CancellationToken))
        {
            // 
            // deactivate synchronously
            //

            await _syncService.DeactivateAsync(this, token);

            //
            // update properties
            //
            
            IsActivated = false;
        }

        /// <summary>
        /// Updates the definition asynchronously.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        public async Task UpdateAsync(CancellationToken token)
        {
            // Cancellation is checked before any sync work starts; later cancellation depends on
            // the sync service honouring the token.
            token.ThrowIfCancellationRequested();

            await _syncService.UpdateItemAsync(this, token);
        }

        /// <summary>
        /// Refreshes the state definition asynchronously.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        public async Task RefreshAsync(CancellationToken token)
        {
            // Fails fast on an already cancelled token before any call to the sync service.
            token.ThrowIfCancellationRequested();

            // refresh definition from cloud
            await _syncService.RefreshItemAsync(this, token);
        }

        #endregion
    }
}

namespace com.oblania.API.Implementation
{
    /// <summary>
    /// Represents the definition of a touchpad's brightness level button pressed state.
    /// </summary>
    /// <seealso cref="InputFixtureState" />
    /// <seealso cref="Com.Oblania.Api.Uspf.IO.ITouchpadBrightnessLevelButtonPressed" />
    internal class TouchpadBrightnessLevelButtonPressed : InputFixtureState, ITouchpadBrightnessLevelButtonPressed
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TouchpadBrightnessLevelButtonPressed" /> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="service">The sync service.</param>
        public TouchpadBrightnessLevelButtonPressed(InputFixtureStateEntity entity, SyncService<InputFixtureState> service)
            : base(entity, service)
        {

        }
    }
}

namespace com.oblania.API.Implementation
{
    /// <summary>
    /// Represents a touchpad's brightness step button pressed state.
    /// </summary>
    /// <seealso cref="InputFixtureState" />
    /// <seealso cref="Com.Oblania.Api.Uspf.IO.ITouchpadBrightnessStepButtonPressed" />
    internal class TouchpadBrightnessStepButtonPressed : InputFixtureState, ITouchpadBrightnessStepButtonPressed
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TouchpadBrightnessStepButtonPressed" /> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="service">The sync service.</param>
        public TouchpadBrightnessStepButtonPressed(InputFixtureStateEntity entity, SyncService<InputFixtureState> service)
            : base(entity, service)
        {

        }
    }
}
