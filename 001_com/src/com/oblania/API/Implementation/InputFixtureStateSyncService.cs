/*
 * Syncs InputFixtureState objects for one hub. The copy constructor reads the PAN id from the
 * other service's Hub.
 */
namespace com.oblania.API.Implementation
{
	using System;

	internal class InputFixtureStateSyncService : SyncService<InputFixtureState, Entities.InputFixtureStateEntity>
	{
		#region Constructors
		public InputFixtureStateSyncService(SyncServiceBase other)
			:this(other.ServerUrl, other.Hub.PANId, other.UserCredentials, other.HubCapabilities)
		{
		}

		/// <summary>
		/// The URL is built from the Belridor prefix and PAN id, and objects go into the
		/// ObjectRepository instance for that PAN id.
		/// </summary>
		public InputFixtureStateSyncService(String serverUrl, Guid panId, HubUser user, HubCapabilities hubcaps)
			:base(serverUrl, BuildUrl(serverUrl, String.Concat(BELRIDOR_URL_PREFIX, panId, "")), ObjectRepository.GetInstance(panId), user, hubcaps)
		{
		}
		#endregion
	}
}
