/*
 * Syncs BelridorDevice objects for one hub. The copy constructor takes the PAN id from the other
 * service's Hub, so that Hub must be set.
 */
namespace com.oblania.API.Implementation
{
	using System;

	internal class BelridorDeviceSyncService : SyncService<BelridorDevice, Entities.BelridorDeviceEntity>
	{
		#region Constructors
		public BelridorDeviceSyncService(SyncServiceBase other)
			:this(other.ServerUrl, other.Hub.PANId, other.UserCredentials, other.HubCapabilities)
		{
		}

		/// <summary>
		/// The URL is the Belridor prefix plus the PAN id, and the repository is the one
		/// ObjectRepository keeps for that hub.
		/// </summary>
		public BelridorDeviceSyncService(String serverUrl, Guid panId, HubUser user, HubCapabilities hubcaps)
			:base(serverUrl, BuildUrl(serverUrl, String.Concat(BELRIDOR_URL_PREFIX, panId, "")), ObjectRepository.GetInstance(panId), user, hubcaps)
		{
		}
		#endregion
	}
}
