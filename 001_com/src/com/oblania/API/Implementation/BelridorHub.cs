/*
 * Wraps a BelridorHubEntity so that IP, Port, User, Password and IntegrationId read and write its
 * fields without any validation. RefreshAsync, UpdateAsync and DeleteAsync each throw if the token
 * is already cancelled, then pass this object and the token to a BasicSyncService<BelridorHub>.
 * BelridorHomeworksQSProcessor adds no members, so the same service type handles it.
 */
using com.oblania.API.Implementation.Entities;
using com.oblania.API.Interfaces;
using com.oblania.API.Utilities;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace com.oblania.API.Implementation
{
	class BelridorHub : BaseObject<BelridorHubEntity>, global::BelridorHub.IBelridorHub
    {
        /// <summary>
        /// Typed to BelridorHub, so subclasses such as BelridorHomeworksQSProcessor go through the
        /// same service.
        /// </summary>
        private BasicSyncService<BelridorHub> _syncService;

		/// <summary>
		/// syncService is kept as given, and a null here fails only once an async method runs.
		/// </summary>
		public BelridorHub(BelridorHubEntity entity, BasicSyncService<BelridorHub> syncService) : base(entity)
        {
            _syncService = syncService;
        }

		/// <summary>
		/// Only a BasicSyncService&lt;BelridorHub&gt; is kept. Any other type, or null, leaves the
		/// field null, and the async calls below then throw.
		/// </summary>
		public override void SetSyncService(ISyncService syncService)
        {
            _syncService = syncService as BasicSyncService<BelridorHub>;
        }

        #region BELRIDOR HUB PROPERTIES
        /// <summary>
        /// Kept as the raw string, and an empty or malformed value is stored unchanged.
        /// </summary>
        public string IP
        {
            get
            {
                return _entity.IP;
            }
            set
            {
                _entity.IP = value;
            }
        }

        /// <summary>
        /// Any int is accepted, including zero, negatives or values above 65535.
        /// </summary>
        public int Port
        {
            get
            {
                return _entity.Port;
            }
            set
            {
                _entity.Port = value;
            }
        }

        public string User
        {
            get
            {
                return _entity.User;
            }
            set
            {
                _entity.User = value;
            }
        }

        public string Password
        {
            get
            {
                return _entity.Password;
            }
            set
            {
                _entity.Password = value;
            }
        }

        public int IntegrationId
        {
            get
            {
                return _entity.IntegrationId;
            }
            set
            {
                _entity.IntegrationId = value;
            }
        }
        #endregion

        /// <summary>
        /// Cancellation is checked only before the call. Later cancellation is left to
        /// RefreshItemAsync.
        /// </summary>
        public async Task RefreshAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            await _syncService.RefreshItemAsync(this, token);
        }

		/// <summary>
		/// The service receives this whole object, so every property set beforehand goes with it.
		/// </summary>
		public async Task UpdateAsync(CancellationToken token)
		{
			token.ThrowIfCancellationRequested();
			await _syncService.UpdateItemAsync(this, token);
		}

		public async Task DeleteAsync(CancellationToken token)
		{
			token.ThrowIfCancellationRequested();
			await _syncService.DeleteItemAsync(this, token);
		}
	}

    class BelridorHomeworksQSProcessor : BelridorHub
    {
		public BelridorHomeworksQSProcessor(BelridorHubEntity entity, BasicSyncService<BelridorHub> syncService) : base(entity, syncService)
        {

        }
    }
}
