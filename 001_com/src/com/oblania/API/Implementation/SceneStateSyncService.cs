/*
 * Syncs SceneState objects for one hub, reusing another service's server URL, credentials and
 * capabilities when it is built from one.
 */
namespace com.oblania.API.Implementation
{
	using System;

	internal class SceneStateSyncService : SyncService<SceneState, Entities.SceneStateEntity>
	{
		#region Contructors
		public SceneStateSyncService(SyncServiceBase other)
			:this(other.ServerUrl, other.Hub.PANId, other.UserCredentials, other.HubCapabilities)
		{
		}

		/// <summary>
		/// The endpoint path and the repository both come from the PAN id passed here.
		/// </summary>
		public SceneStateSyncService(String serverUrl, Guid panId, HubUser user, HubCapabilities hubcaps)
			:base(serverUrl, BuildUrl(serverUrl, String.Concat(BELRIDOR_URL_PREFIX, panId, "")), ObjectRepository.GetInstance(panId), user, hubcaps)
		{
		}
		#endregion
	}
}
