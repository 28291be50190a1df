/*
 * Syncs BelridorHub objects with the server. It is built either from an existing service's
 * settings or from an explicit URL, PAN id, user and capabilities.
 */
namespace com.oblania.API.Implementation
{
	using System;

	internal class BelridorHubSyncService : SyncService<BelridorHub, Entities.BelridorHubEntity>
	{
		#region Constructors
		public BelridorHubSyncService(SyncServiceBase other)
			:this(other.ServerUrl, other.Hub.PANId, other.UserCredentials, other.HubCapabilities)
		{
		}

		/// <summary>
		/// The PAN id picks both the endpoint path and the shared object repository instance.
		/// </summary>
		public BelridorHubSyncService(String serverUrl, Guid panId, HubUser user, HubCapabilities hubcaps)
			:base(serverUrl, BuildUrl(serverUrl, String.Concat(BELRIDOR_URL_PREFIX, panId, "")), ObjectRepository.GetInstance(panId), user, hubcaps)
		{
		}
		#endregion
	}
}
