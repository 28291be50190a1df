/*
 * Syncs APIAction objects and their entities with the server for one hub, which is picked by its
 * PAN id.
 */
using System;

namespace com.oblania.API.Implementation
{
    internal class APIActionSyncService : SyncService<APIAction, Entities.APIActionEntity>
    {
        #region Constructors

        public APIActionSyncService(SyncServiceBase other)
            : this(other.ServerUrl, other.Hub.PANId, other.UserCredentials, other.HubCapabilities)
        {
        }

        /// <summary>
        /// The endpoint is the Belridor prefix joined with the PAN id, and objects go into the
        /// repository ObjectRepository returns for that PAN id.
        /// </summary>
        public APIActionSyncService(String serverUrl, Guid panId, HubUser user, HubCapabilities hubcaps)
            : base(serverUrl, BuildUrl(serverUrl, String.Concat(BELRIDOR_URL_PREFIX, panId, "")), ObjectRepository.GetInstance(panId), user, hubcaps)
        {
        }

        #endregion
    }
}
