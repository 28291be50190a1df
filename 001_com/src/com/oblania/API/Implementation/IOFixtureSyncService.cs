namespace com.oblania.API.Implementation
{
	using System;
	using Newtonsoft.Json;
	using XLabs.Ioc;

	/// <summary>
	/// Synchronizes IO fixtures with the hub server.
	/// </summary>
	internal class IOFixtureSyncService : SyncService<IOFixture, Entities.IOFixtureEntity>
	{
		#region Constructors
		/// <summary>
		/// Create a new instance associated with the same hub as another service.
		/// </summary>
		/// <param name="other">An existing sync service.</param>
		public IOFixtureSyncService(SyncServiceBase other)
			:this(other.ServerUrl, other.Hub.PANId, other.UserCredentials, other.HubCapabilities)
		{
		}

		/// <summary>
		/// Create a new instance associated with the specified hub.
		/// </summary>
		/// <param name="serverUrl">URL of the hub server.</param>
		/// <param name="panId">Identification number of the hub.</param>
		/// <param name="user">User credentials.</param>
		/// <param name="hubcaps">Hub capabilities.</param>
		public IOFixtureSyncService(String serverUrl, Guid panId, HubUser user, HubCapabilities hubcaps)
			:base(serverUrl, BuildUrl(serverUrl, String.Concat(BELRIDOR_URL_PREFIX, panId, "/ios")), ObjectRepository.GetInstance(panId), user, hubcaps)
		{
		}
		#endregion
	}
}
