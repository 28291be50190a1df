/*
 * Syncs InterpanBridge objects for one hub, built either from another service or from an explicit
 * server URL, PAN id, user and capabilities.
 */
namespace com.oblania.API.Implementation
{
	using System;

	internal class InterpanBridgeSyncService : SyncService<InterpanBridge, Entities.InterpanBridgeEntity>
	{
		#region Constructors
		public InterpanBridgeSyncService(SyncServiceBase other)
			:this(other.ServerUrl, other.Hub.PANId, other.UserCredentials, other.HubCapabilities)
		{
		}

		/// <summary>
		/// The PAN id selects both the endpoint path and the repository instance that holds the
		/// synced objects.
		/// </summary>
		public InterpanBridgeSyncService(String serverUrl, Guid panId, HubUser user, HubCapabilities hubcaps)
			:base(serverUrl, BuildUrl(serverUrl, String.Concat(BELRIDOR_URL_PREFIX, panId, "")), ObjectRepository.GetInstance(panId), user, hubcaps)
		{
		}
        #endregion
	}
}
