/*
 * Syncs EmitterSet objects for one hub, which is the service type that EmitterSet's as cast
 * expects. Both constructors end in the same base call.
 */
namespace com.oblania.API.Implementation
{
	using System;

	internal class EmitterSetSyncService : SyncService<EmitterSet, Entities.EmitterSetEntity>
	{
		#region Constructors
		public EmitterSetSyncService(SyncServiceBase other)
			:this(other.ServerUrl, other.Hub.PANId, other.UserCredentials, other.HubCapabilities)
		{
		}

		/// <summary>
		/// The endpoint comes from the Belridor prefix and PAN id, and the repository from
		/// ObjectRepository for that hub.
		/// </summary>
		public EmitterSetSyncService(String serverUrl, Guid panId, HubUser user, HubCapabilities hubcaps)
			:base(serverUrl, BuildUrl(serverUrl, String.Concat(BELRIDOR_URL_PREFIX, panId, "")), ObjectRepository.GetInstance(panId), user, hubcaps)
		{
		}
		#endregion
	}
}
