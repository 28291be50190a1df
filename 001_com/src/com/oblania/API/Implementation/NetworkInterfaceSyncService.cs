/*
 * Syncs NetworkInterface objects for one hub. When built from another service, it reads the PAN id
 * from that service's Hub.
 */
namespace com.oblania.API.Implementation
{
	using System;

	internal class NetworkInterfaceSyncService : SyncService<NetworkInterface, Entities.NetworkInterfaceEntity>
	{
		#region Constructors
		public NetworkInterfaceSyncService(SyncServiceBase other)
			:this(other.ServerUrl, other.Hub.PANId, other.UserCredentials, other.HubCapabilities)
		{
		}

		/// <summary>
		/// The Belridor prefix plus the PAN id gives the endpoint, and ObjectRepository gives the
		/// hub's repository.
		/// </summary>
		public NetworkInterfaceSyncService(String serverUrl, Guid panId, HubUser user, HubCapabilities hubcaps)
			:base(serverUrl, BuildUrl(serverUrl, String.Concat(BELRIDOR_URL_PREFIX, panId, "")), ObjectRepository.GetInstance(panId), user, hubcaps)
		{
		}
		#endregion
	}
}
