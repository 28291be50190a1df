using com.oblania.API.Implementation.Entities;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace com.oblania.API.Implementation
{
    /// <summary>
    /// Represents an IO interface output fixture.
    /// </summary>
    /// <seealso cref="BaseObject{IOFixtureEntity}" />
    /// <seealso cref="Com.Oblania.Api.Uspf.IO.IIOFixture" />
    internal class IOFixture : BaseObject<IOFixtureEntity>, IIOFixture
    {
        /// <summary>
        /// The synchronize service.
        /// </summary>
        private SyncService<IOFixture> _syncService;

        /// <summary>
        /// Initializes a new instance of the <see cref="IOFixture"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="syncService">The sync service.</param>
        public IOFixture(IOFixtureEntity entity, SyncService<IOFixture> syncService)
            : base(entity)

        {
            // A null service is accepted here; UpdateAsync and RefreshAsync would then throw
            // NullReferenceException.
            _syncService = syncService;
        }

        /// <summary>
        /// Sets the synchronize service.
        /// </summary>
        /// <param name="svc">The service.</param>
        public override void SetSyncService(SyncService svc)
        {
            // Any service that is not a SyncService<IOFixture> becomes null through the "as" cast.
            _syncService = svc as SyncService<IOFixture>;
        }

        /// <summary>
        /// Gets or sets the identifier of the associated IO interface.
        /// </summary>
        /// <value>The identifier of the associated IO interface.</value>
        public Guid ParentIOInterfaceId { get { return _entity.ParentIOInterfaceId; } set { _entity.ParentIOInterfaceId = value; } }

        /// <summary>
        /// Gets the parent IO interface of this load.
        /// </summary>
        /// <value>The parent IO interface.</value>
        public IIOInterface ParentIOInterface
        {
            get
            {
                //
                // get IO interface from object repository
                //

                var ioinfc = ObjectRepository.GetInstance(PANId);
                // Looked up by GlobalId on each access, so a changed ParentIOInterfaceId takes
                // effect on the next read.
                var result = ioinfc.GetItems<IOInterface>(x => x.GlobalId == ParentIOInterfaceId);
                // Null when no IO interface with that id is in the repository.
                return System.Linq.Enumerable.FirstOrDefault(result);
            }
        }

        /// <summary>
        /// Gets or sets the button name.
        /// </summary>
        /// <value>The name of the button.</value>
        public string ButtonName { get { return _entity.ButtonName; } set { _entity.ButtonName = value; } }

        /// <summary>
        /// Gets or sets the button identifier.
        /// </summary>
        /// <value>The button identifier.</value>
        public int ButtonId { get { return _entity.ButtonId; } set { _entity.ButtonId = value; } }

        /// <summary>
        /// Gets or sets the button's global id.
        /// </summary>
        /// <value>The button's global id.</value>
        public int ButtonGlobalId { get { return _entity.GlobalId; } set { _entity.GlobalId = value; } }

        /// <summary>
        /// Gets or sets the master group id.
        /// </summary>
        /// <value>The master group id.</value>
        public Guid MasterGroupId { get { return _entity.MasterGroupId; } set { _entity.MasterGroupId = value; } }

        /// <summary>
        /// Gets the input fixture states.
        /// </summary>
        /// <value>The input fixture states.</value>
        public IEnumerable<IInputFixtureState> InputFixtureStates
        {
            get
            {
                //
                // get input states from object repository
                //

                var repo = ObjectRepository.GetInstance(PANId);
                // Matches states whose ParentInputFixtureId equals this fixture's GlobalId; an
                // empty sequence means no states are linked. The query is re-run on each access.
                return repo.GetItems<InputFixtureState>(x => x.ParentInputFixtureId == this.GlobalId);
            }
        }

        #region Methods

        /// <summary>
        /// Updates the fixture asynchronously.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        /// <returns></returns>
        public async Task UpdateAsync(CancellationToken token)
        {
            // Throws OperationCanceledException before the update is sent if cancellation was
            // already requested.
            token.ThrowIfCancellationRequested();

            await _syncService.UpdateItemAsync(this, token);
        }

        /// <summary>
        /// Refreshes the fixture state asynchronously.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        /// <returns></returns>
        public async Task RefreshAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            // Overwrites local values with the synchronized definition, so unsaved local changes
            // may be replaced.
            await _syncService.RefreshItemAsync(this, token);
        }

        #endregion

    }
}

namespace com.oblania.API.Implementation
{    /// <summary>
    /// Represents an IO interface touchpad button.
    /// </summary>
    /// <seealso cref="IOFixture" />
    /// <seealso cref="Com.Oblania.Api.Uspf.IO.ITouchpadButton" />
    internal class TouchpadButton : IOFixture, ITouchpadButton
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TouchpadButton"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="service">The sync service.</param>
        public TouchpadButton(IOFixtureEntity entity, SyncService<IOFixture> service)
            : base(entity, service)
        {
        }
    }
}

namespace com.oblania.API.Implementation
{
    /// <summary>
    /// Represents a touchpad's action button pressed state.
    /// </summary>
    /// <seealso cref="InputFixtureState" />
    /// <seealso cref="Com.Oblania.Api.Uspf.IO.ITouchpadActionButtonPressed" />
    internal class TouchpadActionButtonPressed : InputFixtureState, ITouchpadActionButtonPressed
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TouchpadActionButtonPressed" /> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="service">The sync service.</param>
        public TouchpadActionButtonPressed(InputFixtureStateEntity entity, SyncService<InputFixtureState> service)
            : base(entity, service)
        {
        }
    }
}
